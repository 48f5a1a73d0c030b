/*
 * Edits one storage aggregate on a design screen and keeps the aggregate model and an
 * AggregateLimitFinder in step; the limiter holds the allowed ranges for drive count, RAID size,
 * RAID type and aggregate type. Values set through the view model either go straight to an
 * AggregateUpdater with undo support or, for drive counts and requested size, are held in fields
 * and applied when an ActionTimer expires. Both the aggregate and the current limiter are watched
 * through weak PropertyChanged listeners. Aggregate changes are copied into the limiter, and
 * limiter changes are pushed into the aggregate. Two flags break the resulting loop:
 * updatingAggregate surrounds each updater call so the aggregate's echoes are skipped, and
 * updatingLimiter surrounds this class's writes to the limiter so those echoes are not pushed
 * back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Core.ViewModelSupport;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.CommonMath.Units;
using GaldaLor.Synergy.StorageDesignStudio.Interface.View;
using GaldaLor.Synergy.CommonMath.RAID;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;
using GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Navigation;
using GaldaLor.Synergy.Core.Aspects;
using System.Collections.ObjectModel;
using GaldaLor.Synergy.Core.ModelSupport;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.StorageContainers
{

    /// <summary>
    /// Implements IComparer for RaidType so ConstrainAggregateRaidType can sort valid RAID types
    /// with this instance. Implements IWeakEventListener so the aggregate and limiter subscriptions
    /// do not keep it alive.
    /// </summary>
    [GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Navigation.EditorKeys("flashpool")]
    [GaldaLor.Synergy.Core.Aspects.AutoNotifyPropertyChanged]
    public class AggregateDetailsViewModel :
        GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.StorageContainers.StorageContainersViewModelBase,
        INeedIndirectValidation,
        IComparer<GaldaLor.Synergy.CommonMath.RAID.RaidType>,
        IWeakEventListener
    {

        /// <summary>
        /// The storage system of the aggregate's controller. Its bound platform supplies size
        /// limits, the OS version and drive rows, so it must be set before the limiter is built.
        /// </summary>
        private readonly GaldaLor.Synergy.Model.Things.StorageSystem system;
        private readonly AggregateUpdater updater;
        /// <summary>
        /// The three timers debounce edits to drive count, cache drive count and requested size.
        /// Each setter only records the value and restarts its timer, and the timer's callback
        /// applies it.
        /// </summary>
        private readonly ActionTimer driveCountChangeDelayTimer;
        private readonly ActionTimer cacheDriveCountChangeDelayTimer;
        private readonly ActionTimer requestSizeChangeDelayTimer;
        /// <summary>
        /// Set between StartUpdatingAggregate and StopUpdatingAggregate so
        /// OnAggregatePropertyChange ignores changes the updater itself makes.
        /// </summary>
        private bool updatingAggregate;
        /// <summary>
        /// Set while this class writes to the limiter, so HandleLimiterChanges skips its switch and
        /// does not push those values back into the aggregate.
        /// </summary>
        private bool updatingLimiter;
        /// <summary>
        /// Pending requested size in TiB. RestoreRequestedSize overwrites it after every aggregate
        /// update unless a size edit is in progress.
        /// </summary>
        private decimal requestedSize;
        /// <summary>
        /// True only during the body of the RequestedSize setter. While it is set,
        /// StopUpdatingAggregate leaves requestedSize alone and UpdateAggregateDriveSize derives
        /// the drive count from it.
        /// </summary>
        private bool isAdjustingRequestedSize;
        /// <summary>
        /// Pending total drive counts, both plexes included, waiting for their timers; the
        /// callbacks may round them up to even.
        /// </summary>
        private int offcialDriveCount;
        private int offcialCacheDriveCount;
        /// <summary>
        /// Cached result of DetermineEffectiveRaidSize, refreshed only in the constructor and in
        /// HandleLimiterChanges.
        /// </summary>
        private int effectiveRaidSize;

        public Aggregate Aggregate { get; private set; }
        /// <summary>
        /// Rebuilt whenever a non-null drive summary is chosen and null until then; while it is
        /// null, most members return defaults or do nothing.
        /// </summary>
        public AggregateLimitFinder AggregateLimiter { get; set; }
        public IProvideUndo UndoProvider { get; private set; }
        public ComposableCommand MaxAggregateSizeCommand { get; private set; }
        public AggregateConfigurationSummary AggregateSummary { get; private set; }
        /// <summary>
        /// When true, a drive count change keeps the RAID size that was selected before it.
        /// </summary>
        public bool DisableAutoBalance { get; set; }

        /// <summary>
        /// For Create Aggregate Wizard
        /// </summary>
        /// <param name="aggregate"></param>
        public AggregateDetailsViewModel(Aggregate aggregate)
            : this(aggregate, ((ScenarioModel)aggregate.Controller.StorageSystem.Model).UndoProvider)
        { }

        /// <summary>
        /// Edits the aggregate that holds the SnapMirror source volume, using that system's
        /// scenario undo provider.
        /// </summary>
        public AggregateDetailsViewModel(SnapMirror snapMirror)
            : this(snapMirror.Source.Volume.Aggregate, ((ScenarioModel)snapMirror.Source.Volume.Aggregate.Controller.StorageSystem.Model).UndoProvider)
        {
        }

        /// <summary>
        /// Order matters here. system must be set before the limiter is built, and the limiter is
        /// built before this instance subscribes to the aggregate; building it may rewrite
        /// Aggregate.RAIDType, and that rewrite is therefore not handled here. The timers are
        /// created last, so the debounced setters must not run before construction ends.
        /// </summary>
        public AggregateDetailsViewModel(Aggregate aggregate, IProvideUndo undoProvider)
        {
            ObjectTitle = "Aggregate Details";
            EditingObject = Aggregate = aggregate;
            UndoProvider = undoProvider;
            system = Aggregate.Controller.StorageSystem;

            InitializeAggregateLimiter(Aggregate.IntendedDriveCapacityInfo);

            // DetermineEffectiveRaidSize reads the limiter, which exists only when a drive summary
            // is set.
            if (Aggregate.IntendedDriveCapacityInfo != null)
            {
                effectiveRaidSize = DetermineEffectiveRaidSize();
            }

            updater = new AggregateUpdater(Aggregate, UndoProvider);
            
            // An empty property name subscribes to every property change of the aggregate; the
            // events arrive through ReceiveWeakEvent.
            PropertyChangedEventManager.AddListener(Aggregate, this, string.Empty);

            MaxAggregateSizeCommand = new ComposableCommand(MaxAggregateSize);
            AggregateSummary = new AggregateConfigurationSummary(Aggregate);

            driveCountChangeDelayTimer = new ActionTimer(5, DelayUpdateIntendedDriveCountExpires);
            requestSizeChangeDelayTimer = new ActionTimer(5, DelayUpdateRequestSizeExpires);
            cacheDriveCountChangeDelayTimer = new ActionTimer(5, DelayUpdateIntendedCacheDriveCountExpires);
        }

        public override System.Windows.Controls.UserControl CreateView()
        {
            return new AggregateDetailsView();
        }

        /// <summary>
        /// Datassource for DriveSummary-typed tagging.
        /// Only list drive column with 'yes' supports SSD in pricing manifest.
        /// </summary>
        public ObservableCollection<DriveSummary> SSDDiskModelSelections
        {
            get
            {
                // Rebuilt on every read. Keeps the bound platform's SSD rows that are marked as
                // supporting flash pool, both by exact string match, and drops duplicate summaries
                // by DriveSummary equality.
                var ssdDriveTypeList =
                    from bpsd in system.BoundPlatformIfKnown.GetBoundPlatformOsShelfDriveRows()
                    where bpsd.BoundShelfDriveRow.DriveRow.DriveType == "SSD"
                    where bpsd.SupportsFlashPool == "yes"
                    select bpsd.BoundShelfDriveRow.DriveRow.GetCapacitySummary();
                return new ObservableCollection<DriveSummary>(ssdDriveTypeList.Distinct());
            }
        }

        public bool IsSyncMirrored
        {
            get { return Aggregate.IsSyncMirrored; }
            // The limiter tracks drives per plex. Turning mirroring on halves the total and rounds
            // up, so 7 becomes 4 and 8 becomes 4; turning it off gives the limiter the full count.
            set
            {
                if (value == true)
                {
                    // Creat aggr of 3 disks as mSyncMirrored, round up and plus 1.
                    AggregateLimiter.SelectedDriveCount = Aggregate.IntendedDriveCount % 2 == 0 ? Aggregate.IntendedDriveCount / 2 : (Aggregate.IntendedDriveCount + 1) / 2;
                    // The odd cache count is made even on the aggregate directly, outside
                    // StartUpdatingAggregate, so updatingAggregate does not shield this change.
                    if (Aggregate.IntendedCacheDriveCount % 2 != 0)
                    {
                        Aggregate.IntendedCacheDriveCount += 1;
                    }

                }
                else
                    AggregateLimiter.SelectedDriveCount = Aggregate.IntendedDriveCount;

                // Passes the per-plex count just set, together with the limiter's current RAID
                // size.
                UpdateAggregateSyncMirror(value);
            }
        }
        /// <summary>
        /// Total drive limit: the per-plex limit times the aggregate's required plex count. For
        /// example, 20 per plex with 2 plexes gives 40. It is 1 when there is no limiter.
        /// </summary>
        [AlsoNotifyForDerivedProperties("IsMaxAggrButtonEnabled")]
        public int MaximumAggregateDiskCount
        {
            get
            {
                if (AggregateLimiter != null)
                {
                    int maxDriveCountPerPlex = GetMaximumDrivesCountPerPlex();

                    return maxDriveCountPerPlex * Aggregate.RequiredPlexCount();
                }
                return 1;
            }
        }

        /// <summary>
        /// Disable Max Aggregate button when maxmimum drive count is reached.
        /// </summary>
        public bool IsMaxAggrButtonEnabled
        {
            // Turns off once the intended count reaches the limit, so the Max button cannot raise
            // the count any further.
            get
            {
                if (IntendedAggregateDriveCount >= MaximumAggregateDiskCount)
                {
                    return false;
                }
                return true;
            }
        }

        public DriveSummary SelectedDrive
        {
            get
            {
                return Aggregate.IntendedDriveCapacityInfo;
            }
            // Builds a new limiter for the drive before updating the aggregate, so the update uses
            // the new limiter's RAID size. A null drive leaves the old limiter in place.
            set
            {
                InitializeAggregateLimiter(value);
                UpdateAggregateDriveSize(value);
            }
        }

        public DriveSummary IntendedCacheDriveCapacityInfo
        {
            get { return Aggregate.IntendedCacheDriveCapacityInfo; }
            // The updater call runs inside the updating flag, so the aggregate's echoes are
            // skipped and the requested size is refreshed afterwards.
            set
            {
                StartUpdatingAggregate();
                updater.UpdateAggregateCachedDriveInfo(value);
                StopUpdatingAggregate();
            }
        }

        public int IntendedCacheDriveCount
        {
            get { return Aggregate.IntendedCacheDriveCount; }
            // Only records the value; DelayUpdateIntendedCacheDriveCountExpires applies it when
            // the timer expires.
            set
            {
                offcialCacheDriveCount = value;
                cacheDriveCountChangeDelayTimer.Start();
            }
        }

        [AlsoNotifyForDerivedProperties("IsMaxAggrButtonEnabled")]
        public int IntendedAggregateDriveCount
        {
            get { return Aggregate.IntendedDriveCount; }
            // Ignored while there is no limiter, because the callback needs the limiter's minimum
            // drive count.
            set
            {
                if (this.AggregateLimiter != null)
                {
                    offcialDriveCount = value;
                    driveCountChangeDelayTimer.Start();
                }
            }
        }

        /// <summary>
        /// Callback method for Delayer class that triggers
        /// </summary>
        private void DelayUpdateIntendedDriveCountExpires()
        {
            // A mirrored aggregate splits its drives over two plexes, so an odd total is rounded
            // up. For example, 7 becomes 8, which is 4 per plex.
            int multiplier = Aggregate.IsSyncMirrored ? 2 : 1;
            if (offcialDriveCount % multiplier != 0)
            {
                offcialDriveCount++;
            }
            
            // A per-plex count below the limiter's smallest allowed count is dropped, with no
            // change and no message.
            if (offcialDriveCount / multiplier >= AggregateLimiter.SmallestPossibleDriveCount)
            {
                // The RAID size is read before the drive count changes. With DisableAutoBalance,
                // the limiter is then set back to it after any adjustment the new count causes.
                int raidSize = SelectedRaidSize;

                AggregateLimiter.SelectedDriveCount = offcialDriveCount / multiplier;

                if ( this.DisableAutoBalance )
                {
                    AggregateLimiter.SelectedRaidSize = raidSize;
                }

                // The aggregate receives the even total, not the per-plex value that was given to
                // the limiter.
                UpdateAggregateDriveCount(offcialDriveCount, AggregateLimiter.SelectedRaidSize);
            }
        }

        /// <summary>
        /// Callback method for Delayer class that triggers
        /// </summary>
        private void DelayUpdateIntendedCacheDriveCountExpires()
        {
            // Uses the same even rounding as for data drives. The value is applied only if a
            // limiter exists and the per-plex cache count reaches the minimum group size of the
            // cache RAID type; otherwise it is dropped.
            int multiplier = Aggregate.IsSyncMirrored ? 2 : 1;
            if (offcialCacheDriveCount % multiplier != 0)
            {
                offcialCacheDriveCount++;
            }

            // min.raid group size check.
            if (null != AggregateLimiter && offcialCacheDriveCount / multiplier >= Aggregate.CacheRAIDType.GetMinimumRaidSizePerGroup())
            {
                UpdateAggregateCachedDriveCount(offcialCacheDriveCount);
            }
        }

        [AlsoNotifyForDerivedProperties("IsMaxAggrButtonEnabled")]
        public AggregateType SelectedAggregateType
        {
            get
            {
                return Aggregate.AggrType;
            }
            set
            {
                // Values that are not valid for the current limiter are ignored. An accepted value
                // reaches the aggregate through HandleLimiterChanges when the limiter reports
                // SelectedAggregateType.
                if (AggregateLimiter != null && AggregateLimiter.ValidAggregateTypes.Contains(value))
                {
                    AggregateLimiter.SelectedAggregateType = value;
                }
            }
        }

        public decimal RequestedSize
        {
            // Shows the summary's intended size, not the pending value, until the timers have
            // applied the edit.
            get
            {
                return AggregateSummary.IntendedAggregateSummarySize;
            }
            set
            {
                isAdjustingRequestedSize = true;
                requestedSize = value;
                requestSizeChangeDelayTimer.Start();
                isAdjustingRequestedSize = false;
            }
        }

        /// <summary>
        /// Callback method for Delayer class that triggers
        /// </summary>
        private void DelayUpdateRequestSizeExpires()
        {
            // Converts the size into a total drive count and assigns it through
            // IntendedAggregateDriveCount. That setter starts the drive count timer, so a size
            // edit passes through two delays before the aggregate changes.
            if (SelectedDrive != null)
            {
                this.IntendedAggregateDriveCount = SetDiskQuantityBasedOnRequestedSize(SelectedDrive);
            }
        }


        public int SelectedRaidSize
        {
            get
            {
                if (AggregateLimiter != null)
                {
                    return AggregateLimiter.SelectedRaidSize;
                }
                return 0;
            }
            // The limiter's value is read back after the assignment, so whatever the limiter keeps
            // is what reaches the aggregate. Without a limiter, reads return 0 and writes are
            // ignored.
            set
            {
                if ( AggregateLimiter != null )
                {
                    AggregateLimiter.SelectedRaidSize = value;
                    UpdateAggregateRaidSize(AggregateLimiter.SelectedRaidSize);
                }
            }
        }

        public decimal AggregateMaxSize
        {
            get
            {
                // Any type other than Standard32Bit uses the platform's 64-bit limit.
                return this.SelectedAggregateType != AggregateType.Standard32Bit
                    ? system.BoundPlatformIfKnown.MaxAggrSize64bit_TB
                    : system.BoundPlatformIfKnown.MaxAggrSize32bit_TB;
            }
        }

        public RaidType CacheRaidType
        {
            get { return Aggregate.CacheRAIDType; }
            // Same pattern as the cache drive setter: the updater runs inside the updating flag,
            // followed by a requested-size refresh.
            set
            {
                StartUpdatingAggregate();
                updater.UpdateAggregateCachedRaidType(value);
                StopUpdatingAggregate();
            }
        }

        public bool IsCacheRaidTypeEnabled
        {
            // Enabled when the platform's OS version compares at or above 8.2 in OntapVersion
            // ordering.
            get { return OntapVersion.FromVersionString(system.BoundPlatformIfKnown.Version) >= OntapVersion.FromVersionString("8.2"); }
        }

        private int SetDiskQuantityBasedOnRequestedSize(DriveSummary driveSummary)
        {
            // Finds the fewest live drives whose capacity meets requestedSize, converted from TiB
            // to GiB, for the limiter's RAID type and the aggregate's platform. This needs a
            // limiter.
            var driveCounts = PerformsRAIDCalculations.FewestLiveDrivesSatisfyingCapacityRequirementBasedOnRaidType(driveSummary, (GiB)(TiB)requestedSize, Aggregate.Controller.StorageSystem.BoundPlatformIfKnown, AggregateLimiter.SelectedRaidType, 1);
            // Zeroed before TotalCount is read, so the returned count includes no policy-based
            // spares.
            driveCounts.PolicyBasedSpareCount = 0;

            return driveCounts.TotalCount;
        }

        private int GetMaximumDrivesCountPerPlex()
        {
            // The limit is the smaller of the system's cap for this drive type and the limiter's
            // largest count. Once a drive count is selected, the limiter's largest count at the
            // selected RAID size is used instead of its overall largest.
            int drivesCountLimitedByModel = system.GetMaxDriveCountByDriveType(AggregateLimiter.DriveSummary.DriveType);

            // This is to get max drives no per plex
            if (AggregateLimiter.SelectedDriveCount > 0)
                return Math.Min(drivesCountLimitedByModel,
                        AggregateLimiter.LargestPossibleDriveCountAtSelectedRaidSize);
            else
                return Math.Min(drivesCountLimitedByModel,
                        AggregateLimiter.LargestPossibleDriveCount);

        }

        /// <summary>
        /// Replaces the limiter with a fresh one for the drive summary and seeds it from the
        /// aggregate. A null summary does nothing.
        /// </summary>
        private void InitializeAggregateLimiter(DriveSummary drivesummary)
        {
            if (drivesummary == null)
                return;

            // Suppresses HandleLimiterChanges while the new limiter is seeded, so seeding does not
            // rewrite the aggregate.
            updatingLimiter = true;

            AggregateLimiter = new AggregateLimitFinder(system.BoundPlatformIfKnown, drivesummary);
            // Runs before the limiter's RAID type is set, so the aggregate is first moved to a
            // RAID type the limiter accepts.
            ConstrainAggregateRaidType();
            AggregateLimiter.SelectedRaidType = Aggregate.RAIDType;

            // Type, drive count and RAID size are seeded only when the aggregate type is valid.
            // The per-plex count is clamped between the smallest count and the per-plex maximum,
            // and the RAID size to the limiter's range.
            if (AggregateLimiter.ValidAggregateTypes.Contains(Aggregate.AggrType))
            {
                AggregateLimiter.SelectedAggregateType = Aggregate.AggrType;
                AggregateLimiter.SelectedDriveCount = Aggregate.RequiredAggregateDriveCountPerPlex().Constrain(AggregateLimiter.SmallestPossibleDriveCount, GetMaximumDrivesCountPerPlex());
                AggregateLimiter.SelectedRaidSize = Aggregate.RaidSize.Constrain(AggregateLimiter.RaidSizeMinimum, AggregateLimiter.RaidSizeMaximum);
            }

            // Subscribes to the new limiter, then tells bindings that the limiter and the maximum
            // disk count changed.
            PropertyChangedEventManager.AddListener(AggregateLimiter, this, string.Empty);
            SendChangeNotificationFor("AggregateLimiter");
            SendChangeNotificationFor("MaximumAggregateDiskCount");

            updatingLimiter = false;

        }

        private void ConstrainAggregateRaidType()
        {
            // Replaces an invalid RAID type on the aggregate with the first valid type when sorted
            // descending by this class's Compare; this writes the model directly.
            if (!AggregateLimiter.ValidRaidTypes.Contains(Aggregate.RAIDType))
            {
                Aggregate.RAIDType = AggregateLimiter.ValidRaidTypes.OrderByDescending(t => t, this).First();
            }
        }

        /// <summary>
        /// Unless updatingLimiter is set, changes to RAID type, RAID size, aggregate type and best
        /// practice are handled and the method returns. Any other property, or any change while
        /// updatingLimiter is set, falls through to recompute the effective RAID size and the
        /// warning.
        /// </summary>
        public void HandleLimiterChanges(PropertyChangedEventArgs eventArgs)
        {
            if (!updatingLimiter)
            {
                switch (eventArgs.PropertyName)
                {
                    case "SelectedRaidType":
                        // The limiter's drive count is reset from the aggregate first, so the
                        // update sees a per-plex count that fits the new limits.
                        this.RestoreLimiterDriveCount();
                        UpdateAggregateRaidType();
                        return;

                    case "SelectedRaidSize":
                        SendChangeNotificationFor("SelectedRaidSize");
                        SendChangeNotificationFor("MaximumAggregateDiskCount");
                        return;

                    case "SelectedAggregateType":
                        RestoreLimiterDriveCount();
                        UpdateAggregateType(AggregateLimiter.SelectedAggregateType);
                        SendChangeNotificationFor("MaximumAggregateDiskCount");
                        return;

                    case "RaidSizeBestPractice":
                        SendChangeNotificationFor("BestPracticeRaidSizeNote");
                        return;
                }
            }

            // Warns when DetermineEffectiveRaidSize had to shrink the RAID size to split the
            // drives evenly. For example, 20 drives at size 16 give groups of 10.
            effectiveRaidSize = DetermineEffectiveRaidSize();

            if (effectiveRaidSize != AggregateLimiter.SelectedRaidSize)
            {
                Warning = "raid size is lowered in order to create an even RAID group layout";
            }
            else
            {
                Warning = String.Empty;
            }

            this.OnPropertyChanged("EffectiveRaidSize");
            this.OnPropertyChanged("DeficiencyCountAfterRaidBalancing");
        }


        /// <summary>
        /// Copies aggregate changes into the limiter and raises the matching view-model
        /// notifications.
        /// </summary>
        public void OnAggregatePropertyChange(object sender, PropertyChangedEventArgs e)
        {
            // An aggregate that is a traditional volume passes its new name to its first volume,
            // and handling stops there.
            if ((e.PropertyName == "Name") && Aggregate.IsTradVolume)
            {
                if (Aggregate.Volumes.Count > 0)
                {
                    Aggregate.Volumes.FirstOrDefault().Name = Aggregate.Name;
                    return;
                }
            }

            // Changes caused by this class's own updater calls are skipped, as are all changes
            // while no limiter exists.
            if ( updatingAggregate ) { return; }
            if (AggregateLimiter == null) { return; }

            // Set so that the limiter writes below do not come back through HandleLimiterChanges
            // and update the aggregate again.
            updatingLimiter = true;

            switch (e.PropertyName)
            {
                case "RaidType":
                    AggregateLimiter.SelectedRaidType = Aggregate.RAIDType;
                    break;

                case "RaidSize":
                    AggregateLimiter.SelectedRaidSize = Aggregate.RaidSize;
                    break;

                case "AggrType":
                    AggregateLimiter.SelectedAggregateType = Aggregate.AggrType;
                    // A new aggregate type also re-clamps the limiter's per-plex drive count to
                    // the new range.
                    AggregateLimiter.SelectedDriveCount = Aggregate.RequiredAggregateDriveCountPerPlex().Constrain(AggregateLimiter.SmallestPossibleDriveCount, GetMaximumDrivesCountPerPlex());
                    SendChangeNotificationFor("SelectedAggregateType", "MaximumAggregateDiskCount");
                    break;

                case "IntendedDriveCount":
                    SendChangeNotificationFor("IntendedAggregateDriveCount");
                    break;

                case "IntendedDriveCapacityInfo":
                    SendChangeNotificationFor("SelectedDrive");
                    break;

                case "IntendedCacheDriveCount":
                    SendChangeNotificationFor("IntendedCacheDriveCount");
                    break;

                case "IntendedCacheDriveCapacityInfo":
                    SendChangeNotificationFor("IntendedCacheDriveCapacityInfo");
                    break;

                case "IsSyncMirrored":
                    SendChangeNotificationFor("IsSyncMirrored");
                    break;
                case "IsHybrid":
                    SendChangeNotificationFor("DiskModelSelections");
                    break;
            }

            // The intent properties are notified after every change that gets this far, whatever
            // its name.
            SendChangeNotificationsForIntentProperties();
            updatingLimiter = false;
        }

        private void SendChangeNotificationsForIntentProperties()
        {
            SendChangeNotificationFor("IntendedAggregateDriveCount");
            SendChangeNotificationFor("IntendedCacheDriveCount");
        }

        private void SendChangeNotificationFor(params string[] args)
        {
            foreach (String arg in args)
            {
                OnPropertyChanged(arg);
            }
        }

        /// <summary>
        /// Pushes the limiter's RAID type and size to the aggregate. The drive count changes only
        /// when the aggregate already has drives and its per-plex count differs from the limiter's;
        /// the limiter's count is then doubled for a mirrored aggregate, so 6 becomes 12.
        /// </summary>
        private void UpdateAggregateRaidType()
        {
            StartUpdatingAggregate();

            int intendedDriveCount = Aggregate.IntendedDriveCount;
            if (Aggregate.IntendedDriveCount > 0 && Aggregate.RequiredAggregateDriveCountPerPlex() != AggregateLimiter.SelectedDriveCount)
            {
                intendedDriveCount = IsSyncMirrored ? AggregateLimiter.SelectedDriveCount * 2 : AggregateLimiter.SelectedDriveCount;

            }

            updater.UpdateAggregate(AggregateLimiter.SelectedRaidType, AggregateLimiter.SelectedRaidSize, intendedDriveCount);

            StopUpdatingAggregate();
        }

        private void UpdateAggregateRaidSize(int raidsize)
        {
            StartUpdatingAggregate();

            // Making sure there is no overdose with default disk count.
            if (this.IntendedAggregateDriveCount > MaximumAggregateDiskCount)
            {
                Aggregate.IntendedDriveCount = MaximumAggregateDiskCount;
            }
            updater.UpdateAggregate(raidsize);

            StopUpdatingAggregate();
        }

        private void UpdateAggregateDriveCount(int drivecount, int raidsize)
        {
            StartUpdatingAggregate();
            updater.UpdateAggregate(drivecount, raidsize);
            StopUpdatingAggregate();
        }

        private void UpdateAggregateCachedDriveCount(int drivecount)
        {
            StartUpdatingAggregate();

            updater.UpdateAggregateCachedDriveCount(drivecount);

            StopUpdatingAggregate();
        }

        /// <summary>
        /// Keeps the aggregate's drive count, unless a requested-size edit is in progress; in that
        /// case the count is derived from the new drive and requestedSize.
        /// </summary>
        private void UpdateAggregateDriveSize(DriveSummary drivesize)
        {
            StartUpdatingAggregate();

            int aggrDriveCount = Aggregate.IntendedDriveCount;
            if (isAdjustingRequestedSize)
            {
                aggrDriveCount = SetDiskQuantityBasedOnRequestedSize(drivesize);
            }

            updater.UpdateAggregate(drivesize, AggregateLimiter.SelectedRaidSize, aggrDriveCount);

            StopUpdatingAggregate();

        }

        /// <summary>
        /// When the aggregate's per-plex count differs from the limiter's, the limiter's count,
        /// doubled if mirrored, and its RAID size go with the new type. Otherwise only the type is
        /// changed.
        /// </summary>
        private void UpdateAggregateType(AggregateType aggregateType)
        {
            StartUpdatingAggregate();

            int driveCountPerPlex = Aggregate.RequiredAggregateDriveCountPerPlex();
            if (driveCountPerPlex != AggregateLimiter.SelectedDriveCount)
            {
                int totalDriveCount = IsSyncMirrored ? AggregateLimiter.SelectedDriveCount * 2 : AggregateLimiter.SelectedDriveCount;
                updater.UpdateAggregate(aggregateType, totalDriveCount, AggregateLimiter.SelectedRaidSize);
            }
            else
            {
                updater.UpdateAggregate(aggregateType);
            }
            StopUpdatingAggregate();
        }

        private void UpdateAggregateSyncMirror(bool isMirrored)
        {
            StartUpdatingAggregate();
            // The limiter holds a per-plex count, and that is what the updater receives here along
            // with the mirror flag.
            updater.UpdateAggregate(isMirrored, AggregateLimiter.SelectedDriveCount, AggregateLimiter.SelectedRaidSize);
            StopUpdatingAggregate();
        }

        /// <summary>
        /// Max the aggregate size by filling up all available disks
        /// </summary>
        private void MaxAggregateSize()
        {
            // Goes through the debounced setter, so the maximum is applied when the drive count
            // timer expires and is rounded up to even when mirrored.
            IntendedAggregateDriveCount = MaximumAggregateDiskCount;
        }

        private void StartUpdatingAggregate()
        {
            updatingAggregate = true;
        }

        /// <summary>
        /// Besides clearing the flag, refreshes the summary and overwrites requestedSize, unless a
        /// size edit is under way.
        /// </summary>
        private void StopUpdatingAggregate()
        {
            updatingAggregate = false;

            if (!isAdjustingRequestedSize)
            {
                RestoreRequestedSize();
            }
        }
        /// <summary>
        /// When the aggregate has drives, resets the limiter's per-plex count from the aggregate,
        /// clamped to the limiter's range; otherwise the limiter keeps its count.
        /// </summary>
        private void RestoreLimiterDriveCount()
        {
            if (Aggregate.IntendedDriveCount > 0)
                this.AggregateLimiter.SelectedDriveCount = Aggregate.RequiredAggregateDriveCountPerPlex().
                    Constrain(AggregateLimiter.SmallestPossibleDriveCount, GetMaximumDrivesCountPerPlex());
            return;

        }

        /// <summary>
        /// Redirects validation of view-model properties to the aggregate property that holds the
        /// value, so errors on the aggregate appear on the matching field. Other names get no new
        /// target.
        /// </summary>
        void INeedIndirectValidation.GetNewTarget(string propertyName, IChangeTheValidationTarget targetChanger)
        {
            switch (propertyName)
            {
                case "IntendedAggregateDriveCount":
                    targetChanger.SetNewTarget(Aggregate, "IntendedDriveCount");
                    break;

                case "IntendedCacheDriveCount":
                    targetChanger.SetNewTarget(Aggregate, "IntendedCacheDriveCount");
                    break;

                case "SelectedAggregateType":
                    targetChanger.SetNewTarget(Aggregate, "AggrType");
                    break;

                case "SelectedDrive":
                    targetChanger.SetNewTarget(Aggregate, "IntendedDriveCapacityInfo");
                    break;

                case "IntendedCacheDriveCapacityInfo":
                    targetChanger.SetNewTarget(Aggregate, "IntendedCacheDriveCapacityInfo");
                    break;

                case "IsSyncMirrored":
                    targetChanger.SetNewTarget(Aggregate, "IsSyncMirrored");
                    break;
            }
        }
        /// <summary>
        /// Ranks RAID types by the numbers in the dictionary, which is rebuilt on each call. Only
        /// the two listed types can be compared, because the dictionary indexer throws for any
        /// other key.
        /// </summary>
        int IComparer<GaldaLor.Synergy.CommonMath.RAID.RaidType>.Compare(GaldaLor.Synergy.CommonMath.RAID.RaidType x, GaldaLor.Synergy.CommonMath.RAID.RaidType y)
        {
            var ordering = new Dictionary<GaldaLor.Synergy.CommonMath.RAID.RaidType, int>
                    {
                        // In order of desirability
                        // CommonMath's RaidType has no triple-parity member.
                        // { RaidType.TripleParity, 1 },
                        { RaidType.RAID_DP, 2 },
                        { RaidType.RAID_4, 3 }
                    };

            return ordering[x] - ordering[y];
        }

        /// <summary>
        /// Forwards only PropertyChanged events and always reports the event as handled.
        /// </summary>
        bool IWeakEventListener.ReceiveWeakEvent(Type managerType, object sender, EventArgs eventArgs)
        {
            if (eventArgs is PropertyChangedEventArgs)
                HandleIncomingPropertyChangeEvent(sender, (PropertyChangedEventArgs)eventArgs);

            return true;
        }

        /// <summary>
        /// Routes events by sender: the aggregate goes to OnAggregatePropertyChange, any
        /// AggregateLimitFinder goes to HandleLimiterChanges, and any other sender throws.
        /// </summary>
        private void HandleIncomingPropertyChangeEvent(object sender, PropertyChangedEventArgs eventArgs)
        {
            if (sender is Aggregate)
            {
                // We don't want to update the UI multiple times on a fast incoming data load, and on incoming data load
                // we explicitly don't want to get the "dirty" indication, so just ignore all property change events for
                // clean model objects.
                if (eventArgs.EventCanBeIgnored())
                {
                    // However, if we're on an Edit Storage Format, we actually want to update a couple of the intent
                    // properties, because they're indirectly initialized on arrival of the incoming data
                    SendChangeNotificationsForIntentProperties();
                    return;
                }
                OnAggregatePropertyChange(sender, eventArgs);
                return;
            }

            if (sender is AggregateLimitFinder)
            {
                HandleLimiterChanges(eventArgs);
                return;
            }

            throw new NotImplementedException("received event from unknown sender");
        }

        public bool Support64bit
        {
            // True when the platform's OS release lists Large64Bit among its supported aggregate
            // types.
            get { return Aggregate.Controller.StorageSystem.BoundPlatformIfKnown.OperatingSystemReleaseRow.GetSupportedAggregateTypes().Contains(AggregateType.Large64Bit); }
        }

        /// <summary>
        /// Refreshes the summary first, so the requested size shown matches the aggregate's new
        /// intended size.
        /// </summary>
        private void RestoreRequestedSize()
        {
            AggregateSummary.RefreshValues();
            requestedSize = AggregateSummary.IntendedAggregateSummarySize;
            SendChangeNotificationFor("RequestedSize");
        }

        public string PreferedRaidSizeRangeNote
        {
            get
            {
                // Without a limiter, the label is shown with no values.
                if (AggregateLimiter == null)
                {
                    return String.Format("Prefered Range: ");
                }

                return String.Format("Prefered Range: {0} - {1}", AggregateLimiter.RAIDBounds.LowestPreferred, AggregateLimiter.RAIDBounds.HighestPreferred);
            }
        }

        public string BestPracticeRaidSizeNote
        {
            get
            {
                if (AggregateLimiter == null)
                {
                    return String.Format("Best Practice: ");
                }

                return String.Format("Best Practice: {0}", AggregateLimiter.RaidSizeBestPractice);
            }
        }

        /// <summary>
        /// Simulate effective RAID size. 
        /// For example, a 16 drive raid count with 30 raid size in standard, ONTAP will reduce the raid size to 28. 
        /// </summary>
        /// <returns></returns>
        private int DetermineEffectiveRaidSize()
        {
            // With no drives selected, the RAID size is returned unchanged.
            if (AggregateLimiter.SelectedDriveCount == 0)
            {
                return AggregateLimiter.SelectedRaidSize;
            }

            // Starts at the smaller of drive count and RAID size. Each pass of the loop lowers the
            // size by one, which frees one drive per group toward the short group, while the group
            // count stays as computed from the starting size. Trace for 20 drives at size 16: the
            // short group lacks 12 and there are two groups, so the loop removes 2 six times, 12
            // down to 0, and returns 10.
            int size = Math.Min(AggregateLimiter.SelectedDriveCount, AggregateLimiter.SelectedRaidSize);

            int remainder = AggregateLimiter.SelectedDriveCount % size;
            int shortRaidGroupSize = remainder == 0
                    ? 0
                    : size - (AggregateLimiter.SelectedDriveCount % size);

            int minimumNumberOfLargeRaidGroups = (int)Math.Ceiling((decimal)AggregateLimiter.SelectedDriveCount / (decimal)size);

            while (shortRaidGroupSize >= minimumNumberOfLargeRaidGroups)
            {
                shortRaidGroupSize = shortRaidGroupSize - minimumNumberOfLargeRaidGroups;
                --size;
            }

            return size;
        }

        /// <summary>
        /// Set by HandleLimiterChanges; empty when the effective RAID size matches the selected
        /// one.
        /// </summary>
        [AlsoNotifyForDerivedProperties("ShowWarning")]
        public string Warning { get; set; }

        public int EffectiveRaidSize
        {
            get
            {
                return effectiveRaidSize;
            }
        }

        /// <summary>
        /// Drives the last RAID group lacks at the effective size. For example, 17 drives at size
        /// 16 give an effective size of 9, and 17 % 9 = 8, so 1 drive is missing. It is 0 when
        /// there is no limiter, no drives or a zero size.
        /// </summary>
        public int DeficiencyCountAfterRaidBalancing
        {
            get
            {
                if ( AggregateLimiter == null ) return 0;

                if (AggregateLimiter.SelectedDriveCount == 0 || EffectiveRaidSize == 0)
                    return 0;

                int deficiency = AggregateLimiter.SelectedDriveCount % EffectiveRaidSize;

                if (deficiency != 0)
                {
                    return EffectiveRaidSize - deficiency;
                }
                
                return 0;
            }
        }
    }
}
