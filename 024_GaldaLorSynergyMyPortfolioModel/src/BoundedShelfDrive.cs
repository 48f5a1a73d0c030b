/*
 * Pairs a shelf record with a drive record and a drive count, formats a display label from the
 * drive's fields, and treats two entries as equal when their shelf and drive records match,
 * whatever their counts.
 */
using System;
using static GaldaLor.Synergy.Data.DM;

namespace GaldaLor.Synergy.MyPortfolio.Model {
    public class BoundedShelfDrive {
        public BoundedShelfDrive(ShelfRow shelf, DriveRow driveRow, Int32 driveCount) {
            ShelfRow = shelf;
            DriveRow = driveRow;
            DriveCount = driveCount;
        }
        public ShelfRow ShelfRow { get; private set; }
        public DriveRow DriveRow { get; private set; }
        public Int32    DriveCount{ get; private set; }
        public String DisplayName {
            get {
                // Only FC and SAS drives get a speed suffix, e.g. speed 15 gives "15k"; other
                // types leave the label ending in a space.
                var text = DriveRow.DriveType == "FC" || DriveRow.DriveType == "SAS" ? String.Format("{0:F0}k", DriveRow.DriveSpeed) : String.Empty;
                return String.Format("{0} ({1}) {2:F0}GB {3} {4}", DriveCount, DriveRow.PartNumber, DriveRow.MarketingCapacity_GB, DriveRow.DriveType, text);
            }
        }
        public override bool Equals(Object obj) {
            return obj != null && (obj is BoundedShelfDrive) && Equals((BoundedShelfDrive)obj);
        }
        /// <summary>
        /// DriveCount is left out, so entries differing only in count are equal; GetHashCode also
        /// ignores it, keeping the two consistent.
        /// </summary>
        public bool Equals(BoundedShelfDrive other) {
            return other != null && DriveRow.Equals(other.DriveRow) && ShelfRow.Equals(other.ShelfRow);
        }
        public override int GetHashCode() {
            return DriveRow.GetHashCode() ^ ShelfRow.GetHashCode();
        }
    }
}
