/*
 * Turns a set of candidate drives into a per-drive plan of plex, RAID group and role, and can
 * later build an aggregate from that plan. The constructor does all the planning. It first builds
 * one plex's template of RAID group and role slots, followed by policy spare slots. It then
 * rebalances drive pools so each plex has enough drives, zips each pool's drives against the
 * template, and optionally appends one cache RAID group on plex 0.
 * CreatePlannedAggregateAndPolicySpares then changes the planned drives: it sets roles on policy
 * spares directly and attaches all other drives to new RAID groups.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.CommonMath.RAID;
using GaldaLor.Synergy.CommonMath.Units;

namespace GaldaLor.Synergy.Model.Building
{
    public class NewAggregateAssignmentPlan : IEnumerable<NewAggregateAssignmentPlan.PlannedAssignment>
    {
        private readonly Controller controller;
        private readonly RaidType raidType;
        private readonly RaidType flashPoolRaidType;
        private readonly int raidSize;
        private readonly int flashPoolRaidSize;
        private readonly int plexCount;
        private readonly int newSparesRequired;
        private readonly int newFlashPoolSparesRequired;
        /// <summary>
        /// Slot list for one plex, where Item1 is the RAID group number and Item2 the role, in the
        /// order drives are matched to them; policy spare slots come last and are all numbered
        /// group 0.
        /// </summary>
        private readonly List<Tuple<int, string>> plexTemplate;
        private readonly List<PlannedAssignment> assignments;
        private readonly AggregateType aggrType;
        private readonly bool autoAdjustRaidSize;
        /// <summary>
        /// Not readonly because BuildPlexTemplate lowers it by the remainder when RAID groups
        /// cannot be evened out, and pool balancing and drive taking then read the lowered value.
        /// </summary>
        private int drivesPerPlex;

        /// <summary>
        /// Records one drive's planned place only; the drive itself is changed later, by
        /// CreatePlannedAggregateAndPolicySpares.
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

        public NewAggregateAssignmentPlan(IEnumerable<Drive> driveSource, Controller controller, RaidType raidType, int raidSize,
            int plexCount, int drivesPerPlex, int newSparesRequired, AggregateType aggrType, bool autoAdjustRaidSize = true,
            IEnumerable<Drive> flashPoolDriveSource = null, RaidType? flashPoolRaidType = null,
            int flashPoolRaidSize = 0, int newFlashPoolSparesRequired = 0, int? volumegroupsparesOverride = null)
        {
            this.controller = controller;
            this.raidType = raidType;
            this.flashPoolRaidType = flashPoolRaidType.GetValueOrDefault();
            this.raidSize = raidSize;
            this.flashPoolRaidSize = flashPoolRaidSize;
            this.plexCount = plexCount;
            this.drivesPerPlex = drivesPerPlex;
            this.newSparesRequired = newSparesRequired;
            this.newFlashPoolSparesRequired = newFlashPoolSparesRequired;
            this.aggrType = aggrType;
            this.autoAdjustRaidSize = autoAdjustRaidSize;

            // The template must be built before the assignments, since BuildPlexTemplate may
            // reduce drivesPerPlex, which the assignment step reads.
            plexTemplate = BuildPlexTemplate(volumegroupsparesOverride);
            assignments = DetermineAssignmentPlan(driveSource);
            // A cache group is planned only when the cache drives can fill one group of
            // flashPoolRaidSize; otherwise the plan holds no cache drives.
            if (flashPoolDriveSource != null && 
                flashPoolRaidType != null && 
                flashPoolRaidSize > 0 && 
                flashPoolDriveSource.Count() > 0 && 
                flashPoolRaidSize <= flashPoolDriveSource.Count())
            {
                // The cache group takes the number after the highest template group, so groups 0
                // and 1 give cache group 2; CreatePlannedAggregate relies on it being the last and
                // highest number.
                var flashPoolRaidGroup = plexTemplate.Max(p => p.Item1) + 1;
                assignments = assignments.Union(
                    DetermineFlashPoolAssignmentPlan(flashPoolDriveSource, flashPoolRaidGroup)).ToList();
            }
        }

        /// <summary>
        /// Distill the passed drives into an ordered list of assignment plans, where each
        /// element specifies which drive gets which role, RAID group, and plex assignment
        /// </summary>
        /// <param name="driveSource">A list of available drives that can be assigned</param>
        /// <returns>The plan for each drive</returns>
        private List<PlannedAssignment> DetermineAssignmentPlan(IEnumerable<Drive> driveSource)
        {
            var assignmentPlan = new List<PlannedAssignment>();
            // Changes the caller's Drive objects, so the pool numbers seen afterwards may differ
            // from those passed in.
            EnsureDrivesLeftoverAreInFirstPool(driveSource);

            var availableDrivesByPool = TakeEnoughDrivesForEachPool(driveSource); // primary pool (0) should be planned to be first
            
            foreach (var plexNumber in Enumerable.Range(0, plexCount))
            {
                // A plex whose pool balancing left without drives is planned empty, like a short
                // pool is planned with the drives it has.
                var driveSourceForThisPlex = availableDrivesByPool.ContainsKey(plexNumber) ? availableDrivesByPool[plexNumber] : Enumerable.Empty<Drive>();
                assignmentPlan.AddRange(GetPlexAssignments(plexTemplate, plexNumber, driveSourceForThisPlex));
            }

            return assignmentPlan;
        }

        private void EnsureDrivesLeftoverAreInFirstPool(IEnumerable<Drive> driveSource)
        {
            // All also holds for an empty source, where the reset then does nothing. Example:
            // drives found only in pools 1 and 2 all become pool 0, so plex 0 can be planned from
            // them.
            if (driveSource.All(d => d.Pool > 0))
            {
                driveSource.ToList().ForEach(d => d.Pool = 0);
            }
        }

        /// <summary>
        /// Take the first N drives as already sorted by the caching priority
        /// And set the role/pool/raidgroup accordingly
        /// </summary>
        /// <param name="flashPoolDriveSource">A list of cache-acceptable drives</param>
        /// <param name="flashPoolRaidGroup">The raid group this hybrid aggr should be in</param>
        /// <returns>An assignment plan where cache drives are assigned to the given raid group</returns>
        private List<PlannedAssignment> DetermineFlashPoolAssignmentPlan(IEnumerable<Drive> flashPoolDriveSource, int flashPoolRaidGroup)
        {
            var raidGroupMap = GetRaidGroupRoleMap(flashPoolRaidType, flashPoolRaidSize, true);
            // Zip caps the cache group at flashPoolRaidSize drives, taken in source order, and
            // every cache drive is planned on plex 0.
            return flashPoolDriveSource.Zip(raidGroupMap, (drive, role) =>
                new PlannedAssignment(drive, 0, flashPoolRaidGroup, role))
                .ToList();
        }


        private void MakeSureAllPoolHaveEnoughDrive(IEnumerable<Drive> driveSource)
        {
            var availableDrivesByPool = driveSource
                .GroupBy(d => d.Pool)
                .ToDictionary(g => g.Key, g => g);

            var poolsAdditionalDrivesNeed = new Dictionary<int, int>();
            foreach (var i in Enumerable.Range(0, plexCount))
            {
                // Computes each plex pool's shortfall; a missing pool needs the full
                // drivesPerPlex. Example: with drivesPerPlex 4, pool 0 holding 10 drives and pool
                // 1 holding 1, pool 1 needs 3.
                int drivesToFullfill = availableDrivesByPool.ContainsKey(i) 
                    ? drivesPerPlex - availableDrivesByPool[i].Count() 
                    : drivesPerPlex;

                if (drivesToFullfill > 0)
                {
                    poolsAdditionalDrivesNeed.Add(i, drivesToFullfill);
                }
            }

            // Nothing is moved when no pool is short, or when exactly plexCount pools exist and
            // every one is short, which leaves no donor.
            if ((availableDrivesByPool.Count == plexCount &&
                poolsAdditionalDrivesNeed.Count == availableDrivesByPool.Count) ||
                poolsAdditionalDrivesNeed.Count == 0)
            {
                return;
            }

            IEnumerable<Drive> additonalDrives = null;
            foreach (var i in availableDrivesByPool.Keys.OrderBy(k => k))
            {
                // Pools numbered at or beyond plexCount are never planned, so all of their drives
                // count as surplus. In the example above, pool 0 has a surplus of 6. The loop
                // visits each existing pool number in ascending order.
                int surPlusDrives = (i >= plexCount) 
                    ? availableDrivesByPool[i].Count() // all drives in this pool are surplus
					: availableDrivesByPool[i].Count() - drivesPerPlex;

                if (surPlusDrives > 0)
                {
                    // ToList fixes the donor set, so changing Pool below does not change which
                    // drives the list holds.
                    additonalDrives = (additonalDrives ?? Enumerable.Empty<Drive>()).Concat(availableDrivesByPool[i]
                        .OrderBy(d => d.Container) // there are potentially shelves in this pool, sort so that the smallest containers are at the beginning
                        .Take(surPlusDrives)) // take (however many need to be taken over in order to fill the pools needing more drives
                        .ToList();
                }
            }

            if (additonalDrives == null)
            {
                return; // if we didn't take additional drives, we don't have any more drives to reallocate to pools needing more drives
            } 

            foreach (var poolKey in poolsAdditionalDrivesNeed.Keys)
            {
                // A short pool is filled only when the donors cover its whole need; in the
                // example, the first 3 donors move to pool 1.
                if (additonalDrives.Count() >= poolsAdditionalDrivesNeed[poolKey])
                {
                    foreach (var drive in additonalDrives.Take(poolsAdditionalDrivesNeed[poolKey]))
                    {
                        // The regrouping in TakeEnoughDrivesForEachPool picks up this new pool
                        // number.
                        drive.Pool = poolKey;
                    }
                    additonalDrives = additonalDrives.Skip(poolsAdditionalDrivesNeed[poolKey]).ToList();
                }
            }
        }

        private static IEnumerable<PlannedAssignment> GetPlexAssignments(
            IEnumerable<Tuple<int, string>> plexMap,
            int plexNumber,
            IEnumerable<Drive> driveSource)
        {
            // Zip stops at the shorter sequence: with fewer drives than slots, the trailing slots
            // (policy spares first) stay unfilled, and drives beyond the template are left out of
            // the plan.
            return driveSource.Zip(plexMap, (drive, raidGroupNumberAndRole) => new PlannedAssignment(drive, plexNumber, raidGroupNumberAndRole.Item1, raidGroupNumberAndRole.Item2));
        }

        private Dictionary<int, IEnumerable<Drive>> TakeEnoughDrivesForEachPool(IEnumerable<Drive> driveSource)
        {
            MakeSureAllPoolHaveEnoughDrive(driveSource);

            // Each pool keeps its first drivesPerPlex plus newSparesRequired drives in source
            // order, which matches the template length; the remaining drives go unplanned.
            return driveSource
                .GroupBy(d => d.Pool)
                .ToDictionary(group => group.Key, group => group
                    .Take(drivesPerPlex + newSparesRequired) // only take what we need                    
                    .ToList() // I don't like this, but if we don't do it, we lose all drives after we leave this scope... hurray for lazy eval
                    .AsEnumerable()); 
        }

        private List<Tuple<int, string>> BuildPlexTemplate(int? volumegroupSparesOverride)
        {
            // A zero here makes the remainder below divide by zero, so drivesPerPlex and raidSize
            // must both be positive.
            var realizedRaidSize = Math.Min(drivesPerPlex, raidSize);
            var raidGroupRoleMap = GetRaidGroupRoleMap(raidType, realizedRaidSize, false, volumegroupSparesOverride);
            var plexMap = new List<Tuple<int, string>>();

            var remaindingDrive = drivesPerPlex % realizedRaidSize;
            // Counts how many groups must be one drive short for the plex to split evenly.
            // Example: 20 drives at size 16 leave remainder 4, so 12 groups would have to be one
            // smaller.
            var numOfRaidGroupSized1Smaller = remaindingDrive == 0 ? 0 : realizedRaidSize - drivesPerPlex % realizedRaidSize;

            // When the group size is only parity plus one, or auto adjustment is off, the
            // remainder drives are dropped instead; for example, 20 drives at size 16 without auto
            // adjustment plan one group of 16.
            if ((numOfRaidGroupSized1Smaller > 0 && raidSize == ExtendsRaidType.GetParityCountPerGroup(raidType) + 1) || !autoAdjustRaidSize)
            {
                drivesPerPlex -= remaindingDrive;
                numOfRaidGroupSized1Smaller = 0;
            }

            // Despite its name, this holds the number of RAID groups in the plex, which is 2 for
            // 20 drives at size 16.
            var drivesPerLargeRaidGroup = (int) Math.Ceiling((decimal) drivesPerPlex/(decimal) realizedRaidSize);
            // Shrinking every group by one absorbs that many short groups. For 20 drives at size
            // 16, each pass removes 2 of the 12 short groups while the size falls to 10, ending
            // with two groups of 10 and no short ones.
            while (numOfRaidGroupSized1Smaller >= drivesPerLargeRaidGroup)
            {
                numOfRaidGroupSized1Smaller = numOfRaidGroupSized1Smaller - drivesPerLargeRaidGroup;
                realizedRaidSize--;
            }

            var drivesInPlex = drivesPerPlex;
            int raidGroupNumber;
            int raidGroupSize;
            List<string> raidGroupRoles;

            // Groups are added until the slots cover the drives, and the first
            // numOfRaidGroupSized1Smaller groups get one drive fewer.
            for (raidGroupNumber = 0; drivesInPlex > plexMap.Count; raidGroupNumber++)
            {
                var isSmallerRaidGroup = raidGroupNumber < numOfRaidGroupSized1Smaller;
                raidGroupSize = realizedRaidSize - (isSmallerRaidGroup ? 1 : 0);
                // The role map is laid out for a full-size group with its data roles last, so
                // taking fewer roles trims only data roles.
                raidGroupRoles = raidGroupRoleMap.Take(raidGroupSize).ToList();
                // AddRange enumerates the Select immediately, so each tuple captures the current
                // raidGroupNumber rather than its final value.
                plexMap.AddRange(raidGroupRoles.Select(role => new Tuple<int, string>(raidGroupNumber, role)));
            }

            // append remaining "policy spares" to be assigned last - i.e., don't assign the drives here
            for (var i = 0; i < newSparesRequired; ++i)
            {
                plexMap.Add(new Tuple<int, string>(0, "policyspare"));
            }

            return plexMap;
        }

        /// <summary>
        /// Given a RaidType 
        /// and how large the plex's RAID sizes should be
        /// and whether to use "cache"-prefixed vs plain roles
        /// produce an ordered list containing RAID001 roles suitable for expansion as
        /// if the end result is a single raid group
        /// </summary>
        private List<string> GetRaidGroupRoleMap(RaidType raidType, int raidSize, bool flashPool, int? volgroupsparesOverride = null)
        {
            // An override replaces the computed reserved spare count for every group.
            var reservedSparesCount = volgroupsparesOverride ?? ExtendsRaidType.GetReservedSpareCountPerGroup(raidType, raidSize);
            var raidGroup001Roles = ExtendsRaidType.GetRolesForFirstDrivesOfNewRaidGroup(raidType).ToList();

            raidGroup001Roles.InsertRange(0, Enumerable.Repeat("volgroupspare", reservedSparesCount));
            // The list runs volgroupspare entries, then the new-group roles, then data roles up to
            // raidSize. Reserved spares plus the first roles must fit within raidSize, because a
            // negative data count makes Enumerable.Repeat throw.
            raidGroup001Roles.AddRange(Enumerable.Repeat("data", raidSize - raidGroup001Roles.Count));

            if (flashPool)
            {
                for (var i = 0; i < raidGroup001Roles.Count; ++i)
                {
                    // For example, data becomes cachedata, while any role containing spare, such
                    // as volgroupspare, stays unchanged.
                    raidGroup001Roles[i] = raidGroup001Roles[i].Contains("spare")
                        ? raidGroup001Roles[i]
                        : string.Format("{0}{1}", "cache", raidGroup001Roles[i]);
                }
            }

            return raidGroup001Roles;
        }

        /// <summary>
        /// Create an aggregate that provides policy spare drive information, but which does not
        /// actually parent raid groups
        /// </summary>
        public Aggregate CreatePlannedAggregateAndPolicySpares(string name)
        {
            // Policy spares are given an owner and a role but are never attached to a RAID group.
            var policySares = assignments.Where(a => a.Role == "policyspare");
            var aggregateDrives = assignments.Where(a => a.Role != "policyspare");

            policySares.ToList().ForEach(MakePolicySpareAssignment);

            var aggregate = CreatePlannedAggregate(name, aggregateDrives);
            return aggregate;
        }

        private void MakePolicySpareAssignment(PlannedAssignment assignment)
        {
            // Changes the real drive, which becomes owned by this plan's controller and takes the
            // policyspare role.
            assignment.Drive.OwningController = controller;
            assignment.Drive.Role = assignment.Role;
        }

        private void DetermineIfAggregateIsHybridAndSetOptions(Aggregate aggregate)
        {
            var aggregateTypes = aggregate.Drives.Select(drive => drive.DriveClass).Distinct();
            // Hybrid requires at least two drive classes, one of them Solid, so an aggregate made
            // only of Solid drives is not hybrid.
            aggregate.IsHybrid = aggregateTypes.Count() > 1 && aggregateTypes.Contains(DriveType.SSD);
            if (aggregate.IsHybrid)
            {
                aggregate.CacheRAIDType = this.flashPoolRaidType;
            }
        }

        private void SetIntendedDriveCapacityInfo(Aggregate aggregate)
        {
            if (!aggregate.IsHybrid)
            {
                // Reports the drive with the smallest raw marketing capacity; First throws if the
                // aggregate has no drives.
                aggregate.IntendedDriveCapacityInfo = aggregate.Drives.OrderBy(d => ((WrappedDecimal)d.CapacitySummary.RawMarketingCapacity).Value).First().CapacitySummary;
                aggregate.IntendedDriveCount = aggregate.Drives.Count();
                return;
            }

            // Slow drives are sorted smallest first, so First below returns the smallest non-Solid
            // drive.
            var slowDrives = aggregate.Drives
                .OrderBy(d => ((WrappedDecimal)d.CapacitySummary.RawMarketingCapacity).Value)
                .Where(d => d.DriveClass != DriveType.SSD);

            // Except yields the Solid drives in aggregate order, so the cache summary comes from
            // the first such drive, not the smallest one.
            var cachingDrives = aggregate.Drives.Except(slowDrives);

            aggregate.IntendedDriveCapacityInfo = slowDrives.First().CapacitySummary;
            aggregate.IntendedDriveCount = slowDrives.Count();

            aggregate.IntendedCacheDriveCapacityInfo = cachingDrives.First().CapacitySummary;
            aggregate.IntendedCacheDriveCount = cachingDrives.Count();
        }

        /// <summary>
        /// Create an aggregate from all of the drives
        /// </summary>
        private Aggregate CreatePlannedAggregate(string name, IEnumerable<PlannedAssignment> assignments)
        {
            var aggr = new Aggregate
            {
                Controller = controller, 
                Name = name, 
                RaidSize = raidSize,
                RAIDType = raidType,
                AggrType = this.aggrType,
            };

            // First, create all the raid groups
            var raidGroupsByPlexNumber = new Dictionary<int, RaidGroup[]>();
            var plexNumbers = assignments.GroupBy(a => a.PlexNumber).Select(g => g.Key).ToList();
            foreach (var plexNumber in plexNumbers)
            {
                // Every plex gets groups 0 through the last assignment's group number. This
                // assumes the last assignment holds the highest number, which holds because
                // templates number groups in ascending order and the cache group comes last. A
                // plex with no drives for a given number gets an empty group.
                RaidGroup[] raidGroups = Enumerable.Range(0, assignments.Last().RaidGroupNumber + 1)
                    .Select(raidGroupNumber => new RaidGroup
                    {
                        Aggregate = aggr,
                        PlexNumber = plexNumber,
                        RaidGroupNumber = raidGroupNumber
                    })
                    .ToArray();

                raidGroupsByPlexNumber[plexNumber] = raidGroups;
            }

            // Then update the assignments for the plan
            assignments.ToList().ForEach(assignment => 
                assignment.Drive.AssignToRaidGroup(
                    raidGroupsByPlexNumber[assignment.PlexNumber][assignment.RaidGroupNumber],
                    assignment.Role));

            // Re-determine the raid size
            aggr.RaidSize = raidGroupsByPlexNumber.Values.SelectMany(seq => seq).OrderByDescending(r => r.Drives.Count()).First().Drives.Count();

            // If it has two plexes (and it's not a volume group aggregate), mark it sync mirrored
            if (plexNumbers.Count() == 2 && aggr.AggrType != AggregateType.VolumeGroup)
            {
                // Requires exactly two distinct plex numbers among the non-spare assignments.
                aggr.IsSyncMirrored = true;
            }

            // Hybrid status must be set first, because the capacity info follows a separate path
            // for hybrid aggregates.
            DetermineIfAggregateIsHybridAndSetOptions(aggr);
            SetIntendedDriveCapacityInfo(aggr);

            return aggr;
        }

        public IEnumerator<PlannedAssignment> GetEnumerator()
        {
            // Yields every planned assignment in plan order, including policy spares and cache
            // drives.
            return assignments.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.assignments.GetEnumerator();
        }
    }
}
