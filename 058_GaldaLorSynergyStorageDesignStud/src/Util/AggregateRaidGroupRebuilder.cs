/*
 * Rebuilds an aggregate's RAID groups from its intended drive settings. It first unassigns every
 * drive and deletes every group. If drives are needed and a drive capacity is chosen,
 * AggregateBuilder plans data groups from a matching drive pool into a temporary aggregate. Those
 * groups are renumbered after any existing ones and moved, with their drives, onto the real
 * aggregate. Hybrid aggregates get flash-pool cache groups by the same route, and the
 * traditional-volume size is refreshed last.
 */
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.CommonMath.RAID;
using GaldaLor.Synergy.Model.Building;
using GaldaLor.Synergy.Model.Things;
using System;
using System.Linq;

namespace GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util
{
    public class AggregateRaidGroupRebuilder
    {
        private readonly Aggregate aggregate;

        public AggregateRaidGroupRebuilder(Aggregate aggr)
        {
            aggregate = aggr;
        }

        public void DestroyAggregateRaidGroupsAndDriveAssignments()
        {
            // The drive list is snapshotted first, so the loop is unaffected if unassigning
            // changes Drives.
            aggregate.Drives.ToList().ForEach(drive =>
            {
                drive.UnAssign();
            });

            // Groups are deleted only after their drives have been unassigned.
            aggregate.RaidGroups.DeleteAll();
        }

        public void ReBuildAggregateRaidGroup()
        {
            DestroyAggregateRaidGroupsAndDriveAssignments();
            // With no drives needed per plex or no chosen drive capacity, the aggregate is left
            // with no RAID groups at all; the traditional-volume size is still refreshed.
            if (aggregate.RequiredAggregateDriveCountPerPlex() <= 0 || aggregate.IntendedDriveCapacityInfo == null)
            {
                TraditionalVolumeHelper.UpdateVolumeSizeforTradVol(aggregate);
                return;
            }
          
            BuildNewRaidGroups(
             aggregate.IntendedDriveCount,
             aggregate.IntendedDriveCapacityInfo,
             aggregate.RAIDType,
             aggregate.RaidSize);

            // Cache groups are built after the data groups, so the renumbering in
            // BuildNewRaidGroups places their numbers after the data groups' numbers.
            BuildFlashPoolCachedRaidGroup();

            TraditionalVolumeHelper.UpdateVolumeSizeforTradVol(aggregate);
        }

        /// <summary>
        /// The first drive group on the controller whose overall summary equals the requested one
        /// is used. With no match the result is null, and BuildNewRaidGroups builds nothing.
        /// </summary>
        private MatchedDriveGroup GetPoolsForMatchedDriveSize(Controller controller, DriveSummary driveSummary)
        {
            var builder = new AggregateBuilder(controller.StorageSystem);
            return builder.GetDriveGroupsForController(controller)
                .ToList()
                .Where(mp => mp.GetOverallDriveSummary().Equals(driveSummary)).FirstOrDefault();
        }

        /// <summary>
        /// The count is limited by the smallest plex, taken over pool values 0 to PlexCount-1. For
        /// example, with a mirrored aggregate, pool 0 holding 14 drives and pool 1 holding 12,
        /// count is 12 and up to 24 drives are available. With 20 intended, the result is 20, and 0
        /// means build nothing.
        /// </summary>
        private int DetermineDriveCount(MatchedDriveGroup pool, int intendedDriveCount, bool isCachedDrive)
        {
            var count = -1;
            foreach (var plexNumber in Enumerable.Range(0, PlexCount))
            {
                count = count < 0
                    ? pool.Count(d => (d.Pool == plexNumber))
                    : Math.Min(count, pool.Count(d => d.Pool == plexNumber));
            }
            var totalAvailableCount = count*PlexCount > intendedDriveCount ? intendedDriveCount : count*PlexCount;
            var paraCount = ExtendsRaidType.GetParityCountPerGroup(aggregate.RAIDType);
            // Because && binds tighter than ||, the result is 0 in two cases: when there are no
            // more drives than parity drives across all plexes, or when a data group's RaidSize
            // cannot exceed the parity count. Cache groups skip the RaidSize test.
            return (totalAvailableCount <= paraCount*PlexCount || !isCachedDrive && aggregate.RaidSize <= paraCount)
                ? 0 : totalAvailableCount;
        }

        /// <summary>
        /// On a hybrid aggregate, this unassigns the flash-pool-capable SSDs and then deletes every
        /// group left without drives, including groups that were already empty. It does nothing
        /// otherwise.
        /// </summary>
        public void DestoryCachedRaidGroupOnly()
        {
            if (aggregate.IsHybrid)
            {
                
                var cachedDrives = aggregate.Drives.Where(d => d.SupportFlashPool() && d.DriveClass == DriveType.SSD).ToList();
                cachedDrives.ForEach(drive =>
                {
                    drive.UnAssign();
                });
                
                var canddidateRaids = aggregate.RaidGroups.Where(r => r.Drives.Count == 0).ToList();

                canddidateRaids.DeleteAll();

            }
        }

        /// <summary>
        /// Build flash pool caching raid group on hybrid aggregate.
        /// The flash pool caching raid group should only be built if the settings pane contains values for these settings.
        /// </summary>
        public void BuildFlashPoolCachedRaidGroup()
        {
            if (aggregate.IsHybrid && aggregate.IntendedCacheDriveCapacityInfo != null && aggregate.IntendedCacheDriveCount > 0)
            {
                // The drive type for the bounds comes from the data drive capacity when one is
                // set, and from the cache drive otherwise. The bounds' HardMaximum becomes the
                // cache group size.
                var bounds = RAIDBounds.FromAggregateDetails(
          aggregate.IntendedDriveCapacityInfo != null ? aggregate.IntendedDriveCapacityInfo.DriveType : aggregate.IntendedCacheDriveCapacityInfo.DriveType,
          aggregate.CacheRAIDType, aggregate.Controller.StorageSystem.BoundPlatformIfKnown);
                BuildNewRaidGroups(
                    aggregate.IntendedCacheDriveCount,
                    aggregate.IntendedCacheDriveCapacityInfo,
                    aggregate.CacheRAIDType,
                   bounds.HardMaximum, true);                
            }
        }

        private string GetDriveRoleForCachedDrive(RaidGroup rg, RaidType raidtype)
        {
            if (rg.Drives.Count == 0)
            {
                return ((raidtype == RaidType.RAID_0) ? "data" : "parity");
            }

            if (rg.Drives.Count == 1)
            {
                return ((raidtype == RaidType.RAID_DP) ? "dparity" : "data");
            }
            return "data";            
        }

        /// <summary>
        /// A sync-mirrored aggregate has two plexes and any other has one. This value drives both
        /// the per-plex drive count and the plan.
        /// </summary>
        private int PlexCount { get { return aggregate.IsSyncMirrored ? 2 : 1; } }

        public void BuildNewRaidGroups(int intendedDrivecount, DriveSummary driveSummary, RaidType raidtype, int raidsize, bool isCacheRaidgroup = false)
        {
            var pool = GetPoolsForMatchedDriveSize(aggregate.Controller, driveSummary);
            if (pool != null)
            {
                int driveCount = DetermineDriveCount(pool, intendedDrivecount, isCacheRaidgroup);

                var builder = new AggregateBuilder(aggregate.Controller.StorageSystem);

                // A count of 0 from DetermineDriveCount leaves the aggregate without new groups.
                if (driveCount > 0)
                {
                    var plan = builder.BuildNewAggregatePlan(
                        pool,
                        raidtype,
                        raidsize,
                        driveCount,
                        aggregate.AggrType,
                        0,
                        PlexCount);
                    

                    // The plan is materialised into a temporary aggregate. Its groups and drives
                    // are moved below, and the temporary aggregate is then deleted.
                    var tempAggregate = plan.CreatePlannedAggregateAndPolicySpares("dummy");

                    if (aggregate.RaidGroups.Count > 0)
                    {
                        // Planned groups sharing a number keep sharing one after renumbering, and
                        // numbering starts after the highest existing group. For example, with
                        // existing maximum 1, planned numbers {0,0,1,1} become {2,2,3,3}. With no
                        // existing groups, planned numbers are kept.
                        int nextRaidGroupNumber = aggregate.RaidGroups.Max(r => r.RaidGroupNumber) + 1;

                        tempAggregate.RaidGroups.GroupBy(r => r.RaidGroupNumber).ToList().ForEach(group =>
                        {
                            foreach (var rg in group)
                            {
                                rg.RaidGroupNumber = nextRaidGroupNumber;
                            }
                            nextRaidGroupNumber++;
                        });
                    }

                    // The groups are snapshotted because each one is re-pointed to the real
                    // aggregate inside the loop.
                    tempAggregate.RaidGroups.ToList().ForEach(rg =>
                    {
                        rg.Aggregate = aggregate;
                        rg.Drives.ToList().ForEach(d =>
                        {
                            // In cache groups, the data, parity and dparity roles become their
                            // cache forms, and any other role passes through unchanged.
                            var rolename = d.Role;
                            if (isCacheRaidgroup)
                            {
                                if (rolename == "data")
                                {
                                    rolename = "cachedata";
                                }
                                else if (rolename == "parity")
                                {
                                    rolename = "cacheparity";
                                }
                                else if (rolename == "dparity")
                                {
                                    rolename = "cachedoubleparity";
                                }
                            }
                            // The drive's link to its planned group is cleared before it is
                            // assigned to the moved group under its final role.
                            d.RaidGroup = null;
                            d.AssignToRaidGroup(rg, rolename);
                        });
                    });
                    tempAggregate.Delete();
                }
            }
        }
    }
}
