using System;

namespace GaldaLor.Synergy.CommonMath.RAID
{
    public class RaidGroupRoundingDetail
    {
        /// <summary>
        /// Any remainder adds one more group, whether or not it exceeds the parity count. For
        /// example, 30 drives at size 14 give 2 r 2, so 3 groups and 3*14-30 = 12 deficiencies. A
        /// zero raidSize throws DivideByZeroException.
        /// </summary>
        public RaidGroupRoundingDetail(int driveCount, int raidSize, int parityPerGroup)
        {
            int remainder = 0;
            int integerDivisionResult = Math.DivRem(driveCount, raidSize, out remainder);

            int raidGroups;

            if (remainder == 0)
            {
                raidGroups = integerDivisionResult;
            }
            else if (remainder <= parityPerGroup)
            {
                // not quite enough to create another full group, but we have enough to add
                // parity drives to one or more of the existing raid groups
                raidGroups = integerDivisionResult + 1;
            }
            else
            {
                // we'll create another RG for the remaining drives
                raidGroups = integerDivisionResult + 1;
            }

            this.RaidGroups = raidGroups;
            // Drives still missing to fill every group to raidSize; zero when driveCount divides
            // evenly.
            this.Deficiencies = (raidSize * this.RaidGroups) - driveCount;
            this.RaidSize = raidSize;
            this.DriveCount = driveCount;
            this.ParityPerGroup = parityPerGroup;
        }

        public int ParityPerGroup { get; private set; }
        public int RaidSize { get; private set; }
        public int DriveCount { get; private set; }

        public int RaidGroups { get; private set; }
        public int Deficiencies { get; private set; }
    }
}
