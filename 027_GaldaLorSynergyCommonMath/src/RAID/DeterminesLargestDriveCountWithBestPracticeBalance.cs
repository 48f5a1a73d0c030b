/*
 * Searches every drive count up to a maximum. For each count it takes the best-practice RAID size
 * and scores the resulting rounding deficiencies, then returns the largest count among those with
 * the lowest score.
 */
using System;
using System.Linq;

namespace GaldaLor.Synergy.CommonMath.RAID
{
    public class DeterminesLargestDriveCountWithBestPracticeBalance
    {
        /// <summary>
        /// The upper preferred bound is clamped to the policy maximum before the search, so policy
        /// can only narrow the RAID bounds.
        /// </summary>
        public static int Given(int maxDriveCount, RaidType raidType, RAIDBounds raidBounds, int policyRaidMaximum)
        {
            return Given(
                maxDriveCount,
                raidType.GetParityCountPerGroup(),
                raidBounds.LowestPreferred,
                Math.Min(policyRaidMaximum, raidBounds.HighestPreferred)
            );
        }

        public static int Given(int maxDriveCount, int parityCount, int lowBound, int highBound)
        {
            // Candidate counts run from parityCount + 1 up to maxDriveCount; with maxDriveCount 20
            // and parity 2, that is 3 through 20. This requires maxDriveCount above parityCount:
            // if they are equal the range is empty and First throws, and if maxDriveCount is lower
            // the count is negative and Range throws.
            var range = Enumerable.Range(parityCount + 1, maxDriveCount - parityCount);
            Func<int, int> bestPracticeRaidForDriveCount = driveCount => DeterminesBestPracticeRaidSize.Given(
                driveCount,
                parityCount,
                lowBound,
                highBound
                );

            // Groups the candidates by deficiency score and keeps the group with the lowest score,
            // so fewer deficiencies beat more drives.
            var bestDriveCountGroupedByDeficienies = range.GroupBy(driveCount => new RaidGroupRoundingDetail(driveCount, bestPracticeRaidForDriveCount(driveCount), parityCount).Deficiencies).OrderBy(group => group.Key).First();
            // Among the equally scored candidates, the largest drive count wins.
            return bestDriveCountGroupedByDeficienies.Max();
        }
    }
}
