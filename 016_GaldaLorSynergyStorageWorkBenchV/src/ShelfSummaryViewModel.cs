namespace GaldaLor.Synergy.StorageWorkBench.ViewModel
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using GaldaLor.Synergy.CommonMath;
    using GaldaLor.Synergy.CommonMath.Units;
    using GaldaLor.Synergy.Core.Aspects;
    using GaldaLor.Synergy.Core.Interfaces;
    using GaldaLor.Synergy.Core.ViewModelSupport;
    using GaldaLor.Synergy.Core.ViewModelSupport.Timers;
    using GaldaLor.Synergy.Data;
    using static GaldaLor.Synergy.Data.DM;
    using GaldaLor.Synergy.Model;
    using GaldaLor.Synergy.Model.Building;
    using GaldaLor.Synergy.Model.Things;
    using GaldaLor.Synergy.StorageWorkBench.Model;
    using GaldaLor.Synergy.StorageWorkBench.Util;
    using PostSharp;

    /// <summary>
    /// View Model for storage shelf management
    /// </summary>
    [AutoNotifyPropertyChanged]
    public partial class ShelfSummaryViewModel : IWeakEventListener
    {
        /// <summary>
        /// Gets or sets the selected storage system
        /// </summary>            
        public StorageSystem SelectedStorageSystem { get; private set; }

        /// <summary>
        /// Gets or sets the list of supported shelves
        /// </summary>
        public ObservableCollection<ShelfRow> SupportedShelves { get; private set; }

        /// <summary>
        /// Gets or sets the list of shelf group views
        /// </summary>
        public ObservableCollection<ShelfGroupViewModel> ShelfGroupViews { get; private set; }

        /// <summary>
        /// Gets or sets the list of supported DS14MK2FC drives
        /// </summary>
        [AlsoNotifyForDerivedProperties("IsDS14MK2FCSupported")]
        public ObservableCollection<ShelfConfigProxy> SupportedDS14MK2FCDrives { get; private set; }

        /// <summary>
        /// Gets or sets the list of supported DS14MK4FC drives
        /// </summary>
        [AlsoNotifyForDerivedProperties("IsDS14MK4FCSupported")]
        public ObservableCollection<ShelfConfigProxy> SupportedDS14MK4FCDrives { get; private set; }

        /// <summary>
        /// Gets or sets the list of supported DS14MK2AT drives
        /// </summary>
        [AlsoNotifyForDerivedProperties("IsDS14MK2ATSupported")]
        public ObservableCollection<ShelfConfigProxy> SupportedDS14MK2ATDrives { get; private set; }

        /// <summary>
        /// Gets or sets the list of supported DS4243 drives
        /// </summary>
        [AlsoNotifyForDerivedProperties("IsDS4243Supported")]
        public ObservableCollection<ShelfConfigProxy> SupportedDS4243Drives { get; private set; }

        /// <summary>
        /// Gets or sets the list of supported 2246 drives
        /// </summary>
        [AlsoNotifyForDerivedProperties("IsDS2246Supported")]
        public ObservableCollection<ShelfConfigProxy> SupportedDS2246Drives { get; private set; }

        /// <summary>
        /// Gets or sets the list of supported DS4486 drives
        /// </summary>
        [AlsoNotifyForDerivedProperties("IsDS4486Supported")]
        public ObservableCollection<ShelfConfigProxy> SupportedDS4486Drives { get; private set; }

        /// <summary>
        /// Gets or sets the list of supported 4246 drives
        /// </summary>
        [AlsoNotifyForDerivedProperties("IsDS4246Supported")]
        public ObservableCollection<ShelfConfigProxy> SupportedDS4246Drives { get; private set; }

        /// <summary>
        /// Gets or sets the list of supported E-Series drives
        /// </summary>
        [AlsoNotifyForDerivedProperties("IsESeriesDE1600Supported")]
        public ObservableCollection<ShelfConfigProxy> SupportedESeriesDE1600Drives { get; private set; }

        /// <summary>
        /// Gets or sets the list of supported E-Series drives (DE5600)
        /// </summary>
        [AlsoNotifyForDerivedProperties("IsESeriesDE5600Supported")]
        public ObservableCollection<ShelfConfigProxy> SupportedESeriesDE5600Drives { get; private set; }

        /// <summary>
        /// Gets or sets the list of supported E-Series drives (DE6600)
        /// </summary>
        [AlsoNotifyForDerivedProperties("IsESeriesDE6600Supported")]
        public ObservableCollection<ShelfConfigProxy> SupportedESeriesDE6600Drives { get; private set; }

        /// <summary>
        /// Gets the parent storage viewmodel
        /// </summary>
        public StorageViewModel MyStorageViewModel { get; private set; }

        /// <summary>
        /// Gets the DS14MK2FC Add Shelf command
        /// </summary>
        public ComposableCommand AddDS14MK2FCShelfCommand { get; private set; }

        /// <summary>
        /// Gets the DS14MK4FC Add Shelf command
        /// </summary>
        public ComposableCommand AddDS14MK4FCShelfCommand { get; private set; }

        /// <summary>
        /// Gets the DS14MK2AT Add Shelf command
        /// </summary>
        public ComposableCommand AddDS14MK2ATShelfCommand { get; private set; }

        /// <summary>
        /// Gets the DS4243 Add Shelf command
        /// </summary>
        public ComposableCommand AddDS4243ShelfCommand { get; private set; }

        /// <summary>
        /// Gets the DS2246 Add Shelf command
        /// </summary>
        public ComposableCommand AddDS2246ShelfCommand { get; private set; }

        /// <summary>
        /// Gets the DS4486 Add Shelf command
        /// </summary>
        public ComposableCommand AddDS4486ShelfCommand { get; private set; }

        /// <summary>
        /// Gets the DS4246 Add Shelf command
        /// </summary>
        public ComposableCommand AddDS4246ShelfCommand { get; private set; }

        /// <summary>
        /// Gets or sets the Add Shelf command
        /// </summary>
        public ComposableCommand AddESeriesDE1600Command { get; private set; }

        /// <summary>
        /// Gets or sets the Add Shelf command
        /// </summary>
        public ComposableCommand AddESeriesDE5600Command { get; private set; }

        /// <summary>
        /// Gets or sets the Add Shelf command
        /// </summary>
        public ComposableCommand AddESeriesDE6600Command { get; private set; }

        /// <summary>
        /// Gets the capacity breakdown for all drive types
        /// </summary>
        public ObservableCollection<GroupedDriveCountAndCapacitySummary> DiskDriveCapacitySummary
        {
            get
            {
                // The summary is rebuilt from the system on every read. It is not cached, so
                // raising a change for this property is enough to refresh it.
                Dictionary<string, GroupedDriveCountAndCapacitySummary> returnValue = new Dictionary<string, GroupedDriveCountAndCapacitySummary>();
                GroupedDriveCountAndCapacitySummary total = new GroupedDriveCountAndCapacitySummary
                {
                    DriveDescription = "Totals",
                    DriveCountAndCapacitySummary = new DriveCountAndCapacitySummary
                    {
                        DriveCountSummary = new DriveCountSummary(0, 0),
                        MarketingCapacity_GB = (GB)0m,
                        UsableCapacity_GiB = (GiB)0m,
                    }
                };

                // If there are no drives then just add total line which is set to default(0) above
                if (SelectedStorageSystem.AllDrives == null || SelectedStorageSystem.AllDrives.Count == 0)
                {
                    returnValue.Add("Totals", total);
                    return new ObservableCollection<GroupedDriveCountAndCapacitySummary>(returnValue.Values);
                }

                IEnumerable<Tuple<DriveSummary, DriveCountAndCapacitySummary>> groupedDrives =
                    SelectedStorageSystem.GetDriveCountAndCapacitySummaryByMatchDriveGroup();
                foreach (var item in groupedDrives)
                {
                    var driveSummary = item.Item1;
                    var driveCountAndCapacitySummary = item.Item2;

                    // The row key is built only from drive type and rotational speed. Drives that
                    // differ in any other property, such as capacity, therefore share one row.
                    string description = new DriveTypeByRPM(driveSummary.DriveType.ToString(), driveSummary.RotationalSpeed_kRPM).ToString();
                    GroupedDriveCountAndCapacitySummary tuple = new GroupedDriveCountAndCapacitySummary
                    {
                        DriveDescription = description,
                        DriveCountAndCapacitySummary = driveCountAndCapacitySummary,
                    };

                    // Groups that produce the same type-and-RPM text are merged into one row. For
                    // example, groups of 1000 GB and 2000 GB with the same text give one row of
                    // 3000 GB, with their drive counts added together.
                    if (!returnValue.ContainsKey(description))
                    {
                        returnValue.Add(description, tuple);
                    }
                    else
                    {
                        // Capacities are added as decimals and cast back to the unit types,
                        // because the sum is done on the underlying decimal value.
                        decimal marketingCapacity = (decimal)returnValue[description].DriveCountAndCapacitySummary.MarketingCapacity_GB + (decimal)tuple.DriveCountAndCapacitySummary.MarketingCapacity_GB;
                        returnValue[description].DriveCountAndCapacitySummary.MarketingCapacity_GB = (GB)marketingCapacity;
                        returnValue[description].DriveCountAndCapacitySummary.DriveCountSummary += tuple.DriveCountAndCapacitySummary.DriveCountSummary;
                        decimal usableCapacity = (decimal)returnValue[description].DriveCountAndCapacitySummary.UsableCapacity_GiB + (decimal)tuple.DriveCountAndCapacitySummary.UsableCapacity_GiB;
                        returnValue[description].DriveCountAndCapacitySummary.UsableCapacity_GiB = (GiB)usableCapacity;
                    }

                    // Every group adds into the totals, whether it opened a new row or was merged
                    // into an existing one.
                    total.DriveCountAndCapacitySummary.DriveCountSummary += tuple.DriveCountAndCapacitySummary.DriveCountSummary;
                    total.DriveCountAndCapacitySummary.MarketingCapacity_GB = (GB)((decimal)total.DriveCountAndCapacitySummary.MarketingCapacity_GB + (decimal)tuple.DriveCountAndCapacitySummary.MarketingCapacity_GB);
                    total.DriveCountAndCapacitySummary.UsableCapacity_GiB = (GiB)((decimal)total.DriveCountAndCapacitySummary.UsableCapacity_GiB + (decimal)tuple.DriveCountAndCapacitySummary.UsableCapacity_GiB);
                }

                // The totals row is added after the loop, so it holds the sum over all groups.
                returnValue.Add("Totals", total);

                return new ObservableCollection<GroupedDriveCountAndCapacitySummary>(returnValue.Values);
            }
        }

        
        /// <summary>
        /// Gets a value indicating whether support for DS14-Mk2-FC is included
        /// </summary>
        public bool IsDS14MK2FCSupported
        {
            get
            {
                // True only when the list exists and has at least one entry. The matching add
                // command uses this property name to decide whether it can run.
                return !(SupportedDS14MK2FCDrives == null || SupportedDS14MK2FCDrives.Count <= 0);
            }
        }

        /// <summary>
        /// Gets a value indicating whether support for DS14-Mk4-FC is included
        /// </summary>
        public bool IsDS14MK4FCSupported
        {
            get
            {
                return !(SupportedDS14MK4FCDrives == null || SupportedDS14MK4FCDrives.Count <= 0);
            }
        }

        /// <summary>
        /// Gets a value indicating whether support for DS14-Mk2-AT is included
        /// </summary>
        public bool IsDS14MK2ATSupported
        {
            get
            {
                return !(SupportedDS14MK2ATDrives == null || SupportedDS14MK2ATDrives.Count <= 0);
            }
        }

        /// <summary>
        /// Gets a value indicating whether support for DS4243 is included
        /// </summary>
        public bool IsDS4243Supported
        {
            get
            {
                return !(SupportedDS4243Drives == null || SupportedDS4243Drives.Count <= 0);
            }
        }

        /// <summary>
        /// Gets a value indicating whether support for DS2246 is included
        /// </summary>
        public bool IsDS2246Supported
        {
            get
            {
                return !(SupportedDS2246Drives == null || SupportedDS2246Drives.Count <= 0);
            }
        }

        /// <summary>
        /// Gets a value indicating whether support for DS4486 is included
        /// </summary>
        public bool IsDS4486Supported
        {
            get
            {
                return !(SupportedDS4486Drives == null || SupportedDS4486Drives.Count <= 0);
            }
        }

        /// <summary>
        /// Gets a value indicating whether support for DS4246 is included
        /// </summary>
        public bool IsDS4246Supported
        {
            get
            {
                return !(SupportedDS4246Drives == null || SupportedDS4246Drives.Count <= 0);
            }
        }

        /// <summary>
        /// Gets a value indicating whether support for DE1600 is included
        /// </summary>
        public bool IsESeriesDE1600Supported
        {
            get
            {
                // This is the same rule as the DS checks above: null or empty means unsupported.
                return SupportedESeriesDE1600Drives != null && SupportedESeriesDE1600Drives.Any();
            }
        }

        /// <summary>
        /// Gets a value indicating whether support for DE5600 is included
        /// </summary>
        public bool IsESeriesDE5600Supported
        {
            get
            {
                return SupportedESeriesDE5600Drives != null && SupportedESeriesDE5600Drives.Any();
            }
        }

        /// <summary>
        /// Gets a value indicating whether support for DE6600 is included
        /// </summary>
        public bool IsESeriesDE6600Supported
        {
            get
            {
                return SupportedESeriesDE6600Drives != null && SupportedESeriesDE6600Drives.Any();
            }
        }

        #region Constructor
        
        /// <summary>
        /// Initializes a new instance of the ShelfSummaryViewModel class.
        /// </summary>
        public ShelfSummaryViewModel(StorageViewModel storageViewModel)
        {
            MyStorageViewModel = storageViewModel;

            // Set the working systems before creating the shelf drive collection
            SelectedStorageSystem = storageViewModel.SelectedSystem;

            CreateSupportedShelfDriveCollection();
            // With no shelves, an empty collection is used, so bindings never see null.
            if (SelectedStorageSystem.Shelves != null)
            {
                ShelfGroupViews = new ObservableCollection<ShelfGroupViewModel>(this.WrapShelfGroupViewModelEnumerable(StorageSystemShelfGroupFactory.DeriveShelfGroupFromShelvesAndDrives(SelectedStorageSystem, false)));
            }
            else
            {
                ShelfGroupViews = new ObservableCollection<ShelfGroupViewModel>();
            }
            #region Register for WeakEvents

            // Weak event managers are used so these subscriptions do not keep this view model
            // alive through the system, drive or aggregate objects.
            PropertyChangedEventManager.AddListener(SelectedStorageSystem, this, "BoundPlatformIfKnown");
            // Adding or removing drives schedules a refresh through ReceiveWeakEvent.
            CollectionChangedEventManager.AddListener(SelectedStorageSystem.AllDrives, this);
            PropertyChangedEventManager.AddListener(MyStorageViewModel.SelectedOptions, this, string.Empty);

            foreach (var controller in SelectedStorageSystem.Controllers)
            {
                // Listening is set up for the aggregate collections and for each aggregate present
                // now, so changes to them start the refresh timer.
                CollectionChangedEventManager.AddListener(controller.Aggregates, this);
                foreach (var aggregate in controller.Aggregates)
                {
                    PropertyChangedEventManager.AddListener(aggregate, this, string.Empty);
                }
            }
            #endregion

            AttachCommands();
            // The timer is created last. Its callback rebuilds ShelfGroupViews, which needs the
            // system and lists set up above.
            delayTimer = new ActionTimer(5, RefreshShelfGroupViews);
        }

        private IEnumerable<ShelfGroupViewModel> WrapShelfGroupViewModelEnumerable(ObservableCollection<ShelfGroup> shelfGroups)
        {
            // The projection is lazy. Each ShelfGroupViewModel is created when the
            // ObservableCollection constructor enumerates it.
            return new ShelfGroupViewModel[] { }.AsEnumerable()
                .Concat(from shelfGroup in shelfGroups select new ShelfGroupViewModel(shelfGroup, this));
        }
        #endregion

        #region AddShelf Command

        private ShelfConfigProxy selectedDriveType;
        /// <summary>
        /// Gets or sets the selected drive type
        /// </summary>
        public ShelfConfigProxy SelectedDriveType
        {
            get
            {
                // The getter always returns null, so a binding never shows a selection. Only the
                // setter matters: every assignment adds shelves.
                return null;
            }

            set
            {
                selectedDriveType = value;
                // A mirrored system gets two shelves of the chosen drive instead of one.
                int numberOfShelves = SelectedStorageSystem.IsMirrored() ? 2 : 1;
                CreateNewOrUpdateShelfGroup(value, numberOfShelves);
            }
        }

        /// <summary>
        /// Creates or updates the shelf grouping in the given storage model based upon the shelf and disk drive type to be added a
        /// </summary>
        /// <param name="swbDrive"> Drive </param>
        /// <param name="numberOfShelves"> Total number of shelves required.</param>
        public void CreateNewOrUpdateShelfGroup(ShelfConfigProxy swbDrive, int numberOfShelves)
        {
            // A null drive comes from an empty supported list, and in that case nothing is added.
            if (swbDrive == null)
            {
                return;
            }
            // The setting is read once, so adding the shelf and rebuilding the aggregates both use
            // the same value.
            var autoBuildSetting = GetAutoBuildAggrSetting();
            StorageSystemShelfGroupFactory.AddExternalShelfAndDrives(SelectedStorageSystem, swbDrive, numberOfShelves, autoBuildSetting);
            
            if (autoBuildSetting.AutoAggregateBuild)
            {
                // re-run the auto build aggregates after added the new shelf to the selected system
                SelectedStorageSystem.RemoveNonImportedAggregate();
                AggregateBuilder buildAggate = new AggregateBuilder(SelectedStorageSystem);
                // The root aggregate option from the setting is passed to the builder.
                buildAggate.FillWithAggregates(autoBuildSetting.RootAggregate);
            }            
        }
        #endregion

        #region Constructor Support

        private ActionTimer delayTimer;

        /// <summary>
        /// Pull a list of supported shelfs and drives to display in their panes
        /// </summary>
        private void CreateSupportedShelfDriveCollection()
        {
            // This needs BoundPlatformIfKnown to be set, which is why the constructor assigns
            // SelectedStorageSystem before calling here.
            SupportedShelves = new ObservableCollection<ShelfRow>(SelectedStorageSystem.BoundPlatformIfKnown.GetCompatibleShelves());
            // The map is rebuilt from the current platform, so a platform change brings in that
            // platform's shelf and drive combinations.
            shelfDriveMap = 
                ExtendsToProvideShelfConfigProxy.CreateShelfConfigProxyMapping(SelectedStorageSystem.BoundPlatformIfKnown);

            // The old collections are emptied before being replaced, so any view still bound to
            // the old instances shows no stale drives.
            ClearSupportedDrives();
            SupportedDS14MK2FCDrives = GetShelfSupportedDrives("DS14-Mk2-FC");
            SupportedDS14MK4FCDrives = GetShelfSupportedDrives("DS14-Mk4-FC");
            SupportedDS14MK2ATDrives = GetShelfSupportedDrives("DS14-Mk2-AT");
            SupportedDS4243Drives = GetShelfSupportedDrives("DS4243");
            SupportedDS2246Drives = GetShelfSupportedDrives("DS2246");
            SupportedDS4486Drives = GetShelfSupportedDrives("DS4486");
            SupportedDS4246Drives = GetShelfSupportedDrives("DS4246");
            SupportedESeriesDE1600Drives = GetShelfSupportedDrives("DE1600");
            SupportedESeriesDE5600Drives = GetShelfSupportedDrives("DE5600");
            SupportedESeriesDE6600Drives = GetShelfSupportedDrives("DE6600");
            // The add-shelf commands follow these flags (the notices the woven aspect derives from the lists).
            Post.Cast<ShelfSummaryViewModel, IHaveOnPropertyChangedMethod>(this).OnPropertyChanged("IsDS14MK2FCSupported");
            Post.Cast<ShelfSummaryViewModel, IHaveOnPropertyChangedMethod>(this).OnPropertyChanged("IsDS14MK4FCSupported");
            Post.Cast<ShelfSummaryViewModel, IHaveOnPropertyChangedMethod>(this).OnPropertyChanged("IsDS14MK2ATSupported");
            Post.Cast<ShelfSummaryViewModel, IHaveOnPropertyChangedMethod>(this).OnPropertyChanged("IsDS4243Supported");
            Post.Cast<ShelfSummaryViewModel, IHaveOnPropertyChangedMethod>(this).OnPropertyChanged("IsDS2246Supported");
            Post.Cast<ShelfSummaryViewModel, IHaveOnPropertyChangedMethod>(this).OnPropertyChanged("IsDS4486Supported");
            Post.Cast<ShelfSummaryViewModel, IHaveOnPropertyChangedMethod>(this).OnPropertyChanged("IsDS4246Supported");
            Post.Cast<ShelfSummaryViewModel, IHaveOnPropertyChangedMethod>(this).OnPropertyChanged("IsESeriesDE1600Supported");
            Post.Cast<ShelfSummaryViewModel, IHaveOnPropertyChangedMethod>(this).OnPropertyChanged("IsESeriesDE5600Supported");
            Post.Cast<ShelfSummaryViewModel, IHaveOnPropertyChangedMethod>(this).OnPropertyChanged("IsESeriesDE6600Supported");
        }

        /// <summary>
        /// Attaches the ViewModel Command Actions
        /// </summary>
        private void AttachCommands()
        {
            // Each command's ability to run follows the named Is...Supported property.
            // AlsoNotifyForDerivedProperties raises that property whenever the drive list is
            // replaced, so the buttons update after a platform change.
            this.AddDS14MK2FCShelfCommand = new ComposableCommand(this.DS14MK2FCButtonPressed, Post.Cast<ShelfSummaryViewModel, INotifyPropertyChanged>(this), "IsDS14MK2FCSupported");
            this.AddDS14MK4FCShelfCommand = new ComposableCommand(this.DS14MK4FCButtonPressed, Post.Cast<ShelfSummaryViewModel, INotifyPropertyChanged>(this), "IsDS14MK4FCSupported");
            this.AddDS14MK2ATShelfCommand = new ComposableCommand(this.DS14MK2ATButtonPressed, Post.Cast<ShelfSummaryViewModel, INotifyPropertyChanged>(this), "IsDS14MK2ATSupported");
            this.AddDS4243ShelfCommand = new ComposableCommand(this.DS4243ButtonPressed, Post.Cast<ShelfSummaryViewModel, INotifyPropertyChanged>(this), "IsDS4243Supported");
            this.AddDS2246ShelfCommand = new ComposableCommand(this.DS2246ButtonPressed, Post.Cast<ShelfSummaryViewModel, INotifyPropertyChanged>(this), "IsDS2246Supported");
            this.AddDS4486ShelfCommand = new ComposableCommand(this.DS4486ButtonPressed, Post.Cast<ShelfSummaryViewModel, INotifyPropertyChanged>(this), "IsDS4486Supported");
            this.AddDS4246ShelfCommand = new ComposableCommand(this.DS4246ButtonPressed, Post.Cast<ShelfSummaryViewModel, INotifyPropertyChanged>(this), "IsDS4246Supported");
            this.AddESeriesDE1600Command = new ComposableCommand(this.ESeriesDE1600ButtonPressed, Post.Cast<ShelfSummaryViewModel, INotifyPropertyChanged>(this), "IsESeriesDE1600Supported");
            this.AddESeriesDE5600Command = new ComposableCommand(this.ESeriesDE5600ButtonPressed, Post.Cast<ShelfSummaryViewModel, INotifyPropertyChanged>(this), "IsESeriesDE5600Supported");
            this.AddESeriesDE6600Command = new ComposableCommand(this.ESeriesDE6600ButtonPressed, Post.Cast<ShelfSummaryViewModel, INotifyPropertyChanged>(this), "IsESeriesDE6600Supported");
        }

        /// <summary>
        /// Handles generation of a new DS14MK2FC shelf 
        /// </summary>
        private void DS14MK2FCButtonPressed()
        {
            // This picks the proxy whose first drive has the largest marketing capacity. OrderBy
            // is stable, so among equal capacities the one listed last wins. An empty list gives
            // null, which CreateNewOrUpdateShelfGroup ignores. A proxy with an empty DriveRow
            // would make First() throw.
            this.SelectedDriveType = this.SupportedDS14MK2FCDrives.ToList().OrderBy(d => d.DriveRow.First().Item1.MarketingCapacity_GB).LastOrDefault();
        }

        /// <summary>
        /// Handles generation of a new DS14MK4FC shelf 
        /// </summary>
        private void DS14MK4FCButtonPressed()
        {
            this.SelectedDriveType = this.SupportedDS14MK4FCDrives.ToList().OrderBy(d => d.DriveRow.First().Item1.MarketingCapacity_GB).LastOrDefault();
        }

        /// <summary>
        /// Handles generation of a new DS14MK2AT shelf 
        /// </summary>
        private void DS14MK2ATButtonPressed()
        {
            this.SelectedDriveType = this.SupportedDS14MK2ATDrives.ToList().OrderBy(d => d.DriveRow.First().Item1.MarketingCapacity_GB).LastOrDefault();
        }

        /// <summary>
        /// Handles generation of a new DS4243 shelf 
        /// </summary>
        private void DS4243ButtonPressed()
        {
            this.SelectedDriveType = this.SupportedDS4243Drives.ToList().OrderBy(d => d.DriveRow.First().Item1.MarketingCapacity_GB).LastOrDefault();
        }

        /// <summary>
        /// Handles generation of a new DS2246 shelf 
        /// </summary>
        private void DS2246ButtonPressed()
        {
            this.SelectedDriveType = this.SupportedDS2246Drives.ToList().OrderBy(d => d.DriveRow.First().Item1.MarketingCapacity_GB).LastOrDefault();
        }

        /// <summary>
        /// Handles generation of a new DS4486 shelf 
        /// </summary>
        private void DS4486ButtonPressed()
        {
            this.SelectedDriveType = this.SupportedDS4486Drives.ToList().OrderBy(d => d.DriveRow.First().Item1.MarketingCapacity_GB).LastOrDefault();
        }

        /// <summary>
        /// Handles generation of a new DS4246 shelf 
        /// </summary>
        private void DS4246ButtonPressed()
        {
            this.SelectedDriveType = this.SupportedDS4246Drives.ToList().OrderBy(d => d.DriveRow.First().Item1.MarketingCapacity_GB).LastOrDefault();
        }

        /// <summary>
        /// Handles the command to add an E-Series DE1600 shelf.
        /// </summary>
        private void ESeriesDE1600ButtonPressed()
        {
            this.SelectedDriveType = this.SupportedESeriesDE1600Drives.ToList().OrderBy(d => d.DriveRow.First().Item1.MarketingCapacity_GB).LastOrDefault();
        }

        private void ESeriesDE5600ButtonPressed()
        {
            this.SelectedDriveType = this.SupportedESeriesDE5600Drives.ToList().OrderBy(d => d.DriveRow.First().Item1.MarketingCapacity_GB).LastOrDefault();
        }

        private void ESeriesDE6600ButtonPressed()
        {
            this.SelectedDriveType = this.SupportedESeriesDE6600Drives.ToList().OrderBy(d => d.DriveRow.First().Item1.MarketingCapacity_GB).LastOrDefault();
        }

        /// <summary>
        /// Clears the supported drives collection
        /// </summary>
        private void ClearSupportedDrives()
        {
            if (this.SupportedDS14MK2ATDrives != null)
            {
                this.SupportedDS14MK2ATDrives.Clear();
            }

            if (this.SupportedDS14MK2FCDrives != null)
            {
                this.SupportedDS14MK2FCDrives.Clear();
            }

            if (this.SupportedDS14MK4FCDrives != null)
            {
                this.SupportedDS14MK4FCDrives.Clear();
            }

            if (this.SupportedDS2246Drives != null)
            {
                this.SupportedDS2246Drives.Clear();
            }

            if (this.SupportedDS4243Drives != null)
            {
                this.SupportedDS4243Drives.Clear();
            }

            if (this.SupportedDS4486Drives != null)
            {
                this.SupportedDS4486Drives.Clear();
            }

            if (this.SupportedDS4246Drives != null)
            {
                this.SupportedDS4246Drives.Clear();
            }

            if (this.SupportedESeriesDE1600Drives != null)
            {
                this.SupportedESeriesDE1600Drives.Clear();
            }

            if (this.SupportedESeriesDE5600Drives != null)
            {
                this.SupportedESeriesDE5600Drives.Clear();
            }

            if (this.SupportedESeriesDE6600Drives != null)
            {
                this.SupportedESeriesDE6600Drives.Clear();
            }
        }

        /// <summary>
        /// Refreshes the display of the Shelf View.
        /// </summary>
        private void RefreshShelfGroupViews()
        {
            // A new collection instance replaces the old one instead of clearing it. The
            // property-change aspect then tells bindings to pick up the new instance.
            ShelfGroupViews = new ObservableCollection<ShelfGroupViewModel>(WrapShelfGroupViewModelEnumerable(StorageSystemShelfGroupFactory.DeriveShelfGroupFromShelvesAndDrives(SelectedStorageSystem, false)));
            // update the DiskDriveCapacitySummary
            UpdateDiskDriveCapacitySummary();
        }

        /// <summary>
        /// Updates the disk drive capacity summary.
        /// </summary>
        private void UpdateDiskDriveCapacitySummary()
        {
            // The property is computed and has no setter, so the change is raised by hand through
            // the aspect's interface to make bindings read it again.
            Post.Cast<ShelfSummaryViewModel, IHaveOnPropertyChangedMethod>(this).OnPropertyChanged("DiskDriveCapacitySummary");
        }

        /// <summary>
        /// Gets a ShelfConfigProxy collection for a specific shelf group
        /// </summary>
        /// <param name="shelfName">Shelf name</param>
        /// <returns>ShelfConfigProxy collection</returns>
        public ObservableCollection<ShelfConfigProxy> GetShelfSupportedDrives(string shelfName)
        {
            // A shelf name missing from the map gives null. The Is...Supported properties treat
            // null the same as an empty list, so that shelf's add command stays disabled.
            if (shelfDriveMap.ContainsKey(shelfName))
            {
                return GetFilteredSupportedDrives(shelfDriveMap[shelfName]);
            }

            return null;
        }

        private ObservableCollection<ShelfConfigProxy> GetFilteredSupportedDrives(ObservableCollection<ShelfConfigProxy> proxies)
        {
            // Unless end-of-availability items are to be shown, a proxy is hidden if any of its
            // drives is past its known end of availability. The filter builds a new collection,
            // while the unfiltered path returns the map's own collection.
            if (!StorageWorkBenchSupported.ShowEOA())
            {
                return new ObservableCollection<ShelfConfigProxy>
                    (proxies.Where(sd => !sd.DriveRow.Any(d => ExtendsDriveRow.IsPastKnownEndOfAvailability(d.Item1))));
            }

            return proxies;
        }

        #endregion

        #region BindingHelper

        /// <summary>
        /// Get the AutoAggregateBuildSetting of current selected storage system
        /// </summary>
        /// <returns>The AutoAggregateBuildSetting.</returns>
        private AutoAggregateBuildSetting GetAutoBuildAggrSetting()
        {
            return MyStorageViewModel.WorkSpaceViewMode.MySWBSetting.GetSystemAutoAggrBuildSetting(this.SelectedStorageSystem);
        }

        #endregion

        #region IWeakEventListener

        /// <summary>
        /// Gets or sets the Mapping between EngineeringShelf name to ShelfConfigProxy collection
        /// </summary>
        private Dictionary<string, ObservableCollection<ShelfConfigProxy>> shelfDriveMap;

        /// <summary>
        /// Responsible for handling Weak Event Notification.
        /// </summary>
        /// <param name="managerType">Unused
        /// This method signature is to satisfy the framework and may contain parameters that will otherwise not be used</param>
        /// <param name="sender">Object firing the event.</param>
        /// <param name="e">Arguments of the event.</param>
        /// <returns>a boolean that says if the change was processed.</returns>
        public bool ReceiveWeakEvent(System.Type managerType, object sender, System.EventArgs e)
        {
            // An options change only re-raises the capacity summary. It returns early, so the
            // shelf groups are not rebuilt and the timer is not started.
            if (sender is OptionsViewModelBase)
            {
                this.UpdateDiskDriveCapacitySummary();
                return true;
            }
            else if (e is PropertyChangedEventArgs && ((PropertyChangedEventArgs)e).PropertyName == "BoundPlatformIfKnown")
            {
                // If platform changed - supported drives need to updated and ShelfGroupViews needs to be refreshed
                this.CreateSupportedShelfDriveCollection();
            }
            // The timer debounces refreshes. Every drive, aggregate or platform event restarts it,
            // so a burst of changes leads to one rebuild of the shelf groups and summary after the
            // delay given to the ActionTimer, not one rebuild per event.
            delayTimer.Start();
            return true;
        }
        #endregion
    }
}
