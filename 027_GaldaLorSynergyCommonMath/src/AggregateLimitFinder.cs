/*
 * Works out drive-count and RAID-group-size limits for one aggregate, built from a bound platform
 * and a drive summary. Setting the aggregate type or RAID type reloads the hard limits for that
 * RAID type. It then recomputes the largest drive counts and selects the largest count. That
 * selection picks a best-practice RAID size, and setting the RAID size recomputes groups, data
 * drives and deficiencies. The selection fields are shared by all these setters, and each step
 * raises change notifications for the properties it affects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Data;

using GaldaLor.Synergy.Data;
using static GaldaLor.Synergy.Data.DM;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.CommonMath.RAID;

namespace GaldaLor.Synergy.CommonMath
{
    [AutoNotifyPropertyChanged]
    public partial class AggregateLimitFinder
    {
        private const int NONE = 0;
        private const int ONE = 1;

        /// <summary>
        /// Inputs fixed by the constructor and read by every limit calculation.
        /// </summary>
        private readonly BoundPlatformOSRow boundPlatform;
        private readonly OntapVersion ontapVersion;
        private readonly DriveSummary driveSummary;

        private readonly AggregateType[] supportedAggregateTypes;
        private readonly RaidType[] validRaidTypes;

        /// <summary>
        /// Current selections; setters change these directly or through cascading property setters.
        /// </summary>
        private RaidType raidType;
        private int raidSize;
        private int driveCount;
        private int raidSizePolicyMaximum;

        public IEnumerable<AggregateType> ValidAggregateTypes { get { return this.supportedAggregateTypes.AsEnumerable(); } }

        private AggregateType aggregateType;
        /// <summary>
        /// A new aggregate type changes the drive count limit, so the hard limits for the current
        /// RAID type are rebuilt before the drive counts are reset.
        /// </summary>
        public AggregateType SelectedAggregateType                         { get { return this.aggregateType; } set { if (Equals(value, this.aggregateType)) return; if (!this.ValidAggregateTypes.Contains(value)) throw new ArgumentOutOfRangeException("value"); this.aggregateType = value; AdjustHardLimitsToNewRaidType(this.SelectedRaidType); this.SetDriveCountProperties(); Notify("SelectedAggregateType"); } }
        public IEnumerable<RaidType> ValidRaidTypes                        { get { return this.validRaidTypes.AsEnumerable(); } }
        [AlsoNotifyForDerivedProperties("RaidSizeMaximum")]
        public RaidType SelectedRaidType                                   { get { return this.raidType; } set { if (Equals(value, this.raidType)) return; if (!this.validRaidTypes.Contains(value)) throw new ArgumentOutOfRangeException("value"); this.AdjustHardLimitsToNewRaidType(value); this.SetDriveCountProperties(); Notify("SelectedRaidType", "RaidSizeMaximum"); } }

        public int LargestDeficiencyFreeDriveCount                         { get { return this.largestDeficiencyFreeDriveCount; } private set { SetAndNotify(ref this.largestDeficiencyFreeDriveCount, value, "LargestDeficiencyFreeDriveCount"); } }
        /// <summary>
        /// Selecting the largest count cascades through SelectedDriveCount into the best-practice
        /// RAID size and the deficiency figures.
        /// </summary>
        private void SetDriveCountProperties() { this.SetLargestDriveCountProperties(); this.SelectedDriveCount = this.LargestPossibleDriveCount; }
        /// <summary>
        /// LargestPossibleDriveCount must be set first because the deficiency-free count is derived
        /// from it.
        /// </summary>
        private void SetLargestDriveCountProperties() { this.LargestPossibleDriveCount = this.DetermineLargestPossibleDriveCount(); this.LargestDeficiencyFreeDriveCount = DeterminesLargestDriveCountWithBestPracticeBalance.Given(this.LargestPossibleDriveCount, this.raidType, RAIDBounds, this.RaidSizePolicyMaximum); }

        private int DetermineBestPracticeRaidSize(int driveCount)
        {
            // Fewer drives than one minimum group allows no group at all, so the size is zero.
            if (driveCount < this.RaidSizeMinimum) return NONE;
            // Below the top preferred size and the policy maximum, and below the size the
            // aggregate limit allows, the whole selection fits in one group of exactly that size.
            if (driveCount <= Math.Min(RAIDBounds.HighestPreferred, this.RaidSizePolicyMaximum) && driveCount < RaidSizeMaximumByAggregateSizeLimit) return driveCount;
            // When the aggregate limit caps a group below the preferred ceiling and the policy
            // maximum, one group at that cap is the best practice size.
            if (RaidSizeMaximumByAggregateSizeLimit < Math.Min(RAIDBounds.HighestPreferred, this.RaidSizePolicyMaximum)) return RaidSizeMaximumByAggregateSizeLimit;
            // Otherwise the drives span several groups and the size comes from the shared
            // best-practice calculation with the policy cap.
            return DeterminesBestPracticeRaidSize.Given(driveCount, this.SelectedRaidType, this.RAIDBounds, this.RaidSizePolicyMaximum);
        }

        private int DetermineLargestPossibleDriveCount()
        {
            // A limit on data plus parity drives is itself the largest total drive count.
            if (DriveCountLimit.LimitType == AggregateLimitType.ByDataAndParityDrives)
                return DriveCountLimit.DriveCount;
            // Note: No else needed here, the expression below is an overall statement that could be taken as a whole, ends with a return;
            if (RaidSizeMaximumByAggregateSizeLimit < RAIDBounds.HighestPreferred)
                return RaidSizeMaximumByAggregateSizeLimit;
            // Pairs each feasible size with its group count and drive total, keeps the fewest
            // groups, and returns their largest total. With a 25 data-drive limit, parity 2 and
            // size 12, the pair is (3, 31). First throws if no size passes the feasibility filter.
            return
            (from groupCountAndDriveCount in (from raidSize in this.DetermineRaidSizeFeasibilityRange() select this.DetermineGroupCountAndLargestPossibleDriveCountGivenRaidGroupSize(raidSize))
                 group groupCountAndDriveCount by groupCountAndDriveCount.Item1 into grouping
                 orderby grouping.Key
                 select grouping).First().Select(group => group.Item2).Max();
        }
        private IEnumerable<int> DetermineRaidSizeFeasibilityRange()
        {
            // Sizes run from the RAID minimum to the hard maximum and must also lie in the
            // preferred band and under the policy and aggregate-size caps.
            return Enumerable.Range(this.RaidSizeMinimum, this.RAIDBounds.HardMaximum - this.RaidSizeMinimum + 1).Where(
                size => size >= RAIDBounds.LowestPreferred && size <= RAIDBounds.HighestPreferred &&
                     size <= this.RaidSizePolicyMaximum && !(size > this.RaidSizeMaximumByAggregateSizeLimit));
        }

        /// <summary>
        /// Returns the group count in Item1 and the total drive count in Item2 for groups of the
        /// given size under the aggregate drive limit.
        /// </summary>
        public Tuple<int, int> DetermineGroupCountAndLargestPossibleDriveCountGivenRaidGroupSize(int raidSize)
        {
            int driveCount = this.DriveCountLimit.DriveCount;
            int remainder = 0;
            int groupCount = 0;
            if (raidSize < this.RaidSizeMinimum || raidSize > this.RAIDBounds.HardMaximum)
                throw new ArgumentOutOfRangeException("raidSize");
            switch (this.DriveCountLimit.LimitType)
            {
                case AggregateLimitType.ByDataAndParityDrives:
                    // With a 28-drive limit, size 12 and minimum 3: 2 groups remainder 4, giving
                    // (3, 28); a remainder of 2 would be dropped, giving (2, 24).
                    groupCount = Math.DivRem(driveCount, raidSize, out remainder);
                    if (remainder < this.RaidSizeMinimum) remainder = NONE;
                    return new Tuple<int, int>(groupCount + ((remainder > NONE) ? ONE : NONE), groupCount * raidSize + remainder);
                case AggregateLimitType.ByDataDrives:
                    // Only data drives count against the limit, so each group consumes size minus
                    // parity. Limit 20, size 12, parity 2 gives (2, 24).
                    groupCount = Math.DivRem(driveCount, raidSize - this.ParityCountPerRaidGroup, out remainder);
                    // If there is remainder, then the last RAID Group with have a count of remainder within its Data Drive Count limit, and Parity based on its Data Drive Count claim
                    return remainder == NONE ? new Tuple<int, int>(groupCount, groupCount * raidSize) : new Tuple<int, int>(groupCount + ONE, groupCount * raidSize + remainder + this.ParityCountPerRaidGroup);
                default:
                    throw new NotImplementedException("unknown AggregateLimitType");
            }
        }

        private static int DetermineRaidGroupCountByAggregateDriveCountLimitAndRaidSize(DeterminesAggregateDriveCountLimitByPlatformAndDrive driveCountLimit, int raidSize, int parityCount)
        {
            switch (driveCountLimit.LimitType)
            {
                case AggregateLimitType.ByDataAndParityDrives: return (int)Math.Ceiling((decimal)driveCountLimit.DriveCount / raidSize) - parityCount;
                // Rounds the group count up; a 25-drive limit, size 12 and parity 2 give
                // ceiling(25 / 10) = 3.
                case AggregateLimitType.ByDataDrives: return (int)Math.Ceiling((decimal)driveCountLimit.DriveCount / (raidSize - parityCount));
                default: throw new NotImplementedException("raidType");
            }
        }

        public RAIDBounds RAIDBounds                                       { get { return this.raidBounds; } private set { SetAndNotify(ref this.raidBounds, value, "RAIDBounds"); } }

        private void AdjustHardLimitsToNewRaidType(RaidType raidType)
        {
            // The field is set first because the later steps and property getters read the RAID
            // type.
            this.raidType = raidType;
            this.ParityCountPerRaidGroup = raidType.GetParityCountPerGroup();
            this.RaidSizeMinimum = raidType.GetMinimumRaidSizePerGroup();
            this.SmallestPossibleDriveCount = this.RaidSizeMinimum;
            // RAIDBounds and DriveCountLimit must be set before SelectedRaidSize, whose setter
            // checks the hard maximum and uses the drive limit.
            this.RAIDBounds = driveSummary.DriveType.GetRAIDBounds(this.raidType, boundPlatform);
            this.DriveCountLimit = new DeterminesAggregateDriveCountLimitByPlatformAndDrive(this.boundPlatform, this.driveSummary, this.aggregateType, this.raidType);
            this.SelectedRaidSize = this.RaidSizeMinimum;
        }

        /// <summary>
        /// The derived maximums are computed from this limit, so they are notified with it.
        /// </summary>
        [AlsoNotifyForDerivedProperties("RaidSizeMaximum", "RaidSizeMaximumByAggregateSizeLimit")]
        public DeterminesAggregateDriveCountLimitByPlatformAndDrive DriveCountLimit { get { return this.driveCountLimit; } private set { SetAndNotify(ref this.driveCountLimit, value, "DriveCountLimit", "RaidSizeMaximum", "RaidSizeMaximumByAggregateSizeLimit"); } }

        public int ParityCountPerRaidGroup                                 { get { return this.parityCountPerRaidGroup; } private set { SetAndNotify(ref this.parityCountPerRaidGroup, value, "ParityCountPerRaidGroup"); } }

        public int RaidSizeMinimum                                         { get { return this.raidSizeMinimum; } private set { SetAndNotify(ref this.raidSizeMinimum, value, "RaidSizeMinimum"); } }
        [AlsoNotifyForDerivedProperties("RaidMaximum")]
        public int RaidSizePolicyMaximum                                   { get { return this.raidSizePolicyMaximum; } set { if (Equals(value, this.raidSizePolicyMaximum)) return; this.raidSizePolicyMaximum = value; this.raidSize = Math.Min(this.raidSize, value); this.AdjustDeficiencies(); Notify("RaidSizePolicyMaximum", "RaidMaximum"); } }
        public int RaidSizeBestPractice                                    { get { return this.raidSizeBestPractice; } private set { SetAndNotify(ref this.raidSizeBestPractice, value, "RaidSizeBestPractice"); } }

        [AlsoNotifyForDerivedProperties("LargestPossibleDriveCount")]
        public int SelectedRaidSize                                        { get { return this.raidSize; } set { if (Equals(value, this.raidSize)) return; this.raidSize = value; if (this.raidSize >= this.RaidSizeMinimum && this.raidSize <= this.RAIDBounds.HardMaximum) this.LargestPossibleDriveCountAtSelectedRaidSize = this.DetermineGroupCountAndLargestPossibleDriveCountGivenRaidGroupSize(this.raidSize).Item2; this.AdjustDeficiencies(); Notify("SelectedRaidSize", "LargestPossibleDriveCount"); } }

        public int RaidGroupsAtSelectedRaidSize                            { get { return this.raidGroupsAtSelectedRaidSize; } private set { SetAndNotify(ref this.raidGroupsAtSelectedRaidSize, value, "RaidGroupsAtSelectedRaidSize"); } }
        public int DataDrivesAtSelectedRaidSize                            { get { return this.dataDrivesAtSelectedRaidSize; } private set { SetAndNotify(ref this.dataDrivesAtSelectedRaidSize, value, "DataDrivesAtSelectedRaidSize"); } }

        private void AdjustDeficiencies()
        {
            // A size below the RAID minimum forms no group, so every figure is zero.
            if (this.raidSize < this.RaidSizeMinimum)
            {
                this.DeficienciesAtSelectedRaidSize = NONE;
                this.RaidGroupsAtSelectedRaidSize = NONE;
                this.DataDrivesAtSelectedRaidSize = NONE;
                return;
            }
            var detail = new RaidGroupRoundingDetail(this.driveCount, this.raidSize, this.ParityCountPerRaidGroup);
            // Data drives are the selected count minus parity for each group; 24 drives in 2
            // groups with parity 2 leaves 20.
            this.DeficienciesAtSelectedRaidSize = detail.Deficiencies; this.RaidGroupsAtSelectedRaidSize = detail.RaidGroups; this.DataDrivesAtSelectedRaidSize = this.driveCount - detail.ParityPerGroup * detail.RaidGroups;
        }

        public int DeficienciesAtSelectedRaidSize                          { get { return this.deficienciesAtSelectedRaidSize; } private set { SetAndNotify(ref this.deficienciesAtSelectedRaidSize, value, "DeficienciesAtSelectedRaidSize"); } }

        /// <summary>
        /// Starts from the largest count and steps down one drive at a time. Each step re-runs the
        /// best-practice size and deficiency cascade. If a step drops data drives below the target,
        /// it steps back up one. For example, counts 26, 25, 24 yielding 22, 21, 20 data drives
        /// stop at 24.
        /// </summary>
        public int SelectAsCloseAsPossibleToThisDataDriveCount(int dataDriveCountTarget)
        {
            this.SelectedDriveCount = this.LargestPossibleDriveCount;
            if (this.DataDrivesAtSelectedRaidSize > dataDriveCountTarget)
            {
                do { this.SelectedDriveCount--; if (this.DataDrivesAtSelectedRaidSize < dataDriveCountTarget) { this.SelectedDriveCount++; break; } } while (this.DataDrivesAtSelectedRaidSize != dataDriveCountTarget);
            }
            return this.SelectedDriveCount;
        }

        public int RaidSizeMaximumByAggregateSizeLimit
        {
            get
            {
                switch (this.DriveCountLimit.LimitType)
                {
                    // Under a data-plus-parity limit one group can hold at most the whole limit.
                    case AggregateLimitType.ByDataAndParityDrives: return this.DriveCountLimit.DriveCount;
                    // Under a data-only limit one group may also carry its parity; limit 20 with
                    // parity 2 allows 22.
                    case AggregateLimitType.ByDataDrives: return this.DriveCountLimit.DriveCount + this.ParityCountPerRaidGroup;
                    default: throw new NotImplementedException("unknown AggregateLimitType");
                }
            }
        }

        /// <summary>
        /// The tightest of the aggregate cap, the hard RAID maximum and the policy cap.
        /// </summary>
        public int RaidSizeMaximum                                         { get { var c = Math.Min(this.RaidSizeMaximumByAggregateSizeLimit, this.RAIDBounds.HardMaximum); return Math.Min(this.RaidSizePolicyMaximum, c); } }

        public int SmallestPossibleDriveCount                              { get { return this.smallestPossibleDriveCount; } private set { SetAndNotify(ref this.smallestPossibleDriveCount, value, "SmallestPossibleDriveCount"); } }
        public int LargestPossibleDriveCount                               { get { return this.largestPossibleDriveCount; } private set { SetAndNotify(ref this.largestPossibleDriveCount, value, "LargestPossibleDriveCount"); } }
        public int LargestPossibleDriveCountAtSelectedRaidSize             { get { return this.largestPossibleDriveCountAtSelectedRaidSize; } private set { SetAndNotify(ref this.largestPossibleDriveCountAtSelectedRaidSize, value, "LargestPossibleDriveCountAtSelectedRaidSize"); } }

        /// <summary>
        /// Each new count recomputes the best-practice size and selects it, which refreshes the
        /// deficiency figures.
        /// </summary>
        public int SelectedDriveCount                                      { get { return this.driveCount; } set { if (Equals(value, this.driveCount)) return; this.driveCount = value; this.RaidSizeBestPractice = this.DetermineBestPracticeRaidSize(value); this.SelectedRaidSize = this.RaidSizeBestPractice; Notify("SelectedDriveCount"); } }

        public DriveSummary                DriveSummary                    { get { return driveSummary; } }

        #region Non-Generated Constructor, Invariants, and Ancillary Methods
        public AggregateLimitFinder(BoundPlatformOSRow boundPlatform, DriveSummary driveSummary)
        {
            this.boundPlatform = boundPlatform;
            this.ontapVersion = ExtendsOperatingSystemReleaseRow.GetParsedOntapVersion(boundPlatform.OperatingSystemReleaseRow);
            this.driveSummary = driveSummary;
            // int.MaxValue means no policy cap until one is set, so every Math.Min against it is a
            // no-op.
            this.raidSizePolicyMaximum = int.MaxValue;
            this.supportedAggregateTypes = ExtendsOperatingSystemReleaseRow.GetSupportedAggregateTypes(boundPlatform.OperatingSystemReleaseRow).ToArray();
            // Assigned to the field, so no cascade runs before RAID limits exist; First throws if
            // the OS release supports no aggregate types.
            this.aggregateType = this.supportedAggregateTypes.First();
            this.validRaidTypes = ExtendsDriveType.GetSupportedRaidTypes(driveSummary.DriveType, ExtendsPlatformModelRow.IsESeries(boundPlatform.PlatformModelRow)).ToArray();
            // Going through the setter builds all RAID limits and selects the largest drive count.
            this.SelectedRaidType = this.validRaidTypes.First();
        }

        private void ContractInvariantMethod() { }
        #endregion
    }
}
