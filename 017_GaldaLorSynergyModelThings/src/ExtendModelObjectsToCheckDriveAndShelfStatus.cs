/*
 * Extension checks on a storage system: drive counts, shelf counts and summed raw capacity are
 * tested against limits read from the bound platform, and drives are tested for flash-pool
 * support. IsDriveCountExceedMaxDriveLimit combines four of the per-limit checks. The flash-pool
 * checks and the per-drive-type check both resolve a drive's limits by matching its physical model
 * and shelf model against the platform's shelf-drive rows. Most checks return false when the
 * storage system has no Model.
 */
using System.Linq;
using static GaldaLor.Synergy.Data.DM;
using GaldaLor.Synergy.CommonMath;

namespace GaldaLor.Synergy.Model.Things
{
    public static class ExtendModelObjectsToCheckDriveAndShelfStatus
    {
        /// <summary>
        /// Short-circuits in order, so the first limit that is exceeded decides the result. The
        /// shelf-count and SSD-mix checks are not included here and must be called separately.
        /// </summary>
        public static bool IsDriveCountExceedMaxDriveLimit(this StorageSystem storageSystem)
        {
            return storageSystem.IsDriveCountExceedMaxDriveLimitForBoundPlatformOS()
                || storageSystem.IsDriveCountExceedMaxDriveLimitForDriveModel()
                || storageSystem.IsDriveCountExceedMaxDriveLimitForDriveType()
                || storageSystem.IsCapacityExceedMaxCapacityForBoundPlatformOS();
        }

        public static bool IsCapacityExceedMaxCapacityForBoundPlatformOS(this StorageSystem storageSystem)
        {
            if (storageSystem.AllDrives != null)
            {
                // Sums RawMarketingCapacity as decimal. For example, 24 drives of 1000 against a
                // MaxRawCapacity_GB of 20000 gives 24000 > 20000, so the result is true.
                var totalCapacity = storageSystem.AllDrives.ToList().Select(d => (decimal)d.CapacitySummary.RawMarketingCapacity).Sum();
                return totalCapacity > storageSystem.BoundPlatformIfKnown.MaxRawCapacity_GB;
            }

            return false;
        }

        public static bool IsShelfCountExceedMaxExtShelfLimit(this StorageSystem storageSystem)
        {
            if (storageSystem.Model == null || storageSystem.BoundPlatformIfKnown == null)
            {
                return false;
            }

            // ToDictionary throws if two bound shelf rows share a ShelfId.
            var shelfBindings = storageSystem.BoundPlatformIfKnown.GetBoundPlatformOSShelfRows().ToDictionary(binding => binding.ShelfId);

            // Embedded shelves and shelves with no known model are left out. Shelf models that
            // have no bound row get no limit at all.
            var shelvesToTest = storageSystem.Shelves
                .Where(s => !s.IsEmbedded).GroupBy(shelf => shelf.ShelfModelIfKnown)
                .Where(group => group.Key != null);

            foreach (var groups in shelvesToTest)
            {
                var shelfModel = groups.Key;
                if (shelfBindings.ContainsKey(shelfModel.ShelfId))
                {
                    var boundPlatformOSShelfRow = shelfBindings[shelfModel.ShelfId];
                    // For example, five shelves of one model against a MaxShelfCount of 4 is true.
                    if (groups.Count() > boundPlatformOSShelfRow.MaxShelfCount)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        public static bool IsDriveCountExceedMaxDriveLimitForBoundPlatformOS(this StorageSystem storageSystem)
        {
            // Counts every drive in AllDrives, including virtual and embedded ones, unlike the
            // per-model and per-type checks.
            return storageSystem.AllDrives != null && storageSystem.AllDrives.Count() > storageSystem.BoundPlatformIfKnown.MaxDriveCount;
        }

        public static bool IsDriveCountExceedMaxDriveLimitForDriveModel(this StorageSystem storageSystem)
        {
            if (storageSystem.Model == null)
            {
                return false;
            }

            var boundPlatformOsShelfDriveRows = storageSystem.BoundPlatformIfKnown.GetBoundPlatformOsShelfDriveRows();

            // Only drives in non-embedded shelves are grouped, one group per shelf model and
            // physical drive model.
            var drivesGrouped = from drive in storageSystem.AllDrives.OfType<PhysicalDrive>().Where(d => !d.Shelf.IsEmbedded)
                                group drive by new { ShelfModelIfKnown = drive.Shelf.ShelfModelIfKnown, PhysicalModelIfKnown = drive.PhysicalModelIfKnown, drive.Shelf.IsEmbedded } 
                                into g 
                                where g.Key != null 
                                select g;

            foreach (var driveModel in drivesGrouped)
            {
                // SingleOrDefault throws if more than one bound row matches the same shelf and
                // drive model pair. A pair with no row is not limited.
                var boundPlatformOsShelfDriveRow = boundPlatformOsShelfDriveRows
                        .Where(sd => sd.BoundShelfDriveRow.ShelfRow == driveModel.Key.ShelfModelIfKnown &&
                                     sd.BoundShelfDriveRow.DriveRow == driveModel.Key.PhysicalModelIfKnown).SingleOrDefault();
                if (boundPlatformOsShelfDriveRow != null)
                {
                    if (driveModel.Key.IsEmbedded)
                    {
                        if (driveModel.Count() <= boundPlatformOsShelfDriveRow.MaxEmbeddedDriveCount)
                        {
                            continue;
                        }
                        return true;
                    }
                    
                    if (driveModel.Count() > boundPlatformOsShelfDriveRow.MaxExpansionDriveCount)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        public static bool IsDriveCountExceedMaxDriveLimitForDriveType(this StorageSystem storageSystem)
        {
            if (storageSystem.Model == null)
            {
                return false;
            }

            // Virtual drives are kept. Physical drives are kept only when their shelf is not
            // embedded.
            var driveClassGrouped = from drive in storageSystem.AllDrives.Where(d => !(d is PhysicalDrive) || (!((PhysicalDrive) d).Shelf.IsEmbedded))
                                    group drive by drive.DriveClass;

            foreach (var driveType in driveClassGrouped)
            {
                // Each drive class is compared with its own limit, so exceeding any one class is
                // enough.
                if (driveType.Count() > GetMaxDriveCountByDriveType(storageSystem, driveType.Key))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Maps a drive class to the bound platform's limit.
        /// </summary>
        public static int GetMaxDriveCountByDriveType(this StorageSystem storageSystem, DriveType driveType)
        {
            switch (driveType)
            {
                case DriveType.FC_SAS:
                    // FC/SAS drives get the larger of the FC and SAS limits. For example, FC 240
                    // and SAS 480 give 480.
                    return System.Math.Max(storageSystem.BoundPlatformIfKnown.MaxFCDriveCount, storageSystem.BoundPlatformIfKnown.MaxSASDriveCount);
                // Nearline and SATA share the SATA limit.
                case DriveType.MSATA:
                    return storageSystem.BoundPlatformIfKnown.MaxSATADriveCount;
                case DriveType.SATA:
                    return storageSystem.BoundPlatformIfKnown.MaxSATADriveCount;
                case DriveType.SSD:
                    // A platform value of zero is replaced by 96.
                    return (storageSystem.BoundPlatformIfKnown.MaxSSDDriveCount == 0 ? 96 : storageSystem.BoundPlatformIfKnown.MaxSSDDriveCount);
                case DriveType.LUN:
                    // Virtual drives are never limited. Any enum value not listed throws.
                    return int.MaxValue;
                default:
                    throw new System.NotImplementedException("unknown Drive Type");
            }
        }

        public static bool IsDriveCountForFAS2240WithSSDExceedMaxDriveLimit(this StorageSystem storageSystem)
        {
            // Applies only when the bound platform's model name contains the literal checked.
            // Every other platform returns false.
            if (storageSystem.Model == null || (!storageSystem.BoundPlatformIfKnown.PlatformModel.Contains("FAS2240")))
            {
                return false;
            }
            var driveClassGrouped = from drive in storageSystem.AllDrives
                                    group drive by drive.DriveClass;

            // The total limit is applied only to a mix of drive classes that includes SSD. An
            // all-SSD system returns false.
            if (driveClassGrouped.Count() > 1)
            {
                if (driveClassGrouped.Any(d => d.Key == DriveType.SSD))
                {
                    return storageSystem.AllDrives.Count > 96;
                }
            }

            return false;
        }

        /// <summary>
        /// Looks up the limits for one physical drive. The drive's StorageSystem is preferred, with
        /// ContainerStorageSystem used as a fallback.
        /// </summary>
        public static BoundPlatformOsShelfDriveRow GetBoundPlatformOSShelfDriveRow(this PhysicalDrive drive)
        {
            if (drive != null && (drive.StorageSystem != null || drive.ContainerStorageSystem != null))
            {
                var aStorageSystem = drive.StorageSystem ?? drive.ContainerStorageSystem;
                var osDrivesBoundToPlatform = aStorageSystem.BoundPlatformIfKnown.GetBoundPlatformOsShelfDriveRows();
                // Unlike the per-model check, FirstOrDefault tolerates duplicate matching rows and
                // takes the first.
                return osDrivesBoundToPlatform.Where(row =>
                                           row.BoundShelfDriveRow.DriveRow == drive.PhysicalModelIfKnown &&
                                           row.BoundShelfDriveRow.ShelfRow == drive.Shelf.ShelfModelIfKnown).FirstOrDefault();
            }
            return null;
        }

        public static bool SupportFlashPool(this Drive drive)
        {
            // A non-physical drive casts to null, so the lookup returns null and the method
            // returns false.
            Drive anyDrive = drive as PhysicalDrive;
            BoundPlatformOsShelfDriveRow osShelfDriveRow = GetBoundPlatformOSShelfDriveRow(anyDrive as PhysicalDrive);
            if (osShelfDriveRow == null)
            {
                return false;
            }
            // Case-insensitive, so "Yes" and "YES" both count. Any other text counts as false.
            return osShelfDriveRow.SupportsFlashPool.ToLower().Equals("yes"); ;
        }

        public static bool CanBeFlashPoolCachedDrive(this Drive drive)
        {
            // A cache drive must be SSD and also have a bound row marked as supporting flash pool.
            return drive.DriveClass == DriveType.SSD && drive.SupportFlashPool();
        }

    }
}
