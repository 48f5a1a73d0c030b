/*
 * Converts a storage pool size into a count of data disks from the usable space one disk of the
 * given drive provides.
 */
using System;
using System.Linq;
using GaldaLor.Synergy.Data;
using static GaldaLor.Synergy.Data.DM;

namespace GaldaLor.Synergy.CommonMath
{
    public static class DeterminesDataDiskCountForStoragePool
    {
        public static int DataDisksRequired(Units.TiB storagePoolSize, DriveSummary driveCapacitySummary)
        {
            Units.Proportion maxSpaceUtilization = (Units.Proportion)(1.0M - (decimal)ImportantConstants.WaflOverhead);

            // Usable space per disk is the right-sized capacity less a per-disk reservation,
            // scaled by one minus the WAFL overhead. With 800 GiB usable per disk, a 2048 GiB pool
            // needs ceil(2.56) = 3 disks, and never fewer than 1.
            Units.GiB dataDiskCapacity_GiB = (driveCapacitySummary.RightSizedCapacity - (Units.GiB)ImportantConstants.PerDiskOperatingSystemReservation) * (decimal)maxSpaceUtilization;

            int required = (int)Math.Ceiling((decimal)(Units.GiB)storagePoolSize / (decimal)dataDiskCapacity_GiB);
            return Math.Max(1,required);
        }

    }
}
