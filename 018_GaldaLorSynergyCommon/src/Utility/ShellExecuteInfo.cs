using System;

namespace GaldaLor.Synergy.Common.Utility
{
    /// <summary>
    /// Contains information that is used when performing the Shell.Execute method.
    /// </summary>
    /// <remarks>
    /// NOTE REGARDING CHANGES OF THIS CLASS:
    /// Adding new members is okay, as long as a new member is NOT REQUIRED.
    /// Don't remove or rename members, this will break the serialize-deserialize cycle.
    /// Don't change the types of the members. This will break the serialize-deserialize cycle.
    /// </remarks>
    [Serializable]
    public struct ShellExecuteInfo
    {
        /// <summary>
        /// The field order and types are part of the serialized form. Size is meant to hold the
        /// byte size of this struct.
        /// </summary>
        public int Size;
        public uint Mask;
        public IntPtr Ptr;
        public string Verb;
        public string File;
        public string Parameters;
        public string Directory;
        public uint Show;
        public IntPtr InstApp;
        public IntPtr IdList;
        public string Class;
        public IntPtr KeyClass;
        public uint HotKey;
        public IntPtr Icon;
        public IntPtr Monitor;
    }
}
