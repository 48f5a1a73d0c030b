/*
 * Reads a SYSCONFIG-A section line by line as a two-state parser driven by NextLineHandler.
 * LookForHostAdapterChannel waits for a host adapter channel line, then LookForDiskDetails handles
 * the lines beneath it until a line starting with "slot" hands control back. Along the way it
 * records the OS version, the I/O expansion module, shelf-to-channel mappings, switches, FC-to-SAS
 * bridges and per-controller device ids into the portable model. currentChannel, adapterType and
 * switchPort carry context from the channel line to the rows created under it. Disk drives are not
 * created here: each serial found must already be in the DiskDrive table, or parsing fails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;


using GaldaLor.Synergy.Asup.Parsing.Expressions;
using GaldaLor.Synergy.Model.Portability;

namespace GaldaLor.Synergy.Asup.Parsing
{
    public class ParsesSysConfigA : ParsesAsupSections
    {
        /// <summary>
        /// Holds the last disk-state line that did not match the disk regex, so the next line can
        /// be retried joined onto it.
        /// </summary>
        private string previousLine;
        private string currentChannel;
        private string adapterType;
        /// <summary>
        /// Serial-to-row index over DiskDrive rows, built on the first lookup by
        /// PopulateDrivesBySerialMapIfNecessary and reused for the rest of this parser's life.
        /// </summary>
        private Dictionary<string, PortableModel.DiskDriveRow> drivesBySerial = null;
        /// <summary>
        /// Port from the latest switch-port line under the current channel. It is reset to empty at
        /// each channel line so that bridges fall back to the channel.
        /// </summary>
        private string switchPort;

        public ParsesSysConfigA(AsupParser parser, string sysConfigA)
            : base(parser, sysConfigA)
        {
            this.NextLineHandler = this.LookForHostAdapterChannel;
        }

        private void LookForHostAdapterChannel(string line)
        {
            if (line == null)
                return;

            // The version and expansion-module checks run on every line in this state, whether or
            // not it is a channel line.
            LookForSystemVersion(line);
            LookForIOExpansionModule(line);

            var match = Expressions.SysConfigA.HostAdapterChannel.Match(line);
            if (match.Success)
            {
                currentChannel = match.Groups["channel"].Value;
                adapterType = match.Groups["adapter_type"].Value;
                String usage = "Initiator";
                // The check is case-insensitive: any adapter type containing "target" (e.g. "FC
                // Target") registers the channel as Target, and everything else as Initiator.
                if (adapterType.ToLower().Contains("target"))
                    usage = "Target";
                SendingController.AddOnBoardPortsInformation(currentChannel, usage);

                // Clearing the switch port here keeps a port from the previous channel from being
                // applied to bridges under this one.
                switchPort = string.Empty;
                this.NextLineHandler = this.LookForDiskDetails;
            }
        }

        private void LookForSystemVersion(string line)
        {
            var match = Expressions.SysConfigA.LookForSystemVersion.Match(line);
            if (match.Success)
            {
                this.SendingController.StorageSystemRow.ImportedOperatingSystemVersion = match.Groups["version"].ToString().Trim();
                this.SendingController.StorageSystemRow.ImportedOSVersionType = match.Groups["version_type"].ToString().Trim();
            }
        }

        private void LookForIOExpansionModule(string line)
        {
            var match = Expressions.SysConfigA.LookForIOExpansionModule.Match(line);
            if (match.Success)
                SendingController.StorageSystemRow.HasIOExpansionModule = true;
        }

        private void LookForDiskDetails(string line)
        {
            if (line == null)
                return;

            // The three side checks run first on every line, whether or not the line turns out to
            // be a disk detail line.
            LookForSwitchPortDetails(line);
            LookForFCToSASBridgeDetails(line);
            LookForShelfNumberLine(line);

            // A line that fails the disk regex on its own is retried joined to the previous
            // unmatched line, to cover a disk entry wrapped over two lines.
            var lineMatchedAndWasProcessed =
                LineMatchedAndWasProcessed(line) ||
                TryPrependingPreviousLineToWorkAroundLineWrap(line);

            if (!lineMatchedAndWasProcessed)
            {
                string candidatLine = line.Trim();
                var candidateParts = candidatLine.Split(new char[] { ' ', '\t'});
                // Only an unmatched line whose first word is exactly "slot" ends the disk block.
                // Control returns to channel search and the same line is fed straight back, so a
                // channel on it is not lost.
                bool isStartOfNewSetOfDisks = ((candidateParts.Length > 0) && (candidateParts[0].Equals("slot")));
                if (isStartOfNewSetOfDisks)
                {
                    // Cleared so that, if this line is not itself a channel line, later shelf rows
                    // get no stale channel.
                    currentChannel = null;
                    this.NextLineHandler = this.LookForHostAdapterChannel;
                    this.LookForHostAdapterChannel(line);
                    return;
                }
            }

            // Kept only when it did not match, so the next line can try joining onto it. A matched
            // line is not kept, so it is never matched a second time.
            previousLine = lineMatchedAndWasProcessed ? null : line;
        }

        private void LookForShelfNumberLine(string line)
        {
            var match = Expressions.SysConfigA.LookForShelfNumberLine.Match(line);
            if (match.Success)
            {
                this.AddShelfChannelMappingRow(match.Groups["shelfnumber"].ToString(), match.Groups["module"].ToString(), match.Groups["switch_name"].ToString());
            }
        }

        void AddShelfChannelMappingRow(String number, String module, String switchName)
        {
            var shelfChannelMappingRow = PortableModel.ShelfChannelMapping.NewShelfChannelMappingRow();
            shelfChannelMappingRow.ControllerId = SendingController.ControllerId;
            // Convert.ToInt32 throws FormatException if the captured shelf number is not an
            // integer.
            shelfChannelMappingRow.ShelfNumber = Convert.ToInt32(number);
            // A switch name on the shelf line takes precedence over the current adapter channel as
            // the mapping's channel.
            if (String.IsNullOrEmpty(switchName))
                shelfChannelMappingRow.Channel = currentChannel;
            else
                shelfChannelMappingRow.Channel = switchName;
            shelfChannelMappingRow.ImportedModule = module;

            PortableModel.ShelfChannelMapping.AddShelfChannelMappingRow(shelfChannelMappingRow);
        }

        private void LookForFCToSASBridgeDetails(string line)
        {
            var match = Expressions.SysConfigA.LookForFCToSASBridgeDetail.Match(line);
            if (match.Success)
            {
                var connectedToSwitch = match.Groups["switchname"].ToString();
                var switchPort = match.Groups["port"].ToString();
                var bridgeSerialNumber = match.Groups["bridgeserialnumber"].ToString().Trim();
                this.CreateBridgeRow(bridgeSerialNumber, connectedToSwitch, switchPort);
            }
        }

        private void CreateBridgeRow(string serialNumber, string switchName, string switchPort)
        {
            // Bridges are unique by serial. An existing row keeps its first switch name and port,
            // and only the controller registration below is added.
            var bridgeRow = FindBridgeRowBySerialNumber(serialNumber);
            if (bridgeRow == null)
            {
                bridgeRow = PortableModel.Bridge.NewBridgeRow();
                bridgeRow.SerialNumber = serialNumber;
                bridgeRow.StorageSystemRow = SendingController.StorageSystemRow;
                bridgeRow.ConnectedToSwitch = switchName;
                bridgeRow.SwitchPort = switchPort;
                PortableModel.Bridge.AddBridgeRow(bridgeRow);
            }
            // The bridge port is registered against the last switch port seen under this channel,
            // or against the channel itself when no switch-port line has appeared since the
            // channel line.
            if (this.switchPort.Equals(string.Empty))
                bridgeRow.RegisterPortForController(SendingController, currentChannel);
            else
                bridgeRow.RegisterPortForController(SendingController, this.switchPort);
        }

        private PortableModel.BridgeRow FindBridgeRowBySerialNumber(string serialNumber)
        {
            PortableModel.BridgeRow[] bridgeRows = this.PortableModel.Bridge.Cast<PortableModel.BridgeRow>().ToArray();
            return (from row in bridgeRows where row.SerialNumber.Equals(serialNumber) select row).FirstOrDefault();
        }

        private void LookForSwitchPortDetails(string line)
        {
            var match = Expressions.SysConfigA.LookForSwitchPortDetail.Match(line);
            // An FCVI adapter that reports a switch port turns a system flagged as stretch
            // MetroCluster into a fabric MetroCluster; a system not flagged stretch is left
            // unchanged.
            if ((this.adapterType.Equals("FCVI")) && (match.Success))
            {
                if (this.SendingController.StorageSystemRow.IsStrechMetroCluster.Equals(true))
                {
                    this.SendingController.StorageSystemRow.IsStrechMetroCluster = false;
                    this.SendingController.StorageSystemRow.IsFabricMetroCluster = true;
                }
            }
            
            if (match.Success)
            {
                string switchName = match.Groups["name"].ToString();
                string port = match.Groups["port"].ToString();
                // Stored for CreateBridgeRow, which runs right after this check on the same line
                // and again on later lines.
                switchPort = port;
                this.CreateSwitchRowIfNotExistAndRegisterPort(switchName, port);
            }
        }

        private void CreateSwitchRowIfNotExistAndRegisterPort(string name, string port)
        {
            // Switches are found by name only, so a second controller reporting the same switch
            // reuses the row created with the first controller's id.
            var switchRow = this.FindSwitchRowByName(name);
            if (switchRow == null)
            {
                switchRow = PortableModel.Switch.NewSwitchRow();
                switchRow.Name = name;
                switchRow.ControllerId = this.SendingController.ControllerId;
                PortableModel.Switch.AddSwitchRow(switchRow);
            }
            switchRow.RegisterControllerAndSwitchPort(this.currentChannel, port);
        }

        private PortableModel.SwitchRow FindSwitchRowByName(string name)
        {
            PortableModel.SwitchRow[] switchRows = (from row in PortableModel.Switch.Cast<PortableModel.SwitchRow>() select row).ToArray();
            return (from row in switchRows where row.Name.Equals(name) select row).FirstOrDefault();
        }

        private bool TryPrependingPreviousLineToWorkAroundLineWrap(string line)
        {
            if (!string.IsNullOrEmpty(previousLine))
            {
                // For example, previous "abc" and current "def" are matched as "abc def"; only one
                // earlier line is ever joined.
                var lineStartingWithPreviousLine = previousLine + " " + line;
                var lineMatched = this.LineMatchedAndWasProcessed(lineStartingWithPreviousLine);
                return lineMatched;
            }
            return false;
        }

        private bool LineMatchedAndWasProcessed(string line)
        {
            var match = Expressions.SysConfigA.LookForDiskDetails.Match(line);
            if (match.Success)
            {
                this.ProcessTheMatch(match);
            }
            return match.Success;
        }

        void ProcessTheMatch(Match match)
        {
            Func<string, string> get = delegate(string group)
            {
                return match.Groups[group].Value.Trim();
            };

            // Spaces inside the serial are removed, so "AB 12" looks up "AB12". A serial of
            // exactly "Failed" is skipped without touching any drive.
            string serialNumber = get("serial").Replace(" ", string.Empty);
            if (serialNumber.Equals("Failed"))
                return;

            // Throws when the serial is empty or unknown, which stops the parse of this section.
            var portableDiskDriveRow = FindDiskDriveRowBySerialAndFailIfNotFound(serialNumber);
            portableDiskDriveRow.ImportedModelIdentifier = get("model_identifier");
            portableDiskDriveRow.ImportedVendor = get("vendor");

            string deviceId = get("device_number");
            DeriveAndRegisterDeviceIdForDrive(portableDiskDriveRow, deviceId);
        }

        private void DeriveAndRegisterDeviceIdForDrive(PortableModel.DiskDriveRow diskDriveRow, string deviceNumber)
        {
            string deviceId = deviceNumber;
            // Device numbers without a colon are qualified by the current channel, e.g. channel
            // "0a" and device "23" give "0a.23"; a value containing a colon is used as is.
            if (!deviceNumber.Contains(":"))
                deviceId = string.Format("{0}.{1}", currentChannel, deviceNumber);
            diskDriveRow.RegisterDeviceForController(SendingController, deviceId);
        }

        private PortableModel.DiskDriveRow FindDiskDriveRowBySerialAndFailIfNotFound(string serialNumber)
        {
            if (serialNumber.Length == 0)
                throw new ArgumentOutOfRangeException("serialNumber");

            var portableDiskDriveRow = this.FindDiskDriveForSerialNumber(serialNumber);
            if (portableDiskDriveRow == null)
                throw Messenger.MakeFailureException("SYSCONFIG-A reports drive with serial not found in SYSCONFIG-D ({0})", serialNumber);
            return portableDiskDriveRow;
        }

        private PortableModel.DiskDriveRow FindDiskDriveForSerialNumber(string serial)
        {
            this.PopulateDrivesBySerialMapIfNecessary();
            if (drivesBySerial.ContainsKey(serial))
                return drivesBySerial[serial];
            return null;
        }

        private void PopulateDrivesBySerialMapIfNecessary()
        {
            // Built once per parser, so DiskDrive rows added after the first lookup are not
            // indexed.
            if (drivesBySerial != null)
                return;

            drivesBySerial = new Dictionary<string, PortableModel.DiskDriveRow>();
            foreach (PortableModel.DiskDriveRow row in this.PortableModel.DiskDrive.Rows)
            {
                // Assigning through the indexer means a repeated serial keeps the last row rather
                // than throwing.
                drivesBySerial[row.ImportedSerialNumber] = row;
            }
        }
    }
}
