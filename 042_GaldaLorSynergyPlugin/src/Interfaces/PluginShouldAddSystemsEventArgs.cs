using System;

namespace GaldaLor.Synergy.Plugin.Interfaces
{
    /// <summary>
    /// The framework raises this event when ready to complete the AddSystem wizard.
    /// The plugin may reject the add request or indicate readiness to add systems.
    /// 
    /// The event should not be emitted unless the wizard selection contains systems available after 
    /// all system filters have been exhausted.
    /// 
    /// A boolean value indicating if existing systems should be deleted when the new systems are 
    /// put in the data model.  True indicates existing systems are removed just before the systems
    /// are created.
    /// </summary>
    public class PluginShouldAddSystemsEventArgs : EventArgs
    {
        /// <summary>
        /// Failed starts false, so a plugin that ignores the event lets the add go ahead.
        /// </summary>
        public PluginShouldAddSystemsEventArgs(Boolean replacing)
        {
            Replacing = replacing;
            Failed = false;
        }

        /// <summary>
        /// This value is fixed at construction. Only Failed can be changed by handlers.
        /// </summary>
        public Boolean Replacing { get; private set; }

        public Boolean Failed { get; set; }
    }
}
