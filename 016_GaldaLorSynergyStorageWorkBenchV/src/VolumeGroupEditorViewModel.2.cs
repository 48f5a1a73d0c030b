/*
 * Backs the dialog that adds a new volume group to a controller or edits an existing one. An
 * AggregateLimitFinder holds the chosen drive, RAID type, RAID size and drive count. SelectedDrive
 * replaces that limiter, and HandleLimiterChanges reacts to its changes by capping the count,
 * updating Mirrored and the DDP spares, and re-announcing the derived properties. When Mirrored is
 * set, the limiter stores half the drive count the view shows. BuildAggregate asks
 * AggregateBuilder for a matching drive group and a plan.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using GaldaLor.Synergy.CommonMath.RAID;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.Model.Building;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Core.ViewModelSupport;

namespace GaldaLor.Synergy.StorageWorkBench.ViewModel {
	public class VolumeGroupEditorViewModel : AggregateEditorBase {
		private AggregateBuilder aggregateBuilder;
		private Visibility showRequestWarning;
		
		public Visibility ShowRequestWarning {
			get { return showRequestWarning; }
			private set { showRequestWarning = value; }
		}

		/// <summary>
		/// One property name can trigger several branches; for example, SelectedRaidType updates
		/// Mirrored and then re-announces every derived property.
		/// </summary>
		protected override void HandleLimiterChanges(object sender, PropertyChangedEventArgs e) {
			if (e.PropertyName == "LargestPossibleDriveCount") {
				//Cap drive count at the max possible size
				var maxDriveCount = GetMaximumDrivesCountAvailable();
				// The count is lowered only when it is above the new ceiling, so a smaller choice
				// the user made is kept.
				if (aggregateLimiter.SelectedDriveCount > maxDriveCount) {
					aggregateLimiter.SelectedDriveCount = maxDriveCount;
				}
			}
			if (e.PropertyName == "SelectedRaidType") {
				Mirrored = aggregateLimiter.SelectedRaidType.IsMirrored();
			}
			if (e.PropertyName == "SelectedDriveCount"){
				// This uses this class's SelectedDriveCount, which is doubled when mirrored,
				// rather than the limiter's stored count.
				this.DDPRaidSpares = aggregateLimiter.SelectedRaidType.GetReservedSpareCountPerGroup(SelectedDriveCount);
			}
			if (e.PropertyName == "SelectedDriveCount" || e.PropertyName == "SelectedRaidSize" || e.PropertyName == "SelectedRaidType" ||
				e.PropertyName == "DriveSummary" || e.PropertyName == "SmallestPossibleDriveCount" || e.PropertyName == "LargestPossibleDriveCount") {
				((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("MaximumAggregateDiskCount");
				((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("AggregateSummary");
				((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("IsMaxSizeAggregateEnabled");
				((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("IsAddButtonEnabled");
				((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("SelectedDriveCount");
				((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("SmallestPossibleDriveCount");
			}
		}

		public VolumeGroupEditorViewModel(Controller controller, Aggregate aggregate)
			: base(controller, aggregate) {
			// The builder is bound to this System and is used later to find drive groups and plan
			// the aggregate.
			this.aggregateBuilder = new AggregateBuilder(this.System);
			Warning = string.Empty;
			if (aggregate != null) {
				Header = "Editing Volume Group: " + AggregateName;
				// For a new volume group, Mirrored is set only when the limiter later reports a
				// SelectedRaidType change.
				Mirrored = aggregate.RAIDType.IsMirrored();
			}
			else {
				Header = "Adding Volume Group to: " + this.controller.Name;
			}
			ShowRequestWarning = Visibility.Collapsed;
			((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("AggregateSummary");
		}

		public override void MaxSizeAggregatePressed() {
			if (selectedDrive == null) {
				MessageBox.Show("Please select Drive first");
				return;
			}

			// The limiter is written directly, bypassing this class's setter, so
			// SelectedDriveCount is raised here by hand.
			aggregateLimiter.SelectedDriveCount = GetMaximumDrivesCountAvailable();
			((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("SelectedDriveCount");
		}

		public bool IsMaxSizeAggregateEnabled {
			get {
				if (aggregateLimiter == null) {
					return false;
				}
				// The button stays enabled until the count equals the maximum, which disables it.
				if (aggregateLimiter.SelectedDriveCount != GetMaximumDrivesCountAvailable()) {
					return true;
				}
				return false;
			}
		}

		public int MaximumAggregateDiskCount {
			get { return GetMaximumDrivesCountAvailable(); }
		}

		public DriveSummary SelectedDrive {
			get { return selectedDrive; }
			set {
				if (value != null) {
					selectedDrive = value;
				}
				else {
					// A null selection falls back to the first available drive model, which is
					// itself null when the list is empty.
					selectedDrive = DiskModelSelections.FirstOrDefault();
				}

				if (aggregateLimiter == null) {
					AggregateLimiter = new AggregateLimitFinder(this.System.BoundPlatformIfKnown, selectedDrive);
				} else {
					// Each drive change builds a new limiter. It carries over the aggregate type
					// and RAID type, and it caps the drive count at the maximum available.
					AggregateLimiter = new AggregateLimitFinder(this.System.BoundPlatformIfKnown, selectedDrive) {
						SelectedAggregateType = aggregateLimiter.SelectedAggregateType,
						SelectedRaidType = aggregateLimiter.SelectedRaidType,
						SelectedDriveCount = Math.Min(aggregateLimiter.SelectedDriveCount, GetMaximumDrivesCountAvailable()),
					};
				}
				((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("AggregateSummary");
				((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("IsDriveSelected");
				((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("MaximumAggregateDiskCount");
				((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("SelectedDriveCount");
			}
		}

		public override int SelectedDriveCount {
			set {
				if (SelectedDrive == null) {
					MessageBox.Show("Please select Drive first", "Drive?");
					return;
				}
				// When mirrored, the limiter keeps a per-side count and odd values round up. For
				// example, 7 is stored as 4 and read back as 8, while 6 is stored as 3 and read
				// back as 6.
				if (Mirrored) {
					if (value % 2 > 0) {
						aggregateLimiter.SelectedDriveCount = (value + 1) / 2;
					}
					else {
						aggregateLimiter.SelectedDriveCount = value / 2;
					}
				}
				else {
					aggregateLimiter.SelectedDriveCount = value;
				}
			}
			get {
				if (aggregateLimiter == null) {
					return 0;
				}
				if (Mirrored == false) {
					return aggregateLimiter.SelectedDriveCount;
				}
				return aggregateLimiter.SelectedDriveCount * 2;
			}
		}

		public int SmallestPossibleDriveCount {
			get {
				if (aggregateLimiter == null) {
					// Without a limiter, 2 is reported as the lower bound.
					return 2;
				}
				return aggregateLimiter.SmallestPossibleDriveCount;
			}
		}

		public AggregateDriveCountAndCapacitySummary AggregateSummary {
			get {
				if (SelectedDrive != null) {
					try {
						bool isMirrored = aggregateLimiter.SelectedRaidType.IsMirrored();
						// DDP spares are passed only for the DDP RAID type. The snap reserve
						// percent is turned into a fraction, so 5 becomes 0.05. Any exception in
						// the estimate makes the property null.
						int? ddpSpares = aggregateLimiter.SelectedRaidType == RaidType.DDP ? DDPRaidSpares : (int?)null;
						return PerformsRAIDCalculations.GetAggregateCapacityEstimate(SelectedDrive, aggregateLimiter.SelectedRaidType, aggregateLimiter.SelectedRaidSize, SelectedDriveCount, (decimal)SnapReservePercent / 100, isMirrored, false,aggregateLimiter.SelectedAggregateType,ddpSpares);
					}catch (Exception ex){
						return null;
					}
				}
				else
				{
					// With no drive selected, an all-zero summary is returned in place of an
					// estimate.
					return new AggregateDriveCountAndCapacitySummary(){DriveCountSummary = new DriveCountSummary(0, 0),AggregateSize = (CommonMath.Units.TiB)0m, SnapReserveSize = (CommonMath.Units.TiB)0m};
				}
			}
		}

		/// <summary>
		/// Counts down from the largest possible count until it divides evenly by the RAID size or
		/// leaves a remainder of at least the minimum. For example, with largest 22, size 10 and
		/// minimum 3, it passes 22 and 21 and returns 20, while 25 is returned as is.
		/// </summary>
		public int DetermineMaxDiskCount() {
			var count = aggregateLimiter.LargestPossibleDriveCount;  
			while (count % aggregateLimiter.SelectedRaidSize != 0 && count % aggregateLimiter.SelectedRaidSize < aggregateLimiter.RaidSizeMinimum) {
				count--;
			}
			return count;
		}

		/// <summary>
		/// Yields null when no drive group on the controller matches the selected drive.
		/// </summary>
		private MatchedDriveGroup GetPoolsForMatchedDriveSize() {
			return (from mp in aggregateBuilder.GetDriveGroupsForController(this.controller).ToList()
					where mp.GetOverallDriveSummary().Equals(this.selectedDrive)
					select mp).FirstOrDefault();
		}

		protected override Aggregate BuildAggregate() {

			var matchedDriveList = GetPoolsForMatchedDriveSize();
			// A mirrored RAID type plans the aggregate across two controllers.
			var collectiveControllerCount = aggregateLimiter.SelectedRaidType.IsMirrored() ? 2 : 1;
			var assignmentPlan = aggregateBuilder.BuildNewAggregatePlan(matchedDriveList, aggregateLimiter.SelectedRaidType, aggregateLimiter.SelectedRaidSize, SelectedDriveCount, AggregateType.VolumeGroup, 0, collectiveControllerCount);
			var aggregate = assignmentPlan.CreatePlannedAggregateAndPolicySpares(AggregateName);
			aggregate.RAIDType = aggregateLimiter.SelectedRaidType;
			aggregate.SnapReserve = (decimal)SnapReservePercent / 100;
			return aggregate;
		}

		protected override bool ShouldRaidGroupRebuild() {
			// A rebuild is needed when the drive type, the limiter's stored count or the RAID type
			// differs from what the aggregate was built with.
			return (Aggregate.IntendedDriveCapacityInfo != aggregateLimiter.DriveSummary || Aggregate.IntendedDriveCount != aggregateLimiter.SelectedDriveCount || Aggregate.RAIDType != aggregateLimiter.SelectedRaidType);
		}

		protected override string GetDefaultAggregateName() {
			return controller.GetNextUncontestedAggregateName("vol");
		}
	}
}
