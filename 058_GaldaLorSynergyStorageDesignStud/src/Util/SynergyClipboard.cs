/*
 * Stores and reads a string on the system clipboard under a single custom format name. The class
 * is marked Obsolete with the error flag set, so any reference to it fails to compile. Clear
 * empties the whole clipboard, not only this format.
 */
using System;
using System.Windows;
using GaldaLor.Synergy.Common;

namespace GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util
{
    [Obsolete("adds no value; many methods unused.", true)]
    public static class SynergyClipboard
    {
        /// <summary>
        /// This field is public, static and writable, so reassigning it changes the format used by
        /// every later call.
        /// </summary>
        public static string FormatString = "GaldaLor.Synergy.Model";

        public static void SetData(string s)
        {
            Clipboard.SetData(FormatString, s);
        }

        public static string GetData()
        {
            return Clipboard.GetData(FormatString) as string;
        }

        public static bool ContainsData()
        {
            return Clipboard.ContainsData(FormatString);
        }

        public static void Clear()
        {
            Clipboard.Clear();
        }
    }
}
