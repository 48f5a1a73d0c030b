/*
 * Holds the options that shape one storage system's design: RAID group size limits per drive type,
 * spare drive rules, the aggregate snapshot reserve, automatic aggregate and root aggregate
 * creation, and mirroring across two drive pools. Each option is read from the policy the system
 * uses now (its own or an inherited one), and a custom value is always written to the system's own
 * policy. Automatic aggregate settings are kept in a per-system setting in the workspace and saved
 * back on every change. Turning mirroring on or off deletes or changes aggregates, moves drives
 * between pools 0 and 1, and adds or removes the mirroring license on each controller. The
 * constructor subscribes to the system's PropertyChanged event, and Dispose must be called to
 * remove that subscription.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.CommonMath.RAID;
using GaldaLor.Synergy.CommonMath.Units;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.CommonMath.Spares;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.Model.Building;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageWorkBench.Model;
using ExtendsModelObjectsToProvideBuildingBehavior = GaldaLor.Synergy.Model.Building.ExtendsModelObjectsToProvideBuildingBehavior;

namespace GaldaLor.Synergy.StorageWorkBench.ViewModel
{
    /// <summary>
    /// The explicit OnPropertyChanged calls below cast to IHaveOnPropertyChangedMethod, which the
    /// class does not declare itself, so the cast relies on the AutoNotifyPropertyChanged aspect.
    /// They are used for values that change without their own setter running.
    /// </summary>
    [AutoNotifyPropertyChanged]
    public class SelectOptionsViewModel
    {
        private readonly StorageViewModel myStorageViewModel;
        /// <summary>
        /// Holds either the inherited RAID policy or the system's own one; a non-null StorageSystem
        /// on it is what marks the RAID sizes as custom.
        /// </summary>
        private RaidPolicy raidOptions;
        /// <summary>
        /// Holds either the inherited or the system's own spare policy; unlike the RAID case,
        /// custom mode is tracked by its IsFollowBestPractice flag.
        /// </summary>
        private SpareDrivePolicy spareOptions;
        private ObservableCollection<DiskSizeBestRGSize> bestRaidSizeCollection;
        private int myFCStackSize;
        private int mySASStackSize;
        private bool isNetCabinetSelected;
        private int myCabinetCount;
        private int myCabinetMin;
        /// <summary>
        /// Per-system copy of the automatic aggregate settings; every change is written back
        /// through SetAutoAggrBuild so the workspace keeps it.
        /// </summary>
        private AutoAggregateBuildSetting autoAggrSetting;
        private StorageSystem system;
        /// <summary>
        /// Records only whether the mirroring option may be used, not whether the system is
        /// mirrored.
        /// </summary>
        private bool isSyncMirrorFlag;

        /// <summary>
        /// system must be assigned first because the policy lookups and the mirroring check read
        /// it. SetSyncmirrorOptionStatus runs last because it may turn mirroring off, and that path
        /// reads autoAggrSetting.
        /// </summary>
        public SelectOptionsViewModel(StorageViewModel storageViewModel)
        {
            system = storageViewModel.SelectedSystem;
            myStorageViewModel = storageViewModel;
            raidOptions = system.GetEffectivePolicy<RaidPolicy>();
            spareOptions = system.GetEffectivePolicy<SpareDrivePolicy>();
            bestRaidSizeCollection = new ObservableCollection<DiskSizeBestRGSize>();
            AttachToStorageSystem();
            autoAggrSetting = myStorageViewModel.WorkSpaceViewMode.MySWBSetting.GetSystemAutoAggrBuildSetting(system);
            ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("AutoCreatAggr");
            SetSyncmirrorOptionStatus();
        }

        #region Attach/Detach

        private void AttachToStorageSystem()
        {
            system.PropertyChanged += StorageSystem_PropertyChanged;
        }

        private void DettachFromStorageSystem()
        {
            system.PropertyChanged -= StorageSystem_PropertyChanged;
        }

        #endregion //Attach/Detach

        #region Properties

        [AlsoNotifyForDerivedPropertiesAttribute("ShowRaidSizeManualSlider", "ShowRaidSizeGrid")]
        public bool UseRaidSizeBestPractice
        {
            // Best practice is in effect only while the held RAID policy is not bound to this
            // system.
            get
            {
                if (raidOptions.StorageSystem != null) return false;
                return true;
            }
            set
            {
                if (value)
                {
                    // A policy only exists to delete when one is bound to this system. After
                    // deleting it, the inherited policy is fetched again so the size getters stop
                    // reading the deleted one. The three size properties are then notified because
                    // their values may now differ.
                    if (raidOptions.StorageSystem != null)
                    {
                        raidOptions.Delete();
                        raidOptions = system.GetEffectivePolicy<RaidPolicy>();
                        ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("FC_SASRaidSize");
                        ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("SATARaidSize");
                        ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("SSDRaidSize");
                    }
                }
                else
                {
                    // From here on, the size getters read the system's own RAID policy.
                    raidOptions = system.GetSystemSpecificPolicy<RaidPolicy>();
                }
            }
        }

        [AlsoNotifyForDerivedPropertiesAttribute("IsHotSpareSliderEnabled")]
        public bool UseSpareBestPractice
        {
            get
            {
                return spareOptions.IsFollowBestPractice;
            }
            set
            {
                if (value)
                {
                    if (spareOptions.StorageSystem != null)
                    {
                        spareOptions.Delete();
                        spareOptions = system.GetEffectivePolicy<SpareDrivePolicy>();
                    }
                }
                else
                {
                    // Switching to custom mode takes the system's own spare policy and clears its
                    // flag, so the getter reports false afterwards.
                    spareOptions = system.GetSystemSpecificPolicy<SpareDrivePolicy>();
                    spareOptions.IsFollowBestPractice = value;
                }
            }
        }


        public SparesLevel BestPracticeSpareLevel
        {
            get
            {
                return spareOptions.SparesLevel;
            }

            set
            {
                // Any level chosen here is stored on the system's own policy, which also replaces
                // the held spareOptions.
                spareOptions = system.GetSystemSpecificPolicy<SpareDrivePolicy>();
                spareOptions.SparesLevel = value;
            }
        }
        
        public int SnapReservedPercent
        {
            get
            {
                // The reserve is a proportion shown as a whole percent. The cast truncates, so
                // 0.057 reads as 5 and 0.05 also reads as 5.
                return (int)((decimal)system.GetEffectivePolicy<SnapShotPolicy>().ExpectedAggregateSnapReserve * 100);
            }

            set
            {
               // The value is stored on the system's own snapshot policy, so 20 becomes 0.20. It
               // is then copied to each aggregate whose name starts with "auto_aggr"; all other
               // aggregates keep their own reserve.
               var snapReserve=system.GetSystemSpecificPolicy<SnapShotPolicy>();
               snapReserve.ExpectedAggregateSnapReserve = (Proportion)((decimal)value / 100);
               var aggregates = system.Controllers.SelectMany(c => c.Aggregates);
               var autoAggrs = aggregates.Where(a => a.Name.StartsWith("auto_aggr"));
               foreach (var aggregate in autoAggrs)
               {
                   aggregate.SnapReserve= snapReserve.ExpectedAggregateSnapReserve;
               }
            }
        }

        public int MaxSATARaidGroupSize
        {
            // Uses the RAID6 bounds for the bound platform's OS release. The value is notified
            // again whenever the system raises PropertyChanged.
            get { return ExtendsDriveType.GetRAIDBounds(DriveType.SATA, RaidType.Raid6,this.system.BoundPlatformIfKnown.OperatingSystemReleaseRow).HardMaximum; }
        }

        public int MinumumSpares
        {
            get
            {
                // Reads go through the inherited policy and writes always go to the system's own
                // policy. DriveLimitPerSpare below follows the same pattern.
                return system.GetEffectivePolicy<SpareDrivePolicy>().CustomMinimumSparesPerDriveTypePerController;
            }
            set
            {
                system.GetSystemSpecificPolicy<SpareDrivePolicy>().CustomMinimumSparesPerDriveTypePerController = value;

            }
        }

        public int DriveLimitPerSpare
        {
            get
            {
                return system.GetEffectivePolicy<SpareDrivePolicy>().CustomLimitOnDrivesPerSpare;
            }
            set
            {
                system.GetSystemSpecificPolicy<SpareDrivePolicy>().CustomLimitOnDrivesPerSpare = value;

            }
        }

        /// <summary>
        /// One value covers both FC and SAS and is stored under the FC drive type. A stored limit
        /// above the RAID6 hard maximum for the current version shows the default instead. With a
        /// hard maximum of 28, a stored 30 shows the default setting, while 20 shows as 20.
        /// </summary>
        public int FC_SASRaidSize
        {
            get
            {
                var fc = raidOptions.GetCustomLimitOnRaidSizeByDriveType(DriveType.FC);
                RAIDBounds bounds = ExtendsDriveType.GetRAIDBounds(DriveType.FC, RaidType.Raid6, GetSystemVersion());
                if (fc <= bounds.HardMaximum)
                {
                    return fc;
                }
                else
                {
                    return bounds.DefaultSetting;
                }
            }
            set
            {
                // The write always goes to the system's own RAID policy, whichever policy
                // raidOptions holds.
                system.GetSystemSpecificPolicy<RaidPolicy>().SetCustomLimitOnRaidSizeByDriveType(DriveType.FC, value);

            }
        }

        /// <summary>
        /// Same clamping rule as FC_SASRaidSize, applied to the SATA limit.
        /// </summary>
        public int SATARaidSize
        {
            get
            {
                var sata = raidOptions.GetCustomLimitOnRaidSizeByDriveType(DriveType.SATA);
                RAIDBounds bounds = ExtendsDriveType.GetRAIDBounds(DriveType.SATA, RaidType.Raid6, GetSystemVersion());
                if (sata <= bounds.HardMaximum)
                {
                    return sata;
                }
                else
                {
                    return bounds.DefaultSetting;
                }
            }
            set
            {
                system.GetSystemSpecificPolicy<RaidPolicy>().SetCustomLimitOnRaidSizeByDriveType(DriveType.SATA, value);

            }
        }

        /// <summary>
        /// Same clamping rule as FC_SASRaidSize, applied to the SSD limit.
        /// </summary>
        public int SSDRaidSize
        {
            get
            {
                var ssd = raidOptions.GetCustomLimitOnRaidSizeByDriveType(DriveType.SSD);
                RAIDBounds bounds = ExtendsDriveType.GetRAIDBounds(DriveType.SSD, RaidType.Raid6, GetSystemVersion());
                if (ssd <= bounds.HardMaximum)
                {
                    return ssd;
                }
                else
                {
                    return bounds.DefaultSetting;
                }
            }
            set
            {
                system.GetSystemSpecificPolicy<RaidPolicy>().SetCustomLimitOnRaidSizeByDriveType(DriveType.SSD, value);

            }
        }

        /// <summary>
        /// The inverse of UseSpareBestPractice; it is notified through the attribute on that
        /// property.
        /// </summary>
        public bool IsHotSpareSliderEnabled
        {
            get
            {
                if (UseSpareBestPractice)
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// This and the next four properties only store their values in fields. Nothing here feeds
        /// them into the system.
        /// </summary>
        public int FCStackSize
        {
            get
            {
                return myFCStackSize;
            }
            set
            {
                myFCStackSize = value;
            }
        }

        public int SASStackSize
        {
            get
            {
                return mySASStackSize;
            }
            set
            {
                mySASStackSize = value;
            }
        }

        public bool IsNetCabinet
        {
            get
            {
                return isNetCabinetSelected;
            }
            set
            {
                isNetCabinetSelected = value;
            }
        }

        public int CabinetCount
        {
            get
            {
                return myCabinetCount;
            }
            set
            {
                myCabinetCount = value;
            }
        }

        public int CabinetMinimum
        {
            get
            {
                return myCabinetMin;
            }
            set
            {
                myCabinetMin = value;
            }
        }

        public bool AutoCreateAggr
        {
            get
            {
                return autoAggrSetting.AutoAggregateBuild;
            }

            // Turning auto creation off also clears the root aggregate option. Turning it on sets
            // the root aggregate unless the system is embedded with at most one shelf. For
            // example, an embedded system with one shelf gives false, one with two shelves gives
            // true, and a non-embedded system always gives true. RootAggr is notified because its
            // setter does not run on this path.
            set
            {
                autoAggrSetting.AutoAggregateBuild = value; 
                if (!value)
                {
                    autoAggrSetting.RootAggregate = false;
                    ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("RootAggr");
                }
                else
                {
                    bool isSW = ExtendsStorageSystem.IsEmbedded(this.system);
                    if (!isSW || (isSW && this.system.Shelves.Count >1))
                        autoAggrSetting.RootAggregate = true;
                    else
                        autoAggrSetting.RootAggregate = false;

                    ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("RootAggr");
                }
                // The setting is saved before the aggregate list re-evaluates whether aggregates
                // can be added, so that check sees the new value.
                myStorageViewModel.WorkSpaceViewMode.MySWBSetting.SetAutoAggrBuild(this.system, this.autoAggrSetting);
                myStorageViewModel.SelectedAggregates.ResetCanAddAggregate();
                
            }
        }
        

        public bool RootAggr
        {
            get
            {
                // Reads true whenever the system already has a dedicated root aggregate, even when
                // the stored setting is false.
                if (ExtendsStorageSystem.HasDedicatedRootAggr(system) ||
                    (autoAggrSetting.RootAggregate))
                    return true;
                return false;  
            }
            set
            {
                // Changes only the root option and saves it; automatic creation is left as it is.
                autoAggrSetting.RootAggregate = value;
                myStorageViewModel.WorkSpaceViewMode.MySWBSetting.SetAutoAggrBuild(this.system, this.autoAggrSetting);
            }
        }

        /// <summary>
        /// Set by SetSyncmirrorOptionStatus. It is notified explicitly because that method writes
        /// it.
        /// </summary>
        public bool IsSyncMirrorEnabled
        {
            get
            {
                return isSyncMirrorFlag;
            }
            set
            {
                isSyncMirrorFlag = value;
            }
        }

        public bool IsSyncMirror
        {
            get
            {
                // Always derived from the system itself, so it needs no backing field.
                if (ExtendsStorageSystem.IsMirrored(this.system))
                {
                    return true;
                }
                return false;
            }
            set
            {
                if (value)
                {
                    // The prompt appears only when aggregates are built by hand and at least one
                    // is unmirrored. On Cancel, the property is notified again so the bound
                    // control goes back to the unchanged value.
                    var unMirror = this.system.Controllers.SelectMany(c => c.Aggregates.Where(a => a.IsSyncMirrored == false));
                    if (AutoCreateAggr == false && unMirror.Count() > 0)
                    {
                        MessageBoxResult result = MessageBox.Show(
                            "System has unmirrored Aggregate. Click Ok to allow Synergy to delete Aggregate or click Cancel to cancel this change",
                            "Mirrored Aggregate Found", System.Windows.MessageBoxButton.OKCancel);
                        if (result == MessageBoxResult.Cancel)
                        {
                            ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("IsSyncMirror");
                            return;
                        }
                    }

                    // All aggregates are deleted on this path, with or without a prompt. Drives
                    // are then split between the two pools, and each controller gets the mirroring
                    // license.
                    ExtendsModelObjectsToProvideBuildingBehavior.DeleteAggregates(this.system);
                    myStorageViewModel.SelectedAggregates.UpdateAggregateViews();
                    ResetDrivePool(value);

                    foreach (Controller controller in this.system.Controllers)
                    {
                        controller.Licenses["local_syncmirror"] = "yes";
                    }
                }
                else
                {
                    // Turning mirroring off does anything only if the system is mirrored now.
                    if (ExtendsStorageSystem.IsMirrored(this.system))
                    {
                        var mirrored = this.system.Controllers.SelectMany(c => c.Aggregates.Where(a => a.IsSyncMirrored == true));
                        // With hand-built aggregates, the mirrored ones are kept and flagged as
                        // unmirrored after confirmation; with no mirrored ones, nothing is asked.
                        // With automatic creation, all aggregates are deleted instead.
                        if (AutoCreateAggr == false)
                        {
                            if (mirrored.Count() > 0)
                            {
                                MessageBoxResult result = MessageBox.Show(
                                    "System has mirrored Aggregate. Click Ok to allow Synergy to change Aggregate to unmirrored or click Cancel to cancel this change",
                                    "Mirrored Aggregate Found", System.Windows.MessageBoxButton.OKCancel);
                                if (result == MessageBoxResult.Cancel)
                                {
                                    ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("IsSyncMirror");
                                    return;
                                }
                                foreach (var aggregate in mirrored)
                                {
                                    aggregate.IsSyncMirrored = false;
                                }
                                myStorageViewModel.SelectedAggregates.UpdateAggregateViews();
                            }
                        }
                        else
                            ExtendsModelObjectsToProvideBuildingBehavior.DeleteAggregates(this.system);
                        
                        // Every drive in pool 1 goes back to pool 0 and is unassigned, so pool 1
                        // ends up empty.
                        var poolDrives = this.system.AllDrives.Where(d => d.Pool == 1);
                        foreach (Drive drive in poolDrives)
                        {
                            drive.Pool = 0;
                            drive.UnAssign();
                            
                        }

                        foreach (Controller controller in this.system.Controllers)
                        {
                            controller.Licenses.Remove("local_syncmirror");
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Any property change on the system re-notifies MaxSATARaidGroupSize, since that value
        /// depends on the bound platform.
        /// </summary>
        private void StorageSystem_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            HandleStorageSystemChanges();
        }

        private void HandleStorageSystemChanges()
        {
            ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("MaxSATARaidGroupSize");
        }

        /// <summary>
        /// The same collection instance lives for the whole lifetime of the view model, so bindings
        /// stay attached when its contents change.
        /// </summary>
        public ObservableCollection<DiskSizeBestRGSize> BestRaidSizeCollection
        {
            get { return bestRaidSizeCollection; }
        }


        private void RefreshRaidSizeCollection()
        {
            bestRaidSizeCollection.Clear();

            if (system.AllDrives == null)
                return;
            
            Action<IGrouping<DriveSummary, Drive>> buildCollection = 
                group =>
                {
                    var limitFinder = new AggregateLimitFinder(this.system.BoundPlatformIfKnown, group.Key);
                    var count = group.Count();
                    if (count > limitFinder.LargestPossibleDriveCount)
                    {
                        bestRaidSizeCollection.Add(new DiskSizeBestRGSize(group.Key.ToString(), limitFinder.RaidSizeBestPractice));
                    }
                    else if (count > limitFinder.SmallestPossibleDriveCount)
                    {
                        limitFinder.SelectedDriveCount = count;
                        bestRaidSizeCollection.Add(new DiskSizeBestRGSize(group.Key.ToString(), limitFinder.RaidSizeBestPractice));
                    }
                };

            system
                .AllDrives
                .GroupBy(d => d.CapacitySummary)
                .ToList()
                .ForEach(group => buildCollection(group));
        }

        /// <summary>
        /// Read-only row that pairs a drive capacity label with its best-practice RAID group size.
        /// </summary>
        public class DiskSizeBestRGSize
        {
            public DiskSizeBestRGSize(string disksize, int bestRGsize)
            {
                Disksize = disksize;
                BestRGSize = bestRGsize;
            }

            public string Disksize { get; private set; }
            public int BestRGSize { get; private set; }
        }

        #endregion Properties

        /// <summary>
        /// Shown only in custom mode. Hidden keeps the layout space, and the
        /// UseRaidSizeBestPractice attribute triggers the refresh.
        /// </summary>
        public System.Windows.Visibility ShowRaidSizeManualSlider
        {
            get
            {
                if (UseRaidSizeBestPractice)
                {
                    return System.Windows.Visibility.Hidden;
                }
                return System.Windows.Visibility.Visible;
            } 
        }

        /// <summary>
        /// Always the opposite visibility of ShowRaidSizeManualSlider.
        /// </summary>
        public System.Windows.Visibility ShowRaidSizeGrid
        {
            get
            {
                if (UseRaidSizeBestPractice)
                {
                    return System.Windows.Visibility.Visible;
                }
                return System.Windows.Visibility.Hidden;
            } 
        }
        #region Methods

        /// <summary>
        /// Removes the event subscription. Without it, the system keeps this view model reachable
        /// and keeps sending notifications to it.
        /// </summary>
        public void Dispose()
        {
            DettachFromStorageSystem();
        }

        /// <summary>
        /// Parsed OS version used to look up the bounds for the three RAID size getters.
        /// </summary>
        private OntapVersion GetSystemVersion()
        {
            return this.system.BoundPlatformIfKnown.OperatingSystemReleaseRow.GetParsedOntapVersion();
        }

        /// <summary>
        /// With mirroring, the shelves of each shelf group alternate between pools 0 and 1 in
        /// order, so three shelves get pools 0, 1, 0. Without mirroring, every drive on every shelf
        /// goes back to pool 0.
        /// </summary>
        private void ResetDrivePool(Boolean isSyncMirror = false)
        {
            if (isSyncMirror)
            {
                var poolCount = 2;
                var allshelfGroups = StorageSystemShelfGroupFactory.DeriveShelfGroupFromShelvesAndDrives(this.system, false);
                var hasOddNumberofDrives = false;
                foreach (var shelfGroup in allshelfGroups)
                {
                    int pool = 0;
                    foreach (var shelf in shelfGroup.Shelves)
                    {
                        // pool++ % 2 gives the next pool in the sequence. The copy pins this
                        // shelf's value for the lambda.
                        int tempPool = pool++%poolCount;
                        shelf.Drives.ToList().ForEach(d => d.Pool = tempPool);
                    }
                    // When a group has an odd number of shelves, a filling shelf of the first
                    // shelf's model is created and attached to the system. The shelf group views
                    // are then refreshed after the loop.
                    if (shelfGroup.NumberOfShelves%2 != 0)
                    {
                        var fillingShelf = new Shelf()
                        {
                            ShelfModelIfKnown = shelfGroup.Shelves.First().ShelfModelIfKnown
                        };

                        for (int iCarrier = 0;
                             iCarrier < fillingShelf.ShelfModelIfKnown.CarrierSlotCount;
                             iCarrier++)
                        {
                            for (int iSlot = 1;
                                 iSlot <= fillingShelf.ShelfModelIfKnown.DrivesPerCarrier;
                                 iSlot++)
                            {
                                var driveToAdd = new PhysicalDrive(shelfGroup.Drive.DriveRow)
                                {
                                    Shelf = fillingShelf,
                                    StorageSystem = this.system,
                                    ShelfSlot = iCarrier,
                                    PositionInCarrier = iSlot,
                                    Pool=1
                                };

                            }
                        }
                        fillingShelf.StorageSystem = this.system;
                        
                        hasOddNumberofDrives = true;
                    }
                }

                if (hasOddNumberofDrives)
                {
                    myStorageViewModel.SelectedShelfGroups.UpdateShelfGroupViews();
                }
            }
            else
            {
                foreach (Shelf shelf in system.Shelves)
                {
                    shelf.Drives.ToList().ForEach(d => d.Pool=0);
                }
                
            }
        }

        /// <summary>
        /// Mirroring is unavailable on embedded systems and on systems without two controllers. In
        /// that case a mirrored system is turned off through the IsSyncMirror setter, which can
        /// prompt or delete aggregates. The enabled flag is notified in every case.
        /// </summary>
        public void SetSyncmirrorOptionStatus()
        {
            if (ExtendsStorageSystem.IsEmbedded(this.system) || !this.system.HasTwoControllers)
            {
                IsSyncMirrorEnabled = false;
                if (IsSyncMirror)
                {
                    IsSyncMirror = false;
                    ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("IsSyncMirror");
                }
            }
            else
            {
                IsSyncMirrorEnabled = true;
            }
            ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("IsSyncMirrorEnabled");
        }

        #endregion Methods
    }
}
