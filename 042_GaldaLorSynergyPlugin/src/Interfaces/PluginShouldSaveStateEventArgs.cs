/*
 * Event data for a save-state request; Cancelled starts false and handlers may set it.
 */
using System;

namespace GaldaLor.Synergy.Plugin.Interfaces
{
    public class PluginShouldSaveStateEventArgs : EventArgs
    {
        public PluginShouldSaveStateEventArgs()
        {
            Cancelled = false;
        }

        public Boolean Cancelled { get; set; }
    }
}
