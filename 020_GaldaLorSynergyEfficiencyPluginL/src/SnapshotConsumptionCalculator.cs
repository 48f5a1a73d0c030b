/*
 * Space snapshots hold, per unit of active data: each retained daily snapshot keeps one active
 * day's new blocks, each retained weekly snapshot a week's (re-hit blocks counted once); a week's
 * share can't pass the whole data set.
 */
using System;

namespace GaldaLor.Synergy.EfficiencyPlugin.Logic
{
    public class SnapshotConsumptionCalculator
    {
        public bool EnableSnapshots { get; set; }
        public int ActiveDaysPerWeek { get; set; }
        public decimal BlockTurnOverDailyOverlap_Factor { get; set; }
        public decimal BlockTurnOverPerDay_Factor { get; set; }
        public int SnapshotRetentionCountForDailySnapshots { get; set; }
        public int SnapshotRetentionCountForWeeklySnapshots { get; set; }

        public decimal CalculateSnapshotOverheadFactor()
        {
            if (!EnableSnapshots)
            {
                return 0m;
            }
            decimal activeShare = ActiveDaysPerWeek / 7m;
            decimal dailyChange = BlockTurnOverPerDay_Factor * activeShare;
            decimal weeklyChange = Math.Min(1m, BlockTurnOverPerDay_Factor * ActiveDaysPerWeek * (1m - BlockTurnOverDailyOverlap_Factor));
            return dailyChange * SnapshotRetentionCountForDailySnapshots + weeklyChange * SnapshotRetentionCountForWeeklySnapshots;
        }
    }
}
