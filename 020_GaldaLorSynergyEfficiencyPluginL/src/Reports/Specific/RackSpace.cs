/*
 * Estimates total rack units for one year's results for a vendor. It adds the rack units of all
 * drive shelves to the rack units of the storage system controllers, where each controller model's
 * rack units are multiplied by how many systems use it.
 */
using System.Linq;
using GaldaLor.Synergy.Data;
using static GaldaLor.Synergy.Data.DM;

namespace GaldaLor.Synergy.EfficiencyPlugin.Logic.Reports.Specific
{
    public class RackSpace
    {
        private ResultsForYearForVendor resultForYearForVendor;

        public RackSpace(ResultsForYearForVendor results)
        {
            resultForYearForVendor = results;
        }

        public decimal GetCalculatedRackSpaceRequirement()
        {
            return CalculateRackSpaceRequirement(resultForYearForVendor);
        }

        private decimal CalculateRackSpaceRequirement(ResultsForYearForVendor results)
        {
            decimal totalForDriveShelfs = results.SummarizeShelfInformation().Select(shelfInfo => CalculateRackSpaceRequiredPerShelf(shelfInfo, results)).Sum();

            decimal totalForControllers =
                results.SummarizeStorageSystemInformation()
                    .Select(sysInfo => CalculateRackSpaceRequiredPerStorageSystem(sysInfo) * sysInfo.TotalCount)
                    .Sum();

            return totalForDriveShelfs + totalForControllers;
        }

        private decimal CalculateRackSpaceRequiredPerShelf(DriveAndShelfInformation shelfInfo, ResultsForYearForVendor results)
        {
            // Each shelf group adds two terms, count × RU for external shelves and count × RU for
            // internal shelves, each looked up by its own disk count; for example, 3 external
            // 24-slot shelves of a type other than GaldaLorDS60 give 3 × 4 = 12.
            return (shelfInfo.ShelfInformation.ExternalShelfCount*GetShelfRUByDriveSlotCount(shelfInfo.ShelfType, shelfInfo.ShelfInformation.ExternalDiskCount)) +
                (shelfInfo.ShelfInformation.InternalShelfCount*GetShelfRUByDriveSlotCount(shelfInfo.ShelfType, shelfInfo.ShelfInformation.InternalDiskCount));
        }

        private static decimal GetShelfRUByDriveSlotCount(ShelfClass shelf, int driveSlotCount)
        {
            // Only slot counts 0, 12, 14, 20 and 24 are mapped; any other count throws
            // NotImplementedException, which aborts the whole calculation. For 24 slots,
            // GaldaLorDS60 counts as 2 units and every other shelf type as 4.
            switch (driveSlotCount)
            {
                case 0: return 0;
                case 12: return 2;
                case 14: return 3;
                case 20: return 4;
                case 24: return shelf.Equals(ShelfClass.MSATA) ? 2 : 4;
            }
            throw new System.NotImplementedException(string.Format("Unknown shelf slot count {0} for RU computation.", driveSlotCount));
        }

        private decimal CalculateRackSpaceRequiredPerStorageSystem(StorageSystemInformation sysInfo)
        {
            // Tag must hold a BoundPlatformOSRow, because its platform model row is read without a
            // null check.
            var boundPlatformOSRow = sysInfo.Tag as BoundPlatformOSRow;
            var platformModelRow = boundPlatformOSRow.PlatformModelRow;

            // Embedded platforms and models without a rack-unit value count as 0, so only
            // standalone controllers take up space.
            if (platformModelRow.IsRackUnitsNull() || platformModelRow.IsEmbedded())
                return 0;

            return platformModelRow.RackUnits;
        }
    }
}
