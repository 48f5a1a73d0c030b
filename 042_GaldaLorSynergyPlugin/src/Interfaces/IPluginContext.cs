using System;
using System.Windows.Controls;

namespace GaldaLor.Synergy.Plugin.Interfaces
{
    /// <summary>
    /// Access to useful APIs for plugins.
    /// </summary>
    public interface IPluginContext 
    {
        /// <summary>
        /// This event provides the plugin the opportunity to close itself and finish it's
        /// action.
        ///
        /// Plugins should always listen to this event.
        ///
        /// This event will fire when a file is saved.
        ///
        /// If the event is forced, the plugin must close.
        ///
        /// If the event is not forced, the plugin may cancel.
        /// </summary>
        event EventHandler<PluginClosingEventArgs> Closing;

        /// <summary>
        /// Asks the plugin if it is ready for the new systems to be added to the scenario.
        /// This event will be raised before the systems are added to the scenario.
        /// </summary>
        event EventHandler<PluginShouldAddSystemsEventArgs> AddSystems;

        /// <summary>
        /// Asks the plugin to persist it's settings and state
        /// </summary>
        event EventHandler<PluginShouldSaveStateEventArgs> SaveState;

        /// <summary>
        /// This event is notified when a plugin indicates it doesn't need to be
        /// around while the scenario is being saved to disk.  Once a scenario
        /// is either saved or all systems are notified the scenario is ready to
        /// save this event will fire.
        /// </summary>
        event EventHandler<PluginSavingStateEventArgs> PluginSavingStateChanged;
        
        /// <summary>
        /// a getter and setter for an object containing the plugin state for this plugin.
        /// </summary>
        String SerializedPluginState { get; set; }

        /// <summary>
        /// A wrapper for settings storage.
        /// </summary>
        IMaintainPluginSettings PluginSettings { get; }

        /// <summary>
        /// use this method to test if an entitlement exists
        /// 
        /// Warning:  Do not cache this value and instead always call this method when you need to know if you are entitled.
        /// </summary>
        /// <param name="entitlement">constant unique entitlement name</param>
        /// <returns>true if the plugin user is entitled to this feature</returns>
        Boolean IsEntitlementValid(String entitlement);

        /// <summary>
        /// A boolean indicating whether the Plugin Frameworks is executing in Development Mode.  This typically means it was 
        /// run from the developer's Visual Studio environment rather than the published software.
        /// </summary>
        Boolean IsFrameworkInDevelopmentMode { get; }

        /// <summary>
        /// This method supports the reporting of metric events to the framework
        /// </summary>
        /// <param name="pluginMetricSubCode">Unique Sub Code defined by plugin</param>
        /// <param name="data">data may not exceed 255 Unicode code points.</param>
        void LogMetrics(Int32 pluginMetricSubCode, String data);

        /// <summary>
        /// This method supports the storage of file system changes to the disk of the Synergy User.
        /// 
        /// When a scenario is being active saved to disk the framework will wait for all plugins requesting to
        /// exit to quit before actually creates the file.  The arguments include a boolean value that may be false
        /// should the plugin of operation need to update the SerializedPluginState before it is safe to save the data
        /// to disk.
        /// 
        /// Passing in false for the isPluginReadyForSaving parameter will indicate to the framework that it is not safe
        /// for the scenario to be saved until the plugin has responded to the SaveState event, updated the SerializedPluginState
        /// and called ReportPluginSavingState(true).
        /// 
        /// Not calling this method provides the same behavior as passing in a true value for the isPluginReadyForSaving argument.
        /// 
        /// Any plugin may call this method any time.  Idle plugins make have their 
        /// SerializedPluginState updated as a result of these file system operations.
        /// 
        /// If the plugin or framework operation chooses to reject a file system operation from the framework they should call this
        /// method to undo the effects of the call to their ReportPluginSavingState(false).
        /// </summary>
        /// <param name="isPluginReadyForSaving">if this optional arguement is passed in as false and the framework intends to save
        /// the file immediately it will wait until this method is called with true.  Defaults to true when left out of the argument
        /// list.</param>
        /// 
        void ReportPluginSavingState(Boolean isPluginReadyForSaving);

        /// <summary>
        /// This method checks for interactions between different plug ins.
        /// </summary>
        /// <param name="data">reserved</param>
        /// <returns>true indicates a conflict is detected</returns>
        Boolean PluginUsed(String data);
    }
}
