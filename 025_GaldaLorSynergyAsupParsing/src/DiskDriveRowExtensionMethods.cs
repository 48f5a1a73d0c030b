/*
 * Keeps, in the one ImportedDevice column of a disk-drive row, a record of device names per
 * controller. The column text is parsed into a CommaDelimitedDictionary keyed by the controller's
 * ImportedSystemID, and each value is that controller's devices joined with '|'.
 * GetDevicesForController reads one entry. SetDevicesForController reparses the column, replaces
 * one entry and writes the whole dictionary back. RegisterDeviceForController chains the two.
 */
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.CommonMath;
using static GaldaLor.Synergy.Model.Portability.PortableModel;

namespace GaldaLor.Synergy.Asup.Parsing
{
    public static class DiskDriveRowExtensionMethods
    {
        /// <summary>
        /// Sometimes from the ASUP, we don't know all the controllers for a disk.  (DiskFiles could be missing)
        /// Here we gather up all the info we can about devices and controllers, and mush them all into one column on DiskDrive
        /// </summary>
        public static void InitializeImportedDeviceColumnIfNecessary(this DiskDriveRow diskDriveRow)
        {
            // A null column becomes an empty string, so later parsing always starts from a string;
            // an existing value is left as it is.
            if (diskDriveRow.IsImportedDeviceNull())
            {
                diskDriveRow.ImportedDevice = string.Empty;
            }
        }

        public static void RegisterDeviceForController(this DiskDriveRow diskDriveRow, ControllerRow controller, string device)
        {
            var devicesForController = GetDevicesForController(diskDriveRow, controller);
            // Duplicates are dropped, so registering the same device twice for a controller leaves
            // the column unchanged.
            if (devicesForController.Contains(device))
                return;
            devicesForController.Add(device);

            SetDevicesForController(diskDriveRow, controller, devicesForController);
        }

        public static List<string> GetDevicesForController(this DiskDriveRow diskDriveRow, ControllerRow controller)
        {
            // A null column, or a controller with no entry, yields a new empty list. The list
            // comes from Split and ToList, so changing it affects the row only once
            // SetDevicesForController is called.
            if (diskDriveRow.IsImportedDeviceNull())
                return new List<string>();

            CommaDelimitedDictionary devicesPerController = new CommaDelimitedDictionary(diskDriveRow.ImportedDevice);
            if (!devicesPerController.ContainsKey(controller.ImportedSystemID))
                return new List<string>();

            return devicesPerController[controller.ImportedSystemID].Split('|').ToList();
        }

        public static void SetDevicesForController(this DiskDriveRow diskDriveRow, ControllerRow controller, IEnumerable<string> devices)
        {
            InitializeImportedDeviceColumnIfNecessary(diskDriveRow);
            var devicesPerController = new CommaDelimitedDictionary(diskDriveRow.ImportedDevice);
            string devicesString = string.Join("|", devices.ToArray());
            // Only this controller's key is assigned; the other keys parsed from the column stay
            // as they were before ToString writes them back.
            devicesPerController[controller.ImportedSystemID] = devicesString;
            diskDriveRow.ImportedDevice = devicesPerController.ToString();
        }
    }
}
