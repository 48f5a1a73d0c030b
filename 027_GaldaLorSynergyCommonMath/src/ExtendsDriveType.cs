/*
 * Extension methods on DriveType that rank drives for root use and choose RAID types. The default
 * RAID type is the first entry of the non-E-Series supported list, and the minimum drive count for
 * a new aggregate is built from that default.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static GaldaLor.Synergy.Data.DM;
using GaldaLor.Synergy.CommonMath.RAID;

namespace GaldaLor.Synergy.CommonMath
{
    public static class ExtendsDriveType
    {
        /// <summary>
        /// Higher numbers mean a stronger preference, from FC_SAS at 5 down to MSATA at 1; any
        /// other drive type throws.
        /// </summary>
        public static int GetRootPreference(this DriveType driveType)
        {
            switch (driveType)
            {
                case DriveType.FC_SAS: return 5;
                case DriveType.LUN: return 4;
                case DriveType.SSD: return 3;
                case DriveType.SATA: return 2;
                case DriveType.MSATA: return 1;
                default:  throw new ArgumentException("unexpected drive type", "driveType");
            }
        }

        public static RAIDBounds GetRAIDBounds(this DriveType driveType, RaidType raidType, BoundPlatformOSRow boundPlatfrom)
        {
            return RAIDBounds.FromAggregateDetails(driveType, raidType, boundPlatfrom);
        }

        /// <summary>
        /// The default type's parity count plus one, so a non-LUN drive gets RAID_DP, 2 + 1 = 3
        /// drives, and a LUN gets RAID_0, 0 + 1 = 1 drive.
        /// </summary>
        public static int GetMinimumDrivesRequiredForNewAggregate(this DriveType driveType)
        {
            RaidType defRaidType = driveType.GetDefaultRaidType();
            return defRaidType.GetParityCountPerGroup() + 1;
        }

        /// <summary>
        /// LUNs get only RAID_0, whatever the E-Series flag says. The order of the lists matters
        /// because GetDefaultRaidType takes the first entry.
        /// </summary>
        public static IEnumerable<RaidType> GetSupportedRaidTypes(this DriveType driveType, bool isESeries = false)
        {
            if (driveType == DriveType.LUN)
            {
                yield return RaidType.RAID_0;
            }
            else
            {
                if (isESeries)
                {
                    yield return RaidType.DDP;
                    yield return RaidType.RAID_0;
                    yield return RaidType.RAID_1;
                    yield return RaidType.RAID_3;
                    yield return RaidType.RAID_5;
                    yield return RaidType.RAID_6;
                    yield return RaidType.RAID_10;
                }
                else
                {
                    yield return RaidType.RAID_DP;
                    yield return RaidType.RAID_4;
                }
            }
        }

        /// <summary>
        /// Calls without the E-Series flag, so every non-LUN drive defaults to RAID_DP, even on
        /// E-Series hardware.
        /// </summary>
        public static RaidType GetDefaultRaidType(this DriveType driveType)
        {
            return driveType.GetSupportedRaidTypes().First();
        }
    }
}
