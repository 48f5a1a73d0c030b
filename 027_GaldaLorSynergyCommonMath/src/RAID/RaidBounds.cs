/*
 * Chooses four integer bounds (a default, a preferred low and high, and a hard maximum) from the
 * drive type, RAID type and bound platform. FromAggregateDetails first applies the IsESeries check
 * to the platform model. For models it accepts, RAID 5 and RAID 6 get a fixed 30, and every other
 * RAID type is pinned to the row's MaxDriveCount. Other platforms dispatch by RAID type to a
 * method that switches on drive type. For RAID-DP on SATA and MSATA, the result also depends on
 * the operating system version. Unsupported combinations throw ArgumentException.
 */
using System;
using static GaldaLor.Synergy.Data.DM;

namespace GaldaLor.Synergy.CommonMath.RAID
{
    public class RAIDBounds
    {
        /// <summary>
        /// The parameter spelled boundPlatfrom is the bound row, and the local boundPlatform is its
        /// platform model; both are used below, so the two spellings name different objects.
        /// </summary>
        public static RAIDBounds FromAggregateDetails(DriveType driveType, RaidType raidType, BoundPlatformOSRow boundPlatfrom)
        {
            var boundPlatform = boundPlatfrom.PlatformModelRow;
            if (Data.ExtendsPlatformModelRow.IsESeries(boundPlatform))
            {
                // Only RAID 5 and RAID 6 get the fixed 30; every other RaidType value falls to the
                // default and uses MaxDriveCount for all four bounds.
                switch (raidType)
                {
                    case RaidType.RAID_5:
                    case RaidType.RAID_6:
                        return new RAIDBounds(
                        defaultSetting: 30,
                        lowestPreferred: 30,
                        highestPreferred: 30,
                        hardMaximum: 30);
                    default:
                        int maxDriveCount = boundPlatfrom.MaxDriveCount;
                        return new RAIDBounds(
                            defaultSetting: maxDriveCount,
                            lowestPreferred: maxDriveCount,
                            highestPreferred: maxDriveCount,
                            hardMaximum: maxDriveCount);
                }

            }
            else
            {
                // Here only RAID 0, RAID 4 and RAID-DP are accepted; RAID 5 and RAID 6 throw on
                // this path although the branch above accepts them.
                switch (raidType)
                {
                    case RaidType.RAID_0:
                        return GetBoundsForRAID0(driveType);
                    case RaidType.RAID_4:
                        return GetBoundsForRAID4(driveType);
                    case RaidType.RAID_DP:
                        return GetBoundsForRAIDDP(driveType, boundPlatfrom.OperatingSystemReleaseRow);
                    default:
                        throw new ArgumentException("unexpected RAID type", "raidType");
                }
            }
        }

        /// <summary>
        /// RAID 0 accepts only LUN drives, with default and lowest preferred 8 and highest
        /// preferred and hard maximum 14. Any other drive type throws with a message naming both
        /// the expected and the given type.
        /// </summary>
        static RAIDBounds GetBoundsForRAID0(DriveType driveType)
        {
            switch (driveType)
            {
                case DriveType.LUN:
                    return new RAIDBounds(
                        defaultSetting:  8,
                        lowestPreferred: 8,
                        highestPreferred: 14,
                        hardMaximum: 14
                    );

                default:
                    var message = String.Format(
                        "expect {0} drive type for {1}, not {2}",
                        Enum.GetName(typeof(DriveType), DriveType.LUN),
                        Enum.GetName(typeof(RaidType), RaidType.RAID_0),
                        Enum.GetName(typeof(DriveType), driveType));

                    throw new ArgumentException(message, "driveType");
            }
        }

        /// <summary>
        /// FC_SAS and SSD share 8 for the default and preferred range with a hard maximum of 14,
        /// while SATA and MSATA are fixed at 7 for all four bounds.
        /// </summary>
        private static RAIDBounds GetBoundsForRAID4(DriveType driveType)
        {
            switch (driveType)
            {
                case DriveType.FC_SAS:
                    return new RAIDBounds(
                        defaultSetting: 8, 
                        lowestPreferred: 8, 
                        highestPreferred: 8, 
                        hardMaximum: 14);
                case DriveType.SATA:
                    return new RAIDBounds(
                        defaultSetting: 7,
                        lowestPreferred: 7,
                        highestPreferred: 7,
                        hardMaximum: 7);
                case DriveType.MSATA:
                    return new RAIDBounds(
                            defaultSetting: 7,
                            lowestPreferred: 7,
                            highestPreferred: 7,
                            hardMaximum: 7);
                case DriveType.SSD:
                    return new RAIDBounds(
                        defaultSetting: 8,
                        lowestPreferred: 8,
                        highestPreferred: 8,
                        hardMaximum: 14);

                default:
                    var message = String.Format(
                        "unexpected drive type {0} for {1}",
                        Enum.GetName(typeof(DriveType), driveType),
                        Enum.GetName(typeof(RaidType), RaidType.RAID_4));

                    throw new ArgumentException(message, "driveType");
            }
        }

        /// <summary>
        /// The version comparisons below use explicit string casts, so each call parses both
        /// boundary strings again.
        /// </summary>
        static RAIDBounds GetBoundsForRAIDDP(DriveType driveType, OntapVersion ontapVersion)
        {
            switch (driveType)
            {
                // FC_SAS ignores the version: default 16, preferred 12 to 20, hard maximum 28.
                case DriveType.FC_SAS:
                    return new RAIDBounds(
                        defaultSetting: 16,
                        lowestPreferred: 12,
                        highestPreferred: 20,
                        hardMaximum: 28);
               
                case DriveType.SATA:
                    // The window runs from 8.0.1 " 7-Mode" inclusive to 10.0 exclusive, and
                    // versions inside it allow up to 20 instead of 16. Because the suffix is
                    // compared only after the numbers, 8.2 or 9.1 fall inside with any suffix.
                    // However, 8.0.1 qualifies only when its suffix sorts at or after " 7-Mode",
                    // so a plain "8.0.1" gets 16.
                    if ((ontapVersion >= (OntapVersion)"8.0.1 7-Mode") && (ontapVersion < (OntapVersion)"10.0"))
                    {
                        return new RAIDBounds(
                            defaultSetting: 14,
                            lowestPreferred: 12,
                            highestPreferred: 20,
                            hardMaximum: 20);
                    }
                    else
                    {
                        return new RAIDBounds(
                            defaultSetting: 14,
                            lowestPreferred: 12,
                            highestPreferred: 16,
                            hardMaximum: 16);
                    }

                // MSATA repeats the SATA rule exactly, including the version window.
                case DriveType.MSATA:
                    if ((ontapVersion >= (OntapVersion)"8.0.1 7-Mode") && (ontapVersion < (OntapVersion)"10.0"))
                    {
                        return new RAIDBounds(
                            defaultSetting: 14,
                            lowestPreferred: 12,
                            highestPreferred: 20,
                            hardMaximum: 20);
                    }
                    else
                    {
                        return new RAIDBounds(
                            defaultSetting: 14,
                            lowestPreferred: 12,
                            highestPreferred: 16,
                            hardMaximum: 16);
                    }
               
                // SSD ignores the version: default 23, preferred 20 to 28, hard maximum 28.
                case DriveType.SSD:
                    return new RAIDBounds(
                        defaultSetting: 23,
                        lowestPreferred: 20,
                        highestPreferred: 28,
                        hardMaximum: 28);

                default:
                    var message = String.Format(
                        "unexpected drive type {0} for {1}",
                        Enum.GetName(typeof(DriveType), driveType),
                        Enum.GetName(typeof(RaidType), RaidType.RAID_DP));

                    throw new ArgumentException(message, "driveType");
            }
        }

        private RAIDBounds() { }
        
        /// <summary>
        /// Nothing here checks the four values against each other. Every call in this class passes
        /// them ordered lowest preferred ≤ default ≤ highest preferred ≤ hard maximum.
        /// </summary>
        private RAIDBounds(int defaultSetting, int lowestPreferred, int highestPreferred, int hardMaximum)
        {
            DefaultSetting = defaultSetting;
            LowestPreferred = lowestPreferred;
            HighestPreferred = highestPreferred;
            HardMaximum = hardMaximum;
        }

        /// <summary>
        /// Read-only outside the class; the constructors are private, so the only public source of
        /// instances is FromAggregateDetails.
        /// </summary>
        public int DefaultSetting { get; private set; }
        public int LowestPreferred { get; private set; }
        public int HighestPreferred { get; private set; }
        public int HardMaximum { get; private set; }
    }
}
