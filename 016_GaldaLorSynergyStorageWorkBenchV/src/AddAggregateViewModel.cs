/*
 * A WPF view model for adding or editing an aggregate. It keeps an AggregateLimitFinder in step
 * with the chosen drive model, drive count, RAID size, mirroring and 32/64-bit type, and derives
 * an effective RAID size, a capacity estimate and warnings from it. Each change raises property
 * notifications so the bound view re-reads its dependents. With mirroring on, the limiter holds
 * the count for one plex while the displayed counts are doubled. In automatic mode, a requested
 * size in TiB is turned into a drive count. BuildAggregate creates a new aggregate from the
 * settings, and UpdateAggregate writes them back to an existing one.
 */
using System;
using System.Linq;
using System.Windows;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.CommonMath.RAID;
using Units = GaldaLor.Synergy.CommonMath.Units;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Core.Interfaces;

namespace GaldaLor.Synergy.StorageWorkBench.ViewModel
{
    [AutoNotifyPropertyChanged]
    public class AddAggregateViewModel : AggregateEditorBase
    {
        /// <summary>
        /// Backing field for IsDriveCountValid; its setter also sets the count colour.
        /// </summary>
        private bool isDriveCountValid;
        /// <summary>
        /// Cached result of DetermineEffectiveRaidSize. It is refreshed when the limiter changes,
        /// when mirroring changes and in the constructor.
        /// </summary>
        private int effectiveRaidSize;
        /// <summary>
        /// Backs IsAutomaticalMode and decides ShowSlider.
        /// </summary>
        private bool isAutomaticalModel;
        /// <summary>
        /// Requested aggregate size in whole TiB, truncated from the capacity estimate wherever it
        /// is captured.
        /// </summary>
        private int requestedAggregateSize;

        public string DriveCountStrColor { get; set; }
        /// <summary>
        /// Made visible when the requested size needs more drives than are available.
        /// </summary>
        public Visibility ShowRequestWarning { get; private set; }
        /// <summary>
        /// When true, the RAID size selected before a drive count change is put back after the
        /// count is set.
        /// </summary>
        public bool DisableAutoBalance { get; set; }


        public bool IsDriveCountValid
        {
            get => isDriveCountValid;
            set
            {
                isDriveCountValid = value;
                // Colour names used by the view for the drive count text.
                DriveCountStrColor = value ? "black" : "red";
                OnPropertyChanged("IsAddButtonEnabled");
            }
        }

        /// <summary>
        /// Whether the aggregate has two plexes; it decides whether the displayed drive counts are
        /// doubled.
        /// </summary>
        bool syncMirrored;

        /// <summary>
        /// Runs when the limiter reports a property change. The effective RAID size is recomputed
        /// first because the warning, the summary and the deficiency count all read it.
        /// </summary>
        protected override void HandleLimiterChanges(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            effectiveRaidSize = DetermineEffectiveRaidSize();
            Warning = effectiveRaidSize != AggregateLimiter.SelectedRaidSize ? "raid size is lowered in order to create an even RAID group layout" : string.Empty;
            // This overrides the RAID size warning. Both sides use displayed counts, which are
            // doubled when mirrored, so the comparison stays on one scale.
            if (SelectedDriveCount > MaximumAggregateDiskCount)
                Warning = "aggregate configuration exceeds aggregate max capacity";
            
            // Every property derived from the limiter is raised so the view re-reads them.
            OnPropertyChanged("MaximumAggregateDiskCount");
            OnPropertyChanged("AggregateSummary");
            OnPropertyChanged("IsMaxSizeAggregateEnabled");
            OnPropertyChanged("IsAddButtonEnabled");
            OnPropertyChanged("EffectiveRaidSize");
            OnPropertyChanged("DeficiencyCountAfterRaidBalancing");
            OnPropertyChanged("SelectedDriveCount");
            OnPropertyChanged("SmallestPossibleDriveCount");
        }

        public int EffectiveRaidSize
        {
            get { return effectiveRaidSize; }
        }

        /// <summary>
        /// Drives still needed to fill the last RAID group, using the per-plex count. Example: 20
        /// drives with an effective size of 7 leave 6, so 1 more is needed.
        /// </summary>
        public int DeficiencyCountAfterRaidBalancing
        {
            get
            {
                // The zero check keeps the modulo below from dividing by zero.
                if (aggregateLimiter == null || EffectiveRaidSize == 0)
                    return 0;
                var leftoverDisks = aggregateLimiter.SelectedDriveCount%EffectiveRaidSize;
                if (leftoverDisks != 0)
                    return EffectiveRaidSize-leftoverDisks;
                return 0;
            }
        }

        public AddAggregateViewModel(Controller controller, Aggregate aggregate)
            : base(controller, aggregate)
        {

            Warning = string.Empty;
            // A null aggregate means adding. Otherwise the existing aggregate's mirror state is
            // kept.
            if (aggregate != null)
            {
                syncMirrored = Aggregate.IsSyncMirrored;
                Header = "Editing Aggregate: " + AggregateName;
            }
            else
            {
                // A new aggregate starts mirrored when the system is mirrored.
                syncMirrored = this.System.IsMirrored();
                Header = "Adding Aggregate to: " + this.controller.Name;
            }

            isDriveCountValid = true;
            DriveCountStrColor = "black";
            // DetermineEffectiveRaidSize reads the limiter, so it only runs once a drive is
            // selected.
            if (SelectedDrive != null)
            {
                effectiveRaidSize = DetermineEffectiveRaidSize();
            }
            ShowRequestWarning = Visibility.Collapsed;
            OnPropertyChanged("AggregateSummary");
        }
    
        /// <summary>
        /// Max size aggregate
        /// </summary>
        public override void MaxSizeAggregatePressed()
        {
            if (selectedDrive == null)
            {
                MessageBox.Show("Please select Drive first");
                return;
            }
            // The RAID size is saved before the count changes so it can be restored when auto
            // balance is off.
            var selectedRaidSize = aggregateLimiter.SelectedRaidSize;
            aggregateLimiter.SelectedDriveCount = GetMaximumDrivesCountAvailable();
            if (DisableAutoBalance)
                aggregateLimiter.SelectedRaidSize = selectedRaidSize;
            // The field is written directly, not through the property, so the drive count just set
            // is not recalculated from the size. Example: an estimate of 12.7 TiB is stored as 12.
            requestedAggregateSize = (int)(decimal)AggregateSummary.AggregateSize;
            OnPropertyChanged("RequestedAggregateSize");
            OnPropertyChanged("SelectedDriveCount");
        }

        /// <summary>
        /// Platform limit in TB for the chosen aggregate type. It needs a known bound platform.
        /// </summary>
        public int MaxAggrSize
        {
            get
            {
                if (Is32Bit)
                    return (int)this.System.BoundPlatformIfKnown.MaxAggrSize32bit_TB;
                return (int)this.System.BoundPlatformIfKnown.MaxAggrSize64bit_TB;
            }
        }

        protected override void UpdateAggregate()
        {
            base.UpdateAggregate();
            Aggregate.IsSyncMirrored = Mirrored;
            // The percentage becomes a proportion, so 5 becomes 0.05.
            Aggregate.SnapReserve = (Units.Proportion)((decimal)this.SnapReservePercent / new decimal(100));
        }

        /// <summary>
        /// Returns true when the stored drives no longer match the selection: no drives, another
        /// RAID size, another drive model or another count. The count is compared with the
        /// displayed count, which is doubled when mirrored.
        /// </summary>
        protected override bool ShouldRaidGroupRebuild()
        {
            if (Aggregate.Drives == null)
                return true;
            if (Aggregate.RaidSize != aggregateLimiter.SelectedRaidSize)
                return true;
            if (!Aggregate.IntendedDriveCapacityInfo.Equals(selectedDrive))
                return true;
            if (Aggregate.Drives.Count != SelectedDriveCount)
                return true;
            return false;
        }

        public bool IsMaxSizeAggregateEnabled
        {
            get
            {
                if (aggregateLimiter == null)
                    return false;
                // Enabled only while the count is not already at the available maximum.
                if (aggregateLimiter.SelectedDriveCount != GetMaximumDrivesCountAvailable())
                    return true;
                return false;
            }
        }

        public Visibility ShowSlider
        {
            get
            {
                if (isAutomaticalModel)
                    return Visibility.Visible;
                return Visibility.Collapsed;
            }
        }
        
        [AlsoNotifyForDerivedProperties(new[] { "ShowSlider" })]
		public bool IsAutomaticalMode
        {
            get => isAutomaticalModel;

            set
            {
                // Turning automatic mode on applies the best-practice RAID size and takes the
                // resulting capacity as the requested size, writing the field directly to avoid a
                // recalculation. This runs before the mode flag is stored, so these steps still
                // see the old mode.
                if (value == true && aggregateLimiter != null)
                {
					AggregateLimiter.SelectedRaidSize = AggregateLimiter.RaidSizeBestPractice;
					requestedAggregateSize = (int)(decimal)AggregateSummary.AggregateSize;
					OnPropertyChanged("RaidSizeSettingDefault");
					OnPropertyChanged("RequestedAggregateSize");
                }
                isAutomaticalModel = value;
                // A free name is generated when the mode is turned on, even without a limiter, and
                // the name is cleared when it is turned off.
                AggregateName = value ? controller.GetNextUncontestedAggregateName("aggr") : string.Empty;
            }
        }

        public int MaximumAggregateDiskCount
        {
            get
            {
                var result = GetMaximumDrivesCountAvailable();
                if (syncMirrored)
                {
                    // Doubled to match the scale of SelectedDriveCount when mirrored.
                    result *= 2;
                }
                return result;
            }
        }

        public DriveSummary SelectedDrive
        {
            get => selectedDrive;

            set
            {
                // A null selection falls back to the first available drive model.
                if (value != null)
                    selectedDrive = value;
                else
                    selectedDrive = DiskModelSelections.FirstOrDefault();
                // The first selection creates the limiter and sets 32-bit, whose setter also
                // resets the count to the maximum. Later selections build a new limiter for the
                // new drive but keep the aggregate and RAID types.
                if (aggregateLimiter == null)
                {
                    AggregateLimiter = new AggregateLimitFinder(this.System.BoundPlatformIfKnown, selectedDrive);
                    Is32Bit = true;
                }
                else
                {
                    AggregateLimiter = new AggregateLimitFinder(this.System.BoundPlatformIfKnown, selectedDrive)
                    {
                        SelectedAggregateType = aggregateLimiter.SelectedAggregateType,
                        SelectedRaidType = aggregateLimiter.SelectedRaidType
                    };
                }
                // In manual mode the count starts at the maximum. In automatic mode, the capacity
                // at the maximum becomes the requested size, and the count is then set to the
                // fewest drives that reach it.
                if (!isAutomaticalModel)
                {
                    aggregateLimiter.SelectedDriveCount = GetMaximumDrivesCountAvailable();
                }
                else
                {
                    AggregateLimiter.SelectedDriveCount = GetMaximumDrivesCountAvailable();
                    RequestedAggregateSize = (int)(decimal)AggregateSummary.AggregateSize;
                    SetDiskQuantityBasedOnRequestedSize();
                }
                OnPropertyChanged("IsDriveSelected");
            }
        }

        public int RequestedAggregateSize
        {
            get => requestedAggregateSize;

            set
            {
                requestedAggregateSize = value;
                // The drive count is recalculated only when a drive is selected; otherwise the
                // user is prompted.
                if (SelectedDrive != null)
                {
                    SetDiskQuantityBasedOnRequestedSize();
                }
                else
                    MessageBox.Show("Please select Drive first", "Drive?");
            }
        }

        /// <summary>
        /// Converts the requested TiB to GiB and asks for the fewest drives for the RAID type. The
        /// result is capped at the available maximum, with the warning shown when capped. Example:
        /// 30 drives needed with 24 available gives 24 and the warning.
        /// </summary>
        private void SetDiskQuantityBasedOnRequestedSize()
        {
            //input raid type/drive/snapreserve%/requested quantity
            var recommended = PerformsRAIDCalculations.FewestLiveDrivesSatisfyingCapacityRequirementBasedOnRaidType(this.SelectedDrive, (Units.GiB)(Units.TiB)(decimal)requestedAggregateSize, this.System.BoundPlatformIfKnown,
                                                                                             aggregateLimiter.SelectedRaidType, 1);
            recommended.PolicyBasedSpareCount = 0; // we don't know yet how many spares this aggregate gets (which depends on tray hdd slot count mixed (or not) with HA) 
            var maximum = GetMaximumDrivesCountAvailable();
            if (recommended.TotalCount > maximum)
            {
                aggregateLimiter.SelectedDriveCount = maximum;
                ShowRequestWarning = Visibility.Visible;
            }
            else
            {
                aggregateLimiter.SelectedDriveCount = recommended.TotalCount;
                ShowRequestWarning = Visibility.Collapsed;
            }
            OnPropertyChanged("SelectedDriveCount");
        }

        public override int SelectedDriveCount
        {
            get
            {
                // The limiter holds the per-plex count, so the displayed count is doubled when
                // mirrored.
                if (aggregateLimiter == null)
                    return 0;
                if (!syncMirrored)
                    return aggregateLimiter.SelectedDriveCount;
				return aggregateLimiter.SelectedDriveCount * 2;
            }
            set
            {
                if (SelectedDrive == null)
                {
                    MessageBox.Show("Please select Drive first", "Drive?");
                    return;
                }
                // Kept so it can be restored when auto balance is off.
                var currentSelectedRaidSize = aggregateLimiter.SelectedRaidSize;
                if (Mirrored)
                {
                    // An odd count is rounded up before halving, so 13 becomes 14, which is 7 per
                    // plex.
                    if (value % 2 > 0)
                        ++value;
                    aggregateLimiter.SelectedDriveCount = value/2;
                }
                else
					aggregateLimiter.SelectedDriveCount = value;
                if (DisableAutoBalance)
                    aggregateLimiter.SelectedRaidSize = currentSelectedRaidSize;
            }
        }

        public int SmallestPossibleDriveCount
        {
            get
            {
                if (aggregateLimiter == null)
                    return 0;
                if (!syncMirrored)
                    return aggregateLimiter.SmallestPossibleDriveCount;
                // Doubled when mirrored, like the other displayed counts.
                return aggregateLimiter.SmallestPossibleDriveCount * 2;
            }
        }

        /// <summary>
        /// Recomputed on every read. The estimate always uses the 64-bit aggregate type, whatever
        /// Is32Bit says.
        /// </summary>
        public AggregateDriveCountAndCapacitySummary AggregateSummary
        {
            get
            {
                AggregateDriveCountAndCapacitySummary jSummary;
                if (SelectedDrive != null)
                {
                    try
                    {
                        // The estimate uses the effective RAID size, not the selected one, and the
                        // count with both plexes included. A count it rejects, such as fewer
                        // drives than a RAID group needs, gives the all-zero summary below.
                        jSummary = PerformsRAIDCalculations.GetAggregateCapacityEstimate(SelectedDrive, 
                        aggregateLimiter.SelectedRaidType, EffectiveRaidSize,
                        SelectedDriveCount, (Units.Proportion)((decimal)SnapReservePercent/new decimal(100)), syncMirrored, Aggregate.IsHybrid,
                        AggregateType.Large64Bit, null);
                    }
                    catch
                    {
                        jSummary = new AggregateDriveCountAndCapacitySummary() { DriveCountSummary = new DriveCountSummary(0, 0), AggregateSize = (Units.TiB)0m, SnapReserveSize = (Units.TiB)0m };
                    }
                }
                else
                {
                    // With no drive selected, an all-zero summary is returned as well.
                    return new AggregateDriveCountAndCapacitySummary()
                    {
                        DriveCountSummary = new DriveCountSummary(0, 0), 
                        AggregateSize = (Units.TiB)0m, 
                        SnapReserveSize = (Units.TiB)0m
                    };
                }

                return jSummary;
            }
        }

        /// <summary>
        /// Gets or sets the raid size warning message.
        /// </summary>
        /// <value>
        /// The raid size warning message.
        /// </value>
        public string RaidSizeWarningMessage { get;private set; }


        /// <summary>
        /// Gets or sets a value indicating whether [syncmirrored].
        /// </summary>
        /// <value>
        /// <c>true</c> if [syncmirrored]; otherwise, <c>false</c>.
        /// </value>
        public override bool Mirrored
        {
            get => syncMirrored;

            set
            {
                // Only the flag changes. The limiter's per-plex count stays the same, so the
                // displayed counts double or halve, and everything derived from them is recomputed
                // and raised.
                syncMirrored = value;

                effectiveRaidSize = DetermineEffectiveRaidSize();
                OnPropertyChanged("MaximumAggregateDiskCount");
                OnPropertyChanged("AggregateSummary");
                OnPropertyChanged("IsMaxSizeAggregateEnabled");
                OnPropertyChanged("IsAddButtonEnabled");
                OnPropertyChanged("EffectiveRaidSize");
                OnPropertyChanged("DeficiencyCountAfterRaidBalancing");
                OnPropertyChanged("SelectedDriveCount");
                OnPropertyChanged("SmallestPossibleDriveCount");
            }
        }

        public Visibility IsSyncMirrorVisible
        {
            get
            {
                // Hidden, not collapsed, so the control still takes its space in the layout.
                return this.System.IsMirrored() ? Visibility.Visible : Visibility.Hidden;
            }
        }
        [AlsoNotifyForDerivedProperties(new[] { "MaxAggrSize" })]
        public bool Is32Bit
        {
            get
            {
                // With no limiter yet, the aggregate counts as 32-bit.
                return aggregateLimiter == null || aggregateLimiter.SelectedAggregateType == AggregateType.Standard32Bit;
            }
            set
            {
                // Needs an existing limiter. Changing the type resets the drive count to the new
                // maximum.
                aggregateLimiter.SelectedAggregateType = value ? AggregateType.Standard32Bit : AggregateType.Large64Bit;
                this.aggregateLimiter.SelectedDriveCount = this.GetMaximumDrivesCountAvailable();
            }
        }

        public Visibility Is64BitVisible
        {
            get
            {
                // Hidden only when a limiter exists and does not list the 64-bit type.
                return aggregateLimiter != null && aggregateLimiter.ValidAggregateTypes.Contains(AggregateType.Large64Bit) == false ? Visibility.Hidden : Visibility.Visible;
            }
        }

        /// <summary>
        /// Walks down from the largest possible count until the last group is either full or has at
        /// least the minimum RAID size. Example: 33 drives, RAID size 16, minimum 3: 33 leaves 1,
        /// so 32 is returned.
        /// </summary>
        public int DetermineMaxDiskCount()
        {
            var sizeofDisk = aggregateLimiter.LargestPossibleDriveCount;
            while (sizeofDisk % aggregateLimiter.SelectedRaidSize != 0 && sizeofDisk % aggregateLimiter.SelectedRaidSize < this.aggregateLimiter.RaidSizeMinimum )
                sizeofDisk--;
            return sizeofDisk;
        }

        public string PreferedRaidSizeRangeNote
        {
            get
            {
                // Without a limiter, the labels are shown with no numbers.
                if (aggregateLimiter == null)
                    return String.Format("Prefered Range: ");

                return String.Format("Prefered Range: {0} - {1}", aggregateLimiter.RAIDBounds.LowestPreferred, aggregateLimiter.RAIDBounds.HighestPreferred);
            }
        }

        public string BestPracticeRaidSizeNote
        {
            get
            {
                if (aggregateLimiter == null)
                    return String.Format("Best Practice: ");
                return String.Format("Best Practice: {0}", aggregateLimiter.RaidSizeBestPractice);
            }
        }

        protected override Aggregate BuildAggregate()
        {
            // The base plan supplies the drives. The settings from this view model are then
            // applied on top.
            var plannedAggregate = BuildAggregatePlan().CreatePlannedAggregateAndPolicySpares("");
            plannedAggregate.AggrType = Is32Bit ? AggregateType.Standard32Bit : AggregateType.Large64Bit;
            plannedAggregate.RAIDType = aggregateLimiter.SelectedRaidType;
            plannedAggregate.IsSyncMirrored = Mirrored;
            plannedAggregate.SnapReserve = (Units.Proportion)((decimal)SnapReservePercent / new decimal(100));
            plannedAggregate.Name = AggregateName;
            return plannedAggregate;
        }

        /// <summary>
        /// Shrinks the RAID size until the groups come out even or nearly even. Example: 20 drives
        /// at size 16 give 2 groups and 12 empty slots. Each pass drops one slot per group until
        /// fewer than 2 remain, ending at size 10 with 2 full groups.
        /// </summary>
        private int DetermineEffectiveRaidSize()
        {
            // Capped at the drive count, so fewer drives than the RAID size form a single group.
            var effectiveRaidSize = Math.Min(aggregateLimiter.SelectedDriveCount, aggregateLimiter.SelectedRaidSize);
            if (effectiveRaidSize <= 0)
                return 0;
            var leftOvers = aggregateLimiter.SelectedDriveCount % effectiveRaidSize;
            // Empty slots left in the last group, or zero when the groups divide evenly.
            var orphans = leftOvers==0 ? 0 : effectiveRaidSize - aggregateLimiter.SelectedDriveCount % effectiveRaidSize;
            var raidGroupCount = (int)Math.Ceiling((decimal)aggregateLimiter.SelectedDriveCount / (decimal)effectiveRaidSize);
            // Each pass takes one drive from every group. That is safe while the orphans fill at
            // least one slot per group, so the loop stops once fewer orphans than groups remain. A
            // drive count of zero gives an effective size of zero.
            while (orphans >= raidGroupCount)
            {
                orphans -= raidGroupCount;
                --effectiveRaidSize;
            }
            return effectiveRaidSize;
        }

        protected override string GetDefaultAggregateName()
        {
            // The next aggregate name with the "aggr" prefix that the controller reports as
            // unused.
            return controller.GetNextUncontestedAggregateName("aggr");
        }
    }
}
