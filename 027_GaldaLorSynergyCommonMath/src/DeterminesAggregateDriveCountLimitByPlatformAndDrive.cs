/*
 * Works out how many drives of one kind an aggregate may hold on a bound platform and OS pairing,
 * and reads the limit type for that pairing. For a VolumeGroup aggregate, the count comes from the
 * drive table. For any other aggregate type, it divides the aggregate size limit by the drive's
 * capacity.
 */
using System;
using System.Linq;
using GaldaLor.Synergy.CommonMath.RAID;
using GaldaLor.Synergy.CommonMath.Units;
using static GaldaLor.Synergy.Data.DM;

namespace GaldaLor.Synergy.CommonMath
{
    public class DeterminesAggregateDriveCountLimitByPlatformAndDrive
    {
        public int DriveCount { get; private set; }
        public AggregateLimitType LimitType { get; private set; }

        public DeterminesAggregateDriveCountLimitByPlatformAndDrive(BoundPlatformOSRow boundPlatform, DriveSummary driveSummary, AggregateType aggregateType, RaidType raidtype = RaidType.RAID_DP)
        {
            OntapVersion ontap = boundPlatform.OperatingSystemReleaseRow.GetParsedOntapVersion();
            if (aggregateType == AggregateType.VolumeGroup)
            {
                BoundPlatformOsShelfDriveRow[] drives = boundPlatform.GetBoundPlatformOsShelfDriveRows();
                // Takes the largest embedded-plus-expansion total among rows whose drive capacity
                // summary equals driveSummary. Max throws if no row matches.
                int sum = drives
                    .Where(bpos => bpos.BoundShelfDriveRow.DriveRow.GetCapacitySummary().Equals(driveSummary))
                    .Max(bpos => bpos.MaxEmbeddedDriveCount + bpos.MaxExpansionDriveCount);
                
                // With RAID_5 or RAID_6, the drive table is ignored and the count is fixed.
                if(raidtype == RaidType.RAID_5 || raidtype == RaidType.RAID_6)
                    DriveCount = 30;
                else
                    DriveCount = sum;
            }
            else
            {
                WrappedDecimal aggregateSizeLimit = boundPlatform.GetAggregateSizeLimitByType(aggregateType);
                WrappedDecimal maxDriveSize = (TiB) driveSummary.GetCapacityForAggregateLimitingPurposes(ontap, boundPlatform.PlatformModelRow);
                // The result is rounded down so the drives never exceed the limit. For example, a
                // limit of 400 and a drive of 3.8 gives floor(105.26) = 105.
                DriveCount = (int)Math.Floor((decimal)aggregateSizeLimit / (decimal)maxDriveSize);
            }
            LimitType = ontap.GetAggregateLimitType(boundPlatform.PlatformModelRow);
        }
    }
}
