/*
 * Drives the add-or-edit form for one volume group on a controller. The selected drive, RAID type
 * and drive count are kept in an aggregate limiter. Every limiter change flows through
 * HandleLimiterChanges, which clamps the count, refreshes the mirrored flag and DDP spares, and
 * re-raises the dependent bindings. Selecting a drive replaces the limiter, so a drive must be
 * chosen before counts can be set or maximized. Counts shown to the view are doubled for mirrored
 * layouts. BuildAggregate turns the final choices into a new aggregate through the aggregate
 * builder.
 */
using System;
using System.Linq;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.CommonMath.RAID;
using GaldaLor.Synergy.Model.Building;
using GaldaLor.Synergy.Core.Aspects;
using System.Windows;
using GaldaLor.Synergy.CommonMath.Units;
using System.ComponentModel;

namespace GaldaLor.Synergy.StorageWorkBench.ViewModel
{
    [AutoNotifyPropertyChanged]
    public class VolumeGroupEditorViewModel : AggregateEditorBase
    {
        /// <summary>
        /// Created once in the constructor from System; it supplies the controller's drive groups
        /// and the assignment plan used by BuildAggregate.
        /// </summary>
        private AggregateBuilder aggregateBuilder;
        private Visibility showRequestWarning;

        public Visibility ShowRequestWarning
        {
            get { return showRequestWarning; }
            private set { showRequestWarning = value; }
        }

        /// <summary>
        /// Limiter notifications arrive here by property name, and one name can trigger several
        /// blocks: for example, SelectedDriveCount recomputes the spares and then re-raises every
        /// dependent property.
        /// </summary>
        protected override void HandleLimiterChanges(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "LargestPossibleDriveCount")
            {
                int maximumDrivesCountAvailable = GetMaximumDrivesCountAvailable();
                // Keeps the chosen count within the new maximum, so a shrinking limit never leaves
                // an out-of-range selection.
                if (this.aggregateLimiter.SelectedDriveCount > maximumDrivesCountAvailable)
                {
                    this.aggregateLimiter.SelectedDriveCount = maximumDrivesCountAvailable;
                }
            }

            if (e.PropertyName == "SelectedRaidType")
            {
                Mirrored = this.aggregateLimiter.SelectedRaidType.IsMirrored();
            }

            if (e.PropertyName =="SelectedDriveCount")
            {
                // Uses this view model's SelectedDriveCount, which is doubled when mirrored, not
                // the limiter's raw count.
                DDPRaidSpares = aggregateLimiter.SelectedRaidType.GetReservedSpareCountPerGroup(SelectedDriveCount);
            }

            // Each of these derived properties reads limiter state that may just have changed, so
            // all of them are re-raised for the view.
            if (e.PropertyName == "SelectedDriveCount" || e.PropertyName == "SelectedRaidSize" || e.PropertyName == "SelectedRaidType"
                    || e.PropertyName == "DriveSummary" || e.PropertyName == "SmallestPossibleDriveCount" || e.PropertyName == "LargestPossibleDriveCount")
            {
                this.OnPropertyChanged("MaximumAggregateDiskCount");
                this.OnPropertyChanged("AggregateSummary");
                this.OnPropertyChanged("IsMaxSizeAggregateEnabled");
                this.OnPropertyChanged("IsAddButtonEnabled");
                this.OnPropertyChanged("SelectedDriveCount");
                this.OnPropertyChanged("SmallestPossibleDriveCount");
            }
        }

        public VolumeGroupEditorViewModel(Controller controller, Aggregate aggregate)
            : base(controller, aggregate)
        {
            aggregateBuilder = new AggregateBuilder(System, false);
            Warning = string.Empty;

            // When editing, the mirroring and DDP spare values are read back from the existing
            // aggregate so the form starts out consistent with it; a new group leaves them at
            // their defaults.
            if (aggregate != null)
            {
                Header = "Editing Volume Group: " + base.AggregateName;
                Mirrored = aggregate.RAIDType.IsMirrored();
                DDPRaidSpares = GetVolumeGroupSparesCount(aggregate);
            }
            else
            {
                Header = "Adding Volume Group to: " + controller.Name;
            }

            ShowRequestWarning = Visibility.Collapsed;
            OnPropertyChanged("AggregateSummary");
        }
        
        /// <summary>
        /// Counts only drives whose role is exactly volgroupspare; an aggregate with none yields 0.
        /// </summary>
        private static int GetVolumeGroupSparesCount(Aggregate aggregate)
        {
            return aggregate.Drives.Where(d=>d.Role == "volgroupspare").Count();
        }

        public override void MaxSizeAggregatePressed()
        {
            if(selectedDrive == null)
            {
                MessageBox.Show("Please select Drive first");
                return;
            }
            // Sets the limiter directly, bypassing the SelectedDriveCount setter and its mirroring
            // conversion, then notifies the view.
            aggregateLimiter.SelectedDriveCount = GetMaximumDrivesCountAvailable();
            OnPropertyChanged("SelectedDriveCount");
        }

        public bool IsMaxSizeAggregateEnabled
        {
            get
            {
                if (aggregateLimiter == null)
                {
                    return false;
                }

                // The button stays enabled only while the current count differs from the maximum,
                // so it disables once the group is already at full size.
                if (aggregateLimiter.SelectedDriveCount != GetMaximumDrivesCountAvailable())
                {
                    return true;
                }

                return false;
            }
        }

        public override int MaximumAggregateDiskCount
        {
            get
            {
                return GetMaximumDrivesCountAvailable();
            }
        }
        
        public DriveSummary SelectedDrive
        {
            get { return this.selectedDrive; }
            set { AfterSelectedDriveChanged(value); }
        }
        
        public override int SelectedDriveCount
        {
            get
            {
                if (this.aggregateLimiter == null)
                {
                    return 0;
                }

                // For mirrored layouts the limiter holds one side's count; for example, 6 stored
                // becomes 12 shown.
                if (!Mirrored)
                {
                    return this.aggregateLimiter.SelectedDriveCount;
                }

                return this.aggregateLimiter.SelectedDriveCount * 2;
            }
            set { AfterSelectedDriveCountChanged(value); }
        }

        public override int SmallestPossibleDriveCount
        {
            get
            {
                if (aggregateLimiter == null)
                {
                    // Fallback lower bound, used before any drive has created a limiter.
                    return 2;
                }

                return aggregateLimiter.SmallestPossibleDriveCount;
            }
        }

        public AggregateDriveCountAndCapacitySummary AggregateSummary
        {
            get
            {
                if (SelectedDrive != null)
                {
                    try
                    {
                        bool isMirrored = this.aggregateLimiter.SelectedRaidType.IsMirrored();

                        // A spare reservation is passed only for DDP; other RAID types are
                        // estimated without one.
                        int? raidSpares = aggregateLimiter.SelectedRaidType == RaidType.RaidDDP ? DDPRaidSpares : null;
                        // The snap reserve percent becomes a proportion here; for example, 5
                        // becomes 0.05.
                        return this.SelectedDrive.GetAggregateCapacityEstimate(
                            this.aggregateLimiter.SelectedRaidType, this.aggregateLimiter.SelectedRaidSize, this.SelectedDriveCount,
                            (Proportion)((decimal)this.SnapReservePercent / 100), isMirrored, false, this.aggregateLimiter.SelectedAggregateType,
                            raidSpares);
                    }
                    catch
                    {
                        // Any failure in the estimate yields null instead of propagating into the
                        // binding.
                        return null;
                    }
                }
                else
                {
                    // With no drive selected, an all-zero summary gives the view something to
                    // display.
                    return new AggregateDriveCountAndCapacitySummary()
                    {
                        DriveCountSummary = new DriveCountSummary(0,0),
                        AggregateSize = 0.0M.TiB(),
                        SnapReserveSize = 0.0M.TiB()
                    };
                }
            }
        }

        /// <summary>
        /// Steps down from the largest allowed count until the leftover partial RAID group is
        /// either empty or at least RaidSizeMinimum. For example, with largest 26, raid size 8 and
        /// minimum 3: 26 leaves 2, 25 leaves 1, 24 leaves 0, so 24 is returned. With largest 30,
        /// the remainder 6 already passes and 30 is returned.
        /// </summary>
        public int DetermineMaxDiskCount()
        {
            int result = aggregateLimiter.LargestPossibleDriveCount;
            while (result % aggregateLimiter.SelectedRaidSize != 0 && result % aggregateLimiter.SelectedRaidSize < aggregateLimiter.RaidSizeMinimum)
            {
                result--;
            }
            return result;
        }
        
        /// <summary>
        /// Picks the first drive group whose overall drive summary equals the selected drive; it
        /// returns null when the controller has no such group.
        /// </summary>
        private MatchedDriveGroup GetPoolsForMatchedDriveSize()
        {
            return aggregateBuilder
                        .GetDriveGroupsForController(this.controller)
                        .ToList()
                        .Where(mp => mp.GetOverallDriveSummary().Equals(this.selectedDrive))
                        .FirstOrDefault();
        }

        protected override GaldaLor.Synergy.Model.Things.Aggregate BuildAggregate()
        {
            MatchedDriveGroup pools = this.GetPoolsForMatchedDriveSize();
            // For mirrored RAID types the builder is told to use two drives per counted drive.
            int driveMultiplier = this.aggregateLimiter.SelectedRaidType.IsMirrored() ? 2 : 1;
            NewAggregateAssignmentPlan assignmentPlan = this.aggregateBuilder.BuildNewAggregatePlan(
                    pools,
                    this.aggregateLimiter.SelectedRaidType,
                    this.aggregateLimiter.SelectedRaidSize,
                    this.aggregateLimiter.SelectedDriveCount,
                    AggregateType.VolumeGroup,
                    aggregateUsableSizeBytes: 0,
                    driveMultiplier: driveMultiplier,
                    drivesToForceInclude: null,
                    raidTypeToPartitionWith: RaidType.None,
                    foundationsRaidSize: 0,
                    foundationsDriveCount: 0,
                    ddpRaidSpare: this.DDPRaidSpares);

            Aggregate newAggregate = assignmentPlan.CreatePlannedAggregateAndPolicySpares(this.AggregateName);
            newAggregate.RAIDType = this.aggregateLimiter.SelectedRaidType;
            // Stored as a fraction; for example, 20 percent becomes 0.20.
            newAggregate.SnapReserve = this.SnapReservePercent / 100.0M;
            return newAggregate;
        }

        /// <summary>
        /// A change of drive type, limiter drive count, RAID type or DDP spare count means the RAID
        /// groups must be rebuilt rather than kept.
        /// </summary>
        protected override bool ShouldRaidGroupRebuild()
        {
            return (Aggregate.IntendedDriveCapacityInfo != (this.AggregateLimiter.DriveSummary)
                    || (Aggregate.IntendedDriveCount != this.AggregateLimiter.SelectedDriveCount)
                    || (Aggregate.RAIDType != this.AggregateLimiter.SelectedRaidType)
                    || RaidDDPSparesMismatch());
        }

        private bool RaidDDPSparesMismatch()
        {
            int? aggregateDDPSpares = DDPRaidSpares;
            int volumeGroupSparesCount = GetVolumeGroupSparesCount(Aggregate);
            // Reports a mismatch when no DDP spare count is set, or when that count differs from
            // the spares already in the aggregate. For example, 2 set and 2 present gives false.
            return aggregateDDPSpares != volumeGroupSparesCount || !aggregateDDPSpares.HasValue;
        }
        
        protected override string GetDefaultAggregateName()
        {
            // Asks the controller for the next unused name based on vol.
            return controller.GetNextUncontestedAggregateName("vol");
        }

        private void AfterSelectedDriveChanged(DriveSummary newValue)
        {
            if (newValue != null)
            {
                this.selectedDrive = newValue;
            }
            else
            {
                // A null selection falls back to the first available drive model, which can itself
                // be null.
                this.selectedDrive = this.DiskModelSelections.FirstOrDefault();
            }

            if (this.aggregateLimiter == null)
            {
                this.AggregateLimiter = new AggregateLimitFinder(this.System.BoundPlatformIfKnown, this.selectedDrive);
            }
            else
            {
                // Each drive needs its own limiter. The aggregate type, RAID type and count are
                // copied from the old limiter before it is replaced, with the count capped at the
                // maximum available.
                this.AggregateLimiter = new AggregateLimitFinder(this.System.BoundPlatformIfKnown, this.selectedDrive)
                {
                    SelectedAggregateType = this.aggregateLimiter.SelectedAggregateType,
                    SelectedRaidType = this.aggregateLimiter.SelectedRaidType,
                    SelectedDriveCount = Math.Min(this.aggregateLimiter.SelectedDriveCount, this.GetMaximumDrivesCountAvailable())
                };
            }

            this.OnPropertyChanged("AggregateSummary");
            this.OnPropertyChanged("IsDriveSelected");
            this.OnPropertyChanged("MaximumAggregateDiskCount");
            this.OnPropertyChanged("SelectedDriveCount");
        }
        
        private void AfterSelectedDriveCountChanged(int value)
        {
            if (this.SelectedDrive == null)
            {
                MessageBox.Show("Please select Drive first", "Drive?");
                return;
            }

            // The incoming value goes through GetPerIndividualAggregateAdjustedForMirroring before
            // the bounded store into the limiter.
            this.BoundedSetAggregateLimiterDriveCount(GetPerIndividualAggregateAdjustedForMirroring(value));
        }
    }
}
