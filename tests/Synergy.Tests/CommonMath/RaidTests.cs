/*
 * Checks the RAID arithmetic: aggregate estimates from drive count, raid size, snap reserve and
 * mirroring; spares reserved under DDP; the best-practice raid size search; and the limit finder
 * keeping to a policy maximum. All estimates use the same SATA drive summary, so the expected
 * sizes follow from that drive's right-sized yield.
 */
using System;
using System.Linq;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.CommonMath.RAID;
using GaldaLor.Synergy.CommonMath.Units;
using Xunit;

namespace GaldaLor.Synergy.Tests.CommonMath
{
    public class RaidTests
    {
        static readonly DriveSummary Drive = new DriveSummary(DriveType.SATA, 7.2m, 1000m, 1000m, 1000m);

        [Fact]
        public void AggregateEstimateCountsGroupsParityAndData()
        {
            // 20 drives at raid size 16: one full group and a valid remainder of 4, so 2 groups.
            var estimate = PerformsRAIDCalculations.GetAggregateCapacityEstimate(Drive, RaidType.RAID_DP, 16, 20, (Proportion)0.1m, false, false);

            // RAID-DP takes two parity drives per group, so two groups out of 20 drives give 4
            // parity and 16 data.
            Assert.Equal(4, estimate.DriveCountSummary.ParityCount);
            Assert.Equal(16, estimate.DriveCountSummary.DataCount);
            Assert.Equal(20, estimate.DriveCountSummary.TotalCount);
            // The aggregate size is 16 data drives times the per-disk yield after overheads,
            // divided by 1024 into the unit AggregateSize reports.
            decimal expected = 16 * Drive.RightSizedCapacity.PerDiskYieldAfterOverheads().Value / 1024m;
            Assert.Equal(expected, estimate.AggregateSize.Value);
            // Snap reserve is 0.1 of the aggregate; both sides are rounded to 10 places so that
            // small decimal differences do not fail the comparison.
            Assert.Equal(Math.Round(expected * 0.1m, 10), Math.Round(estimate.SnapReserveSize.Value, 10));
        }

        [Fact]
        public void AggregateEstimateMirrorsHalfTheDrives()
        {
            // Mirroring puts half of the 32 drives, 16, into the mirror count; the other 16 form
            // one group of 2 parity and 14 data. An odd total such as 31 cannot be halved and
            // throws.
            var estimate = PerformsRAIDCalculations.GetAggregateCapacityEstimate(Drive, RaidType.RAID_DP, 16, 32, (Proportion)0m, true, false);

            Assert.Equal(2, estimate.DriveCountSummary.ParityCount);
            Assert.Equal(14, estimate.DriveCountSummary.DataCount);
            Assert.Equal(16, estimate.DriveCountSummary.MirrorCount);
            Assert.Throws<ArgumentException>(() => PerformsRAIDCalculations.GetAggregateCapacityEstimate(Drive, RaidType.RAID_DP, 16, 31, (Proportion)0m, true, false));
        }

        [Fact]
        public void AggregateEstimateRejectsGroupsBelowTheMinimum()
        {
            // A remainder of 2 cannot form a RAID-DP group of at least 3.
            Assert.Throws<ArgumentException>(() => PerformsRAIDCalculations.GetAggregateCapacityEstimate(Drive, RaidType.RAID_DP, 16, 18, (Proportion)0m, false, false));
            // A raid size of 2 is below the RAID-DP group minimum of 3, so even 20 drives are
            // rejected.
            Assert.Throws<ArgumentException>(() => PerformsRAIDCalculations.GetAggregateCapacityEstimate(Drive, RaidType.RAID_DP, 2, 20, (Proportion)0m, false, false));
        }

        [Fact]
        public void DdpReservesSparesByPoolSize()
        {
            // A 40-drive DDP pool reserves 3 spares and leaves 37 as data. The reservation grows
            // with pool size, from 1 at 11 drives to 10 at 1000, and is 0 under RAID-DP.
            var estimate = PerformsRAIDCalculations.GetAggregateCapacityEstimate(Drive, RaidType.DDP, 40, 40, (Proportion)0m, false, false, AggregateType.VolumeGroup);

            Assert.Equal(3, estimate.DriveCountSummary.VolumeGroupSpareCount);
            Assert.Equal(37, estimate.DriveCountSummary.DataCount);
            Assert.Equal(1, RaidType.DDP.GetReservedSpareCountPerGroup(11));
            Assert.Equal(10, RaidType.DDP.GetReservedSpareCountPerGroup(1000));
            Assert.Equal(0, RaidType.RAID_DP.GetReservedSpareCountPerGroup(1000));
        }

        [Fact]
        public void UnknownRaidTypeIsRejectedWithTheResourceMessage()
        {
            var error = Assert.Throws<ArgumentException>(() => ((RaidType)99).GetParityCountPerGroup());
            Assert.StartsWith("RaidType {0} is unknown", error.Message);
        }

        [Fact]
        public void BestPracticeRaidSizePrefersFewestGroupsThenFewestGaps()
        {
            Assert.Equal(18, DeterminesBestPracticeRaidSize.Given(18, 2, 12, 20));   // fits one group
            Assert.Equal(15, DeterminesBestPracticeRaidSize.Given(30, 2, 12, 20));   // 2 groups of 15, no gap
            // For 31 drives, 2 groups of 16 give 32 places, one more than the drives; that is
            // preferred over sizes that would need a third group.
            Assert.Equal(16, DeterminesBestPracticeRaidSize.Given(31, 2, 12, 20));   // 2 groups, 1 gap

            // 30 drives at raid size 14 need 3 groups, 42 places in all, which leaves 12 places
            // unfilled.
            var rounding = new RaidGroupRoundingDetail(30, 14, 2);
            Assert.Equal(3, rounding.RaidGroups);
            Assert.Equal(12, rounding.Deficiencies);
        }

        [Fact]
        public void BestPracticeRaidSizeKeepsToThePolicyMaximum()
        {
            var platform = GaldaLor.Synergy.Data.LazyDataManagerLoader.DataManager.BoundPlatformOS.First(p => p.PlatformModelRow.Name == "FAS3240 HA");
            var finder = new AggregateLimitFinder(platform, Drive) { SelectedRaidType = RaidType.RAID_DP, RaidSizePolicyMaximum = 10 };

            // 14 drives cannot form a single group under a maximum of 10, so they split into 2
            // groups of 7.
            finder.SelectedDriveCount = 14;   // one group of 14 would pass the policy maximum of 10
            Assert.Equal(7, finder.RaidSizeBestPractice);
            Assert.Equal(2, finder.RaidGroupsAtSelectedRaidSize);
        }
    }
}
