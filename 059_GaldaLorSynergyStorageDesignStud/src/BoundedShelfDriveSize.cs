/*
 * Describes a drive size offered by a shelf as a capacity in GB, a drive type and a speed. It is
 * built either from raw values or by copying them from a drive row. ToString formats it for
 * display, and GetMatchedDriveRow searches the loaded data set for a drive row with the same three
 * values. Equality uses capacity, type and speed, the same three values used to find a drive
 * row.
 */
using System;
using System.Linq;

using GaldaLor.Synergy.Data;
using static GaldaLor.Synergy.Data.DM;

namespace GaldaLor.Synergy.StorageDesignStudio.ViewModelSupport
{
    public class BoundedShelfDriveSize
    {
        public ShelfRow ShelfRow { get; private set; }

        public int RawMarketingCapacity_GB { get; set; }
        public string DriveType { get; set; }
        public decimal RPM { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="shelf">The parent shelf of such drive size.</param>
        public BoundedShelfDriveSize(ShelfRow shelf, int rawMarketingCapacity_GB, string driveType, decimal rpm)
        {
            this.ShelfRow = shelf;
            this.RawMarketingCapacity_GB = rawMarketingCapacity_GB;
            this.DriveType = driveType;
            this.RPM = rpm;
        }

        public BoundedShelfDriveSize(DriveRow driveRow, ShelfRow shelf)
        {
            this.ShelfRow = shelf;
            // The int cast drops any fractional part of the row's capacity.
            this.RawMarketingCapacity_GB = (int)driveRow.MarketingCapacity_GB;
            this.DriveType = driveRow.DriveType;
            this.RPM = driveRow.DriveSpeed;
        }

        public override string ToString()
        {
            // Example: 600, "SAS" and 10 give "600GB SAS (10k)". F0 rounds RPM to a whole number
            // and the k is literal text.
            return string.Format("{0}GB {1} ({2:F0}k)",
                this.RawMarketingCapacity_GB,
                this.DriveType,
                this.RPM);
        }

        public override bool Equals(object obj)
        {
            return obj != null
                && obj.GetType() == typeof(BoundedShelfDriveSize)
                && Equals((BoundedShelfDriveSize)obj);
        }

        public bool Equals(BoundedShelfDriveSize other)
        {
            // RPM is part of the comparison. DriveType must not be null on this instance.
            return this.RawMarketingCapacity_GB == other.RawMarketingCapacity_GB
                && this.DriveType.Equals(other.DriveType)
                && this.RPM == other.RPM;
        }

        public override int GetHashCode()
        {
            return this.RawMarketingCapacity_GB.GetHashCode()
                     ^ this.DriveType.GetHashCode()
                     ^ this.RPM.GetHashCode();
        }

        /// <summary>
        /// Get a drive row from dataset.
        /// </summary>
        /// <returns>the first drive row matched by capacity size, drive type and rpm value.</returns>
        public DriveRow GetMatchedDriveRow()
        {
            // Returns null when no row matches all three values. The speed must equal the stored
            // RPM exactly, so a size built from raw values needs the precise drive speed.
            return LazyDataManagerLoader.DataManager.Drive
                .Where(d =>
                    d.MarketingCapacity_GB == this.RawMarketingCapacity_GB &&
                    d.DriveType == this.DriveType &&
                    d.DriveSpeed == this.RPM).FirstOrDefault();
        }
    }
}
