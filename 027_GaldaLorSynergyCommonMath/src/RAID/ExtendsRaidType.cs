/*
 * Per-RAID-type rules used in sizing: parity drives per group, minimum group size, roles for the
 * first drives of a new group, whether the type is mirrored, and reserved spares. Each switch
 * throws for a type it does not list, except IsMirrored, which returns false.
 */
using System;
using GaldaLor.Synergy.CommonMath.Properties;

namespace GaldaLor.Synergy.CommonMath.RAID
{
    public static class ExtendsRaidType
    {
        /// <summary>
        /// RAID_DP and RAID_6 use two parity drives. RAID_4, RAID_3, RAID_5 and RAID_10 use one.
        /// RAID_0, RAID_1 and DDP use none.
        /// </summary>
        public static int GetParityCountPerGroup(this RaidType raidType)
        {
            switch (raidType)
            {
                case RaidType.RAID_DP: return 2;
                case RaidType.RAID_4: return 1;
                case RaidType.RAID_0: return 0;
                case RaidType.RAID_1: return 0;
                case RaidType.RAID_3: return 1;
                case RaidType.RAID_5: return 1;
                case RaidType.RAID_6: return 2;
                case RaidType.RAID_10: return 1;
                case RaidType.DDP: return 0;
                default: throw new ArgumentException(Resources.UnknownRAIDType, "raidType");
            }
        }

        public static int GetMinimumRaidSizePerGroup(this RaidType raidType)
        {
            // For these two types the minimum is derived from parity: RAID_DP needs 3 drives and
            // RAID_4 needs 2.
            if (raidType == RaidType.RAID_DP || raidType == RaidType.RAID_4)
            { return raidType.GetParityCountPerGroup() + 1;}
            switch (raidType)
            {
                case RaidType.RAID_0: return 2;
                case RaidType.RAID_1: return 2;
                case RaidType.RAID_3: return 3;
                case RaidType.RAID_5: return 3;
                case RaidType.RAID_6: return 4;
                case RaidType.RAID_10: return 4;
                case RaidType.DDP: return 11;
                default: throw new ArgumentException(Resources.UnknownRAIDType, "raidType");
            }
        }

        /// <summary>
        /// Each array lists the roles in order, with parity roles before the data role. It has one
        /// role per parity drive plus one data role, except RAID_10, which lists "parity" while
        /// IsMirrored reports it as mirrored.
        /// </summary>
        public static string[] GetRolesForFirstDrivesOfNewRaidGroup(this RaidType raidType)
        {
            switch (raidType)
            {
                case RaidType.RAID_4: return new[] { "parity", "data" };
                case RaidType.RAID_DP: return new[] { "parity", "dparity", "data" };
                case RaidType.RAID_0: return new[] { "data" };
                case RaidType.RAID_1: return new[] { "data" };
                case RaidType.RAID_3: return new[] { "parity", "data" };
                case RaidType.RAID_5: return new[] { "parity", "data" };
                case RaidType.RAID_6: return new[] { "parity", "dparity", "data" };
                case RaidType.RAID_10: return new[] { "parity", "data" };
                case RaidType.DDP: return new[] { "data" };
                default: throw new ArgumentException(Resources.UnknownRAIDType, "raidType");
            }
        }

        public static bool IsMirrored(this RaidType raidType)
        {
            switch (raidType)
            {
                case RaidType.RAID_1: return true;
                case RaidType.RAID_10: return true;
                default: return false;
            }
        }

        /// <summary>
        /// Only DDP reserves spares, stepping by group size: for example, 40 drives fall in the 32
        /// to 63 tier and reserve 3. Above 384 drives, the ceiling of 20% is already at least 77,
        /// so the cap of 10 always applies. Every other type reserves 0.
        /// </summary>
        public static int GetReservedSpareCountPerGroup(this RaidType raidType, int driveCountInGroup)
        {
            if (raidType == RaidType.DDP)
            {
                if (driveCountInGroup <= 11) { return 1; }
                if (driveCountInGroup <= 31) { return 2; }
                if (driveCountInGroup <= 63) { return 3; }
                if (driveCountInGroup <= 127) { return 4; }
                if (driveCountInGroup <= 191) { return 6; }
                if (driveCountInGroup <= 255) { return 7; }
                if (driveCountInGroup <= 384) { return 8; }
                return (short)Math.Min(Math.Ceiling(driveCountInGroup * 0.2), 10);
            }
            return 0;
        }
    }
}
