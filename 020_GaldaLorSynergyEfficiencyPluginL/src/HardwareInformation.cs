/*
 * Results of sizing one pool or site: the drives (CommonMath's DriveSummary and DriveCountSummary),
 * the shelves they sit in (ShelfAndPortCountSummary plus the shelf class) and the storage systems
 * (model name, count, and the bound platform row in Tag).
 */
using GaldaLor.Synergy.CommonMath;

namespace GaldaLor.Synergy.EfficiencyPlugin.Logic
{
    /// <summary>
    /// Drives of one kind: the capacity summary, plus a count summary built from the data and
    /// parity counts that are passed in.
    /// </summary>
    public class DriveInformation
    {
        public DriveInformation(DriveSummary driveCapacitySummary, int dataCount, int parityCount)
        {
            DriveCapacitySummary = driveCapacitySummary;
            DriveCountSummary = new DriveCountSummary(dataCount, parityCount);
        }

        public DriveSummary DriveCapacitySummary { get; private set; }

        public DriveCountSummary DriveCountSummary { get; private set; }

        /// <summary>
        /// Reads as the count summary's TotalCount, then the drive summary's own text, as in "12 x
        /// " followed by that text.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0} x {1}", DriveCountSummary.TotalCount, DriveCapacitySummary);
        }
    }

    /// <summary>
    /// Drives of one kind, together with the shelf class and the shelf counts that house them.
    /// </summary>
    public class DriveAndShelfInformation
    {
        public DriveAndShelfInformation(DriveSummary driveCapacitySummary, ShelfClass shelfType, ShelfAndPortCountSummary shelfInformation)
        {
            DriveCapacitySummary = driveCapacitySummary;
            ShelfType = shelfType;
            ShelfInformation = shelfInformation;
        }

        public DriveSummary DriveCapacitySummary { get; private set; }

        public ShelfClass ShelfType { get; private set; }

        public ShelfAndPortCountSummary ShelfInformation { get; private set; }

        /// <summary>
        /// Adds internal and external shelves: 1 internal and 3 external give 4.
        /// </summary>
        public int TotalShelfCount
        {
            get { return ShelfInformation.InternalShelfCount + ShelfInformation.ExternalShelfCount; }
        }
    }

    /// <summary>
    /// TotalCount is the only property with a public setter, so the count can change after creation
    /// while the model name and Tag stay fixed.
    /// </summary>
    public class StorageSystemInformation
    {
        public StorageSystemInformation(string modelName, int totalCount, object tag)
        {
            ModelName = modelName;
            TotalCount = totalCount;
            Tag = tag;
        }

        public string ModelName { get; private set; }

        public int TotalCount { get; set; }

        public object Tag { get; private set; }

        /// <summary>
        /// A count of 2 for model "M" gives "2 x M".
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0} x {1}", TotalCount, ModelName);
        }
    }
}
