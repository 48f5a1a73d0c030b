/*
 * Pairs a drive row with the shelf it is offered in, so one drive can show up once per shelf in
 * view-model lists. Name and the capacity summary are read from the drive row. Equality and
 * hashing combine both rows, so a drive in two shelves counts as two items in list checks and
 * dictionary keys.
 */
using System;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Data;
using static GaldaLor.Synergy.Data.DM;

namespace GaldaLor.Synergy.StorageDesignStudio.ViewModelSupport
{
    public class BoundedShelfDrive
    {
        public BoundedShelfDrive(DriveRow driveRow, ShelfRow shelf)
        {
            this.ShelfRow = shelf;
            DriveRow = driveRow;
        }

        public string Name
        {
            get
            {
                return DriveRow.GetDriveDisplayName(true);
            }
        }

        DriveRow driveRow;
        public DriveRow DriveRow
        {
            get
            {
                return this.driveRow;
            }

            set
            {
                this.driveRow = value;
            }
        }

        public ShelfRow ShelfRow { get; private set; }

        public override bool Equals(object obj)
        {
            // The runtime type must match exactly, so an instance of a subclass never equals a
            // BoundedShelfDrive.
            return obj != null
                && obj.GetType() == typeof(BoundedShelfDrive)
                && Equals((BoundedShelfDrive)obj);
        }

        public bool Equals(BoundedShelfDrive other)
        {
            // The argument must not be null, because its DriveRow is read with no check.
            return this.driveRow.Equals(other.DriveRow)
                && this.ShelfRow.Equals(other.ShelfRow);
        }

        public override int GetHashCode()
        {
            // The XOR of both hashes stays consistent with Equals, which compares the same two
            // rows.
            return this.DriveRow.GetHashCode()
                     ^ this.ShelfRow.GetHashCode();
        }

        public DriveSummary GetDriveCapacitySummary()
        {
            return driveRow.GetCapacitySummary();
        }
    }
}
