/*
 * Chooses a RAID group size for a drive count. The first overload turns a RAID type and bounds
 * into a parity count and an upper bound capped by the policy maximum. The second overload returns
 * the drive count itself when it fits in one group, and otherwise searches candidate sizes.
 */
using System;
using System.Linq;
using GaldaLor.Synergy.CommonMath.RAID;

namespace GaldaLor.Synergy.CommonMath.RAID 
{
    public class DeterminesBestPracticeRaidSize
    {
        public static int Given(int driveCount, RaidType raidType,RAIDBounds raidBounds, int policyRaidMaximum)
        {
            return Given(driveCount, raidType.GetParityCountPerGroup(), raidBounds.LowestPreferred, Math.Min(policyRaidMaximum, raidBounds.HighestPreferred)); 
        }

        public static int Given(int driveCount, int parityCount, int lowBound, int highBound)
        {
            if(driveCount <= highBound)
                return driveCount;
            // Candidates run from parity + 1 up to highBound; for example, parity 2 and bound 20
            // give 3 to 20.
            var rangeToConsider = Enumerable.Range(parityCount + 1, highBound - parityCount);

            // The fewest RAID groups wins, then the fewest deficiencies. On a tie, the ordering is
            // stable, so the smallest size wins.
            return rangeToConsider
                    .Select(raidSize => new RaidGroupRoundingDetail(driveCount, raidSize, parityCount))
                    .GroupBy(detail => detail.RaidGroups)
                    .OrderBy(group => group.Key)
                    .First()
                    .OrderBy(group => group.Deficiencies)
                    .First()
                    .RaidSize;
        }

    }
}
