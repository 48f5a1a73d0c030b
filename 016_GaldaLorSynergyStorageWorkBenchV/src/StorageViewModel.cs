using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Threading;

using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.Core.ViewModelSupport;
using GaldaLor.Synergy.Core.ViewModelSupport.Timers;

using GaldaLor.Synergy.Data;
using GaldaLor.Synergy.Model.Building;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Resources;
using GaldaLor.Synergy.StorageWorkBench.Model;
using GaldaLor.Synergy.StorageWorkBench.Util;

using Aggr = GaldaLor.Synergy.Model.Things.Aggregate;
using Ctlr = GaldaLor.Synergy.Model.Things.Controller;
using D = GaldaLor.Synergy.Data.DM;
using Shelf = GaldaLor.Synergy.Model.Things.Shelf;
using Disk = GaldaLor.Synergy.Model.Things.PhysicalDrive;
using Bldg = GaldaLor.Synergy.Model.Building;
using M = GaldaLor.Synergy.Model.Things;
using Engine = GaldaLor.Synergy.CommonMath;

namespace GaldaLor.Synergy.StorageWorkBench.ViewModel
{
    [AutoNotifyPropertyChanged]
    public partial class StorageViewModel : IWeakEventListener
    {
        #region Fields
        /// <summary>
        /// Summary reporter shared with the workspace view model, copied from it in the
        /// constructor.
        /// </summary>
        private DetermineReportSummary summaryReporter;
        /// <summary>
        /// Created at the end of the constructor, after SelectedOptions is chosen, since it is
        /// given the options view model.
        /// </summary>
        private AggregateAutoUpdater aggregateHandler;
        /// <summary>
        /// Timer whose action is Refresh; ReceiveWeakEvent starts it on each drive collection
        /// change instead of refreshing at once.
        /// </summary>
        private ActionTimer delayRefreshTimer;
        /// <summary>
        /// Scenario holding every storage system; used for duplicate name checks, new controller
        /// naming and the cross-system spare status merge.
        /// </summary>
        private M.ScenarioModel scenarioModel;
        /// <summary>
        /// Backing field for SelectedPlatform; written directly in the constructor so the setter's
        /// validation and rebuild do not run during setup.
        /// </summary>
        private D.PlatformModelRow selectedPlatform;
        /// <summary>
        /// Backing field for SelectedInternalDisk; null means no internal drive type is chosen,
        /// which hides the disk count control.
        /// </summary>
        private Bldg.ShelfConfigProxy selectedInternalDisk;
        /// <summary>
        /// Backing field for NumberOfInternalDisks; set directly where the embedded shelf already
        /// matches a choice, so no shelf rebuild runs.
        /// </summary>
        private int numberOfInternalDisks;
        #endregion

        #region Constructors

        #region StorageViewModel ()
        /// <summary>
        /// <para>
        /// This constructor is for initializing the specified
        /// <see cref="StorageViewModel"/>'s view model for a specified
        /// <see cref="M.StorageSystem"/>. This view model will be
        /// used for displaying Storage Systems (E-series / OnTap).
        /// </para>
        /// </summary>
        /// <param name="system">
        /// Specified Storage System
        /// </param>
        public StorageViewModel(M.StorageSystem system, SWBWorkspaceViewModel workSpaceViewModel)
        {
            // SelectedSystem and the workspace must be set before the options and child view
            // models are built, because those read them.
            SelectedSystem = system;
            scenarioModel = workSpaceViewModel.ScenarioModel;
            WorkSpaceViewMode = workSpaceViewModel;
            summaryReporter = WorkSpaceViewMode.SummaryReporter;

            // Systems for which IsESeries is true get ESeriesOptionsViewModel; all others get
            // OntapOptionsViewModel, and UpdateSystemSummaryView and
            // AccomodateChangesRaisedByBoundPlatformUpdate test for that second type.
            if (SelectedSystem.IsESeries())
            {
                // Show E series specific option
                SelectedOptions = new ESeriesOptionsViewModel(this, workSpaceViewModel.MySWBSetting);
            }
            else
            {
                // Show ONTAP specific options
                SelectedOptions = new OntapOptionsViewModel(this, workSpaceViewModel.MySWBSetting);
            }

            // SelectedShelfGroups must exist before GetSupportedPlatform runs, since that method
            // reads its ShelfGroupViews count.
            SelectedShelfGroups = new ShelfSummaryViewModel(this);
            SelectedAggregates = new AggregateViewModel
                                     (SelectedSystem, WorkSpaceViewMode.MySWBSetting);
            StorageSummary = new StorageSummaryViewModel(SelectedSystem);
            SelectedPCICards = new PCICardViewModel(SelectedSystem);

            //// Populate the Platform ComboBox using the specified Storage System
           
            selectedPlatform = SelectedSystem.BoundPlatformIfKnown.PlatformModelRow;           
            // selectedPlatform was set from the bound platform just above because
            // GetSupportedPlatform seeds its list with SelectedPlatform; passing false keeps the
            // current bound platform unless the filtered list no longer contains it.
            GetSupportedPlatform();
            GetSupportedBoundPlatformBasedOnPlatformAndDrives(SelectedPlatform, false);

            // Internal disk choices offered for the current bound platform; an empty list hides
            // the internal disk controls through SupportInternalDisks.
            SupportedInternalDisks =
                SelectedSystem.BoundPlatformIfKnown.GetInternalShelfConfigProxy();

            // Set the initial number of internal drives using the number of
            // physical drives in the embedded shelf of a storage system when
            // the internal disk group is available .
            var embeddedShelf = SelectedSystem.Shelves.Where(shelf => shelf.IsEmbedded);
            // Seeds the internal disk selection only when the system already has an embedded shelf
            // holding drives; otherwise the selection stays null and the count stays 0.
            if (embeddedShelf.Count() > 0)
            {
                // Single throws unless exactly one distinct embedded shelf exists.
                var embeddedStorageSystemShelf =
                    embeddedShelf.Distinct().Single();
                if (embeddedStorageSystemShelf.Drives.Count() > 0)
                {
                    // Assumption: For an embedded shelf, only support that all drive
                    // types are same and if those are not same then we use the first
                    // drive type for calculation
                    var boundShelfDrive = StorageSystemShelfGroupFactory
                        .CreateShelfConfigProxyForExistingShelf
                            (embeddedStorageSystemShelf);
    
                    // An exact match with a supported proxy is taken as is; otherwise the next
                    // branch falls back to a supported proxy with the same first drive row.
                    if (SupportedInternalDisks.Contains(boundShelfDrive))
                    {
                        // Writing the fields rather than the properties skips the setters, which
                        // would delete and rebuild the embedded shelf; the notifications below let
                        // the view pick up the values.
                        selectedInternalDisk = boundShelfDrive;
                        numberOfInternalDisks = embeddedStorageSystemShelf.Drives.Count();
                        
                        ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("SelectedInternalDisk");
                        ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("NumberOfInternalDisks");
                    }
                    // Check for the drive type in the supported internal disks in order to populate the intial
                    // internal disks number in the UI
                    else if (SupportedInternalDisks.Select(p => p.DriveRow.First().Item1)
                        .Contains(boundShelfDrive.DriveRow.First().Item1))
                    {
                        // The first supported proxy whose first drive row equals the shelf's first
                        // drive row is chosen, while the count keeps the shelf's actual number of
                        // drives, so a shelf whose proxy differs from every choice still shows its
                        // drive type and count.
                        selectedInternalDisk = SupportedInternalDisks
                            .Where(p => p.DriveRow.First().Item1 == boundShelfDrive.DriveRow.First().Item1)
                            .First();
                        numberOfInternalDisks = embeddedStorageSystemShelf.Drives.Count();
                        
                        ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("SelectedInternalDisk");
                        ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("NumberOfInternalDisks");
                    }
                }
            }

            AttachCommands();

            // UpdateImage reads the bound platform's rack units and identifiers, so it runs after
            // the bound platform may have been reselected above.
            UpdateImage();
            ImageOpacity = 1;
            IsExpanded = true;
            // Same color CheckOverLimit sets when the system is within its drive and shelf limits.
            BorderBrushColor = "#0065c7";
            ((INotifyPropertyChanged)SelectedOptions).PropertyChanged += HandleOptionChanges;

            // An empty property name subscribes to every property change of SelectedAggregates;
            // with the weak event managers the sources do not keep this view model alive, and both
            // subscriptions arrive in ReceiveWeakEvent.
            PropertyChangedEventManager.AddListener((INotifyPropertyChanged)SelectedAggregates, this, string.Empty);
            System.Collections.Specialized.CollectionChangedEventManager.AddListener(SelectedSystem.AllDrives, this);

            aggregateHandler = new AggregateAutoUpdater
                (this.SelectedSystem, WorkSpaceViewMode.MySWBSetting,
                this.SelectedOptions);

            // Refresh is the action run when ReceiveWeakEvent starts this timer.
            delayRefreshTimer = new ActionTimer(5, Refresh);
            // Builds the first report summary so the card shows totals before any change event
            // arrives.
            UpdateSystemSummaryView(this, null);
        }
        #endregion

        #endregion

        #region Properties

        public M.StorageSystem SelectedSystem { get; set; }

        // The aggregate header for main form
        public string AggregateTabHeader
        {
            get
            {
                // Header text follows the system family, the same split the aggregate messages in
                // the platform setters use.
                if (!SelectedSystem.IsESeries())
                {
                    return "Aggregates";
                }
                else
                {
                    return "Volume Groups";
                }
            }
        }

        /// <summary>
        /// <para>Determines whether the select controller chassis supports
        /// internal disks.</para>
        /// </summary>
        /// <returns>
        /// <c>true</c> if the internal disks are supported; otherwise <c>false</c>.
        /// </returns>
        public Visibility SupportInternalDisks
        {
            get
            {
                // The getter also clears the selection when no internal disk choices exist, so a
                // stale choice from an earlier platform is dropped when visibility is read.
                if (this.SupportedInternalDisks.Count == 0)
                {
                    selectedInternalDisk = null;
                    ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("SelectedInternalDisk");
                }

                if (this.SupportedInternalDisks.Count > 0)
                {
                    return Visibility.Visible;
                }

                // Hidden rather than Collapsed, so the control keeps its layout space.
                return Visibility.Hidden;
            }
        }
                
        /// <summary>
        /// Gets or sets the boolean value as for the visibility
        /// of the internal disk selection on the combo box for C300
        /// </summary>
        /// <returns>
        /// <c>true</c> if the internal number of disks selection
        /// is visible; otherwise <c>false</c>.
        /// </returns>
        public Visibility ShowInternalDiskNumber
        {
            get
            {
                // Reads the backing field, so the count control hides as soon as the selection is
                // cleared.
                if (selectedInternalDisk == null)
                {
                    return Visibility.Hidden;
                }

                return Visibility.Visible;
            }
        }

        /// <summary>
        /// <para>
        /// Gets the maximum internal disks allowed for the chassis.
        /// </para>
        /// </summary>
        /// <returns>
        /// The maximum internal disks allowed.
        /// </returns>
        public int MaxInternalDisks
        {
            get
            {
                // A system that is not embedded allows no internal disks, so the getter returns 0.
                if (SelectedSystem.IsEmbedded())
                {
                    // Platform specific check, only support D-Series/C-Series now
                    if (SelectedSystem.BoundPlatformIfKnown.PlatformModelRow.IsESeries() &&
                        SelectedInternalDisk != null)
                    {
                        // For IsESeries platforms the limit depends on the chosen drive: its first
                        // drive row leads to the bound shelf-drive row for the selection's shelf,
                        // then to the platform OS row for the current bound platform, whose
                        // MaxEmbeddedDriveCount is returned; each Single throws unless exactly one
                        // row matches.
                        var row = SelectedInternalDisk.DriveRow.First().Item1;
                        var shelfDriveRow = row.GetBoundShelfDriveRows()
                            .Single(b => b.ShelfRow == SelectedInternalDisk.ShelfRow);

                        var platformShelfDriveRow = shelfDriveRow.GetBoundPlatformOsShelfDriveRows();
                        return platformShelfDriveRow
                            .Single(b => b.BoundPlatformOSRow ==
                                SelectedSystem.BoundPlatformIfKnown)
                            .MaxEmbeddedDriveCount;
                    }

                    // Other embedded platforms, or no selection, use the platform-wide
                    // MaxEmbeddedDriveCount.
                    return SelectedSystem.BoundPlatformIfKnown.PlatformModelRow.MaxEmbeddedDriveCount;
                }

                return 0;
            }
        }

        /// <summary>
        /// Maps each command to its handler; called once from the constructor.
        /// </summary>
        private void AttachCommands()
        {
            DeleteCommand = new ComposableCommand(DeleteButtonPressed);
            EditNameCommand = new ComposableCommand(EditNamePressed);
            TextBoxDoubleClickCommand = new ComposableCommand(MouseDoubleClick);
            LostFocusCommand = new ComposableCommand(LostFocus);
        }

        /// <summary>
        /// Platforms offered in the platform ComboBox; once created, GetSupportedPlatform edits
        /// this same collection in place.
        /// </summary>
        public ObservableCollection<GaldaLor.Synergy.Data.DM.PlatformModelRow> SupportedPlatforms { get; 
            private set; }

        /// <summary>
        /// SupportInternalDisks and ShowInternalDiskNumber are both computed from this list or the
        /// selection it drives.
        /// </summary>
        [AlsoNotifyForDerivedProperties("SupportInternalDisks", "ShowInternalDiskNumber")]
        public ObservableCollection<Bldg.ShelfConfigProxy> SupportedInternalDisks { get; 
            private set; }

        /// <summary>
        /// Bound platform OS rows offered for the selected platform; filled by
        /// GetSupportedBoundPlatformBasedOnPlatformAndDrives.
        /// </summary>
        public ObservableCollection<D.BoundPlatformOSRow> SupportedBoundPlatform { get; 
            private set; }

        public ShelfSummaryViewModel SelectedShelfGroups { get; set; }

        /// <summary>
        /// Still called by AccomodateChangesRaisedByBoundPlatformUpdate to update the cards after a
        /// platform change.
        /// </summary>
        [Obsolete("Not Implemented")]
        public PCICardViewModel SelectedPCICards { get; set; }

        public AggregateViewModel SelectedAggregates { get; set; }

        /// <summary>
        /// Either ESeriesOptionsViewModel or OntapOptionsViewModel, chosen once in the constructor;
        /// its property changes reach HandleOptionChanges.
        /// </summary>
        public OptionsViewModelBase SelectedOptions { get; set; }

        #region Commands
        /// <summary>
        /// <para>
        /// Gets or sets the delete command.
        /// </para>
        /// </summary>
        public ComposableCommand DeleteCommand { get; private set; }
        #endregion

        public bool IsSelected { get; set; }

        /// <summary>
        /// Platform picture, set by UpdateImage from the bound platform.
        /// </summary>
        public object Image { get; set; }

        public StorageSummaryViewModel StorageSummary { get; private set; }

        /// <summary>
        /// Owning workspace; supplies settings, the summary reporter, the result summary and the
        /// list of sibling system view models.
        /// </summary>
        public SWBWorkspaceViewModel WorkSpaceViewMode { get; private set; }

        public bool IsExpanded { get; set; }

        /// <summary>
        /// Replaced on each UpdateSystemSummaryView; other system view models read its
        /// SpareDiskStatus during the cross-system spare merge.
        /// </summary>
        public ReportSummary SystemReportSummary { get; private set; }

        public string StorageSystemName
        {
            get
            {
                var storageSystemName = string.Empty;

                // Joins controller names with a backslash in controller order; controllers named a
                // and b give a\b, and a single controller gives just its name.
                SelectedSystem.Controllers.ToList().ForEach
                    (c => storageSystemName = ((storageSystemName.Length == 0) ?
                    c.Name : string.Format
                                 ("{0}\\{1}", storageSystemName,
                                 c.Name)));

                return storageSystemName;
            }

            set
            {
                // With two controllers, the value is split on the backslash. A value without a
                // backslash keeps the name of the second controller.
                if (SelectedSystem.Controllers.ElementAtOrDefault(1) != null)
                {
                    // For example, with two controllers the value x\y renames them x and y, while
                    // x renames only the first; SelectedSystem.Name always receives the whole
                    // value.
                    var convertToArray = value.Split('\\');
                    SelectedSystem.Controllers.First().Name = convertToArray.ElementAt(0);
                    SelectedSystem.Controllers.ElementAtOrDefault(1).Name
                        = convertToArray.ElementAtOrDefault(1) ?? SelectedSystem.Controllers.ElementAt(1).Name;
                }
                else
                {
                    // With one controller the whole value, backslash included, becomes its name.
                    SelectedSystem.Controllers.First().Name = value;
                }
                SelectedSystem.Name = value;
                // Each name assignment turns editing off again.
                CanEditName = false;
            }
        }

        private bool canEditName = false;
        public bool CanEditName
        {
            get { return canEditName; }
            set { canEditName = value; }
        }


        public ComposableCommand EditNameCommand { get; private set; }

        public ComposableCommand TextBoxDoubleClickCommand { get; private set; }

        /// <summary>
        /// Opens the name dialog through the mediator, passing this view model; the change
        /// notification lets the header show the current joined controller names.
        /// </summary>
        public void EditNamePressed()
        {
            // Create the openEditStorageSystemNameViewModel and notify the mediator.
            Mediator.Instance.NotifyColleagues(ViewModelMessages.ShowStorageNameEditDialog, new EditStorageSystemNameViewModel(this));
            ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("StorageSystemName");
        }

        public ComposableCommand LostFocusCommand { get; private set; }

        /// <summary>
        /// Focus leaving the name box returns it to read-only.
        /// </summary>
        public void LostFocus()
        {
            TextReadOnly = true;
        }

        public decimal ImageOpacity { get; set; }

        private bool textReadOnly = true;
        public bool TextReadOnly
        {
            get { return textReadOnly; }
            set { textReadOnly = value; }
        }

        /// <summary>
        /// A double click on the name box opens the same edit dialog as the edit command.
        /// </summary>
        private void MouseDoubleClick()
        {
            EditNamePressed();
        }

        public void DeleteButtonPressed()
        {
            // Confirmation is asked only when the system has drives; a system without drives is
            // deleted at once, and answering No leaves it untouched.
            if (SelectedSystem.AllDrives != null && SelectedSystem.AllDrives.Count > 0 &&
                MessageBox.Show("Storage has been configured on the system. Are you sure you want to delete the Storage System?",
                    "Delete", MessageBoxButton.YesNo) == MessageBoxResult.No)
            {
                return;
            }

            SelectedSystem.Delete();
        }

        public D.PlatformModelRow SelectedPlatform
        {
            get { return selectedPlatform; }
            set
            {
                // The new value is stored first; each rejection below calls revertSelection, which
                // restores origValue at ContextIdle priority, after the current binding update has
                // completed, and raises the change so the ComboBox shows the old platform again.
                var origValue = selectedPlatform;
                selectedPlatform = value;
                // A null value is stored with no checks and no rebuild.
                if (value != null)
                {
                    // Restore the previous selection once the UI is idle.
                    Action revertSelection = () =>
                        Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            selectedPlatform = origValue;
                            ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("SelectedPlatform");
                        }), DispatcherPriority.ContextIdle, null);

                    // Moving to a platform where IsVSeriesSystem is true from one where it is
                    // false needs confirmation through IsContinueIfVSeries; a refusal reverts.
                    if (value.IsVSeriesSystem() &&
                        !SelectedSystem.BoundPlatformIfKnown.PlatformModelRow.IsVSeriesSystem() &&
                        !SWBWorkspaceViewModel.IsContinueIfVSeries())
                    {
                        revertSelection();
                        return;
                    }

                    // Changing the platform can drop the embedded shelf, so the change is refused
                    // when its drives cannot be deleted under the current automatic aggregate
                    // setting.
                    var deleteHelper = new DriveDeleteHelper(SelectedSystem, GetAutoBuildAggrSetting());
                    if (GetEmbededShelves().Count() > 0 &&
                        !deleteHelper.CanDriveDeleted(GetEmbededShelves().ToList(), GetEmbededShelves().Count()))
                    {
                        revertSelection();
                        return;
                    }

                    // With automatic aggregate building off, any manually created aggregate blocks
                    // the change; the message names volume groups for IsESeries systems.
                    var autoAggregateBuild = WorkSpaceViewMode.MySWBSetting
                        .GetSystemAutoAggrBuildSetting(SelectedSystem).AutoAggregateBuild;
                    if (!autoAggregateBuild && SelectedSystem.HasManualCreatedAggregate(autoAggregateBuild))
                    {
                        var aggregateTerm = SelectedSystem.IsESeries() ? "volume group" : "aggregate";
                        MessageBox.Show(string.Format("Model can not be changed since non-auto {0} exist!", aggregateTerm),
                            "Invalid Operation");
                        revertSelection();
                        return;
                    }

                    // Passing true clears and refills the bound platform list for the new platform
                    // and reselects a bound platform, which runs the SelectedBoundPlatform setter
                    // and its full system update.
                    GetSupportedBoundPlatformBasedOnPlatformAndDrives(value, true);
                    UpdateImage();
                }
            }
        }

        public D.BoundPlatformOSRow SelectedBoundPlatform
        {
            // Reads and writes go straight to the system's BoundPlatformIfKnown; there is no
            // separate backing field.
            get { return SelectedSystem.BoundPlatformIfKnown; }
            set
            {
                if (value != null)
                {
                    // As in SelectedPlatform, the value is applied first and revertSelection
                    // restores oldValue at ContextIdle priority when the change is refused.
                    var oldValue = SelectedSystem.BoundPlatformIfKnown;
                    SelectedSystem.BoundPlatformIfKnown = value;

                    // Restore the previous bound platform once the UI is idle.
                    Action revertSelection = () =>
                        Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            SelectedSystem.BoundPlatformIfKnown = oldValue;
                            ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("SelectedBoundPlatform");
                        }), DispatcherPriority.ContextIdle, null);

                    // Only a manual aggregate with automatic building off blocks an OS change;
                    // drives are not checked here.
                    var autoAggregateBuild = GetAutoBuildAggrSetting().AutoAggregateBuild;
                    if (!autoAggregateBuild && SelectedSystem.HasManualCreatedAggregate(autoAggregateBuild))
                    {
                        var aggregateTerm = SelectedSystem.IsESeries() ? "volume group" : "aggregate";
                        MessageBox.Show(string.Format("ONTAP version can not be changed since non-auto {0} exist!", aggregateTerm),
                            "Invalid Operation");
                        revertSelection();
                        return;
                    }

                    // Assigned again before the system update so
                    // AccomodateChangesRaisedByBoundPlatformUpdate reads the new bound platform.
                    SelectedSystem.BoundPlatformIfKnown = value;
                    AccomodateChangesRaisedByBoundPlatformUpdate();
                    ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("SelectedBoundPlatform");
                }
            }
        }

        [AlsoNotifyForDerivedProperties("ShowInternalDiskNumber", "MaxInternalDisks")]
        public Bldg.ShelfConfigProxy SelectedInternalDisk
        {
            get { return selectedInternalDisk; }
            set
            {
                // When a drive type is already chosen and the embedded drives cannot be deleted,
                // the change is ignored and the old selection remains.
                var deleteHelper = new DriveDeleteHelper(SelectedSystem, GetAutoBuildAggrSetting());
                if (selectedInternalDisk != null && GetEmbededShelves().Count() > 0 &&
                    !deleteHelper.CanDriveDeleted(GetEmbededShelves().ToList(), GetEmbededShelves().Count()))
                {
                    return;
                }

                // Null sets the count to 0, which makes UpdateInternalDrives remove the embedded
                // shelves.
                if (value == null)
                {
                    numberOfInternalDisks = 0;
                }
                else
                {
                    // The field is set before MaxInternalDisks is read because that limit is
                    // looked up from the selected drive; a new drive type starts at its maximum
                    // count.
                    selectedInternalDisk = value;
                    numberOfInternalDisks = MaxInternalDisks;
                }

                // After the shelf is rebuilt the aggregate views are refreshed.
                UpdateInternalDrives(selectedInternalDisk, numberOfInternalDisks);
                SelectedAggregates.UpdateAggregateViews();
                ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("NumberOfInternalDisks");
                ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("ShowInternalDiskNumber");
            }
        }

        public int NumberOfInternalDisks
        {
            get { return numberOfInternalDisks; }
            set
            {
                var deleteHelper = new DriveDeleteHelper(SelectedSystem, GetAutoBuildAggrSetting());
                // Only a decrease needs the delete check because only it removes drives; for
                // example 12 to 8 is blocked when the embedded drives cannot be deleted, while 8
                // to 12 proceeds.
                if (value < numberOfInternalDisks &&
                    !deleteHelper.CanDriveDeleted(GetEmbededShelves().ToList(), GetEmbededShelves().Count()))
                {
                    return;
                }

                numberOfInternalDisks = value;
                UpdateInternalDrives(selectedInternalDisk, numberOfInternalDisks);
                SelectedAggregates.UpdateAggregateViews();
            }
        }

        /// <summary>
        /// The internal disk number can only be edited when all drives
        /// in the embedded shelf are of the same type.
        /// </summary>
        public bool IsInternalDiskNumberEditable
        {
            get
            {
                var embeddedShelf = SelectedSystem.GetEmbeddedShelf();
                if (embeddedShelf != null)
                {
                    // Counts distinct PhysicalModelIfKnown values: one model gives true, mixed
                    // models give false, and a shelf with no drives has zero distinct values and
                    // so gives false.
                    return embeddedShelf.Drives.Select(d => d.PhysicalModelIfKnown).Distinct().Count() == 1;
                }

                // Without an embedded shelf there is no count to edit.
                return false;
            }
        }

        private void UpdateImage()
        {
            // Picks the picture through GetPlatformImageByNameWithFallback from the platform's
            // rack units and image identifiers.
            Image = PlatformImages.GetPlatformImageByNameWithFallback(
                SelectedSystem.BoundPlatformIfKnown.PlatformModelRow.RackUnits,
                SelectedSystem.BoundPlatformIfKnown.PlatformModelRow.GetIdentifiersForImageLookups());
        }

        private ObservableCollection<D.PlatformModelRow> GetPeerPlatforms()
        {
            // Systems whose platform is IsESeries draw peers from the supported IsESeries systems;
            // all others, and a null SelectedSystem, use the workbench's supported platform list.
            if (SelectedSystem == null || !SelectedSystem.BoundPlatformIfKnown.PlatformModelRow.IsESeries())
            {
                return StorageWorkBenchSupported.GetSupportedPlatforms();
            }

            return Engine.GaldaLorSupportedPlatform.GetSupportedESeriesSystems();
        }

        public void GetSupportedPlatform()
        {
            // With a drive collection present the list is filtered against the system's shelves;
            // only a null AllDrives gets the full supported list without filtering.
            if (SelectedSystem.AllDrives != null)
            {
                if (SupportedPlatforms == null)
                {
                    SupportedPlatforms = new ObservableCollection<D.PlatformModelRow>();
                    // The selected platform is the first entry, so the ComboBox selection stays
                    // valid while the others are rebuilt.
                    SupportedPlatforms.Add(SelectedPlatform);
                }
                else
                {
                    // An existing collection is trimmed in place to just the selected platform
                    // instead of replaced, so bindings to it keep their instance; ToList iterates
                    // a copy, so removal during the loop is allowed.
                    SupportedPlatforms.ToList().ForEach(p =>
                    {
                        if (!p.Equals(SelectedPlatform))
                        {
                            SupportedPlatforms.Remove(p);
                        }
                    });
                }

                // A peer platform is added when the system has no shelf groups, or when one of its
                // bound OS rows supports every shelf group derived from the system's shelves and
                // drives; the selected platform is never added twice, and the change is announced
                // explicitly because the list was edited in place.
                var isSupported = true;
                foreach (var platform in GetPeerPlatforms().ToList())
                {
                    if (SelectedShelfGroups.ShelfGroupViews.Count > 0)
                    {
                        foreach (var boundPlatform in platform.GetBoundPlatformOSRows())
                        {
                            var shelfGroups = StorageSystemShelfGroupFactory
                                .DeriveShelfGroupFromShelvesAndDrives(SelectedSystem, false);
                            isSupported = StorageSystemShelfGroupFactory
                                .IsBoundPlatformSupportAllShelfGroupsInSystem(boundPlatform, shelfGroups);
                            // One supporting bound row is enough, so the search stops at the
                            // first.
                            if (isSupported)
                            {
                                break;
                            }
                        }
                    }

                    if (isSupported && !platform.Equals(SelectedPlatform))
                    {
                        SupportedPlatforms.Add(platform);
                    }
                }

                ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("SupportedPlatforms");
                return;
            }

            // Without a drive collection the whole supported list replaces the current one.
            SupportedPlatforms = StorageWorkBenchSupported.GetSupportedPlatforms();
        }

        private void GetSupportedBoundPlatformBasedOnPlatformAndDrives
            (D.PlatformModelRow model, bool isSelectedBoundPlatformChanged)
        {
            // The current OS release is captured before the list changes so it can be kept on the
            // new platform.
            var myONTAPReleaseRow = SelectedBoundPlatform.OperatingSystemReleaseRow;

            // A system with no drives has nothing to constrain it, so every bound row of
            // SelectedPlatform is offered.
            if (SelectedSystem.AllDrives.Count == 0)
            {
                SupportedBoundPlatform = Engine.GaldaLorSupportedPlatform.GetBoundedPlatformOSRows(SelectedPlatform, true);
                ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("SupportedBoundPlatform");
            }
            else
            {
                // A first call seeds the list with the current bound platform; later calls with
                // isSelectedBoundPlatformChanged clear it, and calls without it only add and
                // remove rows so a still-supported selection stays in place.
                if (SupportedBoundPlatform == null)
                {
                    SupportedBoundPlatform = new ObservableCollection<D.BoundPlatformOSRow>();
                    SupportedBoundPlatform.Add(SelectedBoundPlatform);
                }
                else if (isSelectedBoundPlatformChanged)
                {
                    SupportedBoundPlatform.Clear();
                }

                // Shelf groups are derived once, then each bound row for the model is kept only if
                // it supports all of them.
                var boundPlatforms = Engine.GaldaLorSupportedPlatform.GetBoundedPlatformOSRows(model, true);
                var shelfGroups = StorageSystemShelfGroupFactory
                    .DeriveShelfGroupFromShelvesAndDrives(SelectedSystem, false);
                foreach (var boundPlatform in boundPlatforms.ToList())
                {
                    var isSupported = StorageSystemShelfGroupFactory
                        .IsBoundPlatformSupportAllShelfGroupsInSystem(boundPlatform, shelfGroups);
                    if (isSupported && !SupportedBoundPlatform.Contains(boundPlatform))
                    {
                        SupportedBoundPlatform.Add(boundPlatform);
                    }
                    else if (!isSupported && SupportedBoundPlatform.Contains(boundPlatform))
                    {
                        SupportedBoundPlatform.Remove(boundPlatform);
                    }
                }
            }

            // Reselection happens when the platform changed or the current bound platform left the
            // list, and goes through the SelectedBoundPlatform setter.
            if (isSelectedBoundPlatformChanged || !SupportedBoundPlatform.Contains(SelectedBoundPlatform))
            {
                try
                {
                    // Keep the same OS release if the new platform supports it.
                    SelectedBoundPlatform = SupportedBoundPlatform
                        .Where(bp => bp.OperatingSystemReleaseRow.Version == myONTAPReleaseRow.Version)
                        .Single();
                }
                catch
                {
                    // Single throws when no row, or more than one, has the old release version, so
                    // the catch falls back to the last row, or to null for an empty list, which
                    // the setter ignores; for example, with old version V and one V row in the new
                    // list that row is chosen, and with no V row the last row is.
                    SelectedBoundPlatform = SupportedBoundPlatform.LastOrDefault();
                }
            }
        }

        /// <summary>
        /// Rebuilds the embedded shelf with the selected drive type
        /// and number of internal disks.
        /// </summary>
        private void UpdateInternalDrives
            (Bldg.ShelfConfigProxy selectedDrive, int numberOfinternalDisks)
        {
            // Zero count, no selection or a selection without drive rows all mean no internal
            // drives, so every embedded shelf is removed.
            if (numberOfinternalDisks == 0 || selectedDrive == null ||
                selectedDrive.DriveRow.Count() == 0)
            {
                CleanInternalShelf();
                return;
            }

            if (numberOfInternalDisks > 0)
            {
                // The existing embedded shelf is deleted first, so the builder below starts from a
                // system without it.
                var embededShelf = SelectedSystem.GetEmbeddedShelf();
                if (embededShelf != null)
                {
                    embededShelf.Delete();
                }

                var builder = new Bldg.StorageSystemBuilder(SelectedSystem);

                // For D-series / C-series , we are using ConfigDrive information for
                // embedded drive row for further requirement
                if (selectedDrive.DriveRow.Count() > 1)
                {
                    // A proxy with several drive rows is used as is, so each row keeps its own
                    // count and the requested number is not applied.
                    builder.WithEmbeddedShelf().Containing(selectedDrive.DriveRow, true);
                }
                else
                {
                    // A single-row proxy is rebuilt with the requested count on the same shelf
                    // row; a proxy holding (row, 12) with 8 requested becomes (row, 8).
                    var newShelf = new Tuple<D.DriveRow, int>[]
                                       {
                                           new Tuple<D.DriveRow, int>
                                           (selectedDrive.DriveRow.First().Item1, numberOfinternalDisks)
                                       };
                    var driveInfo =
                        new Bldg.ShelfConfigProxy(newShelf, selectedDrive.ShelfRow);

                    builder.WithEmbeddedShelf().Containing(driveInfo.DriveRow, true);
                }
            }

        }

        #endregion

        #region Bad Config Handling

        /// <summary>
        /// <para>
        /// Is Overlimit
        /// </para>
        /// </summary>
        /// <returns>
        /// Yes/No
        /// </returns>
        public bool CheckOverLimit()
        {
            // Either the drive count or the external shelf count exceeding its limit turns the
            // border red and makes the summary report the over-limit status.
            if (SelectedSystem.IsDriveCountExceedMaxDriveLimit() ||
                SelectedSystem.IsShelfCountExceedMaxExtShelfLimit())
            {
                BorderBrushColor = "Red";
                return true;
            }
            else
            {
                BorderBrushColor = "#0065c7";
                return false;
            }
        }

        /// <summary>
        /// Border color bound by the view; only CheckOverLimit and the constructor change it.
        /// </summary>
        public string BorderBrushColor { get; private set; }
        #endregion

        #region Result Summary
        
        // update system result sumary
        public void UpdateSystemSummaryView(object sender, PropertyChangedEventArgs e)
        {
            // A fresh summary is built on each call, then filled in order: spare status, limit
            // status, the workspace reporter, this card's summary, the workspace totals, and last
            // the cross-system spare merge.
            SystemReportSummary = DetermineReportSummary.
                                    ReportDriveCountAndCapacityPerSystem(SelectedSystem);
            
            // Spare status is filled only for OntapOptionsViewModel; for the other options type it
            // stays as the report summary produced it.
            if (SelectedOptions is OntapOptionsViewModel)
            {
                // Ontap 
                var onTapOption = (OntapOptionsViewModel)this.SelectedOptions;
                IsMeetSparePolicy(onTapOption, this.SystemReportSummary);
                
                // Without aggregates the status is the best practice level chosen in the options;
                // with aggregates it is computed from the system by
                // DetermineDiskSpareStatusForSystem.
                if (!SelectedSystem.HasAggregatesDefined())
                {
                    SystemReportSummary.SpareDiskStatus = onTapOption.BestPracticeSpareLevel.ToString();
                }
                else
                {
                    SystemReportSummary.SpareDiskStatus =
                        DetermineDiskSpareStatus.DetermineDiskSpareStatusForSystem(SelectedSystem).ToString();
                }
            }

            // CheckOverLimit also sets the border color, and its result picks the DiskStatus name
            // written as the assignment status.
            var overLimit = CheckOverLimit();
            // Update "Overlimit property"
            SystemReportSummary.DiskAssignmentStatus = overLimit ?
                Enum.GetName(typeof(DiskStatus), DiskStatus.Over_Drive_Limit) :
                Enum.GetName(typeof(DiskStatus), DiskStatus.Sufficient);

            // The workspace reporter is refreshed for this system before the workspace totals are
            // read from it below.
            WorkSpaceViewMode.SummaryReporter.RefreshSystemSummary(this.SelectedSystem);

            //update storage Summary for each system
            this.StorageSummary.BuildResult(SystemReportSummary);

            //update result summary, and constrain receive sparedisk update function.
            WorkSpaceViewMode.ResultSummary
                .BuildResult(WorkSpaceViewMode.SummaryReporter.GetAllSystemDriveCountAndCapacity());
            // Runs last because it reads the SystemReportSummary of this and the other system view
            // models.
            UpdateResultSummarySpareStatus();
        }

        /// <summary>
        /// Walks the SparesLevel values in declaration order and takes the first whose name occurs
        /// in the status text, then tests whether that level's enum value is at or above the
        /// options' best practice level; a status naming no level gives true.
        /// </summary>
        private bool IsMeetSparePolicy(OntapOptionsViewModel option, 
            ReportSummary reportSummary)
        {
            foreach (Engine.Spares.SparesLevel level in
                Enum.GetValues(typeof(Engine.Spares.SparesLevel)))
            {
                if (reportSummary.SpareDiskStatus.Contains(level.ToString()))
                {
                    return ((int)level >= (int)option.BestPracticeSpareLevel);
                }
            }

            return true;
        }

        private void UpdateResultSummarySpareStatus()
        {
            var systems = scenarioModel.StorageSystems;
            // An empty scenario leaves the workspace spare status unchanged.
            if (!scenarioModel.StorageSystems.Any())
                return;

            // Three cases: no system has aggregates, all have them, or a mix; each ends with
            // either one shared status or Mixed.
            if (systems.All(s => !s.HasAggregatesDefined()))
            {
                //if all systems do not has defined aggregate, the system summary spare policy should
                // merge all.
                if (AllSystemsHaveSameSpareStatus(false))
                {
                    // The shared status is taken from this card's SystemReportSummary.
                    WorkSpaceViewMode.ResultSummary.Summary.SpareDiskStatus =
                        SystemReportSummary.SpareDiskStatus;
                }
                else
                {
                    WorkSpaceViewMode.ResultSummary.Summary.SpareDiskStatus =
                        DiskSpareStatus.Mixed.ToString();
                }
            }
            else if (systems.All(s => s.HasAggregatesDefined()))
            {
                //if all systems have defined aggregates, the system summary spare policy should merge
                //all.
                if (AllSystemsHaveSameSpareStatus(true))
                {
                    // With all systems agreeing, the first system's computed status stands for
                    // all.
                    WorkSpaceViewMode.ResultSummary.Summary.SpareDiskStatus =
                        DetermineDiskSpareStatus.DetermineDiskSpareStatusForSystem(
                        systems.FirstOrDefault()).ToString();
                }
                else
                {
                    WorkSpaceViewMode.ResultSummary.Summary.SpareDiskStatus =
                        DiskSpareStatus.Mixed.ToString();
                }
            }
            else
            {
                // In the mixed case both groups must agree among themselves, and the computed
                // status of the first system with aggregates must contain the report status of the
                // first view model without aggregates; otherwise the result is Mixed.
                if (AllSystemsHaveSameSpareStatus(false) &&
                    AllSystemsHaveSameSpareStatus(true))
                {
                    // if some systems has been assigned for aggregates, others don't. we just use those system summary spare policy
                    if (DetermineDiskSpareStatus.DetermineDiskSpareStatusForSystem(systems.Where(s => s.HasAggregatesDefined()).FirstOrDefault()).ToString()
                        .Contains(this.WorkSpaceViewMode.SelectedSystems.Where(
                         s => !s.SelectedSystem.HasAggregatesDefined()).FirstOrDefault().SystemReportSummary.SpareDiskStatus))
                    {
                        WorkSpaceViewMode.ResultSummary.Summary.SpareDiskStatus =
                            DetermineDiskSpareStatus.DetermineDiskSpareStatusForSystem(
                            systems.Where(s => s.HasAggregatesDefined()).FirstOrDefault()).ToString();
                    }
                    else
                    {
                        WorkSpaceViewMode.ResultSummary.Summary.SpareDiskStatus =
                      DiskSpareStatus.Mixed.ToString();
                    }
                }
                else
                {
                    WorkSpaceViewMode.ResultSummary.Summary.SpareDiskStatus =
                        DiskSpareStatus.Mixed.ToString();
                }
            }

            ((IHaveOnPropertyChangedMethod)WorkSpaceViewMode.ResultSummary).OnPropertyChanged("SpareDiskStatus");
        }
        
        /// <summary>
        /// With true, systems with aggregates are compared by computed DiskSpareStatus; with false,
        /// the workspace's view models without aggregates are compared by the SparesLevel name in
        /// their report summary; an empty group passes, since All is true on an empty sequence.
        /// </summary>
        private bool AllSystemsHaveSameSpareStatus(bool hasAggrDefinedInSystems = true)
        {
            IEnumerable<M.StorageSystem> systems;
            if (hasAggrDefinedInSystems)
            {
                systems = scenarioModel.StorageSystems.Where(s => s.HasAggregatesDefined());
                // 3 cases
                if (systems.All(s => DetermineDiskSpareStatus.DetermineDiskSpareStatusForSystem(s) ==
                    DiskSpareStatus.Balanced))
                {
                    return true;
                }
                else if (systems.All(s => DetermineDiskSpareStatus.DetermineDiskSpareStatusForSystem(s) ==
                    DiskSpareStatus.Maximum_Spares))
                {
                    return true;
                }
                else if (systems.All(s => DetermineDiskSpareStatus.DetermineDiskSpareStatusForSystem(s) ==
                    DiskSpareStatus.Minimum_Spares))
                {
                    return true;
                }
                return false;
            }
            else
            {
                // This branch reads view models rather than the scenario because, for systems
                // without aggregates, the status is taken from each card's options and stored in
                // its SystemReportSummary.
                var deviceWithoutAggregates = this.WorkSpaceViewMode.SelectedSystems.Where(
                    s => !s.SelectedSystem.HasAggregatesDefined());
                //3 cases
                if (deviceWithoutAggregates.All(s => s.SystemReportSummary.SpareDiskStatus
                    == Engine.Spares.SparesLevel.Minimum.ToString()))
                {
                    return true;
                }
                else if (deviceWithoutAggregates.All(s => s.SystemReportSummary.SpareDiskStatus
                    == Engine.Spares.SparesLevel.Balanced.ToString()))
                {
                    return true;
                }
                else if (deviceWithoutAggregates.All(s => s.SystemReportSummary.SpareDiskStatus
                    == Engine.Spares.SparesLevel.Maximum.ToString()))
                {
                    return true;
                }
            }
            return false;
        }
        #endregion

        #region Option Handling

        public void HandleOptionChanges(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsHotSpareSliderEnabled" ||
                e.PropertyName == "IsSyncMirrorOptionEnabled" ||
                e.PropertyName == "ShowRaidSizeManualSlider")
            {
                // This change raised by UI slider control, so just return and
                // wait return from UI; This avoid unnecessary SystemSummary
                // refresh and reduce the time to obtain drive counts from Model layer
                // as ViewModel use Model layer objects
                return;
            }

            // Automatic aggregates are rebuilt first, when enabled, so the summary below counts
            // the rebuilt ones.
            if (e.PropertyName == "BestPracticeSpareLevel")
            {
                RecreateAggregatesIfAutoAggregateCreationIsTrue();
            }

            UpdateSystemSummaryView(sender, e);
        }

        #endregion

        #region Synchronization Handling
        /// <summary>
        /// Reconciles the system with its new bound platform in order: controllers, onboard ports,
        /// cards, NVRAM card and automatic aggregates, then internal disk choices and
        /// license-driven options.
        /// </summary>
        public void AccomodateChangesRaisedByBoundPlatformUpdate()
        {
            // operations triggered by Single/Dual switch.
            if (SelectedSystem.BoundPlatformIfKnown.PlatformModelRow.GetControllerCount() == 1
                && SelectedSystem.HasTwoControllers)
            {
                // Moving to a single-controller platform folds the second controller into the
                // first: each of its aggregates is renamed on a name clash, moved with its drives
                // to the first controller and loses dedicated root status, before the second
                // controller is deleted.
                var primaryController = this.SelectedSystem.Controllers.FirstOrDefault();
                var secondController = this.SelectedSystem.Controllers.Last();
                foreach (var aggregate in secondController.Aggregates.ToList())
                {
                    //If we deleting secondControll and both contans same aggr name. update aggr name.
                    if (primaryController.IsAggrNameExisted(aggregate.Name))
                    {
                        // When both controllers already use the same aggregate name, the moved
                        // aggregate takes the next name GetNextUncontestedAggregateName yields for
                        // the aggr prefix.
                        aggregate.Name = primaryController.GetNextUncontestedAggregateName("aggr");
                    }

                    aggregate.Controller = primaryController;
                    aggregate.IsDedicatedRoot = false;
                    aggregate.Drives.ToList().ForEach((d) => { d.OwningController = primaryController; });
                }
                // Views are refreshed while both controllers still exist, then the emptied second
                // controller is deleted and the joined name changes.
                this.SelectedAggregates.UpdateAggregateViews();
                
                secondController.Delete();
                ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("StorageSystemName");
            }
            else if (SelectedSystem.BoundPlatformIfKnown.PlatformModelRow.GetControllerCount() == 2
                && !SelectedSystem.HasTwoControllers)
            {
                // Moving to a two-controller platform adds a controller named from the scenario
                // and tied to this system through its StorageSystem property.
                var c = new Ctlr();
                c.Name = Bldg.DetermineNewControllerName.DetermineControllerName(this.scenarioModel);
                c.StorageSystem = this.SelectedSystem;
                ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("StorageSystemName");
            }

            //triggered by upgrade.
            UpdateOnBoardPorts();

            // The Cards tab takes the new platform's slot count (before the NVRAM card is placed).
            SelectedPCICards.UpdatePCICards();

            //Add nvram card as upgrade will cause the nvarm chage, which may influence aggr issue.
            Bldg.AddsNvramPciCard.AddNvramCard(this.SelectedSystem);

            //re-create the aggregates after all system change.
            RecreateAggregatesIfAutoAggregateCreationIsTrue();

            // Choices are reloaded for the new bound platform, and a selection whose drive rows
            // match no new choice is cleared; the field is written directly, so the embedded shelf
            // itself is not rebuilt here.
            SupportedInternalDisks =
                SelectedSystem.BoundPlatformIfKnown.GetInternalShelfConfigProxy();

            // If there is no internal disk equal, set selected to none.
            if (selectedInternalDisk == null || !SupportedInternalDisks.ToList().Any(d =>
                d.DriveRow.Equals(selectedInternalDisk.DriveRow)))
            {
                selectedInternalDisk = null;
            }
            
            ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("SelectedInternalDisk");
            ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("SupportedInternalDisks");
            ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("SupportInternalDisks");
            ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("ShowInternalDiskNumber");
            ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("MaxInternalDisks");
            ((IHaveOnPropertyChangedMethod)SelectedAggregates).OnPropertyChanged("IsPartnerVisible");

            // For IsMetroCluster platforms each controller gets the local_syncmirror license set
            // to yes, before the sync mirror option status is refreshed below.
            if (SelectedSystem.BoundPlatformIfKnown.PlatformModelRow.IsMetroCluster())
            {
                foreach (var controller in SelectedSystem.Controllers)
                {
                    controller.Licenses["local_syncmirror"] = "yes";
                }
            }

            //sync mirror checkbox set need this method. 
            if (SelectedOptions is OntapOptionsViewModel)
            {
                ((OntapOptionsViewModel)SelectedOptions).SetSyncmirrorOptionStatus();
            }
        }

        /// <summary>
        /// Rebuilds the motherboard ports of each controller
        /// for the current platform.
        /// </summary>
        private void UpdateOnBoardPorts()
        {
            // Reads motherboard port information once for the current platform and applies it to
            // every controller.
            var portsInfo = Engine.DecodesPlatformPortInformation.GetMotherboardPortInformation(SelectedSystem.BoundPlatformIfKnown.PlatformModelRow);
            this.SelectedSystem.Controllers.ToList().ForEach(c =>
                UpdateOnBoardPortsOnController(c, portsInfo));
        }

        private void UpdateOnBoardPortsOnController(Ctlr controller, 
            IEnumerable<Engine.PortInformation> portsInfo)
        {
            // The card in slot 0 holds the onboard ports; SingleOrDefault throws if more than one
            // card sits in slot 0.
            var onBoardCard = controller.Cards.Where(card => card.Slot == 0).SingleOrDefault();
            if (onBoardCard != null)
            {
                // Existing ports are all deleted, then one is created per entry in portsInfo, so
                // ports of the old platform do not remain.
                onBoardCard.Ports.DeleteAll();

                foreach (var p in portsInfo)
                {
                    Bldg.StorageSystemBuilder.CreatePort(onBoardCard, p);
                }
            }
            else
            {
                // A controller without a slot 0 card gets a motherboard card created from the
                // platform row; portsInfo is not used in this branch.
                Bldg.StorageSystemBuilder.CreateMotherBoardCard(controller.StorageSystem.BoundPlatformIfKnown.PlatformModelRow, controller);
            }          
        }

        private void RecreateAggregatesIfAutoAggregateCreationIsTrue()
        {
            var autoAggrSetting = WorkSpaceViewMode.MySWBSetting.GetSystemAutoAggrBuildSetting(SelectedSystem);
            // Nothing happens when automatic building is off, so manual aggregates stay in place.
            if (autoAggrSetting.AutoAggregateBuild)
            {
                // Aggregates are cleared on the first and, with more than one controller, the last
                // controller, then AggregateBuilder refills the system using the setting's
                // RootAggregate value; at least one controller is expected.
                var primaryController = 
                    SelectedSystem.Controllers.FirstOrDefault();
                primaryController.Aggregates.DeleteAll();
                if (SelectedSystem.Controllers.Count > 1)
                {
                    var secondController = SelectedSystem.Controllers.Last();
                    secondController.Aggregates.DeleteAll();
                }

                var builder = new Bldg.AggregateBuilder(SelectedSystem);
                builder.FillWithAggregates(autoAggrSetting.RootAggregate);
            }
        }

        private void CleanInternalShelf()
        {
            // A null shelf collection is skipped; otherwise every embedded shelf is deleted,
            // iterating a copy of the list.
            if (this.SelectedSystem.Shelves != null)
            {
                var embededShelves = GetEmbededShelves();

                if (embededShelves.Count() > 0)
                {
                    embededShelves.ToList().ForEach(shelf => shelf.Delete());
                }
            }
        }

        private IEnumerable<Shelf> GetEmbededShelves()
        {
            // Deferred query: each enumeration rereads Shelves, so callers see shelves deleted or
            // added since it was created.
            return this.SelectedSystem.Shelves.Where(sd => sd.IsEmbedded);
        }

        #endregion

        #region Methods
        /// <summary>
        /// Checks if System name already exists.
        /// </summary>
        /// <returns></returns>
        public bool CheckIfSystemNameAlreadyExists(string hostname1, string hostname2)
        {
            // string.Equals is ordinal and case-sensitive, so names differing only in case pass
            // this check.
            if (hostname1.Equals(hostname2))
            {
                MessageBox.Show("Host name of both the controllers should be different.", "Duplicate Name", MessageBoxButton.OK, MessageBoxImage.Hand);
                return false;
            }
            // Returns false with a message at the first failing check; true means both names
            // passed.
            if (IsSystemNameExists(hostname1))
            {
                MessageBox.Show(string.Format("\"{0}\" Host name already exists in Scenario Model.", hostname1), "Duplicate Name", MessageBoxButton.OK, MessageBoxImage.Hand);
                return false;
            }
            // An empty or null second name is not checked.
            if (!string.IsNullOrEmpty(hostname2))
            {
                if (IsSystemNameExists(hostname2))
                {
                    MessageBox.Show(string.Format("\"{0}\" Host name already exists in Scenario Model.", hostname2), "Duplicate Name", MessageBoxButton.OK, MessageBoxImage.Hand);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Checks if System name already exists.
        /// </summary>
        /// <returns></returns>
        public bool IsSystemNameExists(string name)
        {
            bool duplicate = false;
            // Only controllers of the other systems are compared, so reusing this system's own
            // controller names is not flagged; the comparison is case-sensitive.
            foreach (var sys in scenarioModel.StorageSystems.Where(sys => sys != SelectedSystem))
            {
                sys.Controllers.ToList().ForEach(c =>
                {
                    if (c.Name == name)
                    {
                        duplicate = true;
                    }
                });
            }

            return duplicate;
        }

        /// <summary>
        /// Get current storage system's auto build aggregate setting.
        /// </summary>
        /// <returns></returns>
        public AutoAggregateBuildSetting GetAutoBuildAggrSetting()
        {
            return WorkSpaceViewMode.MySWBSetting.GetSystemAutoAggrBuildSetting(SelectedSystem);
        }
        #endregion

        #region ViewSync
        /// <summary>
        /// Task to run when timer is enabled.
        /// </summary>
        private void Refresh()
        {
            // Make sure (again) that the supported platforms are still appropriate.
            GetSupportedPlatform();

            // Make sure (again) that the supported Bound Platform are still appropriate.
            GetSupportedBoundPlatformBasedOnPlatformAndDrives(SelectedPlatform, false);

            // This probably should be done, as well.
            UpdateSystemSummaryView(this, null);

            // Notify that the internal disk number is now editable based on the internal disks.
            ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("IsInternalDiskNumberEditable");
        }

        /// <summary>
        /// Called when a collection we are listening to changes.
        /// </summary>
        /// <param name="managerType"></param>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        public bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            // Senders are told apart by reference against the live AllDrives collection.
            if (object.ReferenceEquals(sender, SelectedSystem.AllDrives))
            {
                // The drive collection fires updates in fast, irregular bursts,
                // so the refresh is delayed through the timer.
                delayRefreshTimer.Start();
            }
            else
            {
                // This was connected to the SelectedAggregates to allow the summary views to update after responding to notifications.
                UpdateSystemSummaryView(this, null);
            }

            // Returning true reports the event as handled to the weak event manager.
            return true;
        }
        #endregion
    }
}
