/*
 * Plans aggregates (RAID groupings of drives) for one storage system. Free drives, meaning
 * unassigned drives plus every spare in the system, are grouped by drive spec for a given
 * controller. Whole-system filling goes to a pluggable layout strategy. The builder also adds a
 * dedicated root aggregate to any controller without one, and sizes a flash pool from the smallest
 * suitable SSD group within the platform's size limit. Policy spares are balanced per controller,
 * pool and spec. Interface members are reached through the `context` field, and drive specs are
 * cached per drive for the builder's lifetime.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.CommonMath.RAID;
using GaldaLor.Synergy.CommonMath.Spares;
using GaldaLor.Synergy.CommonMath.Units;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Model.Building.Properties;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Data;

namespace GaldaLor.Synergy.Model.Building {
    /// <summary>
    /// Acts as its own building context, so strategies handed `this` can call back into the
    /// explicit interface members below.
    /// </summary>
    public class AggregateBuilder : IProvideAggregateBuildingContext {
        public readonly StorageSystem System;

        readonly List<IBuildAggregatesByASpecificStrategy> strategies;
        /// <summary>
        /// Always set to `this` by the constructor; the explicitly implemented interface members
        /// can only be invoked through an interface reference like this one.
        /// </summary>
        IProvideAggregateBuildingContext context = null;
        /// <summary>
        /// When true, ordinary drive-group queries leave out flash-pool-capable SSDs, so those
        /// drives stay free for cache pools.
        /// </summary>
        bool automateFlashPoolCreationIfAvailable;

        /// <summary>
        /// Hold state between calls; null until the matching SetCurrent method runs.
        /// </summary>
        public Controller CurrentController { get; private set; }
        public MatchedDriveGroup CurrentDriveGroup { get; private set; }

        public AggregateBuilder(StorageSystem system, bool automateFlashPool = false) {
            context = this;
            automateFlashPoolCreationIfAvailable = automateFlashPool;
            // The order here is the order AvailableLayoutStrategies yields them in.
            strategies = new List<IBuildAggregatesByASpecificStrategy> {
                new DefaultAggregateStrategy(),
                new EvenAggregateStrategy(),
                new DividedAggregateStrategy(),
                new EmbeddedAggregateStrategy()
                };
            System = system;
        }

        public ReadOnlyCollection<IBuildAggregatesByASpecificStrategy> Strategies {
            get { return strategies.AsReadOnly(); }
        }

        public StorageSystem StorageSystem {
            get { return System; }
        }

        /// <summary>
        /// Mirrored systems keep two plexes, each with its own copy of the drives, so drive counts
        /// are doubled.
        /// </summary>
        public int PlexModifier {
            get { return System.IsMirrored() ? 2 : 1; }
        }

        public void SetAutomatedFlashPoolCreationBehavior(bool createFlashPoolsAutomatically) {
            automateFlashPoolCreationIfAvailable = createFlashPoolsAutomatically;
        }

        /// <summary>
        /// The query is lazy, so IsAvailableFor is checked against the builder's state each time
        /// the result is enumerated.
        /// </summary>
        public IEnumerable<IBuildAggregatesByASpecificStrategy> AvailableLayoutStrategies() {
            return strategies.Where(s => s.IsAvailableFor(this));
        }

        public IEnumerable<MatchedDriveGroup> GetDriveGroupsForController(Controller controller) {
            return GetGroupsOfMatchedAvailableDrives(controller, false);
        }

        public IEnumerable<MatchedDriveGroup> GetDriveGroupsForSystem() {
            // Every controller is grouped against the same system-wide set of free drives, so one
            // drive can appear in groups for several controllers.
            return System.Controllers.SelectMany(controller => GetGroupsOfMatchedAvailableDrives(controller, false));
        }

        /// <summary>
        /// Method to return groups (pools) of drives that are capable of Flash Pool (e.g. SSDs),
        /// according to the logic defined within GetGroupsOfMatchedAvailableDrives().
        /// </summary>
        public IEnumerable<MatchedDriveGroup> GetDriveGroupsForSystemFlashPool() {
            return System.Controllers.SelectMany(controller => GetGroupsOfMatchedAvailableDrives(controller, true));
        }

        public void SetCurrentControllerTo(Controller controller) {
            CurrentController = controller;
        }

        public void SetCurrentDriveGroupTo(MatchedDriveGroup driveGroup) {
            CurrentDriveGroup = driveGroup;
        }

        public void SetCurrentControllerToThatWithLeastAllocatedDrives() {
            // Spares and policy spares are not counted. Because OrderBy is stable, ties go to the
            // earliest controller in the list. First throws if the system has no controllers.
            CurrentController = StorageSystem.Controllers.OrderBy(c => c.OwnedDrives.Where(d => !Drive.Roles.IsSpareOrPolicySpare(d.Role))
                                                                                    .Count())
                                                         .First();
        }

        public void SetCurrentDriveGroupToLargestGroupOnCurrentController() {
            // Yields null when the current controller sees no free drives.
            CurrentDriveGroup = GetDriveGroupsForController(CurrentController)
                .OrderByDescending(group => group.Count)
                .FirstOrDefault();
        }

        bool IProvideAggregateBuildingContext.PlanConsumesAllDrivesInClusteredSystem(NewAggregateAssignmentPlan plan) {
            // Both conditions must hold: the plan takes every drive in the system, and the bound
            // platform model is clustered.
            return plan.Count() == StorageSystem.AllDrives.Count &&
                   StorageSystem.BoundPlatformIfKnown.PlatformModelRow.IsClustered();
        }

        public void FillWithAggregates(bool needsDedicatedRootAggregates = true, IBuildAggregatesByASpecificStrategy strategy = null) {
            // A fresh default strategy is used when none is given.
            var strategyToUse = strategy ?? new DefaultAggregateStrategy();
            strategyToUse.FillWithAggregates(this, needsDedicatedRootAggregates);
        }

        public NewAggregateAssignmentPlan BuildNewAggregatePlan(MatchedDriveGroup group, RaidType raidType,
                                                                int raidSize, int driveCount, AggregateType aggrType,
                                                                int newSparesRequired = 0, int plexCount = 1,
                                                                MatchedDriveGroup flashPoolGroup = null,
                                                                RaidType flashPoolRaidType = default(RaidType),
                                                                int flashPoolRaidSize = 0, int newFlashPoolSparesRequired = 0,
                                                                int? volumegroupsparesOverride = (int?)null) {
            // The drive count is split per plex with integer division, so 6 drives over 2 plexes
            // gives 3 per plex, and 7 over 2 also gives 3. The controller comes from the group, so
            // the group must be non-null.
            return new NewAggregateAssignmentPlan(group, group.Controller, raidType, raidSize, plexCount, driveCount / plexCount,
                                                  newSparesRequired, aggrType, true, flashPoolGroup, flashPoolRaidType,
                                                  flashPoolRaidSize, newFlashPoolSparesRequired, volumegroupsparesOverride);
        }

        public void AssignOrUnassignPolicySparesToMeetPolicy() {
            // Runs the non-flash-pool balancing for each controller in turn.
            foreach (var controller in StorageSystem.Controllers) {
                context.AssignOrUnassignPolicySparesToMeetPolicy(controller);
            }
        }

        /// <summary>
        /// Method for calculating the necessary policy spare count for new spare drives, and restricting the plan to take that into account
        /// </summary>
        int IProvideAggregateBuildingContext.GetNewPolicySpareCountAndAdjustRequestedDriveCountDownIfNecessary(
                MatchedDriveGroup group, ref int newDriveCount) {
            // These are the distinct pool numbers among the group's drives, each handled on its
            // own below.
            var poolIDs = group.GroupBy(d => d.Pool)
                               .Select(g => g.Key);

            // These are all drives the controller already owns with the same spec, keyed by pool.
            // A pool with none yields an empty sequence.
            var matchingDrivesByPool = group.Controller.OwnedDrives
                                                       .Where(d => GetDriveSpec(d).Equals(group.DriveSpec))
                                                       .ToLookup(d => d.Pool);

            var policySpareForPool = 0;
            // newDriveCount is passed by ref, so a cut made for one pool carries into the next.
            // The result is the largest need of any single pool; for example, needs of 1 and 2
            // return 2.
            foreach (var pool in poolIDs) {
                var groupForPool = new MatchedDriveGroup(group.Controller, group.DriveSpec, group.Where(d => d.Pool == pool));
                var neededPolicySpareCount = GetNewPolicySpareCountForJustOnePoolAndAdjustRequestedDriveCountDownIfNecessary(
                                                groupForPool, ref newDriveCount, matchingDrivesByPool[pool]);
                if (neededPolicySpareCount > policySpareForPool) {
                    policySpareForPool = neededPolicySpareCount;
                }
            }

            return policySpareForPool;
        }

        public void EnsureControllersHaveRootAggregates() {
            foreach (var controller in System.Controllers) {
                context.EnsureControllerHasRootAggregate(controller);
            }
        }

        /// <summary>
        /// Get the Flash Pool specification for the system. Set Drive Count and Policy Spare Count to zero if flashpool is not supported.
        /// </summary>
        /// <param name="flashPoolRaidPolicy">The RAID policy for the Flash Pool</param>
        /// <returns>The aggregate flashpool construction specification including drive group, drive count, and policy spare count</returns>
        public AggregateFlashPoolSpec GetFlashPoolSpecForSystem(RaidPolicy flashPoolRaidPolicy) {
            // With no usable SSD group, this default spec is returned unchanged.
            AggregateFlashPoolSpec spec = new AggregateFlashPoolSpec();
            MatchedDriveGroup group;
            int maximumNumberOfAvailableDrives;
            Tuple<MatchedDriveGroup, int> fpComponents = GetFlashPoolComponentsForSystem(context.StorageSystem);
            if (fpComponents.Item1 != null) {
                group = fpComponents.Item1;
                maximumNumberOfAvailableDrives = fpComponents.Item2;
                var factory = new AggregateLimitFinder(context.StorageSystem.BoundPlatformIfKnown, group.GetOverallDriveSummary());
                // The policy's default RAID type is used only if the platform allows it; otherwise
                // the limit finder keeps its own selection.
                if (factory.ValidRaidTypes.Contains(flashPoolRaidPolicy.DefaultRaidType)) {
                    factory.SelectedRaidType = flashPoolRaidPolicy.DefaultRaidType;
                }
                var flashPoolMaximumDriveCount = DetermineMaximumNumberOfSpecifiedDriveForFlashPool(group, factory.SelectedRaidType);
                // The size-limited count is capped by the drives actually free in the group.
                var flashPoolDriveCount = Math.Min(flashPoolMaximumDriveCount, maximumNumberOfAvailableDrives);
                // This may lower flashPoolDriveCount so that enough drives are left over to become
                // policy spares.
                var flashPoolPolicySpareCount = context.GetNewPolicySpareCountAndAdjustRequestedDriveCountDownIfNecessary(group,
                                                        ref flashPoolDriveCount);
                spec = new AggregateFlashPoolSpec(group, factory.SelectedRaidType, flashPoolDriveCount, flashPoolPolicySpareCount);
            }
            return spec;
        }

        /// <summary>
        /// Get the maximum number of available drives for Flash Pool. This number represents the maximum number of available
        /// drives for a particular raid type, if the aggregate size is below the ONTAP Flash Pool size limit for the given
        /// storage system model.
        /// </summary>
        /// <param name="flashPoolDriveGroup">The drive group specification for the ajggregate Flash Pool.</param>
        /// <param name="flashPoolRaidType">The raid type</param>
        /// <returns>The maximum number of available drives for the specified raid type</returns>
        private int DetermineMaximumNumberOfSpecifiedDriveForFlashPool(MatchedDriveGroup flashPoolDriveGroup, RaidType flashPoolRaidType) {
            // Unsupported platforms return 0. Otherwise the count starts at the whole group and
            // drops one drive at a time until the estimated aggregate size, with zero reserve, is
            // no larger than the platform's flash pool maximum. For example, if 12 drives estimate
            // over the limit and 10 fit, 10 is returned.
            var factory = new AggregateLimitFinder(context.StorageSystem.BoundPlatformIfKnown, flashPoolDriveGroup.GetOverallDriveSummary());
            int driveCount = flashPoolDriveGroup.Count;
            // CommonMath's AggregateLimitFinder has no flash pool limits; the bound platform's own
            // flash pool columns are read instead.
            if (context.StorageSystem.SupportsFlashPool()) {
                var aggregateReserve = new Proportion(0.0m);
                var aggregateSummary = PerformsRAIDCalculations.GetAggregateCapacityEstimate(flashPoolDriveGroup.GetOverallDriveSummary(),
                                                    flashPoolRaidType, driveCount, flashPoolDriveGroup.Count, aggregateReserve,
                                                    isSyncMirrored: false, isHybrid: false,
                                                    aggrType: AggregateType.Large64Bit);

                while (aggregateSummary.AggregateSize.Value > ((TiB)(TB)context.StorageSystem.BoundPlatformIfKnown.MaxCache_with_Pool_no_Flash_TB).Value) {
                    driveCount--;
                    aggregateSummary = PerformsRAIDCalculations.GetAggregateCapacityEstimate(flashPoolDriveGroup.GetOverallDriveSummary(),
                                            flashPoolRaidType, driveCount, flashPoolDriveGroup.Count, aggregateReserve,
                                            isSyncMirrored: false, isHybrid: false,
                                            aggrType: AggregateType.Large64Bit);
                }
                return driveCount;
            }
            return 0;
        }

        private Tuple<MatchedDriveGroup, int> GetFlashPoolComponentsForSystem(StorageSystem system) {
            var driveGroups = GetDriveGroupsForSystemFlashPool();
            if (driveGroups.Count() > 0) {
                // Groups are sorted smallest first, so the chosen group is the smallest one that
                // still meets the platform's minimum flash pool drive count.
                var sortedGroups = driveGroups.OrderBy(group => group.Count());
                var affectedGroup = sortedGroups.Where(driveGroup => {
                                                       var factory = new AggregateLimitFinder(system.BoundPlatformIfKnown,
                                                                                              driveGroup.GetOverallDriveSummary());
                    return system.BoundPlatformIfKnown.MinFlashPoolDriveCountPerAggr <= driveGroup.Count;
                })
                                                .FirstOrDefault();
                if (affectedGroup != null) {
                    var factory = new AggregateLimitFinder(system.BoundPlatformIfKnown, affectedGroup.GetOverallDriveSummary());
                    // The chosen group is returned only if its drive type also supports flash
                    // pool. Otherwise the result is (null, 0), which callers treat as no flash
                    // pool.
                    if (system.SupportsFlashPool()) {
                        return new Tuple<MatchedDriveGroup, int>(affectedGroup, affectedGroup.Count);
                    }
                }
            }
            return new Tuple<MatchedDriveGroup, int>(null, 0);
        }

        public void EnsureControllerHasRootAggregate(Controller controller) {
            // A root is an aggregate with a "root" option key, the dedicated-root flag, or a root
            // volume. SingleOrDefault throws if more than one aggregate matches.
            var root = controller.Aggregates.SingleOrDefault(a => a.Options.ContainsKey("root") || a.IsDedicatedRoot ||
                                                            a.ContainsRootVolume());
            if (root == null) {
                context.AddRootAggregateForController(controller);
            }
        }

        void IProvideAggregateBuildingContext.SetAggregateSnapReserveByPolicy(Aggregate aggr) {
            // The aggregate takes the expected snap reserve from the system's effective snapshot
            // policy.
            aggr.SnapReserve = context.StorageSystem.GetEffectivePolicy<SnapShotPolicy>().ExpectedAggregateSnapReserve;
        }

        public void AssignOrUnassignPolicySparesToMeetPolicy(Controller controller) {
            AssignOrUnassignPolicySparesToMeetPolicy(controller, false);
        }

        public void AssignOrUnassignPolicySparesToMeetPolicyForFlashPool(Controller controller) {
            AssignOrUnassignPolicySparesToMeetPolicy(controller, true);
        }

        private void AssignOrUnassignPolicySparesToMeetPolicy(Controller controller, bool sparesForFlashPool) {
            // Only pools 0 and 1 are examined. SSDs are always excluded from the owned drives
            // counted here. Each spec within a pool is balanced separately.
            foreach (var pool in Enumerable.Range(0, 2)) {
                var drivesInPool =
                    controller.OwnedDrives.Where(d => d.Pool == pool);
                foreach (var groupOfOwnedDrives in drivesInPool.Where(ds => ds.DriveClass != DriveType.SSD).GroupBy(GetDriveSpec)) {
                    AssignOrUnassignPolicySparesForOneGroupAndPool(controller, groupOfOwnedDrives, sparesForFlashPool);
                }
            }
        }

        private static int GetNewPolicySpareCountForJustOnePoolAndAdjustRequestedDriveCountDownIfNecessary(
                MatchedDriveGroup group, ref int newDriveCount, IEnumerable<Drive> matchingDrives) {
            // The existing matching drives plus the newly requested ones make up the total the
            // spares calculator sizes against.
            var driveCount = matchingDrives.Count();
            var existingRosterCount = matchingDrives.Where(d => d.Role == "policyspare").Count();

            var sparesCalculator = group.Controller.GetSingleUseSparesCalculator();
            int newPolicySparesRequired = 0;
            // Each pass computes the spares still needed beyond those already rostered, with a
            // floor of 0. The loop stops once none are needed or the group has enough drives left
            // outside the request. Otherwise it takes one drive off the request. For example, a
            // 10-drive group with 10 requested, 2 required and none rostered goes 10, 9, 8, stops
            // at 8, and returns 2.
            do {
                sparesCalculator.DriveCount = driveCount + newDriveCount;
                newPolicySparesRequired = Math.Max(0, sparesCalculator.QualifyingSparesRequired - existingRosterCount);
                if (newPolicySparesRequired <= 0 || (group.Count - newDriveCount) >= newPolicySparesRequired || newDriveCount == 0) {
                    break;
                }
                newDriveCount--;
            } while (newDriveCount != 0);

            return newPolicySparesRequired;
        }

        int IProvideAggregateBuildingContext.HowManyDrivesAreToBeUsedInRootAggregates () {
            // Per controller this gives 3+1+1 = 5 drives, or 6+2+1 = 9 when mirrored. Two mirrored
            // controllers therefore need 18.
            var adjust = StorageSystem.IsMirrored() ? 2 : 1;
            //Enough to fulfill each root volume with 3 drives, plus a spare for each raidgroup
            var drivesPer = (3 * adjust) + adjust + 1;
            return drivesPer * StorageSystem.Controllers.Count; 
        }

        void IProvideAggregateBuildingContext.AddRootAggregateForController(Controller controller) {
            var adjust = StorageSystem.IsMirrored() ? 2 : 1;
            var driveGroup = ChooseDriveGroupForRootAggregate(controller);
            // OntapVersions since 8.1 in production have 64-bit aggregates
            bool default64BitAggregates = OntapVersion.FromVersionString(StorageSystem.BoundPlatformIfKnown.Version)
                                          >= OntapVersion.FromVersionString("8.1");
            // The root is RAID-DP with a RAID size of 3, using 3 drives per plex: 3 in total, or 6
            // over 2 plexes when mirrored. No new policy spares are requested.
            NewAggregateAssignmentPlan newAggregatePlan = BuildNewAggregatePlan(driveGroup, RaidType.RAID_DP, 3, 3 * adjust,
                                                                                default64BitAggregates
                                                                                    ? AggregateType.Large64Bit
                                                                                    : AggregateType.Standard32Bit, 0, adjust);
            // This naming call goes to the Controller's own method, not the static helper of the
            // same name below.
            var name = (controller.GetNextUncontestedAggregateName("auto_aggr"));
            var aggr = newAggregatePlan.CreatePlannedAggregateAndPolicySpares(name);
            // Setting both the flag and the "root" option makes EnsureControllerHasRootAggregate
            // recognise this aggregate on later calls.
            aggr.IsDedicatedRoot = true;
            aggr.Options["root"] = null;
            context.SetAggregateSnapReserveByPolicy(aggr);
        }

        public MatchedDriveGroup ChooseDriveGroupForRootAggregate(Controller controller) {
            // Among groups big enough for a root, the drive type with the lowest root preference
            // value wins. Returns null when no group qualifies.
            var whittled = GetGroupsOfMatchedAvailableDrives(controller, false)
                .Where(HasEnoughDrivesForRootAggregate);
            var chosen = whittled.OrderBy(p => p.DriveSpec.DriveType.GetRootPreference()).FirstOrDefault();
            return chosen;
        }

        private Boolean HasEnoughDrivesForRootAggregate(MatchedDriveGroup group) {
            int adjust = (StorageSystem.IsMirrored() ? 2 : 1);

            // A pool qualifies with at least 3 drives per controller, e.g. 6 for two controllers.
            // Mirrored systems need two qualifying pools, others need one.
            var poolIDs = group.ToLookup(d => d.Pool).Where(pool => pool.Count() >= (3 * StorageSystem.Controllers.Count));
            return poolIDs.Count() >= adjust;
        }

        private static string GetNextUncontestedAggregateName(Controller controller) {
            // Candidates start at the current aggregate count and go up until a name is unused.
            // For example, with aggr0 and aggr2 present the count is 2, aggr2 is taken, and aggr3
            // is returned.
            var counter = controller.Aggregates.Count;
            //Hashset is just to quickly determine if there is already an aggregate with this name on this controller
            var allAggregateNamesOnController = new HashSet<string>(controller.Aggregates
                                                                               .Select(a => a.Name));
            string candidateName;
            do {
                candidateName = string.Format("aggr{0}", counter++);
            } while (allAggregateNamesOnController.Contains(candidateName));
            return candidateName;
        }

        private void AssignOrUnassignPolicySparesForOneGroupAndPool(Controller controller,
                                                                    IGrouping<DriveSpec, Drive> groupOfOwnedDrives,
                                                                    bool flashPoolDrivesOnly) {
            // Plain spares are left out, so only rostered policy spares and drives in use are
            // grouped by role.
            var rolesInPool = groupOfOwnedDrives.Where(ds => ds.Role != "spare")
                                                .ToLookup(d => d.Role);
            // Single throws if the grouping spans pools; the caller filters by pool first, so only
            // one pool is present.
            var pool =
                groupOfOwnedDrives.GroupBy(d => d.Pool)
                                  .Select(g => g.Key)
                                  .Single();
            var rosteredCount = rolesInPool.Contains("policyspare") ? rolesInPool["policyspare"].Count() : 0;

            var sparesCalc = controller.GetSingleUseSparesCalculator();
            // The required spares are sized against every owned drive of this spec in this pool.
            // For example, 20 drives requiring 2 with 3 rostered gives a change of -1, so one
            // policy spare is released.
            sparesCalc.DriveCount = groupOfOwnedDrives.Count();
            var change = sparesCalc.QualifyingSparesRequired - rosteredCount;
            if (change == 0) {
                return;
            }
            else if (change > 0) // We need to assign some unassigned drives to policy spare
            {
                // New policy spares come from free drives of exactly this spec in the same pool.
                // Single throws unless there is exactly one such group.
                MatchedDriveGroup groupOfUnassignedDrives
                        = GetGroupsOfMatchedAvailableDrives(controller, flashPoolDrivesOnly)
                            .Single(p => p.DriveSpec.Equals(groupOfOwnedDrives.Key));
                IEnumerable<Drive> newPolicySpares = groupOfUnassignedDrives.Where(d => d.Pool == pool);
                SetDriveRolesAndCrashOnInsufficientCount(newPolicySpares, controller, "policyspare", change);
            }
            else // Excess rostered drives. Release them back to normal spares
            {
                SetDriveRolesAndCrashOnInsufficientCount(rolesInPool["policyspare"], controller, "spare", -change);
            }
        }

        private static void SetDriveRolesAndCrashOnInsufficientCount(IEnumerable<Drive> driveSource, Controller controller,
                                                                     string role, int count) {
            // Roles and ownership are changed on the drives taken before the count is checked. If
            // fewer than requested were available, those changes stay in place when the exception
            // is thrown.
            var presentSources = driveSource.Take(count).ToList();
            foreach (var source in presentSources) {
                source.Role = role;
                source.OwningController = controller;
            }
            if (presentSources.Count < count) {
                throw new ArgumentOutOfRangeException(Resources.CouldNotReAssignDrivesToMeetSparesPolicy);
            }
        }

        private IEnumerable<MatchedDriveGroup> GetGroupsOfMatchedAvailableDrives(Controller controller, bool onlyGetFlashPoolDrives) {
            // Spares across the whole system count as available, not only those on this
            // controller.
            var availableDrives = StorageSystem.UnassignedDrives.Concat(StorageSystem.AllSpareDrives);
            if (onlyGetFlashPoolDrives) {
                availableDrives = availableDrives.Where(d => IsDriveForFlashPool(d));
            }
            else if (automateFlashPoolCreationIfAvailable) {
                availableDrives = availableDrives.Where(d => !IsDriveForFlashPool(d));
            }
            return GroupDrivesBySpec(controller, availableDrives);
        }

        /// <summary>
        /// Filter to check if the drive specified is a candidate for a Flash Pool aggregate.
        /// Ideally the function should identify if a data drive is a candidage for Flash Pool
        /// and not compare against the SSD type of its root drive. Currently if a system contains
        /// two or more different types of SSDs, the smaller drives will not be elegible as either 
        /// data or cache drives for Flash Pool aggregates and will be considered plain hdds. In 
        /// this case the Flash Pool configuration may not be properly applied.  
        /// </summary>
        /// <param name="drive">The drive specification for the Flash Pool.</param>
        /// <returns>True if drive is a candidate for Flash Pool, otherwise false.</returns>
        private bool IsDriveForFlashPool(Drive drive) {
            if (IsDriveSSDAndFlashPoolReady(drive)) {
                // An SSD counts as a flash pool drive only if its container also holds at least
                // one drive that is not a flash-pool-ready SSD. SSDs in an all-SSD container are
                // treated as ordinary drives.
                IEnumerable<Drive> drives = drive.Container.Drives.Where(d => !IsDriveSSDAndFlashPoolReady(d));
                return drives.Count() > 0;
            }
            return false;
        }

        /// <summary>
        /// Check if the drive specified is a Solid State Drive (SSD) and if that drive, and the shelf that the drive
        /// resides in, both support Flash Pool.
        /// </summary>
        /// <param name="drive">The drive specification for the drive to check</param>
        /// <returns>True if both the drive type is SSD and both the drive and its shelf support Flash Pool, otherwise false.</returns>
        private bool IsDriveSSDAndFlashPoolReady(Drive drive) {
            return drive.SupportFlashPool()
                   && drive.DriveClass == DriveType.SSD;
        }

        /// <summary>
        /// Specs are computed once per drive and never evicted. A drive whose properties change
        /// after its first lookup keeps its original spec.
        /// </summary>
        private Dictionary<Drive, DriveSpec> driveSpecsByDrive;

        void InitializeDriveSpecCache() {
            if (driveSpecsByDrive == null) {
                driveSpecsByDrive = new Dictionary<Drive, DriveSpec>();
            }
        }

        DriveSpec GetDriveSpec(Drive drive) {
            InitializeDriveSpecCache();
            // Drives are keyed by their own equality, so DriveSpec.For runs only on the first
            // request for each drive.
            if (!driveSpecsByDrive.ContainsKey(drive)) {
                var spec = DriveSpec.For(drive);
                driveSpecsByDrive[drive] = spec;
                return spec;
            }
            return driveSpecsByDrive[drive];
        }

        IEnumerable<MatchedDriveGroup> GroupDrivesBySpec(Controller controller, IEnumerable<Drive> drives) {
            // Groups come out largest first. The query is lazy, so drive roles and ownership are
            // read again each time the result is enumerated.
            var groups = drives.GroupBy(GetDriveSpec)
                .OrderByDescending(g => g.Count())
                .Select(g => new MatchedDriveGroup(controller, g));
            return groups;
        }
    }
}
