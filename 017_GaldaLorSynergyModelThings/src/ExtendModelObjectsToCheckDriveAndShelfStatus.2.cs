/*
 * Extension methods on StorageSystem and Drive check whether a configured system's drives, raw
 * capacity and external shelves stay within limits taken from its bound platform, and whether a
 * drive can serve as a flash pool cache. IsDriveCountExceedMaxDriveLimit combines three
 * drive-count checks and the capacity check. The shelf check and the per-model drive check group
 * non-embedded shelves or drives by model and look up a platform row for each group, skipping
 * groups that have no row. Per-type drive limits come from GetMaxDriveCountByDriveType. Flash pool
 * support goes through GetBoundPlatformOSShelfDriveRow, which matches a drive's shelf model and
 * drive model against the platform's shelf-drive rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.CommonMath;
using static GaldaLor.Synergy.Data.DM;

namespace GaldaLor.Synergy.Model.Things
{
    public static class ExtendModelObjectsToCheckDriveAndShelfStatus
    {
        /// <summary>
        /// Returns true as soon as one check, taken in the order written, reports an excess, and
        /// the remaining checks are not evaluated; the capacity check is included even though the
        /// name mentions only drive count.
        /// </summary>
        public static bool IsDriveCountExceedMaxDriveLimit(this StorageSystem storageSystem)
        {
            return storageSystem.IsDriveCountExceedMaxDriveLimitForBoundPlatformOS() ||
                   storageSystem.IsDriveCountExceedMaxDriveLimitForDriveModel() ||
                   storageSystem.IsDriveCountExceedMaxDriveLimitForDriveType() ||
                   storageSystem.IsCapacityExceedMaxCapacityForBoundPlatformOS();
        }

        public static bool IsCapacityExceedMaxCapacityForBoundPlatformOS(this StorageSystem storageSystem)
        {
            // once we have each drive's size, let's calculate the storagesystem's total size.
            if (storageSystem.AllDrives == null)
            {
                return false;
            }
            // Each drive's raw marketing capacity is converted to decimal and summed, and the
            // total is compared directly against the platform's MaxRawCapacity_GB; an empty drive
            // set sums to zero.
            decimal totalSize = storageSystem.AllDrives.ToList().Select(d => (decimal)(Units.WrappedDecimal)d.CapacitySummary.RawMarketingCapacity).Sum();
            if (storageSystem.AllDrives != null && totalSize > storageSystem.BoundPlatformIfKnown.MaxRawCapacity_GB)
            {
                return true;
            }
            return false;
        }

        public static bool IsShelfCountExceedMaxExtShelfLimit(this StorageSystem storageSystem)
        {
            // Without a model or a bound platform there are no shelf limits to compare against, so
            // the system is reported as within limits.
            if (storageSystem.Model == null || storageSystem.BoundPlatformIfKnown == null)
            {
                return false;
            }

            // we will store the ShelfRow index as the Dictionary's Key in order to find the corresponding BoundPlatformOsShelfRow
            Dictionary<int, BoundPlatformOSShelfRow> boundPlatformOsShelfRowDic =
                storageSystem.BoundPlatformIfKnown.GetBoundPlatformOSShelfRows()
                    .ToDictionary(binding => binding.ShelfId);

            // Embedded shelves are left out, and shelves whose model is unknown form a null-keyed
            // group that is dropped; the ShelfId lookup built above throws if two bound rows share
            // a ShelfId.
            var groupsOfShelves = storageSystem.Shelves.Where(s => !s.IsEmbedded).GroupBy(new Func<Shelf, ShelfRow>(
                shelf => shelf.ShelfModelIfKnown)).Where(group => group.Key != null);

            foreach (var shelfGroup in groupsOfShelves)
            {
                ShelfRow shelfRow = shelfGroup.Key;
                if (boundPlatformOsShelfRowDic.ContainsKey(shelfRow.ShelfId))
                {
                    BoundPlatformOSShelfRow boundPlatformOsShelfRow = boundPlatformOsShelfRowDic[shelfRow.ShelfId];
                    // For example, three external shelves of one model whose bound row allows
                    // MaxShelfCount 2 give 3 > 2, so the method returns true; shelf models with no
                    // bound row are not limited here.
                    if (shelfGroup.Count() > boundPlatformOsShelfRow.MaxShelfCount)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public static bool IsDriveCountExceedMaxDriveLimitForBoundPlatformOS(this StorageSystem storageSystem)
        {
            // Every drive is counted, including embedded and virtual ones; a null drive set gives
            // false.
            return storageSystem.AllDrives != null && storageSystem.AllDrives.Count() > storageSystem.BoundPlatformIfKnown.MaxDriveCount;
        }

        public static bool IsDriveCountExceedMaxDriveLimitForDriveModel(this StorageSystem storageSystem)
        {
            if (storageSystem.Model == null)
            {
                return false;
            }

            var bpDriveBindings = storageSystem.BoundPlatformIfKnown.GetBoundPlatformOsShelfDriveRows();

            // Only physical drives on non-embedded shelves are grouped, so each group holds the
            // drives sharing one shelf model and one drive model.
            var groupsOfPhysicalDrives = storageSystem.AllDrives.OfType<PhysicalDrive>().Where(d => !d.Shelf.IsEmbedded).
                 GroupBy(d => new {
                     ShelfModelIfKnown = d.Shelf.ShelfModelIfKnown,
                     PhysicalModelIfKnown = d.PhysicalModelIfKnown,
                     IsEmbedded = d.Shelf.IsEmbedded }).Where(g => g.Key != null);
            foreach (var groupOfPhysicalDrives in groupsOfPhysicalDrives)
            {
                var driveModel = groupOfPhysicalDrives.Key;

                // SingleOrDefault throws if two bound rows match the same shelf model and drive
                // model pair; no match yields null and the group is skipped.
                var bpDriveBinding = bpDriveBindings.Where(sd => sd.BoundShelfDriveRow.ShelfRow == driveModel.ShelfModelIfKnown && sd.BoundShelfDriveRow.DriveRow == driveModel.PhysicalModelIfKnown).SingleOrDefault();
                if (bpDriveBinding != null)
                {
                    if (groupOfPhysicalDrives.Key.IsEmbedded)
                    {
                        if (groupOfPhysicalDrives.Count() > bpDriveBinding.MaxEmbeddedDriveCount)
                        {
                            return true;
                        }
                        else
                        {
                            continue;
                        }
                    }

                    // For example, 30 drives of one model in one shelf model whose row allows
                    // MaxExpansionDriveCount 24 give 30 > 24, so the method returns true.
                    if (groupOfPhysicalDrives.Count() > bpDriveBinding.MaxExpansionDriveCount)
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

            // Non-physical drives and physical drives outside embedded shelves are kept and
            // grouped by drive class.
            var groupOfDrives = storageSystem.AllDrives.Where
                    (d => !(d is PhysicalDrive) || !((PhysicalDrive)d).Shelf.IsEmbedded).
                    GroupBy(d=>d.DriveClass);

            foreach (var group in groupOfDrives)
            {
                // For example, 100 SSDs on a platform whose MaxSSDDriveCount is 0 are compared
                // against the limit of 96, so the method returns true; a drive class with no case
                // in GetMaxDriveCountByDriveType throws.
                if (group.Count() > storageSystem.GetMaxDriveCountByDriveType(group.Key))
                {
                    return true;
                }
            }

            return false;
        }

        public static int GetMaxDriveCountByDriveType(this StorageSystem storageSystem, DriveType driveType)
        {
            switch (driveType)
            {
                case DriveType.FCAL:
                    // FCAL drives are allowed the larger of the FC and SAS limits, while BSAS and
                    // ATA below share the SATA limit.
                    return Math.Max(storageSystem.BoundPlatformIfKnown.MaxFCDriveCount, storageSystem.BoundPlatformIfKnown.MaxSASDriveCount);
                case DriveType.BSAS:
                    return storageSystem.BoundPlatformIfKnown.MaxSATADriveCount;
                case DriveType.ATA:
                    return storageSystem.BoundPlatformIfKnown.MaxSATADriveCount;
                case DriveType.SSD:
                    if (storageSystem.BoundPlatformIfKnown.MaxSSDDriveCount == 0)
                    {
                        //if MaxSSDDriveCount map to N.A in DB, we will return with a fixed number;
                        return 96;
                    }
                    else
                    {
                        return storageSystem.BoundPlatformIfKnown.MaxSSDDriveCount;
                    }
                case DriveType.VIRTUAL:
                    // No group count can exceed int.MaxValue, so virtual drives never trip the
                    // per-type check.
                    return int.MaxValue;
                default:
                    // Any drive type without a case here throws instead of returning a limit.
                    throw new NotImplementedException("unknown Drive Type");
            }
        }

        public static BoundPlatformOsShelfDriveRow GetBoundPlatformOSShelfDriveRow(this PhysicalDrive drive)
        {
            // The drive's own storage system is preferred, falling back to its container system;
            // with neither, or with a null drive, there is no row to find.
            if (drive == null || (drive.StorageSystem ?? drive.ContainerStorageSystem) == null)
            {
                return null;
            }
            StorageSystem storageSystem = drive.StorageSystem ?? drive.ContainerStorageSystem;
            var boundBpOsShelfDriveRows = storageSystem.BoundPlatformIfKnown.GetBoundPlatformOsShelfDriveRows();
            // Returns the first row matching both the drive model and the drive's shelf model, or
            // null when none matches.
            return boundBpOsShelfDriveRows.Where(row => row.BoundShelfDriveRow.DriveRow == drive.PhysicalModelIfKnown
                && row.BoundShelfDriveRow.ShelfRow == drive.Shelf.ShelfModelIfKnown).FirstOrDefault();
        }

        public static bool SupportFlashPool(this Drive drive)
        {
            // A drive that is not a PhysicalDrive casts to null; the lookup returns null for a
            // null drive, so such drives report no flash pool support.
            var physicalDrive = drive as PhysicalDrive;
            var boundPlatformOsShelfDriveRow = physicalDrive.GetBoundPlatformOSShelfDriveRow();
            if (boundPlatformOsShelfDriveRow == null)
            {
                return false;
            }
            // The match is exact and case-sensitive against "yes"; any other value means no
            // support.
            return boundPlatformOsShelfDriveRow.SupportsFlashPool.Equals("yes");
        }
        
        public static bool CanBeFlashPoolCachedDrive(this Drive drive)
        {
            // The SSD check runs first, so non-SSD drives never trigger the platform row lookup.
            return drive.DriveClass == DriveType.SSD && drive.SupportFlashPool();
        }
    }
}
