/*
 * Judges how evenly sized an aggregate's disk raid groups are. For RAID0 it only logs a debug
 * note. Otherwise it takes the raid groups (dropping any that hold an SSD when the aggregate is
 * hybrid) and branches on how many remain. With two or more groups, it measures the spread between
 * the largest and smallest drive count and warns when that spread exceeds 1.
 */
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.CommonMath.RAID;
using GaldaLor.Synergy.Core.ViewModelSupport;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Core.ModelSupport;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    /// <summary>
    /// Confirms that the RaidGroups that make up the Aggregate are well balanced to the degree required.
    /// For RAID4+ aggregates, no RaidGroup should have any more deficient drives than any other.
    /// For RAID0 aggregates, no balance is needed.
    /// </summary>
    public class AggregateRaidGroupsAreWellBalanced : ValidatesSpecificType<Aggregate>
    {
        protected override void Validate(Aggregate aggr)
        {
            // Any RAID type other than RAID_0 takes the balance path, not only RAID4 and DP.
            if (aggr.RAIDType == RaidType.RAID_0)
            {
                ValidateRAID0Aggregate();
            }
            else
            {
                ValidateRAID4OrDPAggregate(aggr);
            }
        }

        private void ValidateRAID0Aggregate()
        {
            Add.Debug("no need to balance RAID0 aggregates?");
        }

        private void ValidateRAID4OrDPAggregate(Aggregate aggr)
        {
            INotifiableCollection<RaidGroup> raidGroups = GetValueAndAddTargets(a => a.RaidGroups);

            // In a hybrid aggregate, a raid group with even one SSD drive is treated as a cache
            // group and left out.
            IEnumerable<RaidGroup> diskRaidGroups = !aggr.IsHybrid ? raidGroups : raidGroups.Where(rg => !rg.Drives.Where(d => d.DriveClass == DriveType.SSD).Any());
            // The balance check needs at least two groups to compare; 0 or 1 groups only log a
            // debug message.
            switch (diskRaidGroups.Count())
            {
                case 0:
                    ValidateAggregateWithNoRaidGroups();
                    break;
                case 1:
                    ValidateAggregateWithSingleRaidGroup();
                    break;
                default:
                    // Only the disk raid groups are passed on, so SSD cache groups do not enter
                    // the balance calculation.
                    ValidateAggregateWithMultipleRaidGroups(diskRaidGroups);
                    break;
            }
        }

        private void ValidateAggregateWithNoRaidGroups()
        {
            Add.Debug("can't check balance on aggregates with no raid groups");
        }

        private void ValidateAggregateWithSingleRaidGroup()
        {
            Add.Debug("aggregate is well balanced");
        }

        private void ValidateAggregateWithMultipleRaidGroups(IEnumerable<RaidGroup> raidGroups)
        {
            int maxDeficiencies = GetMaxDeficiencies(raidGroups);
            // A spread of 0 or 1 drives counts as balanced, and 2 or more raises a warning.
            if (maxDeficiencies > 1)
            {
                WarnAboutDeficiencies(maxDeficiencies);
            }
            else
            {
                DeclareSuccessForGoodBalance(maxDeficiencies);
            }
        }

        private int GetMaxDeficiencies(IEnumerable<RaidGroup> raidGroups)
        {
            // Only the distinct drive counts are kept, so the spread is independent of how many
            // groups share a size. For example, groups of 14, 14 and 12 drives give {14, 12}, a
            // spread of 2, and a warning. Groups of 14, 14 and 13 give a spread of 1 and count as
            // well balanced.
            var deficiencies = raidGroups.GroupBy(rg => rg.Drives.Count).Select(group => group.Key);
            int spread = deficiencies.Max() - deficiencies.Min();
            return spread;
        }

        private void WarnAboutDeficiencies(int maxDeficiencies)
        {
            string msg = string.Format("aggregate has raid groups with {0} {1}", maxDeficiencies, maxDeficiencies.ToWellPluralizedString("deficiency"));
            Add.Warning(msg);
        }

        private void DeclareSuccessForGoodBalance(int maxDeficiencies)
        {
            // The success message fills in the pluralized word before the number, the reverse of
            // the warning's order.
            string msg = string.Format("aggregate is well balanced (max {0} = {1})", maxDeficiencies.ToWellPluralizedString("deficiency"), maxDeficiencies);
            Add.Information(msg);
        }
    }
}
