/*
 * One way to fill a shelf model: the shelf row and, per drive model, how many drives of it one
 * shelf holds (a mixed configuration lists two). Offered in shelf and drive pickers, handed to
 * StorageSystemBuilder's Containing, and used as a grouping key for existing shelves, so two
 * proxies are equal when they name the same shelf row and the same drive rows with the same counts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.Data;
using static GaldaLor.Synergy.Data.DM;

namespace GaldaLor.Synergy.Model.Building
{
    public class ShelfConfigProxy
    {
        private readonly List<Tuple<DriveRow, int>> driveRow;

        public ShelfConfigProxy(IEnumerable<Tuple<DriveRow, int>> drives, ShelfRow shelf)
        {
            this.driveRow = drives.ToList();
            this.ShelfRow = shelf;
        }

        /// <summary>
        /// A shelf filled with one drive model: as many drives as the shelf holds.
        /// </summary>
        public ShelfConfigProxy(DriveRow drive, ShelfRow shelf)
            : this(new[] { new Tuple<DriveRow, int>(drive, shelf.TotalDriveCount) }, shelf)
        {
        }

        /// <summary>
        /// The drive models and their count per shelf.
        /// </summary>
        public IEnumerable<Tuple<DriveRow, int>> DriveRow
        {
            get { return this.driveRow; }
        }

        public ShelfRow ShelfRow { get; private set; }

        /// <summary>
        /// E.g. "24 x 600 GB SAS (X421A)", or "12 x 4 TB SATA (X477A) + 12 x 800 GB SSD (X447A)".
        /// </summary>
        public string Description
        {
            get
            {
                return string.Join(" + ", this.driveRow.Select(d => string.Format("{0} x {1}",
                    d.Item2, d.Item1 == null ? "unknown" : d.Item1.GetDriveDisplayName(true))));
            }
        }

        public override string ToString()
        {
            return this.Description;
        }

        public override bool Equals(object obj)
        {
            var other = obj as ShelfConfigProxy;
            return other != null
                && Equals(this.ShelfRow, other.ShelfRow)
                && this.driveRow.Count == other.driveRow.Count
                && this.driveRow.All(d => other.driveRow.Any(o => Equals(o.Item1, d.Item1) && o.Item2 == d.Item2));
        }

        public override int GetHashCode()
        {
            // Order-free, like Equals.
            return this.driveRow.Aggregate(this.ShelfRow == null ? 0 : this.ShelfRow.GetHashCode(),
                (hash, d) => hash ^ ((d.Item1 == null ? 0 : d.Item1.GetHashCode()) + d.Item2));
        }
    }
}
