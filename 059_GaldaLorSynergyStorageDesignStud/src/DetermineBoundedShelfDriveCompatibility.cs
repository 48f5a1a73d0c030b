/*
 * Builds shelf-bound drive lists for a platform from a StorageSystemCompatibilityInformation made
 * from the bound platform row. The embedded-shelf path returns that shelf's drives with duplicates
 * removed. The external-shelf path returns one entry per drive row for every supported external
 * shelf, keyed by shelf row or, for the view model, by shelf name in observable collections. Each
 * public method builds its own compatibility object, so calls share no state.
 */
using System;
using System.Linq;

using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using GaldaLor.Synergy.CommonMath;
using static GaldaLor.Synergy.Data.DM;

namespace GaldaLor.Synergy.StorageDesignStudio.ViewModelSupport
{
    /// <summary>
    /// Determine drive compatibility and build a collection based
    /// on <see cref="BoundedShelfDrive"/>
    /// for view model consumption.
    /// </summary>
    public static class DetermineBoundedShelfDriveCompatibility
    {
        /// <summary>
        /// Returns a list of compatible drive capacity sizes for the embedded shelf.
        /// </summary>
        public static IEnumerable<BoundedShelfDrive> GetCompatibleInternalDriveSizes(BoundPlatformOSRow boundPlatform)
        {
            StorageSystemCompatibilityInformation compatibleInfo =
                new StorageSystemCompatibilityInformation(boundPlatform);

            // When the platform has no embedded shelf, null is returned rather than an empty
            // sequence, so callers must check for it.
            ShelfRow shelf = compatibleInfo.SupportedEmbeddedShelf;
            // return only possible capacity sizes
            return shelf != null ?
                GetCompatibleDriveSizesByShelf(compatibleInfo, shelf) :
                default(IEnumerable<BoundedShelfDrive>);
        }

        /// <summary>
        /// Get compatible drive sizes supported by a specified shelf.
        /// </summary>
        private static IEnumerable<BoundedShelfDrive>
                GetCompatibleDriveSizesByShelf(StorageSystemCompatibilityInformation compatibleInfo,
                ShelfRow shelf)
        {
            var supportedDrives = compatibleInfo.SupportedDrivesByShelf[shelf];

            var list = new ArrayList();
            BoundedShelfDrive boundedDrive;
            foreach (DriveRow d in supportedDrives)
            {
                boundedDrive = new BoundedShelfDrive(d, shelf);
                // Contains uses BoundedShelfDrive.Equals, so a drive row listed twice for this
                // shelf is kept once. The check is a linear scan, so total cost grows with the
                // square of the list length.
                if (!list.Contains(boundedDrive))
                    list.Add(boundedDrive);
            }
            // The ArrayList is already filled, so the lazy Cast yields a fixed set of items.
            return list.Cast<BoundedShelfDrive>();
        }

        /// <summary>
        /// Create drive sizes supported by a storage system.
        /// The key is the shelf name.
        /// </summary>
        public static Dictionary<String, ObservableCollection<BoundedShelfDrive>>
            CreateShelfDriveMapForStorageSystem(BoundPlatformOSRow boundPlatform)
        {
            var shelfDriveMap = new Dictionary<String, ObservableCollection<BoundedShelfDrive>>();
            var shelfCompatibleDriveSizes = GetCompatibleDrivesSupportedByShelf(boundPlatform);
            // The key is ShelfName, not the row, so Dictionary.Add throws ArgumentException if two
            // shelves share a name.
            foreach (var shelf in shelfCompatibleDriveSizes.Keys)
            {
                // Each ObservableCollection takes its own copy of the sequence, so UI changes to
                // it leave the source untouched.
                shelfDriveMap.Add(shelf.ShelfName,
                    new ObservableCollection<BoundedShelfDrive>(shelfCompatibleDriveSizes[shelf]));
            }
            return shelfDriveMap;
        }

        /// <summary>
        /// List all compatible drives supported by an external shelf.
        /// </summary>
        public static Dictionary<ShelfRow, IEnumerable<BoundedShelfDrive>>
            GetCompatibleDrivesSupportedByShelf(BoundPlatformOSRow boundPlatform)
        {
            var shelfCompatibleDriveSizes = new Dictionary<ShelfRow, IEnumerable<BoundedShelfDrive>>();

            StorageSystemCompatibilityInformation compatibleInfo =
                new StorageSystemCompatibilityInformation(boundPlatform);

            ArrayList boundedDriveList;
            foreach (ShelfRow s in compatibleInfo.SupportedExternalShelves)
            {
                boundedDriveList = new ArrayList();
                // No duplicates are removed on this path, so a repeated drive row gives repeated
                // entries.
                foreach (DriveRow d in compatibleInfo.SupportedDrivesByShelf[s])
                {
                    boundedDriveList.Add(new BoundedShelfDrive(d, s));
                }
                // Add throws ArgumentException if SupportedExternalShelves yields the same shelf
                // row twice.
                shelfCompatibleDriveSizes.Add(s, boundedDriveList.Cast<BoundedShelfDrive>());
            }
            return shelfCompatibleDriveSizes;
        }
    }
}
