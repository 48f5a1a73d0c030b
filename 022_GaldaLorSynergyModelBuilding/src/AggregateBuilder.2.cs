/*
 * Lays out aggregates and spare drives across a storage system's controllers. The builder passes
 * itself to a layout strategy as the building context, defaulting to DefaultAggregateStrategy. It
 * also holds a current controller and drive group for strategies to read. Drives open to planning
 * are the system's unassigned and spare drives, grouped by a per-drive cached DriveSpec with the
 * largest group first. Root aggregates are added to controllers that lack one, using RAID-DP with
 * three drives per plex. The policy-spare pass compares each controller's count of policy spares,
 * per pool and drive spec, with a calculator's requirement and promotes or demotes drives to
 * match.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.CommonMath.Collections;
using GaldaLor.Synergy.CommonMath.RAID;
using GaldaLor.Synergy.CommonMath.Spares;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.CommonMath.Merges;
using GaldaLor.Synergy.CommonMath.Reporting;
using GaldaLor.Synergy.Data;
using GaldaLor.Synergy.DatabaseInterface.Model;
using GaldaLor.Synergy.DatabaseInterface.Lookup;
using GaldaLor.Synergy.Model.Building.Properties;

namespace GaldaLor.Synergy.Model.Building
{
    public class AggregateBuilder : IProvideAggregateBuildingContext
    {
        private readonly List<IBuildAggregatesByASpecificStrategy> strategies;
        /// <summary>
        /// Set to this builder in the constructor; calls through it reach the explicitly
        /// implemented interface members, such as AddRootAggregateForController, which have no
        /// public name on the class.
        /// </summary>
        private IProvideAggregateBuildingContext context;

        public AggregateBuilder(StorageSystem system)
        {
            System = system;
            context = this;

            // The order of adding is kept by both Strategies and AvailableLayoutStrategies.
            strategies = new List<IBuildAggregatesByASpecificStrategy>();
            strategies.Add(new DefaultAggregateStrategy());
            strategies.Add(new EvenAggregateStrategy());
            strategies.Add(new DividedAggregateStrategy());
            strategies.Add(new EmbeddedAggregateStrategy());
        }

        public ReadOnlyCollection<IBuildAggregatesByASpecificStrategy> Strategies
        {
            get
            {
                // Returns a read-only wrapper, so callers cannot add or remove strategies.
                return strategies.AsReadOnly();
            }
        }

        public StorageSystem StorageSystem
        {
            get { return System; }
        }

        public int PlexModifier
        {
            // Two plexes when the system is mirrored, one otherwise.
            get { return System.IsMirrored() ? 2 : 1; }
        }

        public IEnumerable<IBuildAggregatesByASpecificStrategy> AvailableLayoutStrategies()
        {
            // Lazily evaluated, so IsAvailableFor is asked again each time the result is
            // enumerated.
            return strategies.Where(s => s.IsAvailableFor(this));
        }

        public IEnumerable<MatchedDriveGroup> GetDriveGroupsForController(Controller controller)
        {
            return GetGroupsOfMatchedAvailableDrives(controller);
        }

        public IEnumerable<MatchedDriveGroup> GetDriveGroupsForSystem()
        {
            // Every controller is grouped over the same system-wide pool of available drives, so
            // the same drive can appear in groups for several controllers; the groups differ only
            // in their Controller.
            return System.Controllers.SelectMany<Controller, MatchedDriveGroup>(controller => GetGroupsOfMatchedAvailableDrives(controller));
        }

        public void SetCurrentControllerTo(Controller controller)
        {
            CurrentController = controller;
        }

        public void SetCurrentDriveGroupTo(MatchedDriveGroup driveGroup)
        {
            CurrentDriveGroup = driveGroup;
        }

        public void SetCurrentControllerToThatWithLeastAllocatedDrives()
        {
            // Counts owned drives, leaving out spares and policy spares. OrderBy is stable, so a
            // tie goes to the earlier controller in list order, and First throws when there are no
            // controllers.
            CurrentController =
                StorageSystem.Controllers
                             .OrderBy<Controller, int>(c => c.OwnedDrives
                                                             .Where(d => !Drive.Roles.IsSpareOrPolicySpare(d.Role))
                                                             .Count())
                             .First();
        }

        public void SetCurrentDriveGroupToLargestGroupOnCurrentController()
        {

            // Null when the controller has no available drives; the groups already come
            // largest-first, so ties keep that order.
            CurrentDriveGroup = GetDriveGroupsForController(CurrentController)
                                    .OrderByDescending<MatchedDriveGroup, int>(group=>group.Count).
                                     FirstOrDefault();
        }

        public readonly StorageSystem System;
        public Controller CurrentController { get; private set; }

        public MatchedDriveGroup CurrentDriveGroup { get; private set; }

        bool IProvideAggregateBuildingContext.PlanConsumesAllDrivesInClusteredSystem(NewAggregateAssignmentPlan plan)
        {
            // True only when the plan's element count equals the number of drives in the whole
            // system and the bound platform model is clustered.
            return plan.Count() == StorageSystem.AllDrives.Count &&
                   StorageSystem.BoundPlatformIfKnown.PlatformModelRow.IsClustered();
        }

        public void FillWithAggregates(bool needsDedicatedRootAggregates = true,IBuildAggregatesByASpecificStrategy strategy = null)
        {
            // A null strategy gets a fresh DefaultAggregateStrategy rather than the instance held
            // in the strategies list.
            IBuildAggregatesByASpecificStrategy s = strategy ?? new DefaultAggregateStrategy();
            s.FillWithAggregates(this, needsDedicatedRootAggregates);
        }

        public NewAggregateAssignmentPlan BuildNewAggregatePlan(MatchedDriveGroup group, RaidType raidType, int raidSize,
                                                                int driveCount, AggregateType aggrType,
                                                                int newSparesRequired = 0, int plexCount = 1)
        {
            // driveCount/plexCount is integer division giving drives per plex: 6 drives over 2
            // plexes gives 3 each, and 7 over 2 also gives 3, dropping the remainder.
            return new NewAggregateAssignmentPlan(group
                                                , group.Controller
                                                , raidType
                                                , raidSize
                                                , plexCount
                                                , driveCount/plexCount
                                                , newSparesRequired
                                                , aggrType
                                                , true);
        }

        public void AssignOrUnassignPolicySparesToMeetPolicy()
        {
            foreach (Controller controller in StorageSystem.Controllers)
            {
                // Goes through context so the per-controller overload runs once for each
                // controller.
                context.AssignOrUnassignPolicySparesToMeetPolicy(controller);
            }
        }

        int IProvideAggregateBuildingContext.GetNewPolicySpareCountAndAdjustRequestedDriveCountDownIfNecessary(MatchedDriveGroup group, ref int newDriveCount)
        {
            // Distinct pool ids among the group's drives.
            var poolIdsWhereMatchingDrivesAreToBeUsed = @group.Select<Drive, int>(d => d.Pool)
                                                               .GroupBy<int, int>(id => id)
                                                               .Select<IGrouping<int, int>, int>(g => g.Key);

            // Drives the controller already owns with the group's spec, keyed by pool; indexing a
            // missing pool yields an empty sequence.
            var matchingOwnedDrivesByPool = group.Controller.OwnedDrives.Where(d => GetDriveSpec(d).Equals(group.DriveSpec)).ToLookup(d=>d.Pool);

            int newPolicySpareCount = 0;
            foreach (int pool in poolIdsWhereMatchingDrivesAreToBeUsed)
            {
                var plan = new MatchedDriveGroup(group.Controller, group.DriveSpec,group.Where(d => d.Pool == pool));
                // newDriveCount is passed by reference across pools, so a cut made for one pool
                // carries into the next pool's calculation.
                int spareCountForThisPool = GetNewPolicySpareCountForJustOnePoolAndAdjustRequestedDriveCountDownIfNecessary(plan, ref newDriveCount, matchingOwnedDrivesByPool[pool]);
                // The largest per-pool requirement is kept, not the sum.
                if (spareCountForThisPool > newPolicySpareCount)
                    newPolicySpareCount = spareCountForThisPool;
            }
            return newPolicySpareCount;
        }

        public void EnsureControllersHaveRootAggregates()
        {
            foreach (Controller controller in System.Controllers)
            {
                context.EnsureControllerHasRootAggregate(controller);
            }
        }

        public void EnsureControllerHasRootAggregate(Controller controller)
        {
            // SingleOrDefault throws if more than one aggregate is marked as root, is a dedicated
            // root or holds the root volume.
            Aggregate rootAggregate = controller.Aggregates
                                                .SingleOrDefault(a => a.Options.ContainsKey("root") ||
                                                                      a.IsDedicatedRoot ||
                                                                      ExtendsModelObjectsToProvideBuildingBehavior.ContainsRootVolume(a));
            if (rootAggregate == null)
            {
                context.AddRootAggregateForController(controller);
            }
        }

        void IProvideAggregateBuildingContext.SetAggregateSnapReserveByPolicy(Aggregate aggr)
        {
            // Snap reserve comes from the system's effective SnapShotPolicy.
            aggr.SnapReserve = context.StorageSystem.GetEffectivePolicy<SnapShotPolicy>().ExpectedAggregateSnapReserve;
        }

        public void AssignOrUnassignPolicySparesToMeetPolicy(Controller controller)
        {
            // Only pools 0 and 1 are visited.
            foreach (int pool in Enumerable.Range(0, 2))
            {
                var drivesInPool = controller.OwnedDrives.Where(d => d.Pool == pool);
                // Array LUNs are skipped. Grouping happens inside one pool, so each group holds a
                // single pool, which the per-group method's Single call relies on.
                foreach (IGrouping<DriveSpec, Drive> groupOfOwnedDrives in drivesInPool.Where(ds => ds.DriveClass != DriveType.ArrayLun)
                                                                                       .GroupBy<Drive, DriveSpec>(GetDriveSpec))
                {
                    AssignOrUnassignPolicySparesForOneGroupAndPool(controller, groupOfOwnedDrives);
                }
            }
        }

        /// <summary>
        /// The requested count is lowered until the group can still supply the new policy spares.
        /// For example, with 10 matching owned drives, none of them policy spares, a group of 12
        /// and 12 requested, suppose the calculator asks for 2 at each size. With 12 requested,
        /// 12-12=0 is below 2, so the request drops to 11. Then 12-11=1 is below 2, so it drops to
        /// 10. Then 12-10=2 is enough, so it returns 2 with newDriveCount at 10.
        /// </summary>
        private static int GetNewPolicySpareCountForJustOnePoolAndAdjustRequestedDriveCountDownIfNecessary(MatchedDriveGroup group, ref int newDriveCount, IEnumerable<Drive> matchingDrives)
        {
            int driveCount = matchingDrives.Count();
            // Only drives whose role is exactly "policyspare" count as existing policy spares.
            int policySpareCount = matchingDrives.Where(d=>d.Role == "policyspare").Count();
            ICalculateSpareDriveRequirements calculator = group.Controller.GetSingleUseSparesCalculator();

            int newPolicySpareCount = 0;
            do
            {
                calculator.DriveCount = driveCount + newDriveCount;
                // Clamped at zero, so surplus existing policy spares never yield a negative need.
                newPolicySpareCount = Math.Max(0, calculator.QualifyingSparesRequired - policySpareCount);
                if (newPolicySpareCount <= 0 || group.Count - newDriveCount >= newPolicySpareCount || newDriveCount == 0)
                {
                    break;
                }
                newDriveCount--;
            }
            while (newDriveCount != 0);
            return newPolicySpareCount;
        }

        int IProvideAggregateBuildingContext.HowManyDrivesAreToBeUsedInRootAggregates()
        {
            int usableControllerCount = System.Controllers.Count;
            int plexesPerAggregate = StorageSystem.IsMirrored() ? 2 : 1;

            // Per controller, a root aggregate takes three drives per plex, one shared spare per
            // plex and one policy spare. Unmirrored with 2 controllers, that is (3+1+1)×2=10;
            // mirrored, it is 6+2+1=9 per controller.
            int drivesUsedByPlexesInOneRootAggregate = plexesPerAggregate * 3;
            int sharedSparesByControllerCount = plexesPerAggregate;
            int policySpareDrivesCount = 1;

            int drivesUsedByARootAggregate = drivesUsedByPlexesInOneRootAggregate + sharedSparesByControllerCount + policySpareDrivesCount;
            return drivesUsedByARootAggregate * usableControllerCount;
        }

        void IProvideAggregateBuildingContext.AddRootAggregateForController(Controller controller)
        {
            int plexCount = StorageSystem.IsMirrored() ? 2 : 1;
            // A qualifying group is expected here, because BuildNewAggregatePlan reads
            // group.Controller.
            MatchedDriveGroup group = ChooseDriveGroupForRootAggregate(controller);

            OntapVersion version = OntapVersion.FromVersionString(StorageSystem.BoundPlatformIfKnown.Version);
            // Platforms above 8.1 get the Root aggregate type; others get a Data aggregate marked
            // as root below.
            bool inLaterOntapVersion = version > OntapVersion.FromVersionString("8.1");

            NewAggregateAssignmentPlan plan =
                BuildNewAggregatePlan(group, RaidType.RaidTypeRaidDp, 3, 3*plexCount, inLaterOntapVersion
                                                                               ? AggregateType.Root
                                                                               : AggregateType.Data, 0,plexCount);

            string rootAggrName = controller.GetNextUncontestedAggregateName("auto_aggr");
            Aggregate anAggregate = plan.CreatePlannedAggregateAndPolicySpares(rootAggrName);
            anAggregate.IsDedicatedRoot = true;
            // Only the key's presence matters; EnsureControllerHasRootAggregate tests
            // ContainsKey("root").
            anAggregate.Options["root"] = null;
            context.SetAggregateSnapReserveByPolicy(anAggregate);
        }

        public MatchedDriveGroup ChooseDriveGroupForRootAggregate(Controller controller)
        {
            // Among groups large enough, the drive type with the lowest root preference value
            // wins; the result is null if no group qualifies.
            MatchedDriveGroup result = GetDriveGroupsForController(controller)
                                                .Where(HasEnoughDrivesForRootAggregate)
                                                .OrderBy(p => p.DriveSpec.DriveType.GetRootPreference())
                                                .FirstOrDefault();
            return result;
        }

        private bool HasEnoughDrivesForRootAggregate(MatchedDriveGroup group)
        {
            int plexesPerAggregate = StorageSystem.IsMirrored() ? 2 : 1;

            var drivesByPool = @group.ToLookup(d => d.Pool);
            // A pool qualifies with at least 3 drives per controller, and the number of qualifying
            // pools must reach the plex count. With 2 controllers unmirrored, one pool of 6 or
            // more drives is enough; mirrored, two such pools are needed.
            return drivesByPool.Where(pool => pool.Count() >= 3 * StorageSystem.Controllers.Count).Count() >= plexesPerAggregate;
        }

        private static string GetNextUncontestedAggregateName(Controller controller)
        {
            // The search starts at the current aggregate count: with 2 aggregates it tries
            // "aggr2", then moves to "aggr3" if that name is taken, and so on.
            int nextNameIndex = controller.Aggregates.Count;

            HashSet<string> namesInUse = new HashSet<string>(controller.Aggregates.Select(a => a.Name));
            string nameAttempt;

            do
            {
                nameAttempt = string.Format("aggr{0}", nextNameIndex);
                nextNameIndex++;
            } while (namesInUse.Contains(nameAttempt));

            return nameAttempt;
        }

        private void AssignOrUnassignPolicySparesForOneGroupAndPool(Controller controller,IGrouping<DriveSpec, Drive> groupOfOwnedDrives)
        {
            // Groups non-spare drives by role so policy spares can be counted and picked for
            // demotion.
            var nonSpareDrivesByRole = groupOfOwnedDrives.Where<Drive>(d => d.Role != "spare")
                                                         .ToLookup<Drive, string>(d => d.Role);

            // Single throws unless all drives share one pool; the caller groups within a single
            // pool.
            var poolOfDrives = groupOfOwnedDrives.Select<Drive, int>(d => d.Pool)
                                                 .GroupBy<int, int>(id => id)
                                                 .Select<IGrouping<int, int>, int>(g => g.Key)
                                                 .Single<int>();
            int policySpareCount = nonSpareDrivesByRole.Contains("policyspare") ? nonSpareDrivesByRole["policyspare"].Count()
                                                                                 : 0;
            ICalculateSpareDriveRequirements calculator = controller.GetSingleUseSparesCalculator();
            // The requirement is sized on every owned drive of this spec in the pool, spares
            // included.
            calculator.DriveCount = groupOfOwnedDrives.Count();
            int spareDifference = calculator.QualifyingSparesRequired - policySpareCount;
            if (spareDifference == 0)
            {
                return;
            }
            // With too few policy spares, available drives of the same spec and pool are promoted.
            if (spareDifference > 0)
            {
                // Single throws unless exactly one available group has this spec.
                MatchedDriveGroup driveGroup =
                    GetDriveGroupsForController(controller)
                        .Single<MatchedDriveGroup>(p => p.DriveSpec.Equals(groupOfOwnedDrives.Key));
                var availableDrives = driveGroup.Where<Drive>(d => d.Pool == poolOfDrives);

                SetDriveRolesAndCrashOnInsufficientCount(availableDrives, controller, "policyspare",
                                                         spareDifference);
            }
            else if (spareDifference < 0)
            {
                // With too many, the surplus is demoted to "spare": required 1 with 3 present
                // gives a difference of -2, so two drives change.
                SetDriveRolesAndCrashOnInsufficientCount(nonSpareDrivesByRole["policyspare"], controller,
                                                         "spare",
                                                         -spareDifference);
            }
        }

        private static void SetDriveRolesAndCrashOnInsufficientCount(IEnumerable<Drive> driveSource,
                                                                     Controller controller, string role, int count)
        {
            // Roles and ownership are set on the drives taken before the shortfall check, so those
            // changes remain when the exception is thrown.
            var assignedDrives = driveSource.Take<Drive>(count).ToList<Drive>();
            foreach (Drive drive in assignedDrives)
            {
                drive.Role = role;
                drive.OwningController = controller;
            }
            if (assignedDrives.Count < count)
            {
                throw new ArgumentOutOfRangeException(Resources.CouldNotReAssignDrivesToMeetSparesPolicy);
            }
        }

        private IEnumerable<MatchedDriveGroup> GetGroupsOfMatchedAvailableDrives(Controller controller)
        {
            // System-wide unassigned and spare drives, not filtered by controller.
            IEnumerable<Drive> driveSource = StorageSystem.UnassignedDrives.Concat(StorageSystem.AllSpareDrives);
            return GroupDrivesBySpec(controller, driveSource);
        }

        /// <summary>
        /// Cache of specs per drive, created on first use and never cleared, so DriveSpec.For runs
        /// at most once per drive for the builder's lifetime.
        /// </summary>
        Dictionary<Drive, DriveSpec> driveSpecsByDrive;
        private void InitializeDriveSpecCache()
        {
            if (driveSpecsByDrive == null)
            {
                driveSpecsByDrive = new Dictionary<Drive, DriveSpec>();
            }
        }

        DriveSpec GetDriveSpec(Drive drive)
        {
            InitializeDriveSpecCache();
            if (!driveSpecsByDrive.ContainsKey(drive))
            {
                DriveSpec driveSpec = DriveSpec.For(drive);
                driveSpecsByDrive[drive] = driveSpec;
                return driveSpec;
            }
            return driveSpecsByDrive[drive];
        }
        private IEnumerable<MatchedDriveGroup> GroupDrivesBySpec(Controller controller, IEnumerable<Drive> drives)
        {
            // Groups by cached spec and orders by group size descending, so callers picking the
            // first group get the largest.
            var groupedDrives =
                drives.GroupBy<Drive, DriveSpec>(GetDriveSpec)
                      .OrderByDescending<IGrouping<DriveSpec, Drive>, int>(g => g.Count())
                      .Select<IGrouping<DriveSpec, Drive>, MatchedDriveGroup>(g => new MatchedDriveGroup(controller, g));
            return groupedDrives;
        }
    }
}
