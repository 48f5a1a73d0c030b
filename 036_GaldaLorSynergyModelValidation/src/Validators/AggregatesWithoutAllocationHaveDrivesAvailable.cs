/*
 * Checks that a storage system has enough unowned or spare drives, pool by pool, for aggregates
 * that have an intended drive count and size but no drives assigned. Validate builds one (size,
 * pool count, drives per pool) tuple for each such aggregate. Then, for pools 0 and 1, it sums the
 * demand by size, counts the available drives in that pool and reports an error for each size that
 * falls short. currentPool and sparesInCurrentPool are set by that loop and read by the helpers.
 */
namespace GaldaLor.Synergy.Model.Validation.Validators {
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Core.ModelSupport;
    using Core.ViewModelSupport;
    using CommonMath;

    using Things;


    public class AggregatesWithoutAllocationHaveDrivesAvailable : ValidatesSpecificType <StorageSystem> {
        /// <summary>
        /// Pool being checked, 0 or 1; set by the loop in Validate and read by DriveIsInCurrentPool
        /// and the error message.
        /// </summary>
        private int currentPool;
        /// <summary>
        /// Available drive count per capacity summary in currentPool, rebuilt on each pool pass.
        /// </summary>
        private Dictionary <DriveSummary,int> sparesInCurrentPool ;

        protected  override void Validate(StorageSystem system) {

            List<Tuple<DriveSummary, int, int>> aggregatesThatIntendDrivesAndHaveNoNodeAllocation = 
                GetAggregates()
                .Where(AggregateHasIntentInformation)
                .Where(AggregateHasNoAllocatedDrives)
                .Select(GetDriveSummaryPoolCountAndDrivesPerPool)
                .ToList();                                              
            // With nothing pending, the method returns before it registers collection targets or
            // reads any drives.
            if (aggregatesThatIntendDrivesAndHaveNoNodeAllocation.Count == 0) {
                return;
            }
            AddCollectionTargetsToAvoidAddingPropertyTargets();
            // A syncmirrored aggregate has pool count 2 and adds to both passes; any other
            // aggregate adds only to pool 0.
            for (currentPool = 0; currentPool < 2; currentPool++) {
                // Example: two aggregates wanting the same size, one syncmirrored with 12 intended
                // (6 per pool) and one plain with 4, need 10 in pool 0 and 6 in pool 1.
                IDictionary<DriveSummary,int> countNeededBySize = aggregatesThatIntendDrivesAndHaveNoNodeAllocation
                    .Where (item  => item.Item2 > currentPool)
                    .GroupBy (item => item.Item1)                       // for this pool, how many drives of each size are needed
                    .ToDictionary (group => group.Key, group => group.Sum (item => item.Item3))
                ;

                // Must run after currentPool is set, because DriveIsInCurrentPool reads it.
                PrecalculateSpareCountsByCapacityForCurrentPool();
                foreach (var each in countNeededBySize) {
                    EnsureSufficientMatchingSparesInCurrentPool(each.Key, each.Value);
                }
            }
        }

        private void AddCollectionTargetsToAvoidAddingPropertyTargets() {
            foreach (Controller controller in GetValueAndAddTargets ((StorageSystem s) =>  s.Controllers)) {
                GetValueAndAddTargets (controller,(Controller c) =>  c.OwnedDrives);
            }
            GetValueAndAddTargets ((StorageSystem s) =>  s.AllSpareDrives);
        }

        private void PrecalculateSpareCountsByCapacityForCurrentPool() {
            // A drive counts when it has no owning controller or its role is "spare", and its Pool
            // equals currentPool; grouping keys on DriveSummary, so sizes match by that type's
            // equality.
            sparesInCurrentPool = CurrentPart.AllDrives
                    .Where (DriveIsUnAllocatedOrSpare)
                    .Where (DriveIsInCurrentPool)
                    .GroupBy (GetCapacitySummaryWithoutAddingTarget)
                    .ToDictionary (g => g.Key, g => g.Count())
            ;
        }

        private void EnsureSufficientMatchingSparesInCurrentPool(DriveSummary capacity, int requestedDriveCount) {

            int availableDriveCount = GetSpareCountByCapacityForCurrentPool(capacity);
            if (availableDriveCount < requestedDriveCount) {
                string message = string.Format ("aggregates with no allocations need {0}*{1} in pool {2}; only {3} {4} available",
                    requestedDriveCount, capacity, currentPool, availableDriveCount,availableDriveCount.ToWellPluralizedString("spare") 
                );
                Add.Error (message);
            }
        }

        /// <summary>
        /// A size with no available drives counts as zero, and the missing key causes no exception.
        /// </summary>
        private int GetSpareCountByCapacityForCurrentPool (DriveSummary capacity) {
            return sparesInCurrentPool.ContainsKey (capacity)
                ? sparesInCurrentPool[capacity]
                : 0
                ;
        }

        private DriveSummary GetCapacitySummaryWithoutAddingTarget (Drive drive) { 
            return drive.CapacitySummary ;
        }

        private bool DriveIsInCurrentPool (Drive drive) {
            return GetValueAndAddTargets (drive, (Drive d) => d.Pool) == currentPool;
        }

        private bool DriveIsUnAllocatedOrSpare (Drive drive) {
            return drive.OwningController == null || drive.Role == "spare";
        }

        private bool AggregateHasNoAllocatedDrives(Aggregate aggr) {
            return GetValueAndAddTargets (aggr,(Aggregate a) => a.Drives).Count ==0;
        }

        private bool AggregateHasIntentInformation(Aggregate aggr) {
            if (GetValueAndAddTargets (aggr, (Aggregate a) =>  a.IntendedDriveCount) > 0) {
                return GetValueAndAddTargets (aggr, (Aggregate a) =>  a.IntendedDriveCapacityInfo) != null;
            }
            return false;
        }

        private Tuple <DriveSummary,int,int> GetDriveSummaryPoolCountAndDrivesPerPool(Aggregate aggr) {
            // Odd intended counts on syncmirrored aggregates round down: an intent of 7 gives 2
            // pools of 3.
            int countWithPoolsInBothPoolsForSyncMirror = GetValueAndAddTargets (aggr, (Aggregate a) =>  a.IntendedDriveCount);
            int poolCount = (GetValueAndAddTargets (aggr, (Aggregate a) =>  a.IsSyncMirrored)?  2 : 1);          
            int drivesPerPool = countWithPoolsInBothPoolsForSyncMirror / poolCount;
            return Tuple.Create (GetValueAndAddTargets (aggr, (Aggregate a) =>  a.IntendedDriveCapacityInfo ), poolCount, drivesPerPool);
        }

        private IEnumerable <Aggregate> GetAggregates() {
            return GetValueAndAddTargets ((StorageSystem s) =>  s.Controllers).SelectMany (GetAggregatesAndAddTargets);
        }

        private IEnumerable <Aggregate> GetAggregatesAndAddTargets(Controller controller) {
            return GetValueAndAddTargets (controller,(Controller c) => c.Aggregates);
        }

        /// <summary>
        /// Success only adds a debug message with this validator's text.
        /// </summary>
        protected override void DeclareSuccess() {
            Add.Debug (ToString());
        }
    }
}
