/*
 * How a Flash Pool would be built on a system: the SSD drive group, its RAID type, how many of its
 * drives go into the cache RAID group and how many stay as policy spares. The empty spec (no group,
 * counts of zero) stands for a system that cannot have one.
 */
using GaldaLor.Synergy.CommonMath.RAID;

namespace GaldaLor.Synergy.Model.Building
{
    public class AggregateFlashPoolSpec
    {
        public AggregateFlashPoolSpec()
        {
        }

        public AggregateFlashPoolSpec(MatchedDriveGroup driveGroup, RaidType raidType, int driveCount, int policySpareCount)
        {
            this.DriveGroup = driveGroup;
            this.RaidType = raidType;
            this.DriveCount = driveCount;
            this.PolicySpareCount = policySpareCount;
        }

        public MatchedDriveGroup DriveGroup { get; private set; }

        public RaidType RaidType { get; private set; }

        public int DriveCount { get; private set; }

        public int PolicySpareCount { get; private set; }
    }
}
