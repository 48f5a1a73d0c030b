/*
 * Gives storage-system update commands a StorageSystem dependency property. The system to change
 * can then be supplied by binding, while the command parameter carries the new value.
 */
namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.ClusterControllers
{
    using static GaldaLor.Synergy.Data.DM;
    using GaldaLor.Synergy.Model.Things;
    using Telerik.Windows.Controls;

    public abstract class UpdateStorageSystemCommandBase : CommandWithUndoSupport
    {
        #region DependencyProperties

        /// <summary>
        /// Defaults to null. It must be set before a subclass executes, because their execute steps
        /// read its members directly.
        /// </summary>
        public static readonly System.Windows.DependencyProperty StorageSystemProperty =
            System.Windows.DependencyProperty.Register("StorageSystem", typeof(StorageSystem),
                                                       typeof(UpdateSystemPlatformCommand),
                                                       new System.Windows.UIPropertyMetadata(null));

        #endregion

        #region Public properties
        public StorageSystem StorageSystem
        {
            get
            {
                return (StorageSystem)GetValue(StorageSystemProperty);
            }

            set
            {
                SetValue(StorageSystemProperty, value);
            }
        }
        #endregion
    }
}
