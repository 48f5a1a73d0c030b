/*
 * Drives an options view for a single storage system, covering RAID group sizes by drive type,
 * spare rules, aggregate snapshot reserve, shelf settings and SyncMirror. Values are read from the
 * effective policies of StorageSystem and written to system-specific ones, so editing creates a
 * policy owned by the system; turning a best-practice switch on deletes that owned policy and
 * returns to the inherited one. The raidOptions and spareOptions fields keep the policy currently
 * in use for the related getters. Setters raise their own change notices after they finish, and
 * switching SyncMirror rewrites aggregates, drive pools and controller licences in one step. The
 * constructor hooks StorageSystem.PropertyChanged, which Dispose undoes.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;

using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.CommonMath.RAID;
using GaldaLor.Synergy.CommonMath.Spares;
using GaldaLor.Synergy.CommonMath.Units;

using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Core.ViewModelSupport;

using GaldaLor.Synergy.Core.Aspects;

using GaldaLor.Synergy.Model.Building;
using GaldaLor.Synergy.Model.Things;

using GaldaLor.Synergy.StorageWorkBench.Model;

namespace GaldaLor.Synergy.StorageWorkBench.ViewModel
{
    [AutoNotifyPropertyChanged]
    public partial class OntapOptionsViewModel : OptionsViewModelBase
    {
        #region fields
        /// <summary>
        /// Current RAID policy for the size getters; it has no StorageSystem when inherited and one
        /// when owned by this system, which is what UseRaidSizeBestPractice tests.
        /// </summary>
        GaldaLor.Synergy.Model.Things.RaidPolicy raidOptions;
        /// <summary>
        /// Current spare policy; swapped for the system-specific one whenever a spare switch or
        /// level is edited.
        /// </summary>
        GaldaLor.Synergy.Model.Things.SpareDrivePolicy spareOptions;
        #endregion

        #region constructor
        /// <summary>
        /// Policies are fetched before any getter can use them, and SetSyncmirrorOptionStatus comes
        /// last since it can set IsSyncMirror and so change aggregates, drives and licences.
        /// </summary>
        public OntapOptionsViewModel(StorageViewModel storageViewModel, StorageWorkbenchSettings settings) : base(storageViewModel, settings)
        {
            SpareGroupName = StorageSystem.StorageSystemName;
            raidOptions = StorageSystem.GetEffectivePolicy<GaldaLor.Synergy.Model.Things.RaidPolicy>();
            spareOptions = StorageSystem.GetEffectivePolicy<GaldaLor.Synergy.Model.Things.SpareDrivePolicy>();

            bestRaidSizeCollection = new ObservableCollection<DiskSizeBestRGSize>();

            // Every storage-system change from now on re-announces MaxSATARaidGroupSize until
            // Dispose detaches the handler.
            AttachToStorageSystem();

            OnPropertyChanged("AutoCreatAggr");
            // Settles whether SyncMirror can be offered and may switch mirroring off during
            // construction.
            SetSyncmirrorOptionStatus();
        }

        private void AttachToStorageSystem()
        {
            StorageSystem.PropertyChanged += StorageSystem_PropertyChanged;
        }

        /// <summary>
        /// Undoes AttachToStorageSystem; Dispose calls it.
        /// </summary>
        private void DettachFromStorageSystem()
        {
            StorageSystem.PropertyChanged -= StorageSystem_PropertyChanged;
        }
        #endregion

        #region properties
        /*
         * RAID Page
         * Keep track of where raidsizes are store. storage system saved custom raid = system else default
         * If UseBestPractice is true change, policy, if false change status
         */
        [AlsoNotifyForDerivedProperties("ShowRaidSizeManualSlider", "ShowRaidSizeGrid")]
        public bool UseRaidSizeBestPractice
        {
            // On exactly when the current RAID policy is not owned by any storage system.
            get { return raidOptions.StorageSystem == null; }
            set
            {
                if (value)
                {

                    // Nothing is deleted when the inherited policy is already current, so no size
                    // notices are raised in that case.
                    if (raidOptions.StorageSystem != null)
                    {
                        // Deleting the owned policy and fetching the effective one again makes the
                        // getters show inherited sizes, hence the three size notices.
                        raidOptions.Delete();
                        raidOptions = StorageSystem.GetEffectivePolicy<RaidPolicy>();
                        OnPropertyChanged("FC_SASRaidSize");
                        OnPropertyChanged("SATARaidSize");
                        OnPropertyChanged("SSDRaidSize");
                    }
                }
                else
                {
                    // Switching to the system-specific policy lets the manual slider read the same
                    // kind of policy its setters write to.
                    raidOptions = StorageSystem.GetSystemSpecificPolicy<RaidPolicy>();
                }
                // The notice the woven aspect raises after the setter.
                OnPropertyChanged("UseRaidSizeBestPractice"); OnPropertyChanged("ShowRaidSizeManualSlider"); OnPropertyChanged("ShowRaidSizeGrid");
            }
        }

        // ++++++++++ Hotspare Page setters/getters +++++++++++

        [AlsoNotifyForDerivedProperties("IsHotSpareSliderEnabled", "MinumumSpares", "DriveLimitPerSpare")]
        public bool UseSpareBestPractice
        {
            // Reads the flag on the spare policy, not whether the policy has an owner as the RAID
            // switch does.
            get { return (spareOptions.IsFollowBestPractice); }
            set
            {
                if (value)
                {
                    if (spareOptions.StorageSystem != null)
                    {
                        // Removing the owned spare policy leaves the inherited one, whose flag the
                        // getter now reports.
                        spareOptions.Delete();
                        spareOptions = StorageSystem.GetEffectivePolicy<SpareDrivePolicy>();
                    }
                }
                else
                {
                    spareOptions = StorageSystem.GetSystemSpecificPolicy<SpareDrivePolicy>();
                    // Here value is false, so the owned policy records best practice as off.
                    spareOptions.IsFollowBestPractice = value;
                }
                // The notice the woven aspect raises after the setter.
                OnPropertyChanged("UseSpareBestPractice"); OnPropertyChanged("IsHotSpareSliderEnabled"); OnPropertyChanged("MinumumSpares"); OnPropertyChanged("DriveLimitPerSpare");
            }
        }

        public SparesLevel BestPracticeSpareLevel
        {
            get { return (spareOptions.SparesLevel); }
            set
            {
                // The level is always written to the system-specific policy, and spareOptions
                // follows it so the getter shows the new level.
                spareOptions = StorageSystem.GetSystemSpecificPolicy<SpareDrivePolicy>();
                spareOptions.SparesLevel = value;
                // The notice the woven aspect raises after the setter.
                OnPropertyChanged("BestPracticeSpareLevel");
            }
        }

        public int SnapReservedPercent
        {
            get
            {
                Proportion asr = StorageSystem.GetEffectivePolicy<SnapShotPolicy>().ExpectedAggregateSnapReserve;
                // A stored proportion of 0.05 is shown as 5.
                return (int)(asr * 100);
            }
            set
            {

                SnapShotPolicy p = StorageSystem.GetSystemSpecificPolicy<SnapShotPolicy>();
                // Division by the decimal 100m keeps fractions, so 5 becomes 0.05 rather than 0
                // from integer division.
                p.ExpectedAggregateSnapReserve = (Proportion)(value / 100m);
                // Only aggregates named with the auto_aggr prefix receive the new reserve; other
                // aggregates keep theirs.
                var aggrs = from c in StorageSystem.Controllers from a in c.Aggregates where a.Name.StartsWith("auto_aggr") select a;

                foreach (var aggr in aggrs)
                {
                    aggr.SnapReserve = p.ExpectedAggregateSnapReserve;
                }
                // The notice the woven aspect raises after the setter.
                OnPropertyChanged("SnapReservedPercent");
            }
        }

        // ++++++++  SATA Raid Size ++++++

        public int MaxSATARaidGroupSize
        {
            // SATA hard maximum under RAID_4 on the bound platform, re-announced after each
            // storage-system change.
            get { return ExtendsDriveType.GetRAIDBounds(DriveType.SATA, RaidType.RAID_4, StorageSystem.BoundPlatformIfKnown).HardMaximum; }
        }

        public int MinumumSpares
        {
            get { return StorageSystem.GetEffectivePolicy<SpareDrivePolicy>().CustomMinimumSparesPerDriveTypePerController; }
            // Reads from the effective spare policy but writes to the system-specific one, so the
            // first edit creates a system-level value.
            set { this.StorageSystem.GetSystemSpecificPolicy<SpareDrivePolicy>().CustomMinimumSparesPerDriveTypePerController = value; OnPropertyChanged("MinumumSpares"); }
        }

        public int DriveLimitPerSpare
        {
            get { return StorageSystem.GetEffectivePolicy<SpareDrivePolicy>().CustomLimitOnDrivesPerSpare; }
            // Same read-effective, write-system-specific split as MinumumSpares.
            set { this.StorageSystem.GetSystemSpecificPolicy<SpareDrivePolicy>().CustomLimitOnDrivesPerSpare = value; OnPropertyChanged("DriveLimitPerSpare"); }
        }

        //  ++++++ FC and SAS RAID SIZE +++++++

        // if not the current value get it from the storage system

        public int FC_SASRaidSize
        {
            get
            {
                // Source is raidOptions, which holds either the inherited or the system-specific
                // policy depending on UseRaidSizeBestPractice.
                int originaValue = raidOptions.GetCustomLimitOnRaidSizeByDriveType(DriveType.FC_SAS);

                // To prevent giant stack size problems, 
                RAIDBounds bounds = ExtendsDriveType.GetRAIDBounds(DriveType.FC_SAS, RaidType.RAID_4, StorageSystem.BoundPlatformIfKnown);
                // Values above the platform's hard maximum are replaced by the default; e.g. a
                // stored 30 with a hard maximum of 28 shows the default setting.
                return (originaValue <= bounds.HardMaximum) ? originaValue : bounds.DefaultSetting;

            }
            // Writes target the system-specific RAID policy regardless of raidOptions, and raise
            // no notice of their own here.
            set { StorageSystem.GetSystemSpecificPolicy<RaidPolicy>().SetCustomLimitOnRaidSizeByDriveType(DriveType.FC_SAS, value); }
        }

        // ++++++++  SATA Raid Size ++++++

        public int SATARaidSize
        {
            get
            {
                int originaValue = raidOptions.GetCustomLimitOnRaidSizeByDriveType(DriveType.SATA);

                // To prevent giant stack size problems, 
                RAIDBounds bounds = ExtendsDriveType.GetRAIDBounds(DriveType.SATA, RaidType.RAID_4, StorageSystem.BoundPlatformIfKnown);
                // Clamped against the SATA bounds in the same way as the FC_SAS size.
                return (originaValue <= bounds.HardMaximum) ? originaValue : bounds.DefaultSetting;
            }
            set { StorageSystem.GetSystemSpecificPolicy<RaidPolicy>().SetCustomLimitOnRaidSizeByDriveType(DriveType.SATA, value); }
        }

        //  ++++++ SSD RAID Size ++++

        public int SSDRaidSize
        {
            get
            {
                int originaValue = raidOptions.GetCustomLimitOnRaidSizeByDriveType(DriveType.SSD);
                // To prevent giant stack size problems, 
                RAIDBounds bounds = ExtendsDriveType.GetRAIDBounds(DriveType.SSD, RaidType.RAID_4, StorageSystem.BoundPlatformIfKnown);
                // Clamped against the SSD bounds in the same way.
                return (originaValue <= bounds.HardMaximum) ? originaValue : bounds.DefaultSetting;
            }
            set { StorageSystem.GetSystemSpecificPolicy<RaidPolicy>().SetCustomLimitOnRaidSizeByDriveType(DriveType.SSD, value); }
        }

        public bool IsHotSpareSliderEnabled
        {
            get
            {
                // True exactly when spare best practice is off.
                return (UseSpareBestPractice == true) ? false : true;
            }
        }

        // ********** Shelf Options Page properties  ***********

        public int FCStackSize { get; set; }
        public int SASStackSize { get; set; }
        public bool IsNetCabinet { get; set; }
        public int CabinetCount { get; set; }
        public int CabinetMinimum { get; set; }


        #region ADDED
        public string SpareGroupName { get; set; }
        /// <summary>
        /// Set only by SetSyncmirrorOptionStatus; controls whether the view lets the user change
        /// IsSyncMirror.
        /// </summary>
        public bool IsSyncMirrorEnabled { get; set; }

        public bool IsSyncMirror
        {
            // Computed from the storage system, so a cancelled change leaves nothing to undo.
            get { return StorageSystem.IsMirrored(); }
            set
            {
                if (value)
                {
                    // Manual aggregates need confirmation before deletion; with AutoCreateAggr on
                    // they are deleted without a prompt.
                    if (!AutoCreateAggr)
                    {
                        var controllers = StorageSystem.Controllers;
                        var auggrs = controllers.SelectMany(c => c.Aggregates.Where(a => !a.IsSyncMirrored));
                        // One unmirrored aggregate on any controller is enough to prompt.
                        if (auggrs.Count() > 0)
                        {
                            MessageBoxResult result = MessageBox.Show("System has unmirrored Aggregate. Click Ok to allow Synergy to delete Aggregate or click Cancel to cancel this change",
                                "Mirrored Aggregate Found", MessageBoxButton.OKCancel);

                            if (result == MessageBoxResult.Cancel)
                            {
                                // Cancel returns early, skipping the notice at the end, so it
                                // raises its own to make a bound toggle show the unchanged state.
                                OnPropertyChanged("IsSyncMirror");
                                return;
                            }
                        }
                    }

                    // Enabling sets the snapshot reserve to 5 percent, removes all aggregates and
                    // refreshes their views before drive pools are rebuilt.
                    SnapReservedPercent = 5;
                    this.StorageSystem.DeleteAggregates();
                    parentViewModel.SelectedAggregates.UpdateAggregateViews();

                    // Drives are split into pools 0 and 1, then every controller's
                    // local_syncmirror licence is set to "yes".
                    ResetDrivePool(value);
                    foreach (var controller in StorageSystem.Controllers)
                    {
                        controller.Licenses["local_syncmirror"] = "yes";
                    }
                }
                else if (StorageSystem.IsMirrored())
                {
                    // Disabling does anything only while mirrored: manual mirrored aggregates are
                    // unmirrored in place after confirmation, and with AutoCreateAggr all
                    // aggregates are deleted.
                    if (!AutoCreateAggr)
                    {
                        var controllers = StorageSystem.Controllers;
                        var auggrs = controllers.SelectMany(c => c.Aggregates.Where(a => a.IsSyncMirrored));
                        if (auggrs.Count() > 0)
                        {
                            MessageBoxResult result = MessageBox.Show("System has mirrored Aggregate. Click Ok to allow Synergy to change Aggregate to unmirrored or click Cancel to cancel this change",
                                "Mirrored Aggregate Found", MessageBoxButton.OKCancel);

                            if (result == MessageBoxResult.Cancel)
                            {
                                OnPropertyChanged("IsSyncMirror");
                                return;
                            }
                            foreach (var aggrs in auggrs)
                            {
                                aggrs.IsSyncMirrored = false;
                            }
                            parentViewModel.SelectedAggregates.UpdateAggregateViews();
                        }

                    }
                    else
                    {
                        this.StorageSystem.DeleteAggregates();
                    }

                    // Each drive in pool 1 is moved back to pool 0 and unassigned, emptying the
                    // mirror pool.
                    var drives = StorageSystem.AllDrives.Where(d => d.Pool == 1);

                    foreach (Drive drive in drives)
                    {
                        drive.Pool = 0;
                        drive.UnAssign();
                    }

                    foreach (var controller in StorageSystem.Controllers)
                    {
                        // Drops the licence added on each controller when mirroring was enabled.
                        controller.Licenses.Remove("local_syncmirror");
                    }
                }
                // The notice the woven aspect raises after the setter.
                OnPropertyChanged("IsSyncMirror");
            }
        }

        private void StorageSystem_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // The changed property's name is not checked; every change leads to the same refresh.
            HandleStorageSystemChanges();
        }

        private void HandleStorageSystemChanges()
        {
            OnPropertyChanged("MaxSATARaidGroupSize");
        }

        public ObservableCollection<DiskSizeBestRGSize> BestRaidSizeCollection
        {
            get { return bestRaidSizeCollection; }

        }

        /// <summary>
        /// Fills one row per drive CapacitySummary: above LargestPossibleDriveCount the finder's
        /// best practice is used directly, between SmallestPossibleDriveCount (exclusive) and the
        /// largest (inclusive) SelectedDriveCount is set to the group size first, and at or below
        /// the smallest no row is added. E.g. with bounds 3 and 100, groups of 2, 40 and 150 yield
        /// no row, a size for 40 drives, and the plain best practice.
        /// </summary>
        private void RefreshRaidSizeCollection()
        {
            // Cleared rather than replaced so bindings keep the same instance.
            bestRaidSizeCollection.Clear();
            // No drive list means the collection stays empty.
            if (StorageSystem.AllDrives != null)
            {
                Action<IGrouping<CommonMath.DriveSummary, Drive>> buildCollection = group =>
                {
                    var finder = new AggregateLimitFinder(StorageSystem.BoundPlatformIfKnown, group.Key);
                    int numberOfDrives = group.Count();
                    if (numberOfDrives > finder.LargestPossibleDriveCount)
                    {
                        bestRaidSizeCollection.Add(new DiskSizeBestRGSize(group.Key.ToString(), finder.RaidSizeBestPractice));

                    }
                    else if (numberOfDrives > finder.SmallestPossibleDriveCount)
                    {
                        finder.SelectedDriveCount = numberOfDrives;
                        bestRaidSizeCollection.Add(new DiskSizeBestRGSize(group.Key.ToString(), finder.RaidSizeBestPractice));

                    }
                };

                StorageSystem
                    .AllDrives
                    .GroupBy(d => d.CapacitySummary).ToList()
                    .ForEach(group => buildCollection(group));
            }
        }

        public Visibility ShowRaidSizeManualSlider
        {
            // Slider and grid are always opposite; Hidden keeps the space each takes in the
            // layout.
            get { return (UseRaidSizeBestPractice == true) ? Visibility.Hidden : Visibility.Visible; }
        }
        public Visibility ShowRaidSizeGrid
        {
            get { return (UseRaidSizeBestPractice == true) ? Visibility.Visible : Visibility.Hidden; }
        }
        #endregion
        #endregion properties

        #region model wrapper
        #endregion model wrapper

        #region interface implementations
        #region IDispose
        /// <summary>
        /// Detaching stops the storage system's event from holding this view model through the
        /// handler.
        /// </summary>
        public void Dispose()
        {
            DettachFromStorageSystem();
        }
        #endregion
        #endregion

        #region private functions
        private OntapVersion GetSystemVersion()
        {
            // Version parsed from the bound platform's operating-system release row.
            return this.StorageSystem.BoundPlatformIfKnown.OperatingSystemReleaseRow.GetParsedOntapVersion();
        }

        /// <summary>
        /// With mirroring, each shelf group's shelves take pools 0, 1, 0, 1 in enumeration order.
        /// An odd count such as 3 leaves pool 0 with one extra shelf, so one external shelf of the
        /// first shelf's model, holding the group's drive row, is built and all its drives put in
        /// pool 1, giving 2 and 2. Without mirroring all drives on all shelves go to pool 0.
        /// </summary>
        private void ResetDrivePool(bool isSyncMirror)
        {
            if (isSyncMirror)
            {
                const int poolCount = 2;
                var shelfGroups = StorageSystemShelfGroupFactory.DeriveShelfGroupFromShelvesAndDrives(StorageSystem, false);
                foreach (ShelfGroup shelfGroup in shelfGroups)
                {
                    // Reset per group, so every group starts with pool 0.
                    int cnt = 0;
                    foreach (var shelf in shelfGroup.Shelves)
                    {
                        int pool = cnt++ % poolCount;
                        shelf.Drives.ToList().ForEach(d => d.Pool = pool);
                    }
                    if ((shelfGroup.NumberOfShelves % 2) != 0)
                    {
                        StorageSystemBuilder systemBuilder = new StorageSystemBuilder(this.StorageSystem);
                        // Adds a single external shelf of the first shelf's model containing the
                        // group's drive row.
                        var shelfReference = systemBuilder.WithExternalShelves(shelfGroup.Shelves.First().ShelfModelIfKnown, 1, false, null).Containing(shelfGroup.Drive.DriveRow, false);
                        foreach (var s in shelfReference.GetShelves())
                        {
                            foreach (var d in s.Drives)
                            {
                                d.Pool = 1;
                            }
                        }
                    }
                }
            }
            else
            {
                foreach (var shelf in this.StorageSystem.Shelves)
                {
                    shelf.Drives.ToList().ForEach(d => d.Pool = 0);
                }
            }
        }

        public void SetSyncmirrorOptionStatus()
        {
            // Only a two-controller system not in C-Mode may use SyncMirror.
            if (StorageSystem.HasTwoControllers && !StorageSystem.IsCMode)
            {
                IsSyncMirrorEnabled = true;
            }
            else
            {
                IsSyncMirrorEnabled = false;
                // Clearing through the IsSyncMirror setter can show its confirmation box; if the
                // user cancels, mirroring stays on although the switch is now disabled.
                if (IsSyncMirror)
                    IsSyncMirror = false;
            }
            // Raised whether or not anything changed, so the view matches the decision made here
            // as soon as it binds.
            OnPropertyChanged("IsSyncMirrorEnabled");
            OnPropertyChanged("IsSyncMirror");
        }
        #endregion
    }
}
