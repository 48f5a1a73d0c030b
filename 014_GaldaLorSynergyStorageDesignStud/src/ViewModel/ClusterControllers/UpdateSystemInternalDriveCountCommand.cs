/*
 * Sets the number of drives in a system's embedded shelf to the integer parameter, using DriveSize
 * as the model for any drives it creates. Zero deletes the embedded shelf. Otherwise the
 * difference from the current count decides between deleting surplus drives and creating new ones,
 * and the embedded shelf is built first when there is none.
 */
namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.ClusterControllers
{
    using System.Linq;
    using System.Windows;
    using static GaldaLor.Synergy.Data.DM;
    using GaldaLor.Synergy.Model.Building;
    using GaldaLor.Synergy.Model.Things;

    public class UpdateSystemInternalDriveCountCommand : UpdateStorageSystemCommandBase
    {
        #region DependencyProperties

        public static readonly DependencyProperty DriveSizeProperty =
            DependencyProperty.Register("DriveSize", typeof(DriveRow),
                                        typeof(UpdateSystemInternalDriveCountCommand),
                                        new UIPropertyMetadata(null));

        #endregion

        #region Public properties
        public DriveRow DriveSize
        {
            get
            {
                return (DriveRow)GetValue(DriveSizeProperty);
            }

            set
            {
                SetValue(DriveSizeProperty, value);
            }
        }
        #endregion

        #region Command execution

        public override bool CanExecute(object parameter)
        {
            // A parameter that is not an int or is negative disables the command, as does an unset
            // DriveSize, even when drives would only be removed.
            return parameter is int && ((int)parameter >= 0) && this.DriveSize != null;
        }

        protected override void ExecuteInsideUndoGroup(object parameter)
        {
            var newDriveCount = (int)parameter;
            if (newDriveCount == 0)
            {
                RemoveInternalShelf();
                return;
            }

            var shelf = StorageSystem.GetEmbeddedShelf();
            // Example: a shelf of 4 drives with a target of 6 gives 2, so two drives are added. A
            // target of 3 gives -1, so one drive is deleted. With no shelf, the whole count is
            // added. A difference of 0 reaches AddAndPlaceDrives with nothing to add.
            var countDiff = shelf == null ? 
                newDriveCount : 
                newDriveCount - shelf.Drives.Count();

            if (countDiff < 0)
            {
                DeleteDrivesUntilCountMatches(newDriveCount, shelf);
                return;
            }

            AddAndPlaceDrives(countDiff, shelf);
        }
        #endregion

        protected override string GetOperationDescription(object parameter)
        {
            return string.Format("Set Internal Drive count to {0}", (int)parameter);
        }

        #region Private methods

        private void RemoveInternalShelf()
        {
            if (StorageSystem.Shelves != null)
            {
                var embeddedShelf = StorageSystem.GetEmbeddedShelf();
                if (embeddedShelf != null)
                {
                    embeddedShelf.Delete();
                }
            }
        }

        private void DeleteDrivesUntilCountMatches(int newDriveCount, Shelf shelf)
        {
            var diff = shelf.Drives.Count() - newDriveCount;
            if (diff > 0)
            {
                // The loop runs over a copy, so drives can be deleted inside it. Drives are
                // removed in the shelf's order until diff reaches zero.
                foreach (var drive in shelf.Drives.ToList())
                {
                    drive.Delete();
                    diff--;

                    if (diff == 0)
                    {
                        break;
                    }
                }
            }
        }

        private void AddAndPlaceDrives(int numberToAdd, Shelf embeddedShelf)
        {
            if (embeddedShelf == null)
            {
                var builder = new StorageSystemBuilder(this.StorageSystem);
                // Single() throws unless the builder reports exactly one shelf after the embedded
                // one is added.
                embeddedShelf = builder.WithEmbeddedShelf().GetShelves().Single();
            }

            for (var i = 0; i < numberToAdd; i++)
            {
                // The new drive is not kept in a variable. Assigning Shelf and Pool 0 is the only
                // link made here.
                new PhysicalDrive(this.DriveSize)
                {
                    Shelf = embeddedShelf, Pool = 0
                };
            }
        }
        #endregion
    }
}
