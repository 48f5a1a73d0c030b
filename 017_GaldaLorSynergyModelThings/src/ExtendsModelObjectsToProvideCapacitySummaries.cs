/*
 * Derives aggregate and controller capacity figures and drive-count summaries from modeled drives,
 * or from intended counts. Yield sums take data-role drives, excluding SSDs in hybrid aggregates,
 * halve them for mirrored aggregates, and split the result by the snap-reserve fraction into
 * usable and reserve parts. Drive counts partition drives into unowned, dedicated-root,
 * mirror-plex and role groups. The intended summary starts from a RAID estimate and then
 * recalculates flash pool cache counts.
 */
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.CommonMath.RAID;
using GaldaLor.Synergy.CommonMath.Units;

namespace GaldaLor.Synergy.Model.Things
{
    public static class ExtendsModelObjectsToProvideCapacitySummaries
    {
        public static GiB SumYieldFromDataDrives(this Aggregate aggr)
        {
            // Mirrored aggregates hold two copies, so the sum is halved: ten data drives yielding
            // 800 GiB each give 8000, reported as 4000.
            decimal mirroredFactor = (aggr.IsSyncMirrored || aggr.RAIDType.IsMirrored()) ? 2 : 1;

            IEnumerable<Drive> ownedDrives = aggr.IsHybrid ? aggr.Drives.Where(drive => drive.DriveClass != DriveType.SSD) : aggr.Drives;

            // E-Series sums right-sized capacity as is, while other systems first apply
            // PerDiskYieldAfterOverheads to each drive.
            if (aggr.Controller.StorageSystem.IsESeries())
            {
                return (from drive in ownedDrives
                        where drive.Role.Equals("data")
                        select drive.CapacitySummary.RightSizedCapacity).Sum()/mirroredFactor;
            }

            return (from drive in ownedDrives
                    where drive.Role.Equals("data")
                    select drive.CapacitySummary.RightSizedCapacity.PerDiskYieldAfterOverheads()).Sum()/mirroredFactor;
        }

        public static GiB SumYieldFromCacheDataDrives(this Aggregate aggr)
        {
            decimal mirroredFactor = (aggr.IsSyncMirrored || aggr.RAIDType.IsMirrored()) ? 2 : 1;

            // Cache drives are chosen by role only, and their right-sized capacity is summed
            // without per-disk overhead before the mirror halving.
            var ownedCacheDataDrives = aggr.Drives.Where(d => d.Role.Equals("cachedata"));
            return (from drive in ownedCacheDataDrives select drive.CapacitySummary.RightSizedCapacity).Sum()/mirroredFactor;
        }

        public static GiB DetermineUsableCapacityFromDataDrives(this Aggregate aggr)
        {
            // SnapReserve is a fraction: with yield 4000 and 0.05, usable is 3800 and the
            // snap-reserve method below gives 200, so the two add up to the yield.
            return aggr.SumYieldFromDataDrives()*(1 - (decimal) aggr.SnapReserve);
        }

        public static GiB DetermineSnapReserveCapacityFromDataDrives(this Aggregate aggr)
        {
            return aggr.SumYieldFromDataDrives()*(decimal) aggr.SnapReserve;
        }

        public static GiB SumUsableCapacityFromExistingAggregates(this Controller controller)
        {
            if (controller == null) return 0;
            // Dedicated root aggregates are left out here, while the snap-reserve sum below
            // includes every aggregate.
            return (from Aggregate a in controller.Aggregates
                    where !a.IsDedicatedRoot
                    select a.DetermineUsableCapacityFromDataDrives()).Sum();
        }

        public static GiB SumSnapReserveCapacityFromExistingAggregates(this Controller controller)
        {
            if (controller == null) return 0;
            return (from Aggregate a in controller.Aggregates
                    select a.DetermineSnapReserveCapacityFromDataDrives()).Sum();
        }

        public static AggregateDriveCountAndCapacitySummary SummarizeDriveCountsAndCapacities(this Aggregate aggregate)
        {
            GiB usableCapacity = aggregate.SumYieldFromDataDrives();
            return new AggregateDriveCountAndCapacitySummary()
            {
                DriveCountSummary = aggregate.Drives.SummarizeDriveCounts(),
                AggregateSize = usableCapacity,
                SnapReserveSize = usableCapacity * (decimal) aggregate.SnapReserve,
                FlashPoolCacheSize = aggregate.SumYieldFromCacheDataDrives(),
            };
        }

        public static DriveCountSummary SummarizeDriveCounts(this IEnumerable<Drive> drives)
        {
            // Materialized once because the drives are filtered several times below.
            var drivesAsList = drives.ToList();

            // The groups do not overlap: unowned drives count as shelf-rounding spares,
            // dedicated-root drives only in DedicatedCount, drives of mirrored aggregates in pools
            // above zero only in MirrorCount, and all others by role.
            var unownedDrives = drivesAsList.Where(d => d.OwningController == null);
            var ownedDrives = drivesAsList.Where(d => d.OwningController != null);
            var dedicatedRootDrives = ownedDrives.Where(d => (d.Aggregate!=null) && (d.Aggregate.IsDedicatedRoot));
            // A hash set so ExceptWith can remove the mirror-plex drives in place.
            var otherDrives = ExtendsIEnumerableOfT.ToHashSet(ownedDrives.Where(d => (d.Aggregate == null) || !d.Aggregate.IsDedicatedRoot));

            var mirroredDrives = ExtendsIEnumerableOfT.ToHashSet(otherDrives.Where( d => (d.Aggregate != null) && (d.Aggregate.IsSyncMirrored || d.Aggregate.RAIDType.IsMirrored()) && d.Pool>0));
            otherDrives.ExceptWith( mirroredDrives );

            var ownedDrivesByRole = otherDrives.GroupBy(d => d.Role, d => d)
                                 .ToDictionary(grouping => grouping.Key, grouping => grouping.Count());
            // Missing roles count as zero, and roles not named below are not counted anywhere.
            System.Func<string, int> countDrivesOfTypeOrZero = (role) => ownedDrivesByRole.ContainsKey(role) ? ownedDrivesByRole[role] : 0;

            return new DriveCountSummary(countDrivesOfTypeOrZero("data"), countDrivesOfTypeOrZero("parity")+countDrivesOfTypeOrZero("dparity"))
            {
                DedicatedCount = dedicatedRootDrives.Count(),
                PolicyBasedSpareCount = countDrivesOfTypeOrZero("policyspare"),
                VolumeGroupSpareCount = countDrivesOfTypeOrZero("volgroupspare"),
                ShelfRoundingSpareCount = countDrivesOfTypeOrZero("spare")+unownedDrives.Count(),
                MirrorCount = mirroredDrives.Count,
                CacheDataCount = countDrivesOfTypeOrZero("cachedata"),
                CacheParityCount = countDrivesOfTypeOrZero("cacheparity") + countDrivesOfTypeOrZero("cachedoubleparity"),
            };
        }

        public static AggregateDriveCountAndCapacitySummary SummarizeIntendedDriveCountsAndCapacities(this Aggregate aggregate)
        {
            var summary = PerformsRAIDCalculations.GetAggregateCapacityEstimate(
                aggregate.IntendedDriveCapacityInfo,
                aggregate.RAIDType,
                aggregate.RaidSize,
                aggregate.IntendedDriveCount,
                aggregate.SnapReserve,
                aggregate.IsSyncMirrored,
                aggregate.IsHybrid,
                AggregateType.Large64Bit);

            // Cache figures are recomputed only for hybrid aggregates with both data and cache
            // capacity info; otherwise the RAID estimate is returned as is.
            if (aggregate.IsHybrid 
                && aggregate.IntendedDriveCapacityInfo != null 
                && aggregate.IntendedCacheDriveCapacityInfo != null)
            {
                var requestedCacheDataDriveCount = aggregate.IntendedCacheDriveCount;
                if (aggregate.IsSyncMirrored)
                {
                    // An odd count cannot split across two plexes, so the base estimate is
                    // returned; an even count is halved to one plex.
                    if (requestedCacheDataDriveCount % 2 != 0)  return summary;
                    requestedCacheDataDriveCount /= 2;
                }

                var minRaidSizePerGroup = aggregate.CacheRAIDType.GetMinimumRaidSizePerGroup();
                if (requestedCacheDataDriveCount < minRaidSizePerGroup) return summary;

                var maxRaidSizePerGroup = aggregate.IntendedDriveCapacityInfo.DriveType
                    .GetRAIDBounds(aggregate.CacheRAIDType, aggregate.Controller.StorageSystem.BoundPlatformIfKnown).HardMaximum;

                // Groups are whole multiples of the hard maximum, plus one if the leftover reaches
                // the minimum: 14 drives with maximum 6 and minimum 3 give 2 groups, since the
                // remainder 2 is too small.
                var raidGroupsEstimate = requestedCacheDataDriveCount/maxRaidSizePerGroup;
                if (requestedCacheDataDriveCount%maxRaidSizePerGroup >= minRaidSizePerGroup)
                {
                    raidGroupsEstimate++;
                }

                var parityCountPerGroup = aggregate.CacheRAIDType.GetParityCountPerGroup();

                // Parity comes out of the requested count: 2 groups with 2 parity each leave 10 of
                // 14 drives as cache data, and cache size is that count times the cache drive's
                // right-sized capacity.
                var actualParityCount = raidGroupsEstimate * parityCountPerGroup ;
                var actualIntendedCacheDataDriveCount = requestedCacheDataDriveCount - actualParityCount;

                GiB cacheCapacity = actualIntendedCacheDataDriveCount * aggregate.IntendedCacheDriveCapacityInfo.RightSizedCapacity.Value;

                summary.DriveCountSummary.CacheDataCount = actualIntendedCacheDataDriveCount;
                summary.DriveCountSummary.CacheParityCount = actualParityCount;
                if (aggregate.IsSyncMirrored)
                {
                    // Set to one plex's data plus parity, after the halving above.
                    summary.DriveCountSummary.MirrorCount = actualIntendedCacheDataDriveCount + actualParityCount;
                }
                summary.FlashPoolCacheSize = cacheCapacity;
            }
            return summary;
        }
    }
}
