namespace GaldaLor.Synergy.Model.Building
{
    using GaldaLor.Synergy.Core.ViewModelSupport;
    using GaldaLor.Synergy.Model.Things;

    public static class DescribesShelvesAndDrives
    {
        public static string GetDescription(this Shelf shelf)
        {
            var drives = ListJoiningHelper.ToWellFormedEnglishListOfThisManyOfThat(
                                shelf.Drives,
                                GetDescription);

            // The fourth argument, shelf.Number, is not used by the format string.
            return string.Format(
                "{0} w/ {1}",
                shelf.GetModelName(),
                drives ?? "no drives",
                shelf.Number);
        }

        /// <summary>
        /// Get the shelf and drive description without part number.
        /// </summary>
        /// <param name="shelf">The shelf.</param>
        /// <returns></returns>
        public static string GetDescriptionWithoutPartNumber(this Shelf shelf)
        {
            var drives = ListJoiningHelper.ToWellFormedEnglishListOfThisManyOfThat(
                              shelf.Drives,
                              GetDescriptionWithoutPartNumber);

            return drives ?? "no drives";
        }

        /// <summary>
        /// This method fetches the shelf model name.
        /// </summary>
        /// <param name="shelf">The shelf.</param>
        /// <returns></returns>
        private static string GetModelName(this Shelf shelf)
        {
            if (shelf.ShelfModelIfKnown == null)
            {
                return "unknown";
            }

            return shelf.ShelfModelIfKnown.ShelfName;
        }

        public static string GetDescription(this Drive drive)
        {
            // RawMarketingCapacity must have a value; a null capacity throws when read.
            decimal capacity = drive.CapacitySummary.RawMarketingCapacity.Value;
            return string.Format(
                "{0} ({1}) {2:N1}k",
                GetShortDriveCapacityDescription(capacity),
                drive is PhysicalDrive && (drive as PhysicalDrive).PhysicalModelIfKnown != null
                    ? (drive as PhysicalDrive).PhysicalModelIfKnown.PartNumber
                    : "unknown",
                drive.CapacitySummary.RotationalSpeed_kRPM);
        }

        /// <summary>
        /// Gets the description of short drive details,
        /// where the part number is not put in parentheses.
        /// </summary>
        /// <param name="drive">The drive.</param>
        /// <returns></returns>
        public static string GetDescriptionWithoutPartNumber(this Drive drive)
        {
            decimal capacity = drive.CapacitySummary.RawMarketingCapacity.Value;
            // Same layout as GetDescription but without the parentheses, for example "900GB X123
            // 10.0k".
            return string.Format(
                "{0} {1} {2:N1}k",
                GetShortDriveCapacityDescription(capacity),
                drive is PhysicalDrive && (drive as PhysicalDrive).PhysicalModelIfKnown != null
                    ? (drive as PhysicalDrive).PhysicalModelIfKnown.PartNumber
                    : "unknown",
                drive.CapacitySummary.RotationalSpeed_kRPM);
        }

        /// <summary>
        /// Get the short capacity description of a drive
        /// (e.g. "300GB" or "1.2TB").
        /// </summary>
        /// <param name="gigabtyes">The gigabtyes.</param>
        /// <returns></returns>
        private static string GetShortDriveCapacityDescription(decimal gigabtyes)
        {
            // 999 is the limit, so 999 GB prints as "999GB" and 1000 GB prints as "1TB".
            if (gigabtyes > 999)
            {
                // Decimal units with rounding to one place: 1200 becomes "1.2TB", 3840 becomes
                // "3.8TB", 4000 becomes "4TB".
                var tbs = System.Math.Round(gigabtyes / 1000, 1);
                // Whole terabytes drop the trailing ".0".
                return (tbs - System.Math.Truncate(tbs) > 0) ? string.Format("{0:N1}TB", tbs)
                                                                : string.Format("{0:N0}TB", tbs);
            }
            else
            {
                return string.Format("{0:N0}GB", gigabtyes);
            }
        }
    }
}
