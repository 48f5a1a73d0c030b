/*
 * Bundles the results of one sizing pass into a single mutable holder: drive counts, shelf and
 * port counts, a rough random-read IOPS estimate and creation details.
 */
using GaldaLor.Synergy.CommonMath.BuildSpec;
namespace GaldaLor.Synergy.CommonMath
{
    public class DriveShelfAndPortCountSummary
    {
        public DriveCountSummary DriveCountSummary { get; set; }
        public ShelfAndPortCountSummary ShelfAndPortCountSummary { get; set; }
        public decimal RoughlyEstimatedRandomReadsFromDisk_IOPS { get; set; }
        public StorageSystemAggregateCreationInformation CreationInfo { get; set; }
    }
}
