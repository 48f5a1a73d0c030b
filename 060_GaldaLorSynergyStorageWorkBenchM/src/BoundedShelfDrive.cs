/*
 * Pairs one drive row with the shelf row that holds it. Equality and hashing use both rows, so the
 * same drive in two shelves counts as two distinct entries. The drive type is recomputed whenever
 * the drive changes, while the display name and capacity summary are read from the drive row on
 * demand.
 */
using System;
using GaldaLor.Synergy.Data;
using static GaldaLor.Synergy.Data.DM;
using GaldaLor.Synergy.CommonMath;

namespace GaldaLor.Synergy.StorageWorkBench.Model
{
    public class BoundedShelfDrive
    {
        private DriveRow driveRow;

        public BoundedShelfDrive(DriveRow driveRow, ShelfRow shelf)
        {
            ShelfRow = shelf;
            DriveRow = driveRow;
       }

        public string Name
        {
            get { return GetDriveDisplayName(DriveRow); }
        }

        public DriveTypeByRPM SwbDriveType
        { get; private set; }

        public DriveRow DriveRow
        {
            get { return driveRow; }
            // Assigning the drive also refreshes SwbDriveType, so the two values never go out of
            // step.
            set 
            { 
             driveRow = value;
             SwbDriveType = driveRow.DriveTypeByRPM();
            }
        }

        public ShelfRow ShelfRow
        { get; private set; }

        private static string GetDriveDisplayName(DriveRow drive)
        {
            return drive.GetDriveDisplayName(true);
        }

        public override bool Equals(object obj)
        {
            // The exact type check means an instance of a subclass never equals a base instance.
            return obj != null && obj.GetType() == typeof(BoundedShelfDrive) && Equals((BoundedShelfDrive)obj);
        }

        public bool Equals(BoundedShelfDrive other)
        {
            return DriveRow.Equals(other.DriveRow) && ShelfRow.Equals(other.ShelfRow);
        }

        public override int GetHashCode()
        {
            // XOR of both hashes matches Equals, which compares both rows.
            return DriveRow.GetHashCode() ^ ShelfRow.GetHashCode();
        }

        public DriveSummary GetDriveCapacitySummary()
        {
            return driveRow.GetCapacitySummary();
        }
    }
}
