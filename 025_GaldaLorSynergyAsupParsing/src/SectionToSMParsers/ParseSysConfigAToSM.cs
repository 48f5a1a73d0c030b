using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using GaldaLor.Synergy.Asup.Parsing.Expressions;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Core.ModelSupport;
using static GaldaLor.Synergy.Data.DM;
using GaldaLor.Synergy.Model.Building;

namespace GaldaLor.Synergy.Asup.Parsing.SectionToSMParsers
{
    /// <summary>
    /// Parses an ASUP's sysconfig-r -a section in the context of a scenario model.
    /// </summary>
    public class ParseSysConfigAToSM : ParseAsupSectionsToSM
    {
        private string previousLine, currentChannel, adapterType;
        private int currentSlot;
        private CableBuilder cableBuilder;
        private StackDetail stackDetail;
        private bool newStackCreated, attoBridgeExist;
        private string lastChannelAssignedToStack = string.Empty;

        /// <summary>
        /// Initializes a new instance of the <see cref="ParseSysConfigAToSM"/> class.
        /// </summary>
        /// <param name="parser">The parser.</param>
        /// <param name="sysConfigA">The sys config A section.</param>
        public ParseSysConfigAToSM(AsupToSMParser parser, string sysConfigA)
            : base(parser, sysConfigA)
        {
            ParserHelper.InitializeDriveCache(Parser.SendingController.StorageSystem);
            cableBuilder = new CableBuilder(this.Parser.ScenarioModel);
            // The whole section is scanned once up front because stack grouping needs to know
            // about bridges before the first disk row is read.
            this.attoBridgeExist = IsATTOBridgeIsUsedBySystem(sysConfigA);
            NextLineHandler = LookForHostAdapterChannel;
        }


        private bool IsATTOBridgeIsUsedBySystem(string content)
        {
            Match match = SysConfigA.LookForFCToSASBridgeDetail.Match(content);
            return match.Success;
        }

        //  sysconfigA
        //
        //  X00  Host Channel ( 0c, internal, ISP2532 Rev. 5, N-Fabric )
        //
        //  Address: Unknown
        //
        //  00. 00.0   95.02.10  520MB maxiscsi  RAID-DP     SB==== 520.6 MB   520.6 MB     0

        private void LookForHostAdapterChannel(string line)
        {
            if (line != null)
            {
                //System Serial number and System name
                LookForSystemSerialNumber(line);

                //I/O Expansion module 
                LookForIOExpansionModule(line);

                LookForSlotAndModelName(line);

                Match match = SysConfigA.HostAdapterChannel.Match(line);
                if (match.Success)
                {
                    this.currentChannel = match.Groups["channel"].Value;
                    this.adapterType = match.Groups["adapter_type"].Value;
                    // Convert.ToInt32 throws if the captured slot text is not a number.
                    this.currentSlot = Convert.ToInt32(match.Groups["slot"].Value);
                    var type = "Initiator";

                    if (this.adapterType.ToLower().Contains("target"))
                    {
                        type = "Target";
                    }

                    // Resetting the stack state at each new host adapter channel keeps drives of
                    // one channel from joining the stack of the previous channel.
                    this.stackDetail = null;
                    this.newStackCreated = false;

                    ExtendsController.AddOnBoardPortsInformation(this.SendingController, this.currentChannel,type);
                    NextLineHandler = LookForDiskDetails;
                }
            }
        }

        private void LookForSystemSerialNumber(string line)
        {
            Match match = SysConfigA.LookForSystemSerialNumber.Match(line);
            if (match.Success)
            {
                SendingController.ImportedSerialNumber = match.Groups["serial_number"].ToString();
                SendingController.Name = match.Groups["host_name"].ToString();
            }
        }

        private void LookForIOExpansionModule(string line)
        {
            Match match = SysConfigA.LookForIOExpansionModule.Match(line);
            if (match.Success)
            {
                SendingController.StorageSystem.HasIOExpansionModule = true;
            }
        }

        // sysconfig -A: Disk paths section:
        //
        //Disk: host adapter channel, SCSI device address, disk usage,
        //prod/rev, serial number, capacity
        // 
        //  
        // 4a.shelf1.0 .... 95.02.10  520MB maxiscsi  RAID-DP     FC:A* 520.6 MB   520.6 MB     0

        private void LookForDiskDetails(string line)
        {
            if (line != null)
            {
                // Switch and bridge lines are only read for non-C-Mode systems, and switch ports
                // only for fabric metro clusters.
                if (!this.SendingController.StorageSystem.IsCMode)
                {
                    // These subtype vendor definition checks make sense for 7M and metro cluster ASUPs.
                    // Merely checking for the short vendor type works fine for ATTO and QLogic but fails for Brocade.
                    if (SendingController.StorageSystem.IsFabricMetroCluster)
                    {
                        // We only expect the vendor type or subtype switch info for metro cluster NFC.
                        LookForSwitchPortDetails(line);
                    }
                    LookForFCToSASBridgeDetails(line);
                }
                LookForShelfNumberLine(line);
                // The line is first tried alone and then joined to the previous line, so a disk
                // row wrapped over two lines is matched once both halves have been seen. A join
                // only ever covers two adjacent lines, and a matched line is not kept for one, so
                // it is never matched a second time.
                var lineMatchedAndWasProcessed = LineMatchedAndWasProcessed(line)
                    || TryPrependingPreviousLineToWorkAroundLineWrap(line);
                if (!lineMatchedAndWasProcessed)
                {
                    var trimmedLine = line.Trim();
                    var splits = trimmedLine.Split(new char[] {' ', '\t'});
                    // A line starting with "slot" ends the disk list; it is handed straight to the
                    // channel handler so a host adapter header on that same line is not lost.
                    var isEndOfDiskDetails = splits.Length > 0 && splits[0].Equals("slot");

                    // SOMEWHAT ANNOYING ASSUMPTION:
                    //      Assume that we are looking at a line containing
                    //      SCSI address, disk usage, ... because the row label
                    //      is not expecte to be present on such a line, every
                    //      regex will miss it. But ultimately, this should be
                    //      the next slot level SYSCONFIG-A label after slot 0.
                    //      
                    if (isEndOfDiskDetails)
                    {
                        this.currentChannel = null;
                        NextLineHandler = LookForHostAdapterChannel;
                        // The line is re-dispatched here and the method returns, so previousLine
                        // is not set to the slot line.
                        LookForHostAdapterChannel(line);
                        return;
                    }
                }
                // In all other cases (line was processed or group line is removed) ...
                this.previousLine = lineMatchedAndWasProcessed ? null : line;
            }
        }

        private void LookForSlotAndModelName(string line)
        {
            Match match = SysConfigA.LookForSlotNumber.Match(line);
            if (match.Success)
            {
                this.currentSlot = Convert.ToInt32(match.Groups["slot"].Value.ToString());
                return;
            }
            
            match = SysConfigA.LookForModelName.Match(line);
            if (match.Success)
            {
                if (this.currentSlot > 0 && !this.Parser.SlotModelNamePair.ContainsKey(this.currentSlot))
                {
                    this.Parser.SlotModelNamePair.Add(this.currentSlot, match.Groups["model_name"].Value.ToString());     
                }
                    

            }
        }

        private void LookForShelfNumberLine(string line)
        {
            Match match = SysConfigA.LookForShelfNumberLine.Match(line);
            if (match.Success)
            {
                AddShelfChannelMappingRow(match.Groups["shelfnumber"].ToString(), match.Groups["module"].ToString(),match.Groups["switch_name"].ToString());

                // A shelf number that does not parse stays 0 and is still recorded.
                // AddShelfChannelMappingRow above converts the same text without a catch, so a bad
                // number throws there first.
                int shelfnumber = 0;
                try
                {
                    shelfnumber = Convert.ToInt32(match.Groups["shelfnumber"].ToString());
                }
                catch
                {

                }

                // when the shelf number is -1, it is usually IOM adapters
                if (shelfnumber >= 0)
                {
                    // An empty serial makes the lookup use only the switch name, or the current
                    // channel if there is no switch.
                    StackDetail detail = Parser.FindStackDetailForDiskSerialNumberOrChannel(string.Empty,
                                                                                            string.IsNullOrEmpty(match.Groups["switch_name"].ToString()) ? currentChannel : match.Groups["switch_name"].ToString());
                    if (detail != null)
                    {
                        detail.AddShelfNumber(shelfnumber);
                    }
                }
            }


        }

        private void AddShelfChannelMappingRow(string number, string module, string switchName)
        {
            ShelfChannelMappingDetail detail = new ShelfChannelMappingDetail();
            detail.ShelfNumber = Convert.ToInt32(number);
            if (string.IsNullOrEmpty(switchName))
            {
                detail.Channel = currentChannel;
            }
            else
            {
                detail.Channel = switchName;
            }
            
            detail.ImportedModule = module;
            Parser.AddShelfChannelMappingDetails(detail);
        }

        private void LookForFCToSASBridgeDetails(string line)
        {
            Match match = SysConfigA.LookForFCToSASBridgeDetail.Match(line);
            if (match.Success)
            {
                string switchname = match.Groups["switchname"].ToString();
                string port = match.Groups["port"].ToString();
                string bridgeserialNumber = match.Groups["bridgeserialnumber"].ToString().Trim();
                Switch scenarioSwitch = null; 

                // An empty switch name returns null, meaning the bridge is wired directly to the
                // controller's current channel port.
                scenarioSwitch = CreateSwitchIfNotFound(switchname, port, null);

                // The bridge takes the switch's site when there is a switch, otherwise the
                // controller's site.
                Bridge bridge = CreateBridgeIfNotFound(bridgeserialNumber, (scenarioSwitch != null) ? scenarioSwitch.GetSite() : this.SendingController.GetSite());

                if (scenarioSwitch != null)
                {
                    AddCableBetweenSwitchAndBridge(scenarioSwitch, bridge, port);
                }
                else
                {
                    AddCableBetweenControllerAndBridge(bridge);
                }
                // With no switch the key is just ":", which AssignBridgeToStack treats as a direct
                // connection.
                AssignBridgeToStack(switchname + ":" + port, bridgeserialNumber);
            }
        }

        private void AddCableBetweenControllerAndBridge(Bridge scenarioBridge)
        {
            var currentPort = this.SendingController.Ports.OfType<PhysicalPortBase>().Where(p => p.Name.Equals(currentChannel)).FirstOrDefault();
            this.IdentifyBridgePortAndAddCable(scenarioBridge, currentPort);
        }

        private void IdentifyBridgePortAndAddCable(Bridge scenarioBridge, PhysicalPortBase head)
        {
            string bridgePortIdentifier = "1";
            IEnumerable<Cable> existingCables = Parser.ScenarioModel.OfType<Cable>().Where(cable =>
                (cable.Tail.PortIdentifier == bridgePortIdentifier || cable.Head.PortIdentifier == bridgePortIdentifier)
                && (cable.Tail.Controller == scenarioBridge || cable.Head.Controller == scenarioBridge));
            // Bridge FC port "1" is used for the first cable and "2" once any cable already
            // touches port 1, so a third path reuses port 2 and replaces its cable through
            // DeleteCompetingCables.
            if (existingCables.Count() > 0)
            {
                bridgePortIdentifier = "2";
            }
            var bridgePort = scenarioBridge.Cards.First().Ports.OfType<PhysicalPortBase>().Where(p => p.PortIdentifier.Equals(bridgePortIdentifier)).FirstOrDefault();
            if (bridgePort != null && head != null)
            {
                cableBuilder.DeleteCompetingCables(bridgePort, head);
                CableBuilder.BuildCable(head, bridgePort);
            }
        }

        private void AssignBridgeToStack(string switchName, string serialNumber)
        {
            StackDetail scenarioStackDetail = Parser.StackDetails
                .Where(s => s.ChannelAIn.Equals(switchName) || s.ChannelBOut.Equals(switchName))
                .FirstOrDefault();
            // Trimming ':' from ":" gives an empty string, so a directly connected bridge goes to
            // the stack currently being built rather than to the one found by channel.
            if (string.IsNullOrEmpty(switchName.Trim(new char[] { ':' })))
            {
                // if there is no switch connected (ie. directly connected to bridge), gets the stack detail for the newly created stack
                scenarioStackDetail = stackDetail;
            }


            if (scenarioStackDetail != null)
            {
                // The first bridge seen for a stack is the A-in side and the second the B-out
                // side; any later bridge is ignored.
                if (string.IsNullOrEmpty(scenarioStackDetail.BridgeAIn))
                {
                    scenarioStackDetail.BridgeAIn = serialNumber;
                }
                else if (string.IsNullOrEmpty(scenarioStackDetail.BridgeBOut))
                {
                    scenarioStackDetail.BridgeBOut = serialNumber;
                }
            }
        }

        private void AddCableBetweenSwitchAndBridge(Switch scenarioSwitch, Bridge scenarioBridge, string switchPort)
        {
            var switchPortController = scenarioSwitch.Ports.OfType<PhysicalPortBase>().Where(p => p.PortIdentifier.Equals(switchPort)).FirstOrDefault();
            this.IdentifyBridgePortAndAddCable(scenarioBridge, switchPortController);
        }

        private Bridge CreateBridgeIfNotFound(string serialNumber, Site site)
        {
            Bridge scenarioBridge = FindBridgeBySerialNumber(serialNumber);
            if (scenarioBridge == null)
            {
                scenarioBridge = new Bridge();
                scenarioBridge.Name = serialNumber;
                scenarioBridge.StorageSystem = SendingController.StorageSystem;
                // First() throws if the data manager holds no switch of type "FC-Bridge".
                scenarioBridge.SwitchModelIfKnown = this.Parser.DataManager.Switch.Where(s => s.SwitchType == "FC-Bridge").First();
                AddEmbeddedPorts(scenarioBridge, "1");
                AddEmbeddedPorts(scenarioBridge, "2");
                AddSASPortToBridge(scenarioBridge, "A");
                AddSASPortToBridge(scenarioBridge, "B");
            }
            // The site is set even on an existing bridge, so the last line seen decides its site.
            if (site != null)
            {
                scenarioBridge.Site = site;
            }
            return scenarioBridge;
        }

        private Bridge FindBridgeBySerialNumber(string serialNumber)
        {
            return SendingController.StorageSystem.Bridges.Where(b => b.Name.Equals(serialNumber)).FirstOrDefault();
        }

        private void LookForSwitchPortDetails(string line)
        {
            Match match = SysConfigA.LookForSwitchPortDetail.Match(line);
            if (match.Success)
            {
                string name = match.Groups["name"].ToString();
                string port = match.Groups["port"].ToString();
                Switch scenarioSwitch = CreateSwitchIfNotFound(name, port, this.SendingController.GetSite());

                AddCableBetweenControllerAndSwitch(scenarioSwitch, port);
            }
        }

        private void AddCableBetweenControllerAndSwitch(Switch scenarioSwitch, string port)
        {
            var controllerFCPort = this.SendingController.Ports.OfType<PhysicalPortBase>().Where(p => p.Name.Equals(currentChannel)).FirstOrDefault();
            var switchPort = scenarioSwitch.Cards.First().Ports.OfType<PhysicalPortBase>().Where(p => p.PortIdentifier.Equals(port)).FirstOrDefault();
            if (controllerFCPort != null && switchPort != null)
            {
                cableBuilder.DeleteCompetingCables(controllerFCPort, switchPort);
                CableBuilder.BuildCable(switchPort, controllerFCPort);
            }
        }

        private Switch CreateSwitchIfNotFound(string name, string port, Site site)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }
            Switch scenarioSwitch = FindSwitchByName(name);
            if (scenarioSwitch == null)
            {
                scenarioSwitch = new Switch();
                scenarioSwitch.Name = name;
                scenarioSwitch.StorageSystem = SendingController.StorageSystem;
            }
            if (site != null)
            {
                scenarioSwitch.Site = site;
            }
            // Every port named for a switch is added to its embedded card; AddPortsToCard skips
            // identifiers that already exist.
            AddEmbeddedPorts(scenarioSwitch, port);
            return scenarioSwitch;
        }

        private Switch FindSwitchByName(string name)
        {
            // Switches are searched across the whole model, not only this storage system, so a
            // switch shared by both controllers is created once.
            foreach (Switch sw in ((BelongsToModel)this.SendingController).Model.OfType<Switch>())
            {
                if (sw.Name.Equals(name))
                {
                    return sw;
                }
            }
            return null;
        }

        /// <summary>
        /// This is necessary to work around line wrap in the sysconfig-A output.
        /// </summary>
        private bool TryPrependingPreviousLineToWorkAroundLineWrap(string line)
        {
            if (!String.IsNullOrEmpty(this.previousLine))
            {
                // Assumption: the only reason a line spanning two lines did not match a regex on the
                // first line is that the second line is wrapping to the beginning of the following row.
                string amalgamation = this.previousLine + " " + line;
                return LineMatchedAndWasProcessed(amalgamation);
            }

            return false;
        }

        private bool LineMatchedAndWasProcessed(string line)
        {
            var matches = SysConfigA.LookForDiskDetails.Match(line);
            if (matches.Success)
            {
                ProcessTheMatch(matches);
            }

            return matches.Success;
        }

        private void ProcessTheMatch(Match match)
        {
            Func<string, string> group = (group1) => { return match.Groups[group1].Value.Trim(); };
            // Spaces are removed because wrapped or padded rows can split the serial number.
            string serialNumber = group("serial").Replace(" ", string.Empty);

            // We've chosen such a loose regex that this is the best way to filter noise from the regex
            if (serialNumber.Equals("Failed") || serialNumber.ToLower().Contains("not available"))
            {
                return;
            }

            // By design, we expect all the disk drives to be informed already in sysconfig -a.
            // Additionally, modified timestamps do not seem to be updated for disk drive records
            // created in the sysconfig_a parser.
            //
            Drive diskDrive = this.FindDiskDriveRowBySerialAndFailIfNotFound(serialNumber);

            diskDrive.ImportedModelIdentifier = group("model_identifier");
            diskDrive.ImportedVendor = group("vendor");

            // If we haven't already determined the drive model from disk_paths,
            // let's try to do it based on the model identifier from the ASUP.
            // Do a lookup to associate the drive with a drive model.
            if (!String.IsNullOrEmpty(diskDrive.ImportedModelIdentifier))
            {
                DriveRow dmDrive = ParserHelper.GetDMDriveByModelName(diskDrive.ImportedModelIdentifier);

                // check in the third party drive list
                if (dmDrive == null)
                {
                    dmDrive = ParserHelper.GetDMDriveForThirdPartyDrive(diskDrive.ImportedModelIdentifier);
                }
                
                if (dmDrive != null)
                {
                    PhysicalDrive pd = (diskDrive as PhysicalDrive);
                    // The model, class, capacity, role and pool are set only when no model is
                    // known yet, but the DM drive id is always overwritten.
                    if (pd.PhysicalModelIfKnown == null)
                    {
                        pd.PhysicalModelIfKnown = dmDrive;
                        pd.DriveClass = dmDrive.GetDriveClass();
                        pd.CapacitySummary = dmDrive.GetCapacitySummary();
                        pd.Role = "spare";
                        pd.Pool = 0;
                    }
                    pd.DM_DriveId = dmDrive.DriveId;
                }
                else if ((diskDrive is ThirdPartyDrive) == false && SendingController.StorageSystem.ImportedModel.StartsWith("V"))
                {
                    // it's a third party drive (or maybe qlogic target port with TRY zoning)
                    diskDrive.Delete();

                    ThirdPartyDrive tpd = new ThirdPartyDrive();
                    tpd.ImportedModelIdentifier = group("model_identifier");
                    tpd.ImportedSerialNumber = serialNumber;
                    tpd.ImportedVendor = group("vendor");
                    tpd.StorageSystem = SendingController.StorageSystem;
                    ParserHelper.RemoveDriveFromListOfDrivesBySerialNumber(serialNumber);
                    ParserHelper.AddDriveToListOfDrivesBySerialNumber(serialNumber, tpd);
                }
            }

            string device = group("device_number");
            DeriveAndRegisterDeviceIdForDrive(diskDrive, device);
            CreateStackIfNecessary(group("switch_name"), device, serialNumber);
         }

        private void DeriveAndRegisterDeviceIdForDrive(Drive drive, string deviceNumber)
        {
            string fullDeviceName = deviceNumber;
            // Addresses without ':' are relative to the channel, e.g. channel "0c" and device
            // "00.0" give "0c.00.0"; addresses with ':' are used as they are.
            if (!deviceNumber.Contains(":"))
            {
                fullDeviceName = string.Format("{0}.{1}", currentChannel, deviceNumber);
            }
            ExtendsShelfAndDrive.RegisterDeviceForController(drive, this.SendingController, fullDeviceName);
        }

        private Drive FindDiskDriveRowBySerialAndFailIfNotFound(string serialNumber)
        {
            // An empty serial is rejected before lookup so it cannot match an unrelated cache
            // entry.
            if (serialNumber.Length == 0)
            {
                throw new ArgumentOutOfRangeException("serialNumber");
            }
            var diskDriveDatum = ParserHelper.GetDriveBySerialNumber(serialNumber);
            if (diskDriveDatum == null)
            {
                // Every drive must already exist from the sysconfig-d parsing; an unknown serial
                // aborts the whole import.
                throw Messenger.MakeFailureException("SYSCONFIG-A reports drive with serial not found in SYSCONFIG-D ({0})", serialNumber);
            }
            return diskDriveDatum;
        }

        public void AddSASPortToBridge(IHaveCards controller, string portIdentifier)
        {
            Card card = controller.Cards.FirstOrDefault();
            if (card == null)
            {
                card = new Card();
                card.Controller = controller;
                card.Slot = 0;
                card.Description = "Embedded Ports";
            }

            PhysicalBlockPort port = new PhysicalBlockPort();
            port.Card = card;
            port.Type = PortType.SerialAttachedSCSI;
            port.PortIdentifier = portIdentifier;
        }

        public void AddEmbeddedPorts(IHaveCards controller, string port)
        {
            Card card = controller.Cards.FirstOrDefault();
            if (card == null)
            {
                card = new Card()
                {
                    Controller = controller,
                    Slot = 0,
                    Description = "Embedded Ports"
                };
            }

            AddPortsToCard(card, port);
        }

        public void AddPortsToCard(Card card, string port)
        {
            // Port identifiers are kept unique per card, so repeated lines for the same switch
            // port add nothing.
            int portCount = card.Ports.Where(p => p.PortIdentifier.Equals(port)).Count();
            if (portCount > 0)
            {
                return;
            }

            PhysicalBlockPort blockPort = new PhysicalBlockPort();
            blockPort.Card = card;
            blockPort.Type = PortType.FibreChannel;
            blockPort.PortIdentifier = port;
           
        }

        /// <summary>
        /// Creates a stack detail if it's determined to be one that we need.
        /// </summary>
        private void CreateStackIfNecessary(string switchName, string device, string serialNumber, int shelfnumber = -1)
        {
            string lifPathForStack;

            // Switch names are used as the stack path only when an FC-to-SAS bridge line appears
            // somewhere in the section; otherwise drives are grouped by the host adapter channel
            // even if a switch name was captured.
            if (!string.IsNullOrEmpty(switchName) && attoBridgeExist)
            {
                lifPathForStack = switchName;
            }
            else
            {
                // Assumption: if the drive is not direclty connected to the controller.
                lifPathForStack = currentChannel;
            }

            StackDetail existingDetail = Parser.FindStackDetailForDiskSerialNumberOrChannel(serialNumber, lifPathForStack);

            if (existingDetail != null)
            {
                stackDetail = existingDetail;
            }
            else if (!lifPathForStack.Equals(this.lastChannelAssignedToStack))
            {
                // We will create new stack details on every disk drive path change in ASUPs that don't use a dedicated sysconfig-A section.
                stackDetail = null;
                newStackCreated = false;
            }
         
            // A stack is created only once per channel run: newStackCreated stays true until the
            // channel changes or a new host adapter channel starts, so later drives on the same
            // path join the stack just built even if the lookup misses them.
            if (this.stackDetail == null && !newStackCreated)
            {
                stackDetail = new StackDetail();
                newStackCreated = true;
                stackDetail.Host1SystemId = this.SendingController.ImportedSystemID;
                if (this.SendingController.StorageSystem.Controllers.Count() > 1)
                {
                    // Single() throws unless exactly one other controller has a different system
                    // ID, so a system with three or more controllers, or two sharing an ID, fails
                    // here.
                    var otherController = this.SendingController.StorageSystem.Controllers.Where(c => (!c.ImportedSystemID.Equals(SendingController.ImportedSystemID))).Single();
                    stackDetail.Host2SystemId = otherController.ImportedSystemID;
                }
                Parser.AddStackDetail(stackDetail);
            }
            stackDetail.AddDeviceAddress(device);
            stackDetail.AddDeviceSerialNumber(serialNumber);
            this.AssignChannelPropertyOfStack(lifPathForStack);
        }

        private void AssignChannelPropertyOfStack(string channel)
        {
            // Repeated drives on the same path return early, so each distinct path fills at most
            // one channel slot and lastChannelAssignedToStack only changes when the path changes.
            if (channel.Equals(lastChannelAssignedToStack))
            {
                return;
            }

            // A path containing ':' is a switch-and-port name and fills A-in then B-out regardless
            // of which controller sent the report.
            if (channel.Contains(":"))
            {
                if (String.IsNullOrEmpty(stackDetail.ChannelAIn))
                {
                    stackDetail.ChannelAIn = channel;
                }
                else if (String.IsNullOrEmpty(stackDetail.ChannelBOut))
                {
                    stackDetail.ChannelBOut = channel;
                }
            }
            // This clause and those following apply to non-partitioned 7M HA pair and 7M metro cluster with advanced disk partitioning.
            else if(SendingController.StorageSystem.Controllers.Count() == 1)
            {
                if (String.IsNullOrEmpty(stackDetail.ChannelAIn))
                {
                    stackDetail.ChannelAIn = channel;
                }
                else if (String.IsNullOrEmpty(stackDetail.ChannelBOut))
                {
                    stackDetail.ChannelBOut = channel;
                }
            }
            else if (stackDetail.Host1SystemId.Equals(SendingController.ImportedSystemID) && String.IsNullOrEmpty(stackDetail.ChannelAIn))
            {
                stackDetail.ChannelAIn = channel;
            }
            else if (stackDetail.Host1SystemId.Equals(SendingController.ImportedSystemID) && String.IsNullOrEmpty(stackDetail.ChannelBOut))
            {
                stackDetail.ChannelBOut = channel;
            }
            else if (stackDetail.Host2SystemId.Equals(SendingController.ImportedSystemID) && String.IsNullOrEmpty(stackDetail.ChannelBIn))
            {
                stackDetail.ChannelBIn = channel;
            }
            else if (stackDetail.Host2SystemId.Equals(SendingController.ImportedSystemID) && String.IsNullOrEmpty(stackDetail.ChannelAOut))
            {
                stackDetail.ChannelAOut = channel;
            }

            lastChannelAssignedToStack = channel;
        }
    }
}
