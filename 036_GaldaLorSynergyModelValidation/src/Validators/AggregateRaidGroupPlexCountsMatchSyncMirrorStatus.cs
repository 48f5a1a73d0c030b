/*
 * Cross-checks the aggregate's sync-mirror status against how many raid groups share each raid
 * group number. A mirrored aggregate must not have single-plex numbers, and an unmirrored one must
 * not have dual-plex numbers. PlexesPerRaidGroup returns 0 when there are no groups or when the
 * counts differ, and neither override flags 0.
 */
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    /// <summary>
    /// Confirms that all the raid groups have the plex-count expected of a syncmirrored (mirrored) aggregate, or an unsyncmirrored one with no redundancy
    /// </summary>
    public class AggregateRaidGroupPlexCountsMatchSyncMirrorStatus : AggregateSyncMirrorValidator
    {
        protected override void ValidateSyncMirroredAggregate(Aggregate aggr)
        {
            int plexesPerGroup = PlexesPerRaidGroup();
            if (plexesPerGroup == 1)
            {
                Add.Fatal("aggregate has single-plex raid groups despite syncmirror status");
            }
        }

        protected override void ValidateNormalAggregate(Aggregate aggr)
        {
            int plexesPerGroup = PlexesPerRaidGroup();
            if (plexesPerGroup == 2)
            {
                Add.Fatal("aggregate has dual-plex raid groups despite lack of syncmirror status");
            }
        }
        private int PlexesPerRaidGroup()
        {
            // Groups the raid groups by number, counts each group, and keeps the distinct counts.
            // For example, numbers {0, 0, 1, 1} give counts {2, 2}, which become {2}.
            IEnumerable<int> countsPerGroup = GetValueAndAddTargets(a => a.RaidGroups).GroupBy(raidGroup => GetValueAndAddTargets(raidGroup, r => r.RaidGroupNumber)).Select(numberGroup => numberGroup.Count()).Distinct();
            if (!countsPerGroup.Any())
            {
                Add.Debug("aggregate has no raid groups");
                return 0;
            }
            // Two or more distinct counts mean the numbers are not all mirrored alike. This is
            // Fatal here, and the 0 return stops the overrides from adding a second message.
            if (countsPerGroup.Max() != countsPerGroup.Min())
            {
                Add.Fatal("aggregate has inconsistent plex counts per raid group number");
                return 0;
            }
            return countsPerGroup.Single();
        }
    }
}
