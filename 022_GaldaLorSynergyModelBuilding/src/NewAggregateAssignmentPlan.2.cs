/*
 * Plans how drives are spread across the plexes and RAID groups of a new aggregate, then applies
 * that plan. The constructor first builds one shared per-plex template of (raid group number,
 * role) slots, which may trim the per-plex drive count. It then moves surplus drives into short
 * pools, takes drives from each pool and zips them against the template.
 * CreatePlannedAggregateAndPolicySpares turns the regular assignments into an Aggregate with raid
 * groups, and gives policy-spare drives their controller and role directly. Enumerating the plan
 * yields every assignment, spares included, in plan order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.CommonMath.RAID;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Building
{
    public class NewAggregateAssignmentPlan : IEnumerable<NewAggregateAssignmentPlan.PlannedAssignment>
    {
        private readonly Controller controller;
        private readonly RaidType raidType;
        private readonly int raidSize;
        private readonly int plexCount;
        private readonly int newSparesRequired;
        private readonly List<Tuple<int,string>> plexTemplate;
        private readonly List<PlannedAssignment> assignments;
        private readonly AggregateType aggrType;
        private readonly bool autoAdjustRaidSize;
        /// <summary>
        /// Not readonly because BuildPlexTemplate may lower it, and the lowered value then limits
        /// how many drives each pool contributes.
        /// </summary>
        private int drivesPerPlex;

        public NewAggregateAssignmentPlan(IEnumerable<Drive> driveSource, Controller controller, 
                                          RaidType raidType, int raidSize, int plexCount, int drivesPerPlex, int newSparesRequired, 
                                          AggregateType aggrType, bool autoAdjustRaidSize = true)
        {
            this.controller = controller;
            this.raidType = raidType;
            this.raidSize = raidSize;
            this.plexCount = plexCount;
            this.drivesPerPlex = drivesPerPlex;
            this.newSparesRequired = newSparesRequired;
            this.aggrType = aggrType;
            this.autoAdjustRaidSize = autoAdjustRaidSize;

            // Must run before DetermineAssignmentPlan, since it can trim drivesPerPlex, which
            // TakeEnoughDrivesForEachPool reads.
            plexTemplate = BuildPlexTemplate();
            assignments = DetermineAssignmentPlan(driveSource);
        }

        private List<PlannedAssignment> DetermineAssignmentPlan(IEnumerable<Drive> driveSource)
        {
            var plannedAssignments = new List<PlannedAssignment>();
            var drivesByPool = TakeEnoughDrivesForEachPool(driveSource);

            foreach (var i in Enumerable.Range(0, plexCount))
            {
                // Pools are looked up by plex index 0 to plexCount-1, so a missing pool key throws
                // KeyNotFoundException.
                var driveSeq = drivesByPool[i];
                plannedAssignments.AddRange(GetPlexAssignments(plexTemplate, i, driveSeq));
            }

            return plannedAssignments;
        }

        /// <summary>
        /// Moves surplus drives into pools holding fewer than drivesPerPlex by rewriting Drive.Pool
        /// on the source drives. It returns early when no pool is short, or when the pool count
        /// equals plexCount and every pool is short.
        /// </summary>
        private void MakeSureAllPoolHaveEnoughDrive(IEnumerable<Drive> driveSource)
        {
            var driveGroupByPool = driveSource.GroupBy(d => d.Pool).ToDictionary(g => g.Key, g => g);

            var neededDriveNumberByPool = new Dictionary<int, int>();
            foreach (var i in Enumerable.Range(0, plexCount))
            {
                // A pool absent from the source needs a full drivesPerPlex.
                var curDriveNum = driveGroupByPool.ContainsKey(i) ? drivesPerPlex - driveGroupByPool[i].Count() : drivesPerPlex;
                if (curDriveNum > 0)
                {
                    neededDriveNumberByPool.Add(i, curDriveNum);
                }
            }
            if (driveGroupByPool.Count == plexCount && neededDriveNumberByPool.Count == driveGroupByPool.Count|| neededDriveNumberByPool.Count == 0)
            {
                return;
            }
            var driveNotInNeededPool = new List<Drive>();
            // Visits every pool by its actual key, so pool keys need not be contiguous from zero.
            foreach (var i in driveGroupByPool.Keys)
            {
                // Pools numbered at or above plexCount are not plexes, so all their drives count
                // as surplus; plex pools give only what exceeds drivesPerPlex. Example:
                // drivesPerPlex 6 and pool 0 holding 8 drives gives 2, the lowest by Container.
                var spareDriveNum = i >= plexCount
                                        ? driveGroupByPool[i].Count()
                                        : driveGroupByPool[i].Count() - drivesPerPlex;
                if (spareDriveNum > 0)
                {
                    // The extras of every pool with extras are gathered into one donor list.
                    driveNotInNeededPool.AddRange(driveGroupByPool[i].OrderBy(d => d.Container).ToList().Take(spareDriveNum));
                }
            }
            if (driveNotInNeededPool.Count == 0) return;
            foreach (var needPool in neededDriveNumberByPool.Keys)
            {
                // A needing pool is filled only when the donor can cover its whole shortfall, and
                // the drives it takes are removed from the donor list.
                if (driveNotInNeededPool.Count() >= neededDriveNumberByPool[needPool])
                {
                    foreach (var drive in driveNotInNeededPool.Take(neededDriveNumberByPool[needPool]))
                    {
                        drive.Pool = needPool;
                    }
                    driveNotInNeededPool.RemoveRange(0, neededDriveNumberByPool[needPool]);
                }
            }
        }

        /// <summary>
        /// Zip stops at the shorter sequence, so a pool with fewer drives than template slots
        /// leaves trailing slots, often policy spares, unassigned, and extra drives are ignored.
        /// </summary>
        private static IEnumerable<PlannedAssignment> GetPlexAssignments(IEnumerable<Tuple<int, string>> plexMap, int plexNumber, IEnumerable<Drive> driveSource)
        {
            return driveSource.Zip<Drive, Tuple<int, string>, PlannedAssignment>(plexMap, (drive, raidGroupNumberAndRole) => new PlannedAssignment(drive, plexNumber, raidGroupNumberAndRole.Item1, raidGroupNumberAndRole.Item2));
        }

        private Dictionary<int, IEnumerable<Drive>> TakeEnoughDrivesForEachPool(IEnumerable<Drive> driveSource)
        {
            MakeSureAllPoolHaveEnoughDrive(driveSource);

            // Each pool keeps its first drivesPerPlex + newSparesRequired drives in source order,
            // materialized so the later zip sees a fixed set.
            return driveSource.GroupBy(d => d.Pool).ToDictionary(group => group.Key, group => group.Take(drivesPerPlex + newSparesRequired).ToList().AsEnumerable());
        }

        /// <summary>
        /// Yields one slot list per plex: regular raid group slots, then newSparesRequired
        /// policy-spare slots tagged with group 0. When drivesPerPlex is not a multiple of the raid
        /// size, it either drops the remainder or spreads the shortfall by making some groups one
        /// drive smaller.
        /// </summary>
        private List<Tuple<int,string>> BuildPlexTemplate()
        {
            var actualRaidSize = Math.Min(drivesPerPlex, raidSize);
            var raidGroupRoleMap = GetRaidGroupRoleMap(raidType, actualRaidSize);
            var pTL = new List<Tuple<int, string>>();
            var driveForLastRaidGroup = drivesPerPlex % actualRaidSize;
            // The shortfall is how many drives the last group lacks to reach actualRaidSize.
            var spareNeededForPlex = driveForLastRaidGroup == 0 ? 0 : actualRaidSize - drivesPerPlex % actualRaidSize;
            // && binds before ||, so the remainder is dropped whenever auto-adjust is off, or when
            // there is a shortfall and raidSize is exactly parity plus one, where a group one
            // drive smaller would hold only parity drives.
            if (spareNeededForPlex > 0 && raidSize == raidType.GetParityCountPerGroup()+1 || !autoAdjustRaidSize)
            {
                drivesPerPlex -= driveForLastRaidGroup;
                spareNeededForPlex = 0;
            }
            // This is the number of raid groups.
            var minDriveCountForRaidGroup = (int)Math.Ceiling((decimal) drivesPerPlex/(decimal) actualRaidSize);
            // Each pass shrinks every group by one drive, absorbing one shortfall drive per group.
            // Example: 9 drives, raid size 8: remainder 1, shortfall 7, 2 groups; three passes
            // leave size 5 and shortfall 1, giving groups of 4 and 5.
            while (spareNeededForPlex >= minDriveCountForRaidGroup)
            {
                spareNeededForPlex -= minDriveCountForRaidGroup;
                actualRaidSize--;
            }
            // The first spareNeededForPlex groups get one drive fewer, and the loop stops once the
            // slots reach drivesPerPlex. Example: 10 drives, raid size 4: shortfall 2, 3 groups,
            // so sizes 3, 3 and 4.
            for (var raidGroupNumber = 0;drivesPerPlex > pTL.Count ; raidGroupNumber++)
            {
                var driveNumberForThisRaidGroup = raidGroupNumber < spareNeededForPlex ? 1 : 0;
                var currentRaidSize = actualRaidSize - driveNumberForThisRaidGroup;
                // Take keeps the leading roles, so a smaller group loses data slots first and
                // keeps its spare and first-drive roles.
                var currentRaidGroupRoleMap = raidGroupRoleMap.Take(currentRaidSize).ToList();
                pTL.AddRange(currentRaidGroupRoleMap.Select(role => new Tuple<int, string>(raidGroupNumber,role)));
            }
            for (var i = 0;i < newSparesRequired;i++)
                pTL.Add(new Tuple<int, string>(0, "policyspare"));
            return pTL;
        }

        /// <summary>
        /// Orders reserved spares first, then the type's roles for a group's first drives, then
        /// data up to raidSize. If raidSize is below the count of fixed roles, Enumerable.Repeat
        /// gets a negative count and throws ArgumentOutOfRangeException.
        /// </summary>
        private List<string> GetRaidGroupRoleMap(RaidType raidType, int raidSize)
        {
            var spareCount = raidType.GetReservedSpareCountPerGroup(raidSize);
            var roles = raidType.GetRolesForFirstDrivesOfNewRaidGroup().ToList();
            roles.InsertRange(0, Enumerable.Repeat("volgroupspare", spareCount));
            roles.AddRange(Enumerable.Repeat("data", raidSize - roles.Count));
            return roles;
        }

        public Aggregate CreatePlannedAggregateAndPolicySpares(string name)
        {
            // Policy spares bypass the aggregate and are only given the controller and their role.
            var policySpareAssignments = assignments.Where(a => a.Role == "policyspare");
            var regularAssignments = assignments.Where(a => a.Role != "policyspare");
            policySpareAssignments.ToList().ForEach(MakePolicySpareAssignment);
            return CreatePlannedAggregate(name, regularAssignments);
        }

        private void MakePolicySpareAssignment(PlannedAssignment assignment)
        {
            assignment.Drive.OwningController = controller;
            assignment.Drive.Role = assignment.Role;
        }

        private Aggregate CreatePlannedAggregate(string name, IEnumerable<PlannedAssignment> assignments)
        {
            var aggr = new Aggregate {Controller = controller, Name = name, RaidSize = raidSize, RAIDType = raidType, AggrType = aggrType};

            var raidGroupsByPlexNumber = new Dictionary<int, RaidGroup[]>();

            foreach (var plexNumber in assignments.GroupBy(a => a.PlexNumber).Select(g => g.Key).ToList())
            {
                // Every plex gets the same number of raid groups, taken from the last regular
                // assignment, which under the shared template carries the highest group number
                // because template group numbers only rise.
                var rGperPlex = Enumerable.Range(0, assignments.Last().RaidGroupNumber+1).Select(raidGroupNumber => new RaidGroup { Aggregate = aggr , PlexNumber = plexNumber, RaidGroupNumber = raidGroupNumber }).ToArray();
                raidGroupsByPlexNumber[plexNumber] = rGperPlex;
            }
            
            assignments.ToList().ForEach(assignment => assignment.Drive.AssignToRaidGroup(raidGroupsByPlexNumber[assignment.PlexNumber][assignment.RaidGroupNumber], assignment.Role));

            // Recomputed from the fullest raid group; groups of 3, 3 and 4 drives give 4. First
            // throws if there are no regular assignments.
            aggr.RaidSize = raidGroupsByPlexNumber.Values.SelectMany(seq => seq).OrderByDescending(r => r.Drives.Count).First().Drives.Count;
            // Sync-mirroring is set only for exactly two plexes and a non-Traditional aggregate.
            if (assignments.Select(r => r.PlexNumber).Distinct().Count() == 2 && aggr.AggrType != AggregateType.Traditional)
                aggr.IsSyncMirrored = true;

            // Capacity info comes from the drive with the smallest raw marketing capacity.
            aggr.IntendedDriveCapacityInfo = aggr.Drives.OrderBy(d => d.CapacitySummary.RawMarketingCapacity.Value).First().CapacitySummary;
            aggr.IntendedDriveCount = aggr.Drives.Count;

            return aggr;
        }

        public IEnumerator<PlannedAssignment> GetEnumerator()
        {
            return assignments.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return assignments.GetEnumerator();
        }

        /// <summary>
        /// Records one drive's plex, raid group number and role; the private setters leave it
        /// unchanged after construction.
        /// </summary>
        public class PlannedAssignment
        {
            public PlannedAssignment(Drive drive, int plexNumber, int raidGroupNumber, string role)
            {
                Drive = drive;
                PlexNumber = plexNumber;
                RaidGroupNumber = raidGroupNumber;
                Role = role;
            }

            public Drive Drive { get; private set; }
            public int PlexNumber { get; private set; }
            public int RaidGroupNumber { get; private set; }
            public string Role { get; private set; }
        }
    }
}
