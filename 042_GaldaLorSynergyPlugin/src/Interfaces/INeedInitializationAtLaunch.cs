namespace GaldaLor.Synergy.Plugin.Interfaces
{
    /// <summary>
    /// Method initialize will be called within the same thread and same cycle as construction of the Plugin
    /// when it is being added the to the main window.  Use this interface to provide a hook that simplifies
    /// as it provides an avenue to determine that all objects are now constructed when the Initialize method
    /// is called and manage the initialization of the Plugin's initial user interface state.
    /// </summary>
    public interface INeedInitializationAtLaunch
    {
        /// <summary>
        /// This is called after construction on the same thread, so every object already exists
        /// when it runs.
        /// </summary>
        void Initialize();
    }
}
