/*
 * For a bound platform and OS, builds per-shelf lists of drives that the platform supports and the
 * shelf may hold, and lists the platform's embedded drives limited to compatible embedded shelves.
 * CreateShelfSWBDriveMapForStorageSystem calls GetCompatibleDrivesSupportedByShelf and re-keys its
 * shelf-row map by shelf name into observable collections.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using GaldaLor.Synergy.Data;
using static GaldaLor.Synergy.Data.DM;
using GaldaLor.Synergy.CommonMath;

namespace GaldaLor.Synergy.StorageWorkBench.Model
{
    /// <summary>
    /// Provides default bound shelfs and drives for new system.
    /// </summary>
    public static class BoundedShelfDriveForNewSystem
    {
        // Method to create default drives in the columns.
        /// <summary>
        /// Creates the default drives(Compatible drives supported by shelf)
        /// </summary>
        /// <param name="boundPlatform">Bound Platform to get the default compatible drives</param>
        /// <returns>Dictionary Of Shelf vs Bound drives.</returns>
        public static Dictionary<string, ObservableCollection<BoundedShelfDrive>> CreateShelfSWBDriveMapForStorageSystem(BoundPlatformOSRow boundPlatform)
        {
            // Keys are shelf names, so Add throws ArgumentException if two compatible shelves
            // share a name.
            Dictionary<string, ObservableCollection<BoundedShelfDrive>> ret =
                    new Dictionary<string, ObservableCollection<BoundedShelfDrive>>();

            var map = GetCompatibleDrivesSupportedByShelf(boundPlatform);

            foreach (var kv in map)
            {
                // The collection constructor enumerates kv.Value once, which fixes the drive list
                // at this point.
                ret.Add(kv.Key.ShelfName, new ObservableCollection<BoundedShelfDrive>(kv.Value));
            }
            return ret;
        }

        /// <summary>
        /// Gets the Compatible drives supported by Shelf
        /// </summary>
        /// <param name="boundPlatform">Bound Platform to get the default compatible drives</param>
        /// <returns>Compatible drives supported by Shelf</returns>
        public static Dictionary<ShelfRow, IEnumerable<BoundedShelfDrive>> GetCompatibleDrivesSupportedByShelf(
            BoundPlatformOSRow boundPlatform)
        {
            var shelfDrivePair = new Dictionary<ShelfRow, IEnumerable<BoundedShelfDrive>>();

            // The list is built once, so each shelf's Contains checks don't query the platform
            // again.
            var compatibleDrivesSupportedByPlatform = boundPlatform.GetCompatibleDrives(true).ToList();

            IEnumerable<DriveRow> compatibleDrives;
            foreach (var shelfRow in boundPlatform.GetCompatibleShelves())
            {
                // This query is lazy and runs in the foreach below. A drive stays only if the
                // platform supports it and its shelf–platform binding isn't invalid. For example,
                // if a shelf binds drives A, B and C, the platform supports A and C, and A's
                // binding is invalid, only C remains.
                compatibleDrives =
                    shelfRow.GetBoundShelfDriveRows().Cast<BoundShelfDriveRow>().Select(
                        bs => bs.DriveRow).Where(sd => compatibleDrivesSupportedByPlatform.Contains(sd)
                            && !boundPlatform.IsShelfDrivePlatformOsBindingInValid(shelfRow, sd));

                ArrayList tmpc = new ArrayList();
                foreach (DriveRow dr in compatibleDrives) {
                    // Cache-class drives are dropped only for the shelf with this exact name;
                    // every other shelf keeps them.
                    if ((dr.GetDriveClass() == DriveType.SSD) && (shelfRow.ShelfName == "DS4246"))
                    {
                        // do not add, bug 1143405 refers.
                    }
                    else
                    {
                        tmpc.Add(new BoundedShelfDrive(dr, shelfRow));
                    }
                }
                // Every compatible shelf gets an entry, even when no drive passes the filters, in
                // which case the sequence is empty.
                shelfDrivePair.Add(shelfRow, tmpc.Cast<BoundedShelfDrive>());
            }
            return shelfDrivePair;
        }

        /// <summary>
        /// Gets a collection of disks in bound platform
        /// </summary>
        /// <param name="boundPlatform">The bound platform</param>
        /// <returns>Internal Disks of bound platform</returns>
        public static ObservableCollection<BoundedShelfDrive> GetInternalDisks(this BoundPlatformOSRow boundPlatform)
        {
            // This is fetched once and then used for a Contains test on each embedded binding.
            var supportedShelves = boundPlatform.GetCompatiblEmbeddedShelves();
            // Only embedded bindings whose shelf is a compatible embedded shelf are kept, and each
            // becomes a new BoundedShelfDrive.
            return
                new ObservableCollection<BoundedShelfDrive>(boundPlatform.GetEmbeddedDriveShelfBindings().Where(
                    bsd => supportedShelves.Contains(bsd.ShelfRow)).Select(
                            bsd => new BoundedShelfDrive(bsd.DriveRow, bsd.ShelfRow)));
        }
    }
}
