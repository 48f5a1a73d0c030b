/*
 * Backs the view of one group of external disk shelves, exposing its drive choice, shelf count,
 * image and delete command to WPF bindings. Changing the drive or count first asks
 * DriveDeleteHelper whether the group's drives can go, then has it remove them, and
 * StorageSystemShelfGroupFactory builds the new or extra shelves. A rejected drive change is
 * undone by posting a restore of the previous drive to the dispatcher at ContextIdle, so the bound
 * selector sees it after its own update. The owning ShelfSummaryViewModel supplies the supported
 * drives and holds the collection this object leaves on delete.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.Core.ViewModelSupport;
using static GaldaLor.Synergy.Data.DM;
using GaldaLor.Synergy.Model.Building;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Resources;
using GaldaLor.Synergy.StorageWorkBench.Model;

namespace GaldaLor.Synergy.StorageWorkBench.ViewModel
{
    [AutoNotifyPropertyChanged]
    public partial class ShelfGroupViewModel : IHaveOnPropertyChangedMethod
    {
        private ShelfSummaryViewModel myShelfSummaryViewModel;
        private StorageSystem system;
        private StorageViewModel myStorageViewModel;
        /// <summary>
        /// Backing field of MyDrive; the constructor and rollback paths write it directly so the
        /// setter's checks and rebuilding do not run.
        /// </summary>
        private ShelfConfigProxy myDrive;
        public ShelfGroup MyShelfGroup { get; private set; }

        public string ShelfModelName { get; private set; }

        // This list will contain the all of the supported drives so far plus the current drive that is 
        // also in the list allowing current drive to be selected.
        public ObservableCollection<ShelfConfigProxy> AvailableDriveSelections { get; private set; }

        public ComposableCommand DeleteCommand { get; private set; }

        // A Disk Shelf pic
        public object Image { get; set; }
        /// <summary>
        /// When the selection list exists but is empty and a drive is set, returns a fresh one-item
        /// collection holding that drive so the current choice can still show; otherwise returns
        /// the list unchanged, which may be null.
        /// </summary>
        public ObservableCollection<ShelfConfigProxy> AvailableDrivesOrEndOfAvailability
        {
            get
            {
                if (AvailableDriveSelections != null && !AvailableDriveSelections.Any() && myDrive != null)
                    return new ObservableCollection<ShelfConfigProxy> {myDrive};
                return AvailableDriveSelections;
            }
        }
        private void SetupAvailableDriveSelections()
        {
            AvailableDriveSelections = GetAvailableDriveSelections();
            this.OnPropertyChanged(() => AvailableDriveSelections);
        }

        /// <summary>
        /// Puts the current drive first, then adds each drive supported by this shelf model unless
        /// it Equals the current one, so the current drive is listed once from the first step.
        /// </summary>
        private ObservableCollection<ShelfConfigProxy> GetAvailableDriveSelections()
        {
            var drives = new ObservableCollection<ShelfConfigProxy>();
            drives.Add(MyDrive);
            myShelfSummaryViewModel.GetShelfSupportedDrives(ShelfModelName).ToList().ForEach(d =>
                                                                                             { if (!d.Equals(MyDrive)) drives.Add(d); });
            return drives;
        }

        public ShelfConfigProxy MyDrive
        {
            get { return myDrive; }
            set
            {
                // A null selection is ignored and leaves the existing drive in place.
                if (value == null) return;
                var origValue = myDrive;
                myDrive = value;

                // Built with the system's current auto aggregate setting; the same helper later
                // does the actual deletion.
                var deleteHelper = new DriveDeleteHelper(system, GetAutoBuildAggrSetting());

                // Ensure there'll be no error in delete drives later
                if (!deleteHelper.CanDriveDeleted(MyShelfGroup, MyShelfGroup.NumberOfShelves))
                {
                    // The field was already set to the new value, so the old one is restored later
                    // on the dispatcher and announced, letting the bound control settle before it
                    // re-reads the selection.
                    Application.Current.Dispatcher.BeginInvoke(
                        new Action(() =>
                                   {
                                       myDrive = origValue;
                                       this.OnPropertyChanged(() => MyDrive);
                                   }), DispatcherPriority.ContextIdle, null);
                    return;
                }

                //Don't allow to create an exist product, merge instead
                var isExists = false;
                // For a shelf whose model row matches the new selection's shelf row, sets the flag
                // by testing whether that drive's physical model is among the first items of the
                // selection's drive rows.
                Action<DriveRow, ShelfRow> exists =
                    (driveRow, shelfRow) =>
                    {
                        if (shelfRow == myDrive.ShelfRow)
                        {
                            isExists = myDrive.DriveRow.Select(d => d.Item1).Contains(driveRow);
                        }
                    };
                // Visits every drive on every shelf in the system, passing each drive's physical
                // model with its shelf's model.
                system.Shelves.ToList().ForEach(d => d.Drives.ToList().ForEach(e => exists(e.PhysicalModelIfKnown, d.ShelfModelIfKnown)));
                // Answering No to the merge prompt rolls back the same way as a failed delete
                // check; Yes lets the change go ahead.
                if (isExists && MessageBoxResult.No == MessageBox.Show("The shelf with the Disk model selected is already exist, Do you want to merge them?", "Exists", MessageBoxButton.YesNo))
                {
                    Application.Current.Dispatcher.BeginInvoke(
                        new Action(() =>
                                   {
                                       myDrive = origValue;
                                       this.OnPropertyChanged(() => MyDrive);
                                   }), DispatcherPriority.ContextIdle, null);
                    return;
                }
                // The count is read before the group's drives are deleted, so the rebuilt group
                // gets as many shelves as the old one.
                var originalForMerge = NumberOfShelves;
                #region Create a new group for new selected drive

                // Have to remove drive first, otherwise it won't pass the Contains test in "Shelf.AddDriveIfPossible" much latter
                deleteHelper.DeleteDrivesAndReAllocateAggregateIfNeeded(MyShelfGroup, MyShelfGroup.NumberOfShelves);
                // The group is replaced by the one the factory builds for the new drive.
                MyShelfGroup = StorageSystemShelfGroupFactory.AddExternalShelfAndDrives(MyShelfGroup.StorageSystem, value, originalForMerge, GetAutoBuildAggrSetting());
                #endregion

            }
        }

        public int NumberOfShelves
        {
            get
            {
                return MyShelfGroup.NumberOfShelves;
            }
            set
            {
                // Values below 1 are ignored.
                if (value < 1)
                    return;
                // adding shelf here
                if (value > MyShelfGroup.NumberOfShelves)
                {
                    // need to call this method to make the number of Shelf even when setting attribute
                    StorageSystemShelfGroupFactory.AddExternalShelfAndDrives(MyShelfGroup.StorageSystem, MyDrive, value - MyShelfGroup.NumberOfShelves, GetAutoBuildAggrSetting()).Shelves.ToList().ForEach(s=>MyShelfGroup.Shelves.Add(s));
                }
                // deleting shelf here
                else if (value < MyShelfGroup.NumberOfShelves)
                {
                    // Holds the difference, not the remaining count: going from 5 shelves to 2
                    // gives 3, which is what the helper is asked to remove.
                    int numberofShelvesLeft = MyShelfGroup.NumberOfShelves - value;
                    var helper = new DriveDeleteHelper(system, GetAutoBuildAggrSetting());
                    // When the helper refuses, nothing is removed and the count stays as it was.
                    if (helper.CanDriveDeleted(MyShelfGroup, numberofShelvesLeft))
                        helper.DeleteDrivesAndReAllocateAggregateIfNeeded(MyShelfGroup, numberofShelvesLeft);
                }
            }
        }

        public int MinimumShelfNumber
        {
            get
            {
                // A mirrored system needs at least 2 shelves, any other at least 1.
                return ExtendsStorageSystem.IsMirrored(system) ? 2 : 1;
            }
        }

        public ShelfGroupViewModel(ShelfGroup shelfGroup, ShelfSummaryViewModel shelfSummaryViewModel)
        {
            // The system and storage view model are taken from the summary before
            // GetAvailableDriveSelections and the auto aggregate setting are used.
            MyShelfGroup = shelfGroup;
            myShelfSummaryViewModel = shelfSummaryViewModel;
            this.myStorageViewModel = myShelfSummaryViewModel.MyStorageViewModel;
            this.system = shelfSummaryViewModel.SelectedStorageSystem;
            this.ShelfModelName = shelfGroup.ShelfModelName;
            // Set through the field so no deletion or rebuilding runs during construction.
            myDrive = shelfGroup.Drive;

            AvailableDriveSelections = GetAvailableDriveSelections();

            Image = ShelfImages.GetShelfImageByNameWithFallback(MyShelfGroup.Drive.ShelfRow.ShelfName);

            // License changes on the last controller can change mirroring, so they re-raise
            // MinimumShelfNumber.
            system.Controllers.LastOrDefault().Licenses.CollectionChanged += LicenseChanged;

            AttachCommands();
        }
        private void AttachCommands()
        {
            DeleteCommand = new ComposableCommand(DeleteButtonPressed);
        }

        /// <summary>
        /// Checks deletability before asking the user, returning silently if the drives cannot be
        /// removed.
        /// </summary>
        public void DeleteButtonPressed()
        {
            var deleteHelper = new DriveDeleteHelper(system, GetAutoBuildAggrSetting());
            if (!deleteHelper.CanDriveDeleted(MyShelfGroup, MyShelfGroup.NumberOfShelves))
            {
                return;
            }

            if (MessageBoxResult.No == MessageBox.Show("Are you sure you want to delete the Disk Shelf?", "Delete",
                                                       MessageBoxButton.YesNo))
                return;

            //Delete drives
            deleteHelper.DeleteDrivesAndReAllocateAggregateIfNeeded(MyShelfGroup, MyShelfGroup.NumberOfShelves);

            // On an embedded system, once no non-embedded shelves remain and auto build with a
            // root aggregate is on, the root aggregate flag is turned off, saved for this system
            // and announced through the options' RootAggr.
            if (ExtendsStorageSystem.IsEmbedded(system))
            {
                //delete system autobuildingaggeral if nessary
                if (system.Shelves.Where(s => !s.IsEmbedded).Count() == 0)
                {
                    var aggr = myStorageViewModel.GetAutoBuildAggrSetting();
                    if (aggr.AutoAggregateBuild && aggr.RootAggregate)
                    {
                        aggr.RootAggregate = false;
                        myStorageViewModel.WorkSpaceViewMode.MySWBSetting.SetAutoAggrBuild(system, aggr);
                        myStorageViewModel.SelectedOptions.OnPropertyChanged(() => myStorageViewModel.SelectedOptions.RootAggr);
                    }
                }
            }

            // Aggregate views refresh after the deletion, then this view model leaves the owner's
            // list so the view drops it.
            myStorageViewModel.SelectedAggregates.UpdateAggregateViews();
            myShelfSummaryViewModel.ShelfGroupViews.Remove(this);
        }

        private void UpdateDriveSelection()
        {
            var origValue = myDrive;
            // Unlike GetAvailableDriveSelections, this list does not prepend the current drive, so
            // AvailableDrivesOrEndOfAvailability may fall back to showing it alone.
            AvailableDriveSelections = myShelfSummaryViewModel.GetShelfSupportedDrives(ShelfModelName);
            this.OnPropertyChanged(() => AvailableDrivesOrEndOfAvailability);

            // Must reselect the selected drive otherwise the Combo gets confused.  Have to force it.
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                // Clearing and restoring the drive with two notifications makes the selector drop
                // and re-take the same item after the new list is bound.
                myDrive = null;
                this.OnPropertyChanged(() => MyDrive);
                myDrive = origValue;
                this.OnPropertyChanged(() => MyDrive);

            }), System.Windows.Threading.DispatcherPriority.ContextIdle, null);
        }
        AutoAggregateBuildSetting GetAutoBuildAggrSetting()
        {
            // Read fresh on each call from the workspace settings for this system, so later
            // setting changes are seen.
            return myStorageViewModel.WorkSpaceViewMode.MySWBSetting.GetSystemAutoAggrBuildSetting(system);
        }

        private void LicenseChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs args)
        {
            // Only raises the notification; the value is recomputed when the binding reads it.
            this.OnPropertyChanged(() => MinimumShelfNumber);
        }
    }
}
