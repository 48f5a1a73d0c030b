/*
 * Reads SYSCONFIG-D disk lines and merges each disk into the DiskDrive table, keyed by serial
 * number with spaces removed. On the first non-null line a serial cache is filled from rows
 * already in the table, so a disk that was already known is updated rather than added again. Each
 * matched line sets carrier position, shelf and bay when they are known, and registers the device
 * name for the sending controller. A line that does not match is only checked for a virtual
 * switch, which refuses the whole parse.
 */
using System;
using System.Collections.Generic;
using GaldaLor.Synergy.Asup.Parsing.Expressions;
using GaldaLor.Synergy.Model.Portability;

namespace GaldaLor.Synergy.Asup.Parsing
{
    public class ParsesSysConfigD : ParsesAsupSections
    {
        Dictionary<string, PortableModel.DiskDriveRow> seenDisksBySerial = null;

        public ParsesSysConfigD(AsupParser parser, string sysConfigD) : base(parser, sysConfigD)
        {
            NextLineHandler = HandleAllLines;
        }

        internal void HandleAllLines(string line)
        {
            if (line == null) return;

            PrecacheSeenDisksIfNecessary();

            var disk = SysConfigD.DiskMatcher.Match(line);

            if (!disk.Success)
            {
                CheckLineForVirtualSwitchAndRefuseParsingIfSo(line);
                return;
            }

            // A serial containing 'Not available' marks a failed disk: a warning names the device
            // and the line is dropped. Otherwise spaces are stripped, so 'AB 12' becomes 'AB12'.
            string serial = disk.Groups["serial"].Value.Trim();
            if (serial.Contains("Not available"))
            {
                Messenger.AddWarning("Failed disk drive detected: {0}", disk.Groups["device"].Value);
                return;
            }
            else
                serial = serial.Replace(" ", string.Empty);

            PortableModel.DiskDriveRow thisDisk;
            bool exists;
            // A cache miss throws KeyNotFoundException, which here means a new row. That row stays
            // out of the table until the end of this method.
            try
            {
                thisDisk = seenDisksBySerial[serial];
                exists = true;
            }
            catch (KeyNotFoundException)
            {
                thisDisk = PortableModel.DiskDrive.NewDiskDriveRow();
                thisDisk.StorageSystemRow = SendingController.StorageSystemRow;
                thisDisk.ImportedSerialNumber = serial;
                exists = false;
            }

            string device = disk.Groups["device"].Value.Trim();
            var match = SysConfigD.LookForDeviceStringWithPositionInCarrier.Match(device);
            if (match.Success)
                thisDisk.PositionInCarrier = Int32.Parse(match.Groups["position"].Value.Trim());

            string shelf = disk.Groups["shelf"].Value.Trim();
            // '?' and '-' mean an unknown shelf or bay, and the row's existing value is kept.
            if (shelf != "?" && shelf != "-")
                thisDisk.ImportedShelfNumber = Convert.ToInt32(disk.Groups["shelf"].Value);

            string bay = disk.Groups["bay"].Value.Trim();
            if (bay != "?" && bay != "-")
                thisDisk.ShelfBay = Convert.ToInt32(disk.Groups["bay"].Value);

            // Runs for new and known disks alike, so a known disk also gets this controller's
            // device name.
            thisDisk.RegisterDeviceForController(SendingController, device);

            if (!exists)
            {
                PortableModel.DiskDrive.AddDiskDriveRow(thisDisk);
                // Because the new row is cached, a later line with the same serial updates it
                // instead of adding a duplicate.
                seenDisksBySerial[thisDisk.ImportedSerialNumber] = thisDisk;
            }
        }

        void CheckLineForVirtualSwitchAndRefuseParsingIfSo(string line)
        {
            if (line.Contains("Virtual Switch"))
                throw Messenger.MakeRefusalException("Virtual Switches not supported");
        }

        void PrecacheSeenDisksIfNecessary()
        {
            if (seenDisksBySerial == null)
            {
                seenDisksBySerial = new Dictionary<string, PortableModel.DiskDriveRow>();
                foreach (PortableModel.DiskDriveRow row in PortableModel.DiskDrive.Rows)
                    seenDisksBySerial[row.ImportedSerialNumber] = row;
            }
        }
    }
}
