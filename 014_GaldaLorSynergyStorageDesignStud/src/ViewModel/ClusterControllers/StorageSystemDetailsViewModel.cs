/*
 * Backs the storage system details editor: it exposes the system's platform, operating-system
 * binding, embedded drive type and embedded drive count to the view, and each edit goes through an
 * undoable command. Changes coming back from the model arrive as weak events through
 * ReceiveWeakEvent, which routes them to handlers that rebuild the option lists and the embedded
 * drive state. The shared updating flag is raised while this class runs a command, so the model
 * events that command causes are not handled again here. Drive count edits are held back by a 250
 * ms timer, and drive collection changes are handled after a 10 ms timer.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Data;
using static GaldaLor.Synergy.Data.DM;
using GaldaLor.Synergy.Model.Building;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageDesignStudio.Interface.View;
using GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Navigation;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.ClusterControllers
{
    /// <summary>
    /// Editor for a StorageSystem; it can also be opened from one of the system's controllers or
    /// from a card on such a controller, and it builds the sub-editors for ports, licenses,
    /// options, PCI cards, cabinet position and FMC switches.
    /// </summary>
    [EditorIsDefault]
    public class StorageSystemDetailsViewModel : ClusterControllerViewModelBase, IDisposable, IWeakEventListener
    {
        #region Member Veriables

        /// <summary>
        /// Delays committing NumberOfInternalDrive so the value is written to the model only when
        /// the timer fires; DelayTimerExpired does the write.
        /// </summary>
        private readonly ActionTimer InternaldriveCountChangeDelayTimer;
        /// <summary>
        /// Delays re-reading the embedded shelf after the drive collection changes.
        /// </summary>
        private readonly ActionTimer InternaldriveRefreshDelayTimer;

        /// <summary>
        /// Drive type of the embedded shelf, grouped as drive model and count; null when the system
        /// has no embedded shelf.
        /// </summary>
        private ShelfConfigProxy selectedInternalDrive;
        /// <summary>
        /// Drive count shown to the user; it can run ahead of the model until the count timer
        /// fires.
        /// </summary>
        private int officialDriveCount;

        /// <summary>
        /// True while this class runs a command, so the model events raised by that command are
        /// ignored.
        /// </summary>
        private bool updating;
        /// <summary>
        /// True while SupportedInternalDisks is replaced, so a selection change pushed by the
        /// binding does not run a drive command.
        /// </summary>
        private bool updatingInternalDriveList;
        /// <summary>
        /// True while SupportedBoundPlatforms is replaced, so a selection change pushed by the
        /// binding does not rebind the platform.
        /// </summary>
        private bool updatingBoundPlatformList;

        #endregion

        #region Auto Notify Properties
        [AutoNotifyProperty]
        public StorageSystem StorageSystem { get; private set; }

        [AutoNotifyProperty]
        public StorageSystemCompatibilityInformation CompatibilityInfo { get; private set; }

        /// <summary>
        /// supported internal drives for this array
        /// </summary>
        [AutoNotifyProperty]
        public ObservableCollection<ShelfConfigProxy> SupportedInternalDisks { get; private set; }

        public ControllerOnboardPortViewModel MakeControllerOnboardPortViewModel()
        {
            return new ControllerOnboardPortViewModel(StorageSystem);
        }

        public StorageSystemLicensesViewModel MakeControllerLicensesViewModel()
        {
            return new StorageSystemLicensesViewModel(StorageSystem);
        }

        public ControllerOptionsViewModel MakeControllerOptionsViewModel()
        {
            return new ControllerOptionsViewModel(StorageSystem);
        }

        public ControllerPCICardsViewModel MakeControllerPCICardsViewModel()
        {
            return new ControllerPCICardsViewModel(StorageSystem, UndoProvider);
        }

        public ControllerCabinetPositionViewModel MakeControllerCabinetPositionViewModel()
        {
            return new ControllerCabinetPositionViewModel(StorageSystem, UndoProvider);
        }

        public FMCSwitchVewModel MakeFMCSwitchViewModel()
        {
            return new FMCSwitchVewModel(StorageSystem, UndoProvider);
        }

        public FMCSwitchPortMappingSubViewModel MakeFMCSwitchPortMappingSubViewModel()
        {
            // Uses the first controller of the system; First throws if the system has no
            // controllers.
            return new FMCSwitchPortMappingSubViewModel(StorageSystem.Controllers.First(), UndoProvider);
        }

        public FMCSwitchPortMappingViewModel MakeFMCSwitchPortMappingViewModel()
        {
            return new FMCSwitchPortMappingViewModel(StorageSystem, UndoProvider);
        }

        public static ObservableCollection<PlatformModelRow> SupportedPlatforms
        {
            get
            {
                return GaldaLorSupportedPlatform.GetGaldaLorSupportPlatform();
            }
        }

        [AutoNotifyProperty]
        public ObservableCollection<BoundPlatformOSRow> SupportedBoundPlatforms { get; set; }
        #endregion

        public StorageSystemDetailsViewModel(StorageSystem system)
            : base()
        {
            // The undo provider is taken from the system's ScenarioModel, so the system must
            // already belong to a model. The collections are filled before the listeners are
            // attached, so the initial load does not trigger the handlers.
            EditingObject = StorageSystem = system;
            UndoProvider = ((ScenarioModel)(system.Model)).UndoProvider;
            ObjectTitle = "Storage System Details";
            CompatibilityInfo = new StorageSystemCompatibilityInformation(this.StorageSystem.BoundPlatformIfKnown);
            InitializeCollections();
            InitializeInternalDriveIfExist();

            InternaldriveCountChangeDelayTimer = new ActionTimer(250, DelayTimerExpired);// by spec, the trigger delay is 250ms
            InternaldriveRefreshDelayTimer = new ActionTimer(10, InitializeInternalDriveIfExist);// delay for drive update

            AttachEvent();
        }

        public override bool DoesDisplayObjectTitle
        {
            get
            {
                return false;
            }
        }

        public StorageSystemDetailsViewModel(Controller controller)
            : this(controller.StorageSystem)
        {
        }

        public StorageSystemDetailsViewModel(Card card)
            : this((Controller)card.Controller)
        {
        }

        private void AttachEvent()
        {
            // Weak listeners keep the model from holding this view model alive; their events all
            // arrive in ReceiveWeakEvent.
            PropertyChangedEventManager.AddListener(StorageSystem, this, "BoundPlatformIfKnown");
            CollectionChangedEventManager.AddListener(StorageSystem.AllDrives, this);

            StorageSystem.Controllers.ToList().ForEach(controller => PropertyChangedEventManager.AddListener(controller, this, "Name"));
        }

        [AutoNotifyProperty]
        public IProvideUndo UndoProvider { get; private set; }

        #region Handle event

        private void StorageSystem_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A platform change made by this class is already handled by
            // AccomodateChangesRaisedByBoundPlatformUpdate; only changes from elsewhere, such as
            // an undo, rebuild the lists here.
            if (!updating && e.PropertyName == "BoundPlatformIfKnown")
            {
                InitializeCollections();
                GetSupportedInternalDrives();
                InitializeInternalDriveIfExist();

                OnPropertyChanged("SelectedPlatform");
                OnPropertyChanged("SelectedBoundPlatform");
            }
        }

        private void StorageSystem_DriveCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (!updating)
            {
                // The embedded shelf is read again after the short refresh timer instead of inside
                // the event.
                InternaldriveRefreshDelayTimer.Start();
            }
        }

        private void Controller_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A controller rename is forwarded as a StorageSystemName change on the system, so
            // views bound to the system name refresh.
            if (e.PropertyName == "Name")
            {
                ((IHaveOnPropertyChangedMethod)StorageSystem).OnPropertyChanged("StorageSystemName");
            }
        }

        #endregion

        private void InitializeCollections()
        {
            RefreshSupportedBoundPlatforms(StorageSystem.BoundPlatformIfKnown.PlatformModelRow);
            GetSupportedInternalDrives();
            DisablePCICardTabWhenNoSlotExists();
        }

        /// <summary>
        /// If the embedded shelf has no drives, the previous selection and count stay as they are;
        /// only when there is no embedded shelf at all are they reset to null and 0.
        /// </summary>
        private void InitializeInternalDriveIfExist()
        {
            var embeddedShelf = GetEmbeddedShelfIfHas();
            if (embeddedShelf != null)
            {
                if (embeddedShelf.Drives.Count() > 0)
                {
                    // it will work for the modular
                    selectedInternalDrive = GetShelfConfigProxyFromShelf(embeddedShelf);
                    officialDriveCount = embeddedShelf.Drives.Count();
                }
            }
            else
            {
                selectedInternalDrive = null;
                officialDriveCount = 0;
            }

            OnPropertyChanged("SelectedInternalDrive");
            OnPropertyChanged("NumberOfInternalDrive");
        }

        /// <summary>
        /// If it's internal systems, the shelf with IsEmbedded attribute is true is internal shelf.
        /// </summary>
        private Shelf GetEmbeddedShelfIfHas()
        {
            var shelves = from shelf in StorageSystem.Shelves
                          where (shelf.IsEmbedded)
                          select shelf;

            // SingleOrDefault returns null when no shelf is embedded and throws when more than one
            // is.
            return shelves.SingleOrDefault();
        }

        private void DisablePCICardTabWhenNoSlotExists()
        {
            if (StorageSystem.BoundPlatformIfKnown != null)
            {
                int controllerCount = StorageSystem.BoundPlatformIfKnown.PlatformModelRow.GetControllerCount();
                // Integer division; for example, 6 slots on 2 controllers gives 3 per controller,
                // while 1 slot on 2 controllers gives 0.
                int slotCountPerController = StorageSystem.BoundPlatformIfKnown.PlatformModelRow.PCISlotCount / controllerCount;

                // Counts cards in a non-zero slot on this system's controllers, so cards that are
                // already placed keep the tab open.
                var usedCards = from c in StorageSystem.Model.OfType<Card>()
                                where c.Slot != 0
                                      && c.Controller is Controller
                                      && ((Controller)c.Controller).StorageSystem == StorageSystem
                                select c;

                // The tab is disabled only when there are no slots per controller and no placed
                // cards. If there is no bound platform, the previous value is kept and only the
                // notification is raised.
                if (slotCountPerController == 0 && usedCards.Count() < 1)
                {
                    IsPCICardTabEnabled = false;
                }
                else
                {
                    IsPCICardTabEnabled = true;
                }
            }
            OnPropertyChanged("IsPCICardTabEnabled");
        }

        [AutoNotifyProperty]
        public bool IsPCICardTabEnabled { get; set; }

        #region Binding Porperty

        /// <summary>
        /// Gives bindings a reference to the view model itself.
        /// </summary>
        public StorageSystemDetailsViewModel Self
        {
            get
            {
                return this;
            }
        }

        [AutoNotifyProperty]
        public ShelfConfigProxy SelectedInternalDrive
        {
            get
            {
                return this.selectedInternalDrive;
            }
            set
            {
                // Ignored while GetSupportedInternalDrives replaces the list, so the binding's
                // reset of the selection does not change the model.
                if (!updatingInternalDriveList)
                {
                    this.selectedInternalDrive = value;
                    if (value == null)
                    {
                        this.officialDriveCount = 0;
                    }
                    else
                    {
                        this.selectedInternalDrive = value;
                        // Picking a drive type sets the count to the platform's maximum embedded
                        // drive count, and clearing it sets the count to 0.
                        this.officialDriveCount = StorageSystem.BoundPlatformIfKnown.PlatformModelRow.MaxEmbeddedDriveCount;
                    }

                    var command = new UpdateSystemInternalDriveCommand() { StorageSystem = StorageSystem, UndoProvider = UndoProvider };
                    if (command.CanExecute(value))
                    {
                        // The flag is set around Execute so the drive events raised by the command
                        // do not start the refresh timer.
                        updating = true;
                        command.Execute(value);
                        updating = false;

                    }

                    OnPropertyChanged("NumberOfInternalDrive");
                }
            }
        }

        [AutoNotifyProperty]
        public int NumberOfInternalDrive
        {
            get
            {
                return this.officialDriveCount;
            }
            set
            {
                // The new value is stored at once for display; the model changes only after the
                // count timer fires.
                SetDriveCountRequestAndStartClock(ref this.officialDriveCount, value);
            }
        }

        private void SetDriveCountRequestAndStartClock(ref int requestProperty, int value)
        {
            requestProperty = value;
            // Without a selected drive type there is nothing to size the new drives with, so the
            // timer is not started.
            if (selectedInternalDrive != null)
            {
                this.InternaldriveCountChangeDelayTimer.Start();
            }
        }

        [AutoNotifyProperty]
        public PlatformModelRow SelectedPlatform
        {
            get
            {
                return this.StorageSystem.BoundPlatformIfKnown.PlatformModelRow;
            }
            set
            {
                // The current OS release is read before the list is rebuilt, so it can be kept for
                // the new platform.
                OperatingSystemReleaseRow origOntapVersion = StorageSystem.BoundPlatformIfKnown.OperatingSystemReleaseRow;

                RefreshSupportedBoundPlatforms(value);
                var existingOSes = from bp in SupportedBoundPlatforms
                                   where bp.OperatingSystemReleaseRow == origOntapVersion
                                   select bp;

                // The current OS release is kept if the new platform offers it; otherwise the
                // highest Version is chosen. For example, with 9.1 current and the new platform
                // offering 9.0 and 9.2, 9.2 is chosen. First throws if the platform offers no
                // bound OS rows.
                if (existingOSes.Count() > 0)
                    SelectedBoundPlatform = existingOSes.First();
                else
                    SelectedBoundPlatform = (from bp in SupportedBoundPlatforms
                                             orderby bp.Version
                                             descending
                                             select bp).First();

                ReportSelectedPlatformChanged(value);
            }
        }

        [AutoNotifyProperty]
        public BoundPlatformOSRow SelectedBoundPlatform
        {
            get
            {
                // The value is read from the model, so it follows undo and changes made elsewhere.
                return this.StorageSystem.BoundPlatformIfKnown;
            }
            set
            {
                // Ignored while RefreshSupportedBoundPlatforms replaces the list.
                if (!updatingBoundPlatformList)
                {
                    AccomodateChangesRaisedByBoundPlatformUpdate(value);
                }
            }
        }
        #endregion
        #region Navigation
        [AutoNotifyProperty]
        public TimeSpan ActionDelay
        {
            get
            {
                return this.InternaldriveCountChangeDelayTimer.ActionDelay;
            }
            set
            {
                this.InternaldriveCountChangeDelayTimer.ActionDelay = value;
            }
        }

        public void AccomodateChangesRaisedByBoundPlatformUpdate(BoundPlatformOSRow boundPlatform)
        {
            var command = new UpdateSystemPlatformCommand() { StorageSystem = StorageSystem, UndoProvider = UndoProvider };
            // Nothing changes if the command refuses the binding. Otherwise compatibility info,
            // the drive type list and the embedded drive state are rebuilt for the new binding.
            if (command.CanExecute(boundPlatform))
            {
                updating = true;
                command.Execute(boundPlatform);
                updating = false;

                CompatibilityInfo = new StorageSystemCompatibilityInformation(boundPlatform);
                GetSupportedInternalDrives();
                InitializeInternalDriveIfExist();
                this.OnPropertyChanged("SelectedBoundPlatform");
            }
        }

        public override UserControl CreateView()
        {
            return new StorageSystemDetailsView();
        }

        public void ReportSelectedPlatformChanged(PlatformModelRow selectedPlatform)
        {
            DisablePCICardTabWhenNoSlotExists();
            // Registers the Name listener for each controller the system now has, then raises
            // StorageSystemName.
            StorageSystem.Controllers.ToList().ForEach(controller => PropertyChangedEventManager.AddListener(controller, this, "Name"));
            ((IHaveOnPropertyChangedMethod)StorageSystem).OnPropertyChanged("StorageSystemName");
        }
        #endregion

        #region helper
        private void GetSupportedInternalDrives()
        {
            updatingInternalDriveList = true;
            // Reads the binding through SelectedBoundPlatform, so it uses the platform currently
            // stored in the model.
            var internalShelfConfigProxies = SelectedBoundPlatform.GetInternalShelfConfigProxy();
            // Becomes null when the platform offers no internal shelf configurations.
            SupportedInternalDisks = (internalShelfConfigProxies != null) ? new ObservableCollection<ShelfConfigProxy>(internalShelfConfigProxies) : null;
            OnPropertyChanged("SupportedInternalDisks");
            updatingInternalDriveList = false;
        }
        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            // Removes the direct handlers from the system and from each of its controllers.
            StorageSystem.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(StorageSystem_PropertyChanged);
            StorageSystem.Controllers.ToList().ForEach(controller => controller.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(Controller_PropertyChanged));
        }

        #endregion

        public void StorageSystemDeleted()
        {
            OnPropertyChanged("StorageSystemExists");
        }

        /// <summary>
        /// False once the system has been removed from its model.
        /// </summary>
        public bool StorageSystemExists { get { return ((StorageSystem != null) && (StorageSystem.Model != null)); } }

        bool IWeakEventListener.ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            // An event arriving after the system has left its model reports the deletion first.
            if ((StorageSystem == null) || (StorageSystem.Model == null))
            {
                StorageSystemDeleted();
            }
            // Property changes are routed by the type of the sender; any other event is treated as
            // a drive collection change only when it comes from AllDrives.
            if ((e is PropertyChangedEventArgs) && !e.EventCanBeIgnored())
            {
                if (sender is StorageSystem)
                {
                    StorageSystem_PropertyChanged(sender, (PropertyChangedEventArgs)e);
                }
                else if (sender is Controller)
                {
                    Controller_PropertyChanged(sender, (PropertyChangedEventArgs)e);
                }
            }
            else if (object.ReferenceEquals(sender, StorageSystem.AllDrives))
            {
                StorageSystem_DriveCollectionChanged(sender, (NotifyCollectionChangedEventArgs)e);
            }
            // Returning true tells the weak event manager that the event was handled.
            return true;
        }

        #region Other Helper LBC
        private void DelayTimerExpired()
        {
            // Runs only when the requested count differs from the number of physical drives on
            // embedded shelves now in the model. The new drives are sized with the first drive
            // model of the selected type. For example, a request of 12 with 8 drives in the model
            // runs the count command with 12.
            if (officialDriveCount != GetEmbeddedDriveCount())
            {
                Tuple<DriveRow, int> dr = selectedInternalDrive.DriveRow.First();
                var command = new UpdateSystemInternalDriveCountCommand() { StorageSystem = StorageSystem, UndoProvider = UndoProvider, DriveSize = dr.Item1 };
                if (command.CanExecute(officialDriveCount))
                {
                    updating = true;
                    command.Execute(officialDriveCount);
                    updating = false;
                }
            }
        }

        private int GetEmbeddedDriveCount()
        {
            return StorageSystem.AllDrives.OfType<PhysicalDrive>().Where(d => d.Shelf.IsEmbedded).Count();
        }

        private void RefreshSupportedBoundPlatforms(PlatformModelRow platform)
        {
            updatingBoundPlatformList = true;
            // Fills the list of OS bindings for the given platform.
            SupportedBoundPlatforms = GaldaLorSupportedPlatform.GetBoundedPlatformOSRows(platform, true);
            // If the current binding belongs to this platform but is not in the list, it is added
            // so the selection can still show it.
            if (!SupportedBoundPlatforms.Contains(StorageSystem.BoundPlatformIfKnown) &&
                platform.GetBoundPlatformOSRows().Contains(StorageSystem.BoundPlatformIfKnown))
            {
                SupportedBoundPlatforms.Add(StorageSystem.BoundPlatformIfKnown);
            };
            OnPropertyChanged("SupportedBoundPlatforms");
            updatingBoundPlatformList = false;
        }

        private ShelfConfigProxy GetShelfConfigProxyFromShelf(Shelf shelf)
        {
                if (shelf != null)
                {
                    //group the drive of with same part number and account them in the shelf
                    List<Tuple<DriveRow, int>> drives = new List<Tuple<DriveRow, int>>();
                    // Groups the drives by physical model and counts each one; for example, 8
                    // drives of model A and 4 of model B give (A, 8) and (B, 4).
                    foreach (var uniqueDriveRow in shelf.Drives.Select(d => d.PhysicalModelIfKnown).Distinct())
                        drives.Add(new Tuple<DriveRow, int>(uniqueDriveRow, shelf.Drives.Where(d => d.PhysicalModelIfKnown.Equals(uniqueDriveRow)).Count()));
                    return new ShelfConfigProxy(drives, shelf.ShelfModelIfKnown);
                }
                return null;
        }
        #endregion
    }
}
