using System;
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Model.Building;
using GaldaLor.Synergy.CommonMath.RAID;

namespace GaldaLor.Synergy.Model.Building
{
    /// <summary>
    /// Splits the spare drive kinds between the two controllers of an HA pair, one controller
    /// taking the fast half and the other the slow half.
    /// </summary>
    public class DividedAggregateStrategy : IBuildAggregatesByASpecificStrategy
    {
        public String ShortIdentifier
        {
            get
            {
                return "divided"; 
            }
        }
        
        public String Name
        {
            get
            {
                return "Divided By Drive Type Aggregate Strategy";
            }
        }

        public bool IsAvailableFor( IProvideAggregateBuildingContext context)
        {
            return EnsureThatWeCanApplyThisStrategyGivenStorageSystemConfiguration(context);
        }


        // Basically, if this is selected and we can apply it, under many circumstances the behavior will be
        // very reasonable.  In any selection context that isn't User Chosen, this should be favored
        // over any other strategy.  User Chosen strategies, however, must take precedence when
        // the user explicitly selects them.

        public int PriorityWhenAvailable
        {
            get
            {
                return 1;
            }
        }

        // Root aggregates are only ensured when the caller asks for dedicated root aggregates.
        public void FillWithAggregates(IProvideAggregateBuildingContext context, bool needsDedicatedRootAggregates = true)
        {
            // Root aggregates and policy spares are settled first so that the split below only
            // works with drives still unassigned.
            if (needsDedicatedRootAggregates) context.EnsureControllersHaveRootAggregates();
            context.AssignOrUnassignPolicySparesToMeetPolicy();
            BuildAggregatesForEachControllerSplittingTheDrivesByType(context);
        }


        private bool EnsureThatWeCanApplyThisStrategyGivenStorageSystemConfiguration(IProvideAggregateBuildingContext context)
        {
            // Things that will abort:
            return EnsureThatThereIsMoreThanOneDriveTypeExcludingSSDs(context) && 
                EnsureThatThisIsAHAPair(context) &&
                EnsureThatWeHaveEnoughDrives(context);
        }

        /// <summary>
        /// SSDs are left out of the count, so a system with only SSDs and one other drive type does
        /// not qualify.
        /// </summary>
        private bool EnsureThatThereIsMoreThanOneDriveTypeExcludingSSDs(IProvideAggregateBuildingContext context)
        {
            int numberOfDistinctDriveTypes = context.StorageSystem.AllDrives.Select(a => a.DriveClass).
                Distinct().Where(b => b != DriveType.SSD).Count();

            // We don't make sense of SSD drives in this strategy.
            return ((numberOfDistinctDriveTypes > 1));
        }

        private bool EnsureThatThisIsAHAPair(IProvideAggregateBuildingContext context)
        {
            return (context.StorageSystem.HasTwoControllers);
        }

        // This verifies that a storage system has enough room for
        // for two aggregates (actually, it just tests that there are enough drives
        // for two aggregates from one drive type...in theory there might be enough drives
        // for two aggregates overall, but each on a different drive type...if that happens
        // then the most reasonable thing to do will still be tried, and it will still
        // build aggregates on each of the drive types available, and most non-root aggregates will
        // become two-quad aggregates as opposed to two-single aggregates)
        private bool EnsureThatWeHaveEnoughDrives(IProvideAggregateBuildingContext context)
        {
            // Needs enough spares for the smallest aggregate on every controller and plex, plus
            // the drives going to root aggregates.
            return (context.StorageSystem.AllSpareDrives.Count >=
                MinimumDriveCountRequiredForMoreAggregates(context) +
                context.HowManyDrivesAreToBeUsedInRootAggregates());
        }

        // In this strategy (and perhaps others in the future) we need to be able to 
        // allow the root aggregates to consume available drives, and subsequent aggregate
        // building activity to consume the remaining unassigned drives.
        private IEnumerable<Drive> GetDrivesByTypeFromUnassignedPool(IProvideAggregateBuildingContext context, DriveSummary driveSummary)
        {
            // In a mirrored system each pool gives the same share of its matching drives. For
            // example, with two pools and seven matching drives in one of them, three are taken
            // from that pool.
            if (context.StorageSystem.IsMirrored())
            {
                //Determine how many pools are required
                IEnumerable<int> pools = context.StorageSystem.UnassignedDrives.Select(a => a.Pool).Distinct();

                //Create a list of the drives to return
                List<Drive> drivesToReturn = new List<Drive>();
                
                //Pull off drives that belong to each pool
                foreach (int pool in pools)
                {
                    //Find all drives of the same type as the driveSummary
                    IEnumerable<Drive> sameDriveType = context.StorageSystem.UnassignedDrives.
                        Where(d => (d.DriveClass).Equals(driveSummary.DriveType)).
                        Where(d => d.CapacitySummary.RightSizedCapacity.Value.Equals(driveSummary.RightSizedCapacity.Value)).
                        Where(d => d.Pool.Equals(pool));
                    
                    //Take 1/num pools of the drives and add it to our collection
                    drivesToReturn.AddRange( sameDriveType.Take(sameDriveType.Count()/pools.Count()));
                }
                return drivesToReturn;
            } else {
                // Drives must match both the drive class and the right-sized capacity of the
                // summary.
                return context.StorageSystem.UnassignedDrives.
                    Where((Drive d) => { return (d.DriveClass).Equals(driveSummary.DriveType); }).
                    Where((Drive d) => { return d.CapacitySummary.RightSizedCapacity.Value.Equals(driveSummary.RightSizedCapacity.Value); });
            }
        }

        // Each controller in turn builds aggregates from one of the two halves of the drive types.
        // The effect is to divide the different drive types into two aggregates as evenly as possible.
        private void BuildAggregatesForEachControllerSplittingTheDrivesByType(IProvideAggregateBuildingContext context)
        {
            List<Aggregate> result = new List<Aggregate>();

            // Item1 is the list started with the fastest kind and Item2 the list started with the
            // next kind; the names inside the helper are the reverse of this.
            Tuple<IEnumerable<DriveSummary>, IEnumerable<DriveSummary>> drivesLists = DivideAllDriveTypesBySlowAndFastAndLargeAndSlow( context);

            bool buildFastPool = false;

            foreach (Controller c in context.StorageSystem.Controllers)
            {
                context.SetCurrentControllerTo(c);
                List<DriveSummary> drivesToBuildWith = new List<DriveSummary>();
                // Controllers take the two lists in turn, so with two controllers each one gets a
                // different half.
                if (buildFastPool)
                {
                    drivesToBuildWith.AddRange(drivesLists.Item2);
                    buildFastPool = false;
                }
                else
                {
                    drivesToBuildWith.AddRange(drivesLists.Item1);
                    buildFastPool = true;
                }

                foreach (DriveSummary driveSummary in drivesToBuildWith)
                {
                    IEnumerable<Drive> drivesByTypeFromUnassignedPool = GetDrivesByTypeFromUnassignedPool(context, driveSummary);

                    // First throws when no unassigned drive matches the summary, for example when
                    // earlier aggregates used them all.
                    MatchedDriveGroup driveGroup = new MatchedDriveGroup(context.CurrentController,
                        DriveSpec.For(drivesByTypeFromUnassignedPool.First()), drivesByTypeFromUnassignedPool);

                    context.SetCurrentDriveGroupTo(driveGroup);

                    NewAggregateAssignmentPlan plan = BuildSplitAggregatePlan(context, driveGroup);

                    if (plan != null)
                    {
                        Aggregate aggr = plan.CreatePlannedAggregateAndPolicySpares(context.CurrentController.GetNextUncontestedAggregateName("auto_aggr"));
                        context.SetAggregateSnapReserveByPolicy(aggr);
                        result.Add(aggr);
                    }
                    else
                    {
                        // Any drive kind that cannot form an aggregate stops the whole build
                        // instead of being skipped.
                        throw new Exception(
                            String.Format("Unable to create aggregate for controller: {0}",
                            context.CurrentController.Name));
                    }
                }
            }
        }


        /// <summary>
        /// Hands out the drive summaries one at a time to the two lists in turn. Item1 receives the
        /// highest speed, smallest capacity first, and Item2 the lowest speed, largest capacity
        /// first. For example, with kinds at 15, 10 and 7.2 kRPM, Item1 gets 15 and 7.2 and Item2
        /// gets 10.
        /// </summary>
        private Tuple<IEnumerable<DriveSummary>, IEnumerable<DriveSummary>> DivideAllDriveTypesBySlowAndFastAndLargeAndSlow( IProvideAggregateBuildingContext context)
        {
            IEnumerable<DriveSummary> driveSummariesForStorageSystem = GetAllDriveSummariesForSystem(context);
            {

                List<DriveSummary> fastDrives = new List<DriveSummary>();
                List<DriveSummary> slowDrives = new List<DriveSummary>();

                bool buildFastDriveListNext = false;

                // The loop ends only when every distinct summary is in a list; equal summaries are
                // counted once by Distinct.
                while (fastDrives.Union(slowDrives).Count() < driveSummariesForStorageSystem.Count())
                {
                    if (buildFastDriveListNext)
                    {
                        DriveSummary fastestNonEmptyDrive = driveSummariesForStorageSystem.Where(g => !slowDrives.Contains(g) && !fastDrives.Contains(g)).OrderBy(g => g.RotationalSpeed_kRPM).ThenByDescending(g => g.RightSizedCapacity.Value).FirstOrDefault();
                        if (fastestNonEmptyDrive != null)
                        {
                            slowDrives.Add(fastestNonEmptyDrive);
                            buildFastDriveListNext = false;
                        }
                    }
                    else
                    {
                        DriveSummary slowestNonEmptyDrive = driveSummariesForStorageSystem.Where(g => !slowDrives.Contains(g) && !fastDrives.Contains(g)).OrderByDescending(g => g.RotationalSpeed_kRPM).ThenBy(g => g.RightSizedCapacity.Value).FirstOrDefault();
                        if (slowestNonEmptyDrive != null)
                        {
                            fastDrives.Add(slowestNonEmptyDrive);
                            buildFastDriveListNext = true;
                        }
                    }
                }
                return (new Tuple<IEnumerable<DriveSummary>, IEnumerable<DriveSummary>>(fastDrives, slowDrives));
            }
        }

        private IEnumerable<DriveSummary> GetAllDriveSummariesForSystem(IProvideAggregateBuildingContext context)
        {
            // One summary per distinct capacity description, so drives of the same type but
            // different right-sized capacity become separate groups.
            return context.StorageSystem.AllSpareDrives.Select(d => d.CapacitySummary ).Distinct();
        }


        // Minimum drive count if the system has controllers configured to take aggregates
        // divided among drive types in an exceedingly sane way per controller.
        private int MinimumDriveCountRequiredForMoreAggregates(IProvideAggregateBuildingContext context)
        {
            // This changes the context's current controller and drive group as a side effect of
            // what is only a check.
            context.SetCurrentControllerTo( context.StorageSystem.Controllers.First());
            context.SetCurrentDriveGroupToLargestGroupOnCurrentController();

            DriveSummary driveSummary = context.CurrentDriveGroup.GetOverallDriveSummary();

            AggregateLimitFinder limitFinder = new AggregateLimitFinder(context.StorageSystem.BoundPlatformIfKnown, driveSummary);

            // by design we don't take into account custom limits here...if a custom limit is given, the real minimum might
            // be larger, but this is just preflight checking anyway.
            return (limitFinder.SmallestPossibleDriveCount * context.StorageSystem.Controllers.Count * context.PlexModifier);
            
        }

        private NewAggregateAssignmentPlan BuildSplitAggregatePlan(IProvideAggregateBuildingContext context, MatchedDriveGroup driveGroup)
        {
            RaidPolicy policy = context.StorageSystem.GetEffectivePolicy<RaidPolicy>();
            DriveSummary driveSummary = driveGroup.GetOverallDriveSummary();
            AggregateLimitFinder limitFinder = new AggregateLimitFinder(context.StorageSystem.BoundPlatformIfKnown, driveSummary);
            // The policy's default RAID type is used only when the limit finder allows it for this
            // drive kind.
            if (limitFinder.ValidRaidTypes.Contains(policy.DefaultRaidType)) limitFinder.SelectedRaidType = policy.DefaultRaidType;

            int plexes = context.PlexModifier;
            int drivesToUseInAggregate = Math.Min(limitFinder.LargestPossibleDriveCount, driveGroup.Count);
            // Spares for the next aggregate are taken out first, and this call can lower
            // drivesToUseInAggregate.
            int drivesToReserveForTheNextAggregate = context.GetNewPolicySpareCountAndAdjustRequestedDriveCountDownIfNecessary(driveGroup, ref drivesToUseInAggregate);
            int desiredSizeLimit = policy.GetCustomLimitOnRaidSizeByDriveType(driveSummary.DriveType);

            // The drive count is per plex. For example, 20 drives over 2 plexes gives 10.
            limitFinder.SelectedDriveCount = (drivesToUseInAggregate / plexes);

            // The minimum is checked against the per-plex drive count.
            if ((drivesToUseInAggregate / plexes) < limitFinder.SmallestPossibleDriveCount)
                throw new Exception(String.Format("Minimum drive count for controller is {0}, but we had {1} drives.",limitFinder.SmallestPossibleDriveCount,drivesToUseInAggregate));

            // A custom RAID size limit from the policy only lowers the chosen RAID size and never
            // raises it.
            if (limitFinder.SelectedRaidSize > desiredSizeLimit)
                limitFinder.SelectedRaidSize = desiredSizeLimit;

            return new NewAggregateAssignmentPlan(driveGroup, driveGroup.Controller,
                limitFinder.SelectedRaidType, limitFinder.SelectedRaidSize, plexes,
                limitFinder.SelectedDriveCount, drivesToReserveForTheNextAggregate, limitFinder.SelectedAggregateType, true);
        }


    }
}
