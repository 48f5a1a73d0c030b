using System;

namespace GaldaLor.Synergy.Plugin.Interfaces
{
    /// <summary>
    /// Event data sent to plugins when the saving readiness of the scenario changes.
    /// </summary>
    public class PluginSavingStateEventArgs:EventArgs
    {
        /// <summary>
        /// This value is readonly after construction, so every handler sees the same value.
        /// </summary>
        readonly bool isReadyToUpdateModel;
        
        public PluginSavingStateEventArgs(bool isReadyToUpdateModel)
        {
            this.isReadyToUpdateModel = isReadyToUpdateModel;
        }

        /// <summary>
        /// Returns true when the Scenario model is in such a state that any that all changes to the Scenario model are completed
        /// and the File Save operation may proceed.  This value is false if any plugins are concurrently updating the model with changes.
        /// </summary>
        public Boolean IsReadyToUpdateModel
        {
            get {
                return isReadyToUpdateModel;
            }
        }
    }
}
