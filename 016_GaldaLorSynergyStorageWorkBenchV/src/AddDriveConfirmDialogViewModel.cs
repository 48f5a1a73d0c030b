using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.Core.ViewModelSupport;
using GaldaLor.Synergy.CommonMath;
using static GaldaLor.Synergy.Data.DM;
using GaldaLor.Synergy.Model.Building;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageWorkBench.Util;

namespace GaldaLor.Synergy.StorageWorkBench.ViewModel
{
    /// <summary>
    /// Each public property raises change notification through the aspect, so the dialog bindings
    /// update without explicit calls.
    /// </summary>
    [AutoNotifyPropertyChanged]
    public partial class AddDriveConfirmDialogViewModel: IHaveOnPropertyChangedMethod
    {
        StorageSystem system;
        bool syncmirrored;
        DriveSummary driveSummary;
        int askedDriveCount;
        StorageSystemCompatibilityInformation systemCompatibilityInfo;

        public ComposableCommand AddDrive { get; private set; }

        public ObservableCollection<ShelfRow> ShelfSelections { get; private set; }

        public Visibility ShowErrorMsg { get; private set; }

        public bool CanIAddDrive { get; private set; }

        /// <summary>
        /// Precondition: system is non-null; its bound platform decides which external shelves and
        /// drives are offered.
        /// </summary>
        public AddDriveConfirmDialogViewModel(StorageSystem system, DriveSummary driveSummary, int numberOfDrivesToAdd, bool syncmirrored = false)
        {
            this.system = system;
            this.driveSummary = driveSummary;
            askedDriveCount = numberOfDrivesToAdd;
            this.syncmirrored = syncmirrored;
            systemCompatibilityInfo = new StorageSystemCompatibilityInformation(system.BoundPlatformIfKnown);
            // determine list of shelves with compatible drives
            ShelfSelections = new System.Collections.ObjectModel.ObservableCollection<ShelfRow>(systemCompatibilityInfo.SupportedExternalShelves.Where( s => DetermineCompatibleDrive(s, this.driveSummary) != null));

            // if there's compatible shelves, select the last one. Restricted by passed-in driveSummary
            // prefer to addd to shelves with existing drives of this type
            if (ShelfSelections.Count > 0) 
            {
                if (system.AllDrives != null)
                {
                    // Only drives with the same capacity summary in non-embedded shelves count, so
                    // an internal shelf is never preselected.
                    var drive = system.AllDrives.Where(d => d is PhysicalDrive && d.CapacitySummary.Equals(driveSummary) && !((Shelf)d.Container).IsEmbedded).FirstOrDefault();
                    if (drive != null && ShelfSelections.Contains(((PhysicalDrive)drive).Shelf.ShelfModelIfKnown))
                        SelectedShelf = ((PhysicalDrive)drive).Shelf.ShelfModelIfKnown;
                    else
                        SelectedShelf = ShelfSelections.OrderBy(s => s.DriveSlotCount).Last();
                }
                else
                {
                    SelectedShelf = ShelfSelections.OrderBy(s => s.DriveSlotCount).Last();
                }
                ShowErrorMsg = Visibility.Collapsed;
            }
            else // no compatible shelves, display the error message with disabled buttons
            {
                ShowErrorMsg = Visibility.Visible;
            }
            // The add button stays disabled when no shelf is selected, which is always the case
            // with an empty shelf list.
            CanIAddDrive = SelectedShelf == null ? false : true;

            AddDrive = new ComposableCommand(AddDriveButtonPressed);
        }

        public ShelfRow SelectedShelf {get;set;}

        // mandatory close button pressed to confirm action is taken as well as close
        void AddDriveButtonPressed()
        {
            CreateRequiredDrives();
            Mediator.Instance.NotifyColleagues (ViewModelMessages.CloseDialySuccess, this);
        }

        private void CreateRequiredDrives()
        {
            if (SelectedShelf == null) 
            {   // shouldn't happen, but just-in-case, don't try building.
                return;
            }

            // Rounds up to whole shelves: 30 drives on 24-drive shelves gives 1 plus 1 for the
            // remainder, so 2 shelves.
            int numShelvesToAdd = askedDriveCount / SelectedShelf.TotalDriveCount;
            if (askedDriveCount % SelectedShelf.TotalDriveCount > 0)
            { // always have a number of shelves with drives such that no shelf has unused slots
                // therefore when the system needs more drives, add them by the shelf.
                numShelvesToAdd += 1;
            }

            // Mirrored systems need shelves in pairs, so an odd count is raised by one: 3 becomes
            // 4.
            if ((syncmirrored) && ((numShelvesToAdd % 2)) != 0) //default is false
                numShelvesToAdd += 1;

            // Cannot be null for a listed shelf, because the list was filtered on this same
            // lookup.
            DriveRow driveToAdd = DetermineCompatibleDrive(SelectedShelf, driveSummary);

            StorageSystemBuilder builder = new StorageSystemBuilder(system);
            builder.WithExternalShelves(SelectedShelf, numShelvesToAdd).Containing(driveToAdd);
        }

        DriveRow DetermineCompatibleDrive(ShelfRow shelfRow, DriveSummary driveSummary)
        {
            // Indexing throws if the shelf has no entry; callers only pass shelves from
            // SupportedExternalShelves.
            return systemCompatibilityInfo.SupportedDrivesByShelf[shelfRow].Where(
                d => d.GetCapacitySummary().Equals(driveSummary)).FirstOrDefault();
        }
    }
}
