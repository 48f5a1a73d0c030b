using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

using GaldaLor.Synergy.Asup.Parsing.Expressions;
using GaldaLor.Synergy.Model.Portability;
using static GaldaLor.Synergy.Model.Portability.PortableModel;

namespace GaldaLor.Synergy.Asup.Parsing {
    /// <summary>
    /// This class parses the UNOWNED-DISKS section of an AutoSupport message.  The
    /// constructor builds everything; Parse() will throw an exception if there's a
    /// problem.
    /// </summary>
    public class ParsesUnownedDisks : ParsesAsupSections
    {

        /// <summary>
        /// Keyed by the space-stripped serial number; filled from every existing drive row on the
        /// first line, so disks already known from other sections are updated, not duplicated.
        /// </summary>
        Dictionary<string, DiskDriveRow> seenDisksBySerial;

        /// <summary>
        /// Parse out a UNOWNED-DISKS  section, if there is one.
        /// </summary>
        /// <param name="parser"> Parser that originated this parse. </param>
        /// <param name="unownedDisks"> UNOWNED-DISKS section of this AutoSupport message. </param>
        public ParsesUnownedDisks(AsupParser parser, string unownedDisks)
            : base(parser, unownedDisks)
        {
            NextLineHandler = HandleAllLines;
        }

        internal void HandleAllLines(string line)
        {
            if(line == null) 
                return;

            // precache disks if not done so far
            PrecacheSeenDisksIfNecessary();

            Match match = Expressions.UnownedDisks.UnownedDiskMatcher.Match(line);
            if (match.Success == false)
            {
                return;
            }
            string serialNumber = match.Groups["serial"].Value.Trim();
            // Serials reported as "Not available" get a warning and no drive row.
            if(serialNumber.Contains("Not available")) // failed (and most likely removed from system)
            {
                Messenger.AddWarning("Failed disk drive detected: {0}", match.Groups["device"].Value);
                return;
            }

            // Normalize the serial number.
            serialNumber = serialNumber.Replace(" ", string.Empty);

            DiskDriveRow disk;
            bool alreadySeen;
            try
            {
                // A serial already seen keeps its row, and only gains another device name for this
                // controller.
                disk = seenDisksBySerial[serialNumber];
                alreadySeen = true;
            }
            catch (KeyNotFoundException)
            {
                disk = (DiskDriveRow)PortableModel.DiskDrive.NewRow();
                disk.StorageSystemRow = SendingController.StorageSystemRow;
                disk.ImportedSerialNumber = serialNumber;
                alreadySeen = false;
            }

            string device = match.Groups["device"].Value.Trim();

            // An existing role, from another section, is never overwritten with "unowned".
            if (disk.IsRoleNull())
            {
                disk.Role = "unowned";
            }
            disk.RegisterDeviceForController(SendingController, device);

            // The new row is added to the table and cache only after its fields are set, and only
            // once per serial.
            if (!alreadySeen)
            {
                PortableModel.DiskDrive.AddDiskDriveRow(disk);
                seenDisksBySerial[disk.ImportedSerialNumber] = disk;
            }
        }
        void CheckLineForVirtualSwitchAndRefuseParsingIfSo(string line)
        {
            if (line.Contains("Virtual Switch"))
            {
                throw Messenger.MakeRefusalException("Virtual Switches not supported");
            }
        }

        void PrecacheSeenDisksIfNecessary()
        {
            if (seenDisksBySerial != null) 
                return;

            seenDisksBySerial = new Dictionary<string, DiskDriveRow>();
            foreach (DiskDriveRow diskDrive in PortableModel.DiskDrive.Rows)
            {
                seenDisksBySerial[diskDrive.ImportedSerialNumber] = diskDrive;
            }
        }
    }   // ParsesUnownedDisks
}   // GaldaLor.Synergy.ASUP.Parsing
