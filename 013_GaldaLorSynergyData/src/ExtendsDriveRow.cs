using System;

namespace GaldaLor.Synergy.Data
{
    public static class ExtendsDriveRow
    {
        /// <summary>
        /// Capacity, type and, when asked, part number, e.g. "600 GB SAS (X421A)"; capacities of
        /// 1000 GB or more are shown in TB.
        /// </summary>
        public static string GetDriveDisplayName(this DM.DriveRow drive, bool includePartNumber)
        {
            var marketingCapacity = drive.MarketingCapacity_GB;
            var marketingUnits = "GB";
            if (marketingCapacity >= 1000)
            {
                marketingCapacity /= 1000;
                marketingUnits = "TB";
            }

            var name = string.Format("{0:0.#} {1} {2}", marketingCapacity, marketingUnits, drive.IsDriveTypeNull() ? string.Empty : drive.DriveType).Trim();
            return includePartNumber ? string.Format("{0} ({1})", name, drive.PartNumber) : name;
        }

        public static bool IsPastKnownEndOfAvailability(this DM.DriveRow drive)
        {
            return !drive.IsEndOfAvailabilityNull() && drive.EndOfAvailability < DateTime.Today;
        }
    }
}
