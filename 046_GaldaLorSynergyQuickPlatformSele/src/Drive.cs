/*
 * Wraps a DriveRow and fixes a display name at construction from its marketing capacity, drive
 * type and part number.
 */
namespace GaldaLor.Synergy.QuickPlatformSelector.Model
{
    using static GaldaLor.Synergy.Data.DM;

    /// <summary>
    /// This is a view class of a DriveRow.
    /// </summary>
    public class Drive
    {
        public Drive(DriveRow driveRow)
        {
            DriveRow = driveRow;
            this.strName = GetDriveDisplayName(DriveRow);
        }

        public string Name
        {
            get
            {
                return this.strName;
            }
        }

        private string strName = string.Empty;

        public DriveRow DriveRow { get; set; }

        /// <summary>
        /// Capacities of 1000 GB or more are divided by 1000 and shown in TB, then formatted with
        /// no decimals: 1200 GB shows as 1 TB and 600 GB as 600 GB.
        /// </summary>
        private static string GetDriveDisplayName(DriveRow drive)
        {
            var marketingGB = drive.MarketingCapacity_GB;
            var marketingUnits = "GB";
            if (marketingGB >= 1000)
            {
                marketingGB /= 1000;
                marketingUnits = "TB";
            }

            return string.Format("{0:F0} {1} {2} ({3})", marketingGB, marketingUnits, drive.DriveType, drive.PartNumber);
        }
    }
}
