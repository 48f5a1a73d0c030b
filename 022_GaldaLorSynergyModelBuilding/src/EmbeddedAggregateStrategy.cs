/*
 * Fills a purely embedded two-controller storage system with aggregates. It adds one root
 * aggregate on the first controller, then builds a single data aggregate from the unassigned
 * drives on the first controller that has no dedicated root aggregate. IsAvailableFor admits the
 * strategy only for embedded-only shelves, an HA pair and a large enough spare-drive count.
 * FillWithAggregates then passes to BuildAggregatesForEmbeddedStorageSystem, which gathers the
 * drives, wraps them in a MatchedDriveGroup and asks BuildEmbeddedAggregatePlan for the sizes. The
 * steps share state through the context's current controller and current drive group, and each
 * step sets them before reading them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.CommonMath.RAID;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Building
{
    public class EmbeddedAggregateStrategy : IBuildAggregatesByASpecificStrategy
    {

        public string ShortIdentifier { get { return "embedded"; } }
        public string Name { get { return "Embedded Aggregate Strategy"; } }

        public bool IsAvailableFor(IProvideAggregateBuildingContext context)
        {
            return EnsureThatWeCanApplyThisStrategyGivenStorageSystemConfiguration(context);
        }

        public int PriorityWhenAvailable { get { return 0; } }

        /// <summary>
        /// The order matters here. The root aggregate is added first, and the later controller
        /// search takes the first controller that has no dedicated root aggregate.
        /// </summary>
        public void FillWithAggregates(IProvideAggregateBuildingContext context, bool needsDedicatedRootAggregates = true)
        {
            var controller = context.StorageSystem.Controllers.First();
            context.AddRootAggregateForController(controller);
            BuildAggregatesForEmbeddedStorageSystem(context);
        }

        /// <summary>
        /// The checks short-circuit from left to right. The drive-count check, which moves the
        /// context's current controller and drive group, runs only once the system is known to be
        /// an embedded HA pair.
        /// </summary>
        private bool EnsureThatWeCanApplyThisStrategyGivenStorageSystemConfiguration(IProvideAggregateBuildingContext context)
        {
            return EnsureThatTheSystemIsPurelyEmbeddedWithNoExternalDrives(context) &&
                   EnsureThatThisIsAHAPair(context) &&
                   EnsureThatWeHaveEnoughDrives(context);
        }

        private bool EnsureThatTheSystemIsPurelyEmbeddedWithNoExternalDrives(
            IProvideAggregateBuildingContext context)
        {
            // IsEmbedded on the system is not enough by itself: a single shelf whose IsEmbedded
            // flag is false disqualifies the system.
            return context.StorageSystem.IsEmbedded() &&
                   context.StorageSystem.Shelves.Where((s) => !s.IsEmbedded).Count().Equals(0);
        }

        private bool EnsureThatThisIsAHAPair(IProvideAggregateBuildingContext context)
        {
            return context.StorageSystem.HasTwoControllers;
        }

        private bool EnsureThatWeHaveEnoughDrives(IProvideAggregateBuildingContext context)
        {
            // The spare drives must cover the smallest aggregate on every controller and plex,
            // plus the root drives. For example, a smallest drive count of 3, two controllers and
            // a plex modifier of 2 need 12 spare drives beyond those used for root aggregates.
            return context.StorageSystem.AllSpareDrives.Count >= (MinimumDriveCountRequiredForMoreAggregates(context) + context.HowManyDrivesAreToBeUsedInRootAggregates());
        }

        private IEnumerable<Drive> GetDrivesFromUnassignedPool(IProvideAggregateBuildingContext context, int numberOfDrivesToTake)
        {
            // On a mirrored system the request is split evenly across the distinct pools of
            // unassigned drives, and SSDs are left out. Integer division applies, so a request for
            // 24 across 2 pools takes up to 12 non-SSD drives from each pool.
            if (context.StorageSystem.IsMirrored())
            { 
                IEnumerable<int> pools = context.StorageSystem.UnassignedDrives.Select((a) => a.Pool).Distinct();
                List<Drive> driveList = new List<Drive>();
                foreach (int pool in pools)
                { 
                    driveList.AddRange(
                        context.StorageSystem.UnassignedDrives.Where(
                            (a) => a.DriveClass != DriveType.SSD && a.Pool.Equals(pool)
                            ).Take(
                                numberOfDrivesToTake/pools.Count()
                            )
                    );
                }
                return driveList;
            }
            // Without mirroring, the first unassigned drives are taken in order, with no filter on
            // drive class.
            return context.StorageSystem.UnassignedDrives.Take(numberOfDrivesToTake);
        }

        private void BuildAggregatesForEmbeddedStorageSystem(IProvideAggregateBuildingContext context)
        {
            var aggregates = new List<Aggregate>();
            // This picks the first controller that has no dedicated root aggregate. First throws
            // when every controller already has one.
            var controller = context.StorageSystem.Controllers.Where((c) => c.Aggregates.Where((a) => a.IsDedicatedRoot).Count() == 0).First();
            context.SetCurrentControllerTo(controller);
            // Asking for the full unassigned count means the non-mirrored path takes every
            // unassigned drive, while the mirrored path takes an even share from each pool.
            var poolTotalCount = context.StorageSystem.UnassignedDrives.Count();
            var driveGroup = GetDrivesFromUnassignedPool(context, poolTotalCount);
            // The drive spec for the whole group is read from the first unassigned drive. First
            // throws when no drives are unassigned.
            var performanceGroup = new MatchedDriveGroup(context.CurrentController, DriveSpec.For(context.StorageSystem.UnassignedDrives.First()), driveGroup);
            context.SetCurrentDriveGroupTo(performanceGroup);

            var plan = BuildEmbeddedAggregatePlan(context, performanceGroup);

            if (plan != null)
            {
                // The plan creates the aggregate and its policy spares under the next free name
                // built from the auto_aggr prefix. Snap reserve is then set on it by policy.
                var aggregate = plan.CreatePlannedAggregateAndPolicySpares(context.CurrentController.GetNextUncontestedAggregateName("auto_aggr"));
                context.SetAggregateSnapReserveByPolicy(aggregate);
                aggregates.Add(aggregate);
            }
            else
            {
                // A null plan ends the build with an exception naming the controller. A drive
                // count below the minimum is reported earlier, by the exception inside
                // BuildEmbeddedAggregatePlan.
                throw new Exception(string.Format("Unable to create aggregate for controller: {0}", context.CurrentController.Name));
            }
        }

        /// <summary>
        /// Computes the drive floor from the largest drive group on the first controller, scaled by
        /// the controller count and the plex modifier. It leaves the context's current controller
        /// and drive group changed.
        /// </summary>
        private int MinimumDriveCountRequiredForMoreAggregates(IProvideAggregateBuildingContext context)
        {
            context.SetCurrentControllerTo(context.StorageSystem.Controllers.First());
            context.SetCurrentDriveGroupToLargestGroupOnCurrentController();
            var summary = context.CurrentDriveGroup.GetOverallDriveSummary();
            var finder = new AggregateLimitFinder(context.StorageSystem.BoundPlatformIfKnown, summary);
            return finder.SmallestPossibleDriveCount * context.StorageSystem.Controllers.Count * context.PlexModifier;
        }

        private NewAggregateAssignmentPlan BuildEmbeddedAggregatePlan(IProvideAggregateBuildingContext context, MatchedDriveGroup driveGroup)
        {
            var policy = context.StorageSystem.GetEffectivePolicy<RaidPolicy>();
            var driveSummary = driveGroup.GetOverallDriveSummary();
            var finder = new AggregateLimitFinder(context.StorageSystem.BoundPlatformIfKnown, driveSummary);

            // The policy's default RAID type is applied only when the finder lists it as valid;
            // otherwise the finder keeps its own selection.
            if (finder.ValidRaidTypes.Contains(policy.DefaultRaidType))
            {
                finder.SelectedRaidType = policy.DefaultRaidType;
            }

            var plexes = context.PlexModifier;
            // The size is capped by both the platform's largest aggregate and the drives actually
            // in the group. For example, a limit of 28 with 24 drives gives 24, and with 2 plexes
            // SelectedDriveCount then becomes 24 / 2 - 1 = 11.
            var largestDriveGroupSize = Math.Min(finder.LargestPossibleDriveCount, driveGroup.Count);
            var driveTypeConfiguredMax = policy.GetCustomLimitOnRaidSizeByDriveType(driveSummary.DriveType);

            // This wacky bit of math is in place so that the chosen largest aggr size can be divided evenly for mirror aggs.
            //   The way "SelectedDriveCount" is used, you put how many are in each plex.
            finder.SelectedDriveCount = (largestDriveGroupSize / plexes) - 1;

            // The minimum is checked against the per-plex count; the exception reports the drive
            // total.
            if ((largestDriveGroupSize / plexes) < finder.SmallestPossibleDriveCount)
            {
                throw new Exception(string.Format("Minimum drive count for controller is {0}, but we had {1} drives.", finder.SmallestPossibleDriveCount, largestDriveGroupSize));
            }

            // The finder's RAID size is clamped to the custom limit that the RAID policy sets for
            // this drive type.
            if (finder.SelectedRaidSize > driveTypeConfiguredMax)
            {
                finder.SelectedRaidSize = driveTypeConfiguredMax;
            }

            // The plan takes its controller from the drive group, not from the context, together
            // with the plex count and the per-plex drive count chosen above.
            return new NewAggregateAssignmentPlan(driveGroup, driveGroup.Controller,
                                                  finder.SelectedRaidType,
                                                  finder.SelectedRaidSize,
                                                  plexes,
                                                  finder.SelectedDriveCount,
                                                  1,
                                                  finder.SelectedAggregateType,
                                                  true);

        }
    }
}
