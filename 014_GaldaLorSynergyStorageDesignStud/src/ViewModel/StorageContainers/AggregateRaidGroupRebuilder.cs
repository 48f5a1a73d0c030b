/*
 * Rebuilds an aggregate's RAID groups from scratch, first unassigning its drives and deleting its
 * groups. It then looks for a controller drive group whose overall summary equals the aggregate's
 * intended capacity info. From that group, AggregateBuilder plans a temporary aggregate, whose
 * RAID groups and drives are re-pointed at the real aggregate before it is deleted. The
 * traditional-volume size is refreshed last, even when nothing was rebuilt.
 */
using System.Linq;
using GaldaLor.Synergy.CommonMath.RAID;
using GaldaLor.Synergy.Model.Building;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.StorageContainers
{
    public class AggregateRaidGroupRebuilder
    {
        #region Variables

        /// <summary>
        /// The aggregate that every method reads and changes.
        /// </summary>
        private readonly Aggregate aggregate;
        #endregion

        #region Constructor

        public AggregateRaidGroupRebuilder(Aggregate aggr)
        {
            aggregate = aggr;
        }
        #endregion

        public void DestroyAggregateRaidGroupsAndDriveAssignments()
        {
            aggregate.Drives.ToList().ForEach(drive => drive.UnAssign()); 
            aggregate.RaidGroups.DeleteAll();
        }

        public void ReBuildAggregateRaidGroup()
        {
            DestroyAggregateRaidGroupsAndDriveAssignments();

            // When no drives are needed per plex or no intended capacity is set, the method
            // returns with the groups left destroyed.
            if (aggregate.RequiredAggregateDriveCountPerPlex() <= 0 ||
                aggregate.IntendedDriveCapacityInfo == null)
            {
                TraditionalVolumeHelper.UpdateVolumeSizeforTradVol(aggregate);
                return;
            }

            var pojection = new AggregateBuilder(aggregate.Controller.StorageSystem);
            // A sync-mirrored aggregate has two plexes, so drives are counted in pools 0 and 1.
            int plexCount = aggregate.IsSyncMirrored ? 2 : 1;

            MatchedDriveGroup matchedpool =
                GetPoolsForMatchedDriveSize(aggregate.Controller,aggregate.IntendedDriveCapacityInfo,pojection);

            if (matchedpool != null)
            {
                int driveCount = DetermineDriveCount(matchedpool, plexCount);
                if (driveCount > 0)
                {
                    Aggregate aggr = pojection.BuildNewAggregatePlan(matchedpool, aggregate.RAIDType,
                                                                     aggregate.RaidSize, driveCount,
                                                                     aggregate.AggrType, 0, plexCount).
                        CreatePlannedAggregateAndPolicySpares("dummy");
                    // Each planned group is moved onto the real aggregate, and each drive's
                    // RaidGroup is cleared before it is reassigned to that group with its planned
                    // role.
                    aggr.RaidGroups.ToList().ForEach(rg =>
                                                         {
                                                             rg.Aggregate = aggregate;
                                                             rg.Drives.ToList().ForEach(d =>
                                                                                            {
                                                                                                d.RaidGroup = null;
                                                                                                d.AssignToRaidGroup(
                                                                                                    rg, d.Role);
                                                                                            });
                                                         });

                    // The temporary aggregate is deleted only after its groups have been
                    // re-pointed.
                    aggr.Delete();
                }
            }

            TraditionalVolumeHelper.UpdateVolumeSizeforTradVol(aggregate);
        }

        MatchedDriveGroup GetPoolsForMatchedDriveSize(Controller controller, CommonMath.DriveSummary driveSummary, AggregateBuilder builder)  //check homogeniousity

        {

            // The first drive group whose summary equals the intended one is used, and null is
            // returned when none matches.
            return builder.GetDriveGroupsForController(controller).ToList().Where(mp => mp.GetOverallDriveSummary().Equals(driveSummary)).FirstOrDefault();

        }
        int DetermineDriveCount(MatchedDriveGroup pool, int plexcount)
        {
            // -1 marks that no pool has been counted yet.
            int driveCount = -1;
            foreach (int plexNumber in Enumerable.Range(0, plexcount))
            {
                int driveCountInPool =
                    pool.Where(d => d.Pool == plexNumber).Count();
                // The smallest pool count is kept, so every plex gets the same number of drives.
                driveCount = driveCount < 0
                             ? driveCountInPool
                             : System.Math.Min(driveCount, driveCountInPool);

            }
            // For example, pools of 10 and 8 drives with two plexes give 8*2=16, and an
            // IntendedDriveCount of 12 caps this at 12.
            int evenCount = (driveCount * plexcount) > aggregate.IntendedDriveCount
                                ? aggregate.IntendedDriveCount
                                : (driveCount * plexcount);


            int parityCount = aggregate.RAIDType.GetParityCountPerGroup();
            // Returning 0 skips the rebuild: with parity 2 and two plexes, an even count of 4 or
            // less gives 0, as does a RaidSize of 2 or less.
            return evenCount <= (parityCount * plexcount) || aggregate.RaidSize <= parityCount ? 0 : evenCount;
        }



    }
}
