/*
 * Builds ShelfConfigProxy lists that describe which drive loadouts each shelf supports on a bound
 * platform and OS. StorageSystemCompatibilityInformation supplies the supported external shelves,
 * the embedded shelf and the drives allowed on each shelf. GetShelfSupportedDrives turns a shelf's
 * configuration rows into proxies of one or two drive types with quantities, keeps only those
 * whose drives are all supported, and then appends one single-drive proxy per supported drive. The
 * public methods return these keyed by shelf row, keyed by shelf name, or for the embedded shelf
 * alone.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Data;
using static GaldaLor.Synergy.Data.DM;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Building
{
    public static class ExtendsToProvideShelfConfigProxy
    {
        /// <summary>
        /// Dictionary.Add throws ArgumentException if two supported shelves share a ShelfName.
        /// </summary>
        public static Dictionary<string, ObservableCollection<ShelfConfigProxy>> CreateShelfConfigProxyMapping(this BoundPlatformOSRow boundPlatform)
        {
            var map = new Dictionary<string, ObservableCollection<ShelfConfigProxy>>();

            var proxies = boundPlatform.GetCompatibleShelfConfigProxyMapping();
            foreach (var key in proxies.Keys)
                map.Add(key.ShelfName, new ObservableCollection<ShelfConfigProxy>(proxies[key]));

            return map;
        }

        public static Dictionary<ShelfRow, IEnumerable<ShelfConfigProxy>> GetCompatibleShelfConfigProxyMapping(this BoundPlatformOSRow boundPlatform)
        {
            var map = new Dictionary<ShelfRow, IEnumerable<ShelfConfigProxy>>();

            var bposCompatibility = new StorageSystemCompatibilityInformation(boundPlatform);
            foreach (var shelfRow in bposCompatibility.SupportedExternalShelves)
                map.Add(shelfRow, shelfRow.GetShelfSupportedDrives(bposCompatibility));

            return map;
        }

        private static List<ShelfConfigProxy> GetShelfSupportedDrives(this ShelfRow shelfRow, StorageSystemCompatibilityInformation compatibility)
        {
            var suportedDrives = compatibility.SupportedDrivesByShelf[shelfRow];
            var values = from ss in shelfRow.GetShelfConfigRows()
                         let ss_v = LoadShelfConfigRowIntoTuple(ss)
                         where IsShelfConfigSupportByBPOS(ss_v, suportedDrives)
                         select ss_v;

            var result = new List<ShelfConfigProxy>();

            // Each config row becomes a proxy holding the primary drive and its quantity, plus the
            // secondary pair when one is set.
            foreach (var item in values)
            {
                var temp = new List<Tuple<DriveRow, int>>();
                temp.Add(new Tuple<DriveRow, int>(item.Item1, item.Item2));
                if (item.Item3 != null && item.Item3 != null)
                    temp.Add(new Tuple<DriveRow, int>(item.Item3, item.Item4));

                result.Add(new ShelfConfigProxy(temp, shelfRow));
            }

            // OrderBy on the boolean puts unencrypted drives (false) ahead of encrypted ones.
            // These single-drive proxies all come after the config-row proxies.
            foreach (var drive in suportedDrives.OrderBy((d) => d.IsEncrypted))
            {
                result.Add(new ShelfConfigProxy(drive, shelfRow));
            }

            return result;
        }

        static Tuple<DriveRow, int, DriveRow, int> LoadShelfConfigRowIntoTuple(ShelfConfigRow shelfConfig)
        {
            // Any exception while reading the four fields yields (null, 0, null, 0).
            // IsShelfConfigSupportByBPOS rejects that tuple because its primary drive is null.
            try
            {
                return new Tuple<DriveRow, int, DriveRow, int>(
                    shelfConfig.BoundShelfDriveRowByPrimaryConfiguredBoundShelfDrive.DriveRow,
                    shelfConfig.PrimaryConfiguredDriveQty,
                    shelfConfig.BoundShelfDriveRowBySecondaryConfiguredBoundShelfDrive.DriveRow,
                    shelfConfig.SecondaryConfiguredDriveQty);
            }
            catch (Exception) { }

            return new Tuple<DriveRow, int, DriveRow, int>(
                    null,
                    0,
                    null,
                    0);
        }

        public static ObservableCollection<ShelfConfigProxy> GetInternalShelfConfigProxy(this BoundPlatformOSRow boundPlatform)
        {
            var compatibility = new StorageSystemCompatibilityInformation(boundPlatform);
            var threeRUShelf = compatibility.SupportedEmbeddedShelf;
            // A platform with no supported embedded shelf yields an empty collection rather than
            // null.
            return (threeRUShelf != null)
                ? new ObservableCollection<ShelfConfigProxy>(threeRUShelf.GetShelfSupportedDrives(compatibility))
                : new ObservableCollection<ShelfConfigProxy>();
        }

        private static bool IsShelfConfigSupportByBPOS(this Tuple<DriveRow, int, DriveRow, int> shelfConfig, IEnumerable<DriveRow> supportedDrives)
        {
            // A config passes when its primary drive is present and supported, and its secondary
            // drive is either absent or also supported.
            if (shelfConfig.Item1 != null && supportedDrives.Contains(shelfConfig.Item1))
                if (shelfConfig.Item3 != null)
                {
                    if (supportedDrives.Contains(shelfConfig.Item3))
                        return true;
                }
                else
                    return true;

            return false;
        }
    }
}
