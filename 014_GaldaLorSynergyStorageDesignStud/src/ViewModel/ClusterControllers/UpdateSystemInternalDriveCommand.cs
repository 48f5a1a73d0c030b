/*
 * Replaces a storage system's internal drives with a chosen configuration, or removes them.
 * Execution always deletes the current embedded shelf first. Only when the parameter is a
 * ShelfConfigProxy does it then build a new embedded shelf filled from the proxy's DriveRow, so a
 * null parameter just removes the drives. The description text follows the same null split.
 */
namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.ClusterControllers
{
    using static GaldaLor.Synergy.Data.DM;
    using GaldaLor.Synergy.Model.Building;
    using GaldaLor.Synergy.Model.Things;
    using Telerik.Windows.Controls;

    public class UpdateSystemInternalDriveCommand : UpdateStorageSystemCommandBase
    {
        #region Command execution

        public override bool CanExecute(object parameter)
        {
            // Null is a valid parameter and means removal.
            return parameter == null || parameter is ShelfConfigProxy;
        }

        protected override void ExecuteInsideUndoGroup(object parameter)
        {
            // Deleting first makes a new selection replace the internal drives rather than add to
            // them.
            RemoveInternalShelf();

            if (parameter != null)
            {
                AddInternalDrives((ShelfConfigProxy)parameter);
            }
        }
        #endregion

        protected override string GetOperationDescription(object parameter)
        {
            if (parameter == null)
            {
                return "Remove Internal Drives";
            }

            return string.Format("Set Internal Drive size to {0}", ((ShelfConfigProxy)parameter).Description);
        }

        #region Private methods

        private void RemoveInternalShelf()
        {
            // If there is no shelves collection or no embedded shelf, the system is left
            // unchanged.
            if (StorageSystem.Shelves != null)
            {
                var embeddedShelf = StorageSystem.GetEmbeddedShelf();
                if (embeddedShelf != null)
                {
                    embeddedShelf.Delete();
                }
            }
        }

        private void AddInternalDrives(ShelfConfigProxy drivesize)
        {
            var builder = new StorageSystemBuilder(this.StorageSystem);
            builder.WithEmbeddedShelf().Containing(drivesize.DriveRow, true);
        }
        #endregion
    }
}
