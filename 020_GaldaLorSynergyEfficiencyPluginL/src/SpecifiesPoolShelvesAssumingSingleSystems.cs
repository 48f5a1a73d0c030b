/*
 * Lays every pool of a site out on one storage system of a given platform: for each pool the
 * fewest RAID-DP drives holding its requirement plus spares, in shelves of the requested class. A
 * platform whose drive limit the pools pass, or that offers no drive for the shelf class, gets
 * null (the caller then tries the next platform).
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using GaldaLor.Synergy.CommonMath;
using static GaldaLor.Synergy.Data.DM;

namespace GaldaLor.Synergy.EfficiencyPlugin.Logic
{
    public class SpecifiesPoolShelvesAssumingSingleSystems
    {
        public Dictionary<StoragePool, GenericPoolHardware> GetPoolShelvesForThisSystem(
            ReadOnlyCollection<StoragePool> pools, BoundPlatformOSRow boundModel, ShelfClass shelfClass)
        {
            int slotsPerShelf = shelfClass.GetSlotCountForShelfClass();
            if (slotsPerShelf == 0)
            {
                slotsPerShelf = boundModel.LargestSupportedExternalShelfSlotCount();
            }

            DriveVitalsByType driveVitals;
            try
            {
                driveVitals = new DriveVitalsByType(boundModel, shelfClass, slotsPerShelf);
            }
            catch (SiteHardwareDeterminationException)
            {
                return null;
            }

            var result = new Dictionary<StoragePool, GenericPoolHardware>();
            int drivesOnSystem = 0;
            foreach (StoragePool pool in pools)
            {
                if (!driveVitals.ContainsKey(pool.DriveType))
                {
                    return null;
                }
                DriveInformation drives = AssortedHardwareCalculations.FewestLiveDrivesSatisfyingPoolRequirements(pool, driveVitals, boundModel);
                drives.DriveCountSummary.PolicyBasedSpareCount = AssortedHardwareCalculations.DetermineSpareDriveCount(drives.DriveCountSummary.LiveCount);
                int poolDrives = drives.DriveCountSummary.TotalCount;
                drivesOnSystem += poolDrives;

                var shelves = new ShelfAndPortCountSummary
                {
                    ExternalShelfCount = Util.CeilInt(poolDrives, slotsPerShelf),
                    ExternalDiskCount = slotsPerShelf,
                };
                result[pool] = new GenericPoolHardware(pool)
                {
                    DriveInformation = drives,
                    ShelfInformation = new DriveAndShelfInformation(drives.DriveCapacitySummary, shelfClass, shelves),
                };
            }

            if (!boundModel.IsMaxDriveCountNull() && drivesOnSystem > boundModel.MaxDriveCount)
            {
                return null;
            }
            return result;
        }
    }
}
