/*
 * Checks that a drive's role is one of a fixed set of role names and that the drive's links fit
 * that role. The constructor maps each role name to an ordered list of checks. Validate reads the
 * role, treating null as "spare", and reports an unknown name as fatal. Otherwise it runs every
 * check in that role's list against the drive. Each check reads related parts through
 * GetValueAndAddTargets and reports through AddFatal, so one drive can collect several fatal
 * messages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.CommonMath.RAID;
using GaldaLor.Synergy.Model.Building;
using GaldaLor.Synergy.Model.Things;


namespace GaldaLor.Synergy.Model.Validation.Validators
{
    public class DriveRoleIsValid : ValidatesSpecificType<Drive>
    {
        private readonly Dictionary<string, IEnumerable<Action<Drive>>> checks;

        public DriveRoleIsValid()
        {
            // Keys use the default string comparer, which is ordinal and case-sensitive, so a role
            // of "Data" is reported as invalid rather than matched to "data".
            checks = new Dictionary<string,IEnumerable<Action<Drive>>>();
            AddChecks("spare", MustNotBeInRaidGroup);
            AddChecks("policyspare", MustNotBeInRaidGroup, MustBeAssigned);
            AddChecks("data", MustBeAssigned, MustBeInRaidGroup);
            AddChecks("parity", MustBeAssigned, MustBeInRaidGroup, MustNotBeInRAID0Aggregate);
            AddChecks("dparity", MustBeAssigned, MustBeInRaidGroup, MustNotBeInRAID0Aggregate, MustNotBeInRAID4Aggregate);
            AddChecks("cachedata", MustBeAssigned, MustBeInRaidGroup, MustBeInFlashPool);
            AddChecks("cacheparity", MustBeAssigned, MustBeInRaidGroup, MustNotBeInRAID0Aggregate, MustBeInFlashPool);
            AddChecks("cachedoubleparity", MustBeAssigned, MustBeInRaidGroup, MustNotBeInRAID0Aggregate, MustNotBeInRAID4Aggregate, MustBeInFlashPool);
        }

        /// <summary>
        /// The params array is stored as given, so checks run in the order listed. Registering the
        /// same role twice makes Dictionary.Add throw ArgumentException.
        /// </summary>
        private void AddChecks(string role, params Action<Drive>[] checks)
        {
            this.checks.Add(role, checks);
        }

        protected override void Validate(Drive drive)
        {
            // A drive with no role is checked as a spare, so only MustNotBeInRaidGroup runs for
            // it.
            string role = GetValueAndAddTargets(d => d.Role) ?? "spare";
            if (!checks.ContainsKey(role))
            {
                AddFatal("drive role '{0}' is invalid", role);
                // Returning here means no role checks run for an unknown role.
                return;
            }
            foreach (Action<Drive> check in checks[role])
            {
                check(drive);
            }
        }

        private void AddFatal(string format, params object[] args)
        {
            // With no arguments the text is used verbatim, so a literal brace cannot make
            // string.Format throw.
            string message = args.Length == 0 ? format : string.Format(format, args);
            Add.Fatal(message);
        }

        private void MustBeAssigned(Drive drive)
        {
            Controller c = GetValueAndAddTargets<Controller>(d => d.OwningController);
            if (c == null)
            {
                AddFatal("{0} drive not assigned to controller", drive.Role);
            }
        }

        private void MustNotBeInRaidGroup(Drive drive)
        {
            RaidGroup raidGroup = GetValueAndAddTargets(drive, d => d.RaidGroup) as RaidGroup;
            if (raidGroup != null)
            {
                AddFatal("{0} drive improperly present in raid group", drive.Role);
            }
        }

        /// <summary>
        /// This fails only when the drive has an aggregate but no raid group. A data drive with
        /// neither aggregate nor raid group passes this check.
        /// </summary>
        private void MustBeInRaidGroup(Drive drive)
        {
            RaidGroup raidGroup = GetValueAndAddTargets(drive, d => d.RaidGroup) as RaidGroup;
            Aggregate aggregate = GetValueAndAddTargets(drive, d => d.Aggregate) as Aggregate;
            if (aggregate != null)
            {
                if (raidGroup == null)
                {
                    AddFatal("{0} drive not present in raid group", drive.Role);
                }
            }
        }

        private void MustNotBeInRAID0Aggregate(Drive drive)
        {
            MustNotBeInAggregateOfBadRaidType(drive, RaidType.RAID_0);
        }

        private void MustNotBeInRAID4Aggregate(Drive drive)
        {
            MustNotBeInAggregateOfBadRaidType(drive, RaidType.RAID_4);
        }

        /// <summary>
        /// Walks from the drive to its raid group and then to that group's aggregate. A missing
        /// link at either step returns without a message. The aggregate's RAIDType is then compared
        /// with the forbidden type, so a parity drive in a RAID_0 aggregate gets one fatal message.
        /// </summary>
        private void MustNotBeInAggregateOfBadRaidType(Drive drive, RaidType raidType)
        {
            RaidGroup raidGroup = GetValueAndAddTargets(drive, d => d.RaidGroup) as RaidGroup;
            if (raidGroup == null)
            {
                return;
            }
            Aggregate aggregate = GetValueAndAddTargets(raidGroup, r => r.Aggregate) as Aggregate;
            if (aggregate == null)
            {
                return;
            }
            // The returned collection is unused, so this call is made only for what
            // GetValueAndAddTargets records.
            GetValueAndAddTargets(aggregate, a => a.RaidGroups);
            RaidType aggregateRaidType = GetValueAndAddTargets(aggregate, a => a.RAIDType);
            if (aggregateRaidType == raidType)
            {
                AddFatal("{0} drive present in aggregate of RAID type {1}", drive.Role, raidType);
            }
        }

        private void MustBeInFlashPool(Drive drive)
        {
            GetValueAndAddTargets(drive, d => d.RaidGroup);
            Aggregate aggregate = GetValueAndAddTargets(drive, d => d.Aggregate) as Aggregate;
            // A drive with no aggregate also fails this check, so an unplaced cachedata drive is
            // reported.
            if (aggregate == null || !aggregate.IsHybrid)
            {
                AddFatal("{0} drive present in non Flash Pool aggregate", drive.Role);
            }
        }
    }
}
