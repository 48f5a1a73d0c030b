/*
 * Fills in derived parts of a translated ScenarioModel that the row-to-object translation does not
 * set directly. The constructor runs compatibility fixes on every storage system. After that, the
 * public steps each take row-to-object maps from the caller and work on the model in place. They
 * add motherboard cards, drive totals for aggregates, card part data and ports, and shelf stacks
 * whose channels point at controller or bridge ports. For fabric MetroCluster systems they also
 * add sites, FC-VI cards, switch ports and cables. Stacks can only bind ports that are already
 * attached, such as the ones card binding creates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.Data;
using static GaldaLor.Synergy.Data.DM;
using GaldaLor.Synergy.Model.Building;
using static GaldaLor.Synergy.Model.Portability.PortableModel;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.CommonMath;
using CardRow = GaldaLor.Synergy.Data.DM.CardRow;
using ShelfRow = GaldaLor.Synergy.Model.Portability.PortableModel.ShelfRow;
using SwitchRow = GaldaLor.Synergy.Model.Portability.PortableModel.SwitchRow;

namespace GaldaLor.Synergy.Model.Translation
{
    /// <summary>
    /// Works on one ScenarioModel, which is given at construction and changed in place by every
    /// public method.
    /// </summary>
    public class ConfigureScenarioModel
    {
        /// <summary>
        /// The model that every step reads and changes; lookups by name in later methods search the
        /// whole model.
        /// </summary>
        private ScenarioModel model;

        /// <summary>
        /// Snapshots StorageSystems with ToList before the fixer runs, so the fixes do not change
        /// the sequence that is being enumerated.
        /// </summary>
        public ConfigureScenarioModel(ScenarioModel model)
        {
            this.model = model;

            FixesCompatibilityProblems fixer = new FixesCompatibilityProblems();
            model.StorageSystems.ToList().ForEach(sys => fixer.FixEverything(sys));
        }

        /// <summary>
        /// Adds a motherboard card to each mapped controller. When the system row has no
        /// ImportedModel it uses the row's own PlatformModel; otherwise it uses the platform model
        /// row that matches the imported model.
        /// </summary>
        public void CreateMotherBoardCards(Dictionary<ControllerRow, Controller> controllerMap)
        {
            foreach (KeyValuePair<ControllerRow, Controller> pair in controllerMap)
            {
                PlatformModelRow platformModel = string.IsNullOrEmpty(pair.Key.StorageSystemRow.ImportedModel) ? pair.Key.StorageSystemRow.PlatformModel : pair.Key.StorageSystemRow.GetRespectivePlatformModeRow();
                StorageSystemBuilder.CreateMotherBoardCard(platformModel, pair.Value);
            }
        }

        /// <summary>
        /// Sets each aggregate's IntendedDriveCount to the sum of drives over its raid groups; for
        /// example, raid groups of 6 and 8 drives give 14.
        /// </summary>
        public void CalculateDrivesCountAndDriveSummaryForAggregate(Dictionary<AggregateRow, Aggregate> aggregateMap)
        {
            Action<Aggregate> calculateValues = delegate(Aggregate aggregate)
             {
                 int drivesCount = 0;
                 aggregate.RaidGroups.ToList().ForEach(delegate(RaidGroup raidGroup)
                 {
                     drivesCount += raidGroup.Drives.Count;
                 });
                 aggregate.IntendedDriveCount = drivesCount;
                 // The capacity summary is copied only when the raid groups hold at least one
                 // drive. It is read from the first entry of aggregate.Drives; with zero drives it
                 // is left as it was.
                 if (drivesCount > 0)
                 {
                     aggregate.IntendedDriveCapacityInfo = aggregate.Drives.First().CapacitySummary;
                 }
             };
            aggregateMap.ToList().ForEach(pair => { calculateValues(pair.Value); });
        }

        /// <summary>
        /// Skips storage systems that are not values in the map, and skips cards with slot 0 or
        /// lower. Each remaining card is matched to a catalog row and then given ports.
        /// </summary>
        public void CorrectCardBindingInformation(Dictionary<StorageSystemRow, StorageSystem> storageSystemMap)
        {
            foreach (StorageSystem storageSystem in this.model.StorageSystems)
            {
                if (!storageSystemMap.ContainsValue(storageSystem))
                {
                    continue;
                }

                foreach (Controller controller in storageSystem.Controllers)
                {
                    foreach (Card card in controller.Cards.Where(c => c.Slot > 0))
                    {
                        // An exact part number match is tried first. When there is none, a prefix
                        // match is tried, and if it succeeds the card's part number and
                        // description are replaced with the catalog entry's values.
                        CardRow cardRow = CardCompatibilityIndex.DefaultInstance.GetCardOrDefault(card.PartNumberMask);
                        if (cardRow == null)
                        {
                            cardRow = CardCompatibilityIndex.DefaultInstance.GetCardStartsWithPartNumberMask(card.PartNumberMask);
                            if (cardRow != null)
                            {
                                card.PartNumberMask = cardRow.PartNumber;
                                card.Description = cardRow.PartDescription;
                            }
                        }
                        // Cards with no catalog match by either lookup get no ports.
                        if (cardRow != null)
                        {
                            this.CreatePorts(card, cardRow);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Does nothing for a card that already has ports, so calling it again never adds duplicate
        /// ports.
        /// </summary>
        private void CreatePorts(Card card, CardRow cardRow)
        {
            if (card.Ports.Count() > 0)
            {
                return;
            }
            foreach (PortInformation portInfo in DecodesCardPortInformation.GetPortInformation(cardRow))
            {
                // A card row whose IsTarget flag is set gives target ports by
                // default. A missing or unset flag gives initiator ports.
                bool isTarget = !cardRow.IsIsTargetNull() && cardRow.IsTarget ? true : false;

                // The controller's onboard configuration is keyed by slot followed by port
                // identifier; slot 2 with identifier "a" gives "2a". A value of "Initiator" makes
                // the port an initiator, and any other value makes it a target, overriding the
                // catalog flag.
                if (card.Controller is Controller)
                {
                    Controller controller = card.Controller as Controller;
                    string portFullIdentifier = string.Format("{0}{1}", card.Slot, portInfo.Identifier);
                    if (controller.OnboardPortConfiguration.ContainsKey(portFullIdentifier))
                    {
                        isTarget = controller.OnboardPortConfiguration[portFullIdentifier].Equals("Initiator") ? false : true;
                    }
                }
                CardBuilder.MakeAndAttachPort(card, portInfo, isTarget);
            }
        }

        /// <summary>
        /// Groups each mapped system's external shelves into stacks according to their
        /// ImportedChannel. That value is read as a comma-delimited dictionary keyed by controller
        /// system ID, whose values hold "in|out" port names. Each new stack is remembered under the
        /// primary controller's channel string.
        /// </summary>
        public void CreateStacks(Dictionary<StorageSystemRow, StorageSystem> storageSystemMap)
        {
            foreach (StorageSystem storageSystem in model.StorageSystems)
            {
                if (storageSystemMap.ContainsValue(storageSystem))
                {
                    StorageSystemRow storageSystemPM = storageSystemMap.Where(s => s.Value.Equals(storageSystem)).First().Key;
                    String primaryControllerSystemId = string.Empty;
                    String partnerControllerSystemId = string.Empty;
                    Dictionary<string, Stack> portsStacksRelation = new Dictionary<string, Stack>();

                    // The first controller is taken as primary, and the last one as partner only
                    // when there are two or more; this assumes at least one controller.
                    Controller primaryController = storageSystem.Controllers.First();
                    Controller partnerController = null;
                    primaryControllerSystemId = primaryController.ImportedSystemID;

                    if (storageSystem.Controllers.Count > 1)
                    {
                        partnerController = storageSystem.Controllers.Last();
                        partnerControllerSystemId = partnerController.ImportedSystemID;
                    }

                    // Embedded shelves are left out. Ordering by the ImportedChannel string makes
                    // the grouping the same from run to run.
                    foreach (Shelf shelf in storageSystem.Shelves.Where(s => !s.IsEmbedded).OrderBy(s => s.ImportedChannel))
                    {
                        CommaDelimitedDictionary importedChannel = new CommaDelimitedDictionary(shelf.ImportedChannel);

                        string primaryPorts = string.Empty;
                        string partnerPorts = string.Empty;

                        if (primaryControllerSystemId != null && importedChannel.ContainsKey(primaryControllerSystemId))
                        {
                            primaryPorts = importedChannel[primaryControllerSystemId];
                        }
                        if (partnerControllerSystemId != null && importedChannel.ContainsKey(partnerControllerSystemId))
                        {
                            partnerPorts = importedChannel[partnerControllerSystemId];
                        }
                        // A shelf joins an existing stack when any of its primary ports appears in
                        // a stored key and no shelf with the same number is already in that stack.
                        // The stack is remapped only if some of its channels are still unset.
                        Stack existingStack = CheckIfStackIsCreatedForShelfImportedChannel(primaryControllerSystemId, portsStacksRelation, shelf, importedChannel);
                        if (existingStack != null && existingStack.Shelves.Where(s => s.Number.Equals(shelf.Number)).Count() == 0)
                        {
                            shelf.Stack = existingStack;
                            if (StackChannelsAreNotMappedProperly(partnerControllerSystemId, existingStack))
                            {
                                MapStackWithPorts(existingStack, primaryPorts, partnerPorts, primaryController, partnerController, storageSystemPM);
                            }
                        }
                        else if (primaryControllerSystemId != null && importedChannel.ContainsKey(primaryControllerSystemId) && !string.IsNullOrEmpty(importedChannel[primaryControllerSystemId]) && !portsStacksRelation.ContainsKey(importedChannel[primaryControllerSystemId]))
                        {
                            Stack stack = new Stack() { StorageSystem = storageSystem, Type = ExtendsShelfRow.GetConnectionType(shelf.ShelfModelIfKnown) };
                            portsStacksRelation.Add(importedChannel[primaryControllerSystemId], stack);
                            shelf.Stack = stack;
                            MapStackWithPorts(stack, primaryPorts, partnerPorts, primaryController, partnerController, storageSystemPM);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns true when a needed channel is still null. With a partner all four channels are
        /// needed; without one only ChannelAIn and ChannelBOut are needed, since those are the only
        /// channels the primary controller fills.
        /// </summary>
        private bool StackChannelsAreNotMappedProperly(string partnerControllerSystemId, Stack existingStack)
        {
            return !string.IsNullOrEmpty(partnerControllerSystemId) ? 
                existingStack.ChannelAIn == null || existingStack.ChannelAOut == null || existingStack.ChannelBIn == null || existingStack.ChannelBOut == null : 
                existingStack.ChannelAIn == null || existingStack.ChannelBOut == null;
        }

        /// <summary>
        /// Splits the controller's channel value on '|' and returns the stack stored under the
        /// first key that contains any of the tokens. For example, the value "0a|0b" matches the
        /// key "0a|0c" through the token "0a". Returns null when the ID is empty or missing or
        /// nothing matches.
        /// </summary>
        private Stack CheckIfStackIsCreatedForShelfImportedChannel(string controllerSystemId, Dictionary<string, Stack> portsStacksRelation, Shelf shelf, CommaDelimitedDictionary importedChannel)
        {
            if (!string.IsNullOrEmpty(controllerSystemId) && importedChannel.ContainsKey(controllerSystemId))
            {
                string[] portsDelimited = importedChannel[controllerSystemId].Split(new char[] { '|' });
                foreach (string port in portsDelimited)
                {
                    var stackPair = from pair in portsStacksRelation
                                    where pair.Key.Contains(port)
                                    select pair;
                    if (stackPair.Count() > 0)
                    {
                        return stackPair.FirstOrDefault().Value;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Splits each side's "in|out" string, so "0a|0d" gives in "0a" and out "0d", while a
        /// single token leaves out empty. The primary's in and out go to ChannelAIn and
        /// ChannelBOut, and the partner's go to ChannelBIn and ChannelAOut.
        /// </summary>
        private void MapStackWithPorts(Stack stack, string primaryPorts, string partnerPorts, Controller primaryController, Controller partnerController, StorageSystemRow storageSystemPM)
        {
            string primaryPortsIn = string.Empty;
            string primaryPortsOut = string.Empty;
            string partnerPortsIn = string.Empty;
            string partnerPortsOut = string.Empty;

            String[] primaryTokens = primaryPorts.Split(new char[] { '|' });
            primaryPortsIn = primaryTokens[0];
            if (primaryTokens.Length > 1)
            {
                primaryPortsOut = primaryTokens[1];
            }
            if (!string.IsNullOrEmpty(partnerPorts))
            {
                String[] partnerTokens = partnerPorts.Split(new char[] { '|' });
                partnerPortsIn = partnerTokens[0];
                if (partnerTokens.Length > 1)
                {
                    partnerPortsOut = partnerTokens[1];
                }
            }

            AssignChannel(stack, primaryController, primaryPortsIn, "ChannelAIn", storageSystemPM);
            AssignChannel(stack, primaryController, primaryPortsOut, "ChannelBOut", storageSystemPM);
            // Partner channels are skipped when there is no partner controller or the system is a
            // fabric MetroCluster.
            if (partnerController != null && !storageSystemPM.IsFabricMetroCluster)
            {
                AssignChannel(stack, partnerController, partnerPortsIn, "ChannelBIn", storageSystemPM);
                AssignChannel(stack, partnerController, partnerPortsOut, "ChannelAOut", storageSystemPM);
            }
        }

        /// <summary>
        /// An empty port name does nothing. A name containing ':' is resolved as a switch and port
        /// through a bridge; any other name is matched against the controller's port names.
        /// </summary>
        private void AssignChannel(Stack stack, Controller controller, string portName, string channelPropertyName, StorageSystemRow storageSystemPM)
        {
            if (!string.IsNullOrEmpty(portName))
            {
                PhysicalBlockPort port = null;
                if (portName.Contains(":"))
                {
                    port = GetBridgeConnectingPort(portName, storageSystemPM);
                }
                else
                {
                    port = (controller.Ports.Where(p => p.Name.Equals(portName)).FirstOrDefault() as PhysicalBlockPort);
                }
                // When no port is found, or the property name matches no case, the stack keeps
                // whatever channel value it already had.
                if (port != null)
                {
                    switch (channelPropertyName)
                    {
                        case "ChannelAIn":
                            stack.ChannelAIn = port;
                            break;
                        case "ChannelBIn":
                            stack.ChannelBIn = port;
                            break;
                        case "ChannelAOut":
                            stack.ChannelAOut = port;
                            break;
                        case "ChannelBOut":
                            stack.ChannelBOut = port;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Splits "switch:port" on ':' and finds the system's bridge row cabled to that switch
        /// port. It then finds the model bridge whose name equals that row's serial number and
        /// returns its "SAS A" port whose type has both the Block and SAS flags.
        /// </summary>
        private PhysicalBlockPort GetBridgeConnectingPort(string switchDetails, StorageSystemRow storageSystemPM)
        {
            string[] tokens = switchDetails.Split(new char[] { ':' });
            string switchName = tokens[0].ToString();
            string switchPort = tokens[1].ToString();
            BridgeRow bridgePM = storageSystemPM.GetBridgeRows().Where(b => b.ConnectedToSwitch.Equals(switchName) && b.SwitchPort.Equals(switchPort)).FirstOrDefault();
            if (bridgePM != null)
            {
                // First throws when the model holds no bridge with the row's serial number; a null
                // return happens only when no bridge row matches.
                Bridge associatedBridge = this.model.OfType<Bridge>().Where(b => b.Name.Equals(bridgePM.SerialNumber)).First();
                PhysicalBlockPort port = associatedBridge.Cards.SelectMany(c => c.Ports).OfType<PhysicalBlockPort>().Where(p => p.Type.HasFlag(PortType.Block | PortType.SAS)).Where(p => p.Name == "SAS A").FirstOrDefault();
                return port;
            }
            return null;
        }

        /// <summary>
        /// Handles only fabric MetroCluster systems, narrowing each map to the current system's ID.
        /// Sites are set in dependency order: controllers first, then switches and bridges, which
        /// copy their switch's site, and then shelves.
        /// </summary>
        public void CorrectMissingMetroClusterConfiguration(Dictionary<StorageSystemRow, StorageSystem> storageSystemMap, Dictionary<ControllerRow, Controller> controllerMap, Dictionary<SwitchRow, Switch> switchMap, Dictionary<BridgeRow, Bridge> bridgeMap, Dictionary<ShelfRow, Shelf> shelfMap)
        {
            foreach (KeyValuePair<StorageSystemRow, StorageSystem> pair in storageSystemMap)
            {
                if (pair.Key.IsFabricMetroCluster)
                {
                    Dictionary<ControllerRow, Controller> systemControllerMap = controllerMap.Where(c => c.Key.StorageSystemId.Equals(pair.Key.StorageSystemId)).ToDictionary(c => c.Key, c => c.Value);
                    Dictionary<SwitchRow, Switch> systemSwitchMap = switchMap.Where(s => s.Key.ControllerRow.StorageSystemId.Equals(pair.Key.StorageSystemId)).ToDictionary(s => s.Key, s => s.Value);
                    Dictionary<BridgeRow, Bridge> systemBridgeMap = bridgeMap.Where(b => b.Key.StorageSystemId.Equals(pair.Key.StorageSystemId)).ToDictionary(b => b.Key, b => b.Value);

                    this.AssignSiteToController(systemControllerMap);
                    this.AssignSiteToSwitch(systemControllerMap, systemSwitchMap);
                    this.AssignSiteAndModelToBridge(systemBridgeMap, systemSwitchMap);
                    // The shelf step receives the full switch map rather than the per-system one,
                    // so a switch name in a shelf's channel can match a switch from any system.
                    this.AssignSiteToShelves(switchMap, shelfMap.Where(s => s.Key.StorageSystemId.Equals(pair.Key.StorageSystemId)).ToDictionary(s => s.Key, s => s.Value));

                    MetroClusterBuilder builder = new MetroClusterBuilder(pair.Value);

                    // The FC-VI card, the missing switch ports and the controller cables come
                    // before the bridge cables, because bridge cabling looks up switch ports by
                    // identifier.
                    AddFCVICardForFMCIfMissing(pair.Value, builder);
                    AddMissingSwitchPortConnectedToBridge(systemBridgeMap);
                    AddCableBetweenControllerAndSwitch(systemSwitchMap);
                    builder.BuildISLCable("4");
                    AddCableBetweenSwitchAndBridge(pair.Value, systemSwitchMap, systemBridgeMap);
                }
            }
        }

        private void AddMissingSwitchPortConnectedToBridge(Dictionary<BridgeRow, Bridge> systemBridges)
        {
            foreach (KeyValuePair<BridgeRow, Bridge> pair in systemBridges)
            {
                FindSwitchAndAddPortIfNotExist(pair.Key);
            }
        }

        /// <summary>
        /// Finds the switch by the name the bridge row gives and checks only its first card. If
        /// that card has no port with the bridge's SwitchPort identifier, a port is added; First
        /// throws when the switch has no cards.
        /// </summary>
        private void FindSwitchAndAddPortIfNotExist(BridgeRow bridgeRow)
        {
            Switch associatedSwitch = model.Switches.Where(s => s.Name.Equals(bridgeRow.ConnectedToSwitch)).FirstOrDefault();
            if (associatedSwitch != null)
            {
                Card card = associatedSwitch.Cards.First();
                if (card.Ports.Where(p => p.PortIdentifier.Equals(bridgeRow.SwitchPort)).Count() == 0)
                {
                    AddPortsToCard(card, bridgeRow.SwitchPort);
                }
            }
        }

        /// <summary>
        /// Makes a Block and Fibre Channel port on the given card, with the given identifier.
        /// </summary>
        private void AddPortsToCard(Card card, string port)
        {
            PhysicalBlockPort newPort = new PhysicalBlockPort();
            newPort.Card = card;
            newPort.Type = PortType.Block | PortType.FibreChannel;
            newPort.PortIdentifier = port;
        }

        /// <summary>
        /// Gives every bridge the same catalog switch row, the first whose SwitchType is
        /// "FC-Bridge". Each bridge takes its site from the switch named by its ConnectedToSwitch;
        /// First throws when no such switch is in the map.
        /// </summary>
        private void AssignSiteAndModelToBridge(Dictionary<BridgeRow, Bridge> bridgeMap, Dictionary<SwitchRow, Switch> switchMap)
        {
            DM.SwitchRow switchModel = LazyDataManagerLoader.DataManager.Switch.Where(s => s.SwitchType == "FC-Bridge").First();
            foreach (BridgeRow bridge in bridgeMap.Keys)
            {
                Switch associatedController = switchMap.Where(pair => pair.Key.Name.Equals(bridge.ConnectedToSwitch)).First().Value;
                bridgeMap[bridge].Site = associatedController.GetSite();
                bridgeMap[bridge].SwitchModelIfKnown = switchModel;
            }
        }

        /// <summary>
        /// A switch takes its site from the controller of its controller row, or gets null when it
        /// has none. The indexer throws when that controller row is not in the map.
        /// </summary>
        private void AssignSiteToSwitch(Dictionary<ControllerRow, Controller> controllerMap, Dictionary<SwitchRow, Switch> switchMap)
        {
            if (switchMap != null)
            {
                foreach (SwitchRow switchRow in switchMap.Keys)
                {
                    switchMap[switchRow].Site = switchRow.ControllerRow != null ? controllerMap[switchRow.ControllerRow].GetSite() : null;
                }
            }
        }

        private void AssignSiteToShelves(Dictionary<SwitchRow, Switch> switchMap, Dictionary<ShelfRow, Shelf> shelfMap)
        {
            foreach (ShelfRow shelf in shelfMap.Keys)
            {
                Shelf s = shelfMap[shelf];
                AssignSiteToShelfIfFMC(switchMap, shelf, s);
            }
        }

        /// <summary>
        /// The first controller in the map's enumeration order is named "local site" and every
        /// later one "remote site". Each controller gets its own Site instance, so the result
        /// depends on the order of the map.
        /// </summary>
        private void AssignSiteToController(Dictionary<ControllerRow, Controller> controllerMap)
        {
            int counter = 0;
            foreach (ControllerRow controllerRow in controllerMap.Keys)
            {
                counter++;
                string siteName = counter == 1 ? "local site" : "remote site";
                controllerMap[controllerRow].Site = new Site() { Name = siteName };
            }
        }

        /// <summary>
        /// The FC-VI card and its cable are added only when no card on any of the system's
        /// controllers has a description containing "FC/VI".
        /// </summary>
        private void AddFCVICardForFMCIfMissing(StorageSystem storageSystem, MetroClusterBuilder builder)
        {
            int fcviCardCount = storageSystem.Controllers.SelectMany(c => c.Cards).Where(card => card.Description != null && card.Description.Contains("FC/VI")).Count();
            if (fcviCardCount == 0)
            {
                builder.WithFCVICard();
                builder.BuildFCVICable("0");
            }
        }

        /// <summary>
        /// Each switch row's Ports are read as a dictionary from controller port name to switch
        /// port identifier. The controller is the one whose imported serial number matches the
        /// switch row's controller row.
        /// </summary>
        private void AddCableBetweenControllerAndSwitch(Dictionary<SwitchRow, Switch> switchMap)
        {
            CableBuilder cableBuilder = new CableBuilder(model);
            foreach (KeyValuePair<SwitchRow, Switch> pair in switchMap)
            {
                Switch scenarioSwitch = pair.Value;
                SwitchRow switchRow = pair.Key;
                CommaDelimitedDictionary portConnection = new CommaDelimitedDictionary(switchRow.Ports);
                foreach (KeyValuePair<string, string> port in portConnection)
                {
                    PhysicalPortBase connectedControllerPort = scenarioSwitch.StorageSystem.Controllers
                                                                        .Where(c => c.ImportedSerialNumber.Equals(switchRow.ControllerRow.ImportedSerialNumber))
                                                                        .First().Ports.OfType<PhysicalPortBase>().Where(p => p.Name.Equals(port.Key)).FirstOrDefault();
                    PhysicalPortBase connectedSwitchPort = scenarioSwitch.Ports.OfType<PhysicalPortBase>().Where(p => p.PortIdentifier.Equals(port.Value)).FirstOrDefault();

                    // Pairs where either port is missing are skipped. Competing cables are deleted
                    // first, so each port ends up with only the new cable.
                    if (connectedSwitchPort != null && connectedControllerPort != null)
                    {
                        cableBuilder.DeleteCompetingCables(connectedSwitchPort, connectedControllerPort);
                        CableBuilder.BuildCable(connectedSwitchPort, connectedControllerPort);
                    }
                }
            }
        }

        /// <summary>
        /// Changes only shelves of fabric MetroCluster systems. The channel is read with the first
        /// controller row's system ID, and the site is copied from the switch whose name matches.
        /// When no switch matches, the shelf's site is unchanged.
        /// </summary>
        private void AssignSiteToShelfIfFMC(Dictionary<SwitchRow, Switch> switchMap, ShelfRow shelf, Shelf s)
        {
            if (s.StorageSystem.IsFabricMetroCluster)
            {
                string switchName = GetSwitchNameFromShelfImportedChannel(shelf.StorageSystemRow.GetControllerRows().First().ImportedSystemID, shelf.ImportedChannel);
                if (!string.IsNullOrEmpty(switchName))
                {
                    var associatedSwitchCollection = from pair in switchMap
                                                     where pair.Key.Name.Equals(switchName)
                                                     select pair;
                    if (associatedSwitchCollection.Count() > 0)
                    {
                        KeyValuePair<SwitchRow, Switch> associatedSwitch = associatedSwitchCollection.First();
                        s.Site = associatedSwitch.Value.GetSite();
                    }
                }
            }
        }

        /// <summary>
        /// Returns the text before the first ':' of the system's channel value, so "fcsw1:3" gives
        /// "fcsw1". It returns an empty string when the ID is missing or the value has no ':'.
        /// </summary>
        private string GetSwitchNameFromShelfImportedChannel(string systemId, string shelfImportedChannel)
        {
            CommaDelimitedDictionary importedChannel = new CommaDelimitedDictionary(shelfImportedChannel);
            if (importedChannel.ContainsKey(systemId))
            {
                string switchNameWithPort = importedChannel[systemId].ToString();
                if (switchNameWithPort.Contains(":"))
                {
                    string[] tokens = switchNameWithPort.Split(new char[] { ':' });
                    return tokens[0].ToString();
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Cables each bridge to the switch port its row names; First throws when the model has no
        /// switch of that name.
        /// </summary>
        private void AddCableBetweenSwitchAndBridge(StorageSystem storageSystem, Dictionary<SwitchRow, Switch> switchMap, Dictionary<BridgeRow, Bridge> bridgeMap)
        {
            CableBuilder cableBuilder = new CableBuilder(model);
            foreach (KeyValuePair<BridgeRow, Bridge> pair in bridgeMap)
            {
                BridgeRow bridgePM = pair.Key;
                Bridge scenarioBridge = pair.Value;
                Switch connectedToSwitch = model.OfType<Switch>().Where(s => s.Name.Equals(bridgePM.ConnectedToSwitch)).First();
                PhysicalPortBase connectedSwitchPort = connectedToSwitch.Ports.OfType<PhysicalPortBase>().Where(p => p.PortIdentifier.Equals(bridgePM.SwitchPort)).FirstOrDefault();
                // Bridge port "1" is used unless some cable already ends on port "1" of this
                // bridge, in which case port "2" is used.
                string bridgePortIdentifier = "1";
                var existingCable = model.OfType<Cable>().Where(cable => (cable.Tail.PortIdentifier == bridgePortIdentifier || cable.Head.PortIdentifier == bridgePortIdentifier) && (cable.Tail.Controller == scenarioBridge || cable.Head.Controller == scenarioBridge));
                if (existingCable.Count() > 0)
                {
                    bridgePortIdentifier = "2";
                }
                PhysicalPortBase scenarioBridgePort = scenarioBridge.Cards.First().Ports.OfType<PhysicalPortBase>().Where(p => p.PortIdentifier.Equals(bridgePortIdentifier)).FirstOrDefault();
                // Competing cables on either port are deleted before the new cable is built. When
                // either port is missing, no cable is made.
                if (scenarioBridgePort != null && connectedSwitchPort != null)
                {
                    cableBuilder.DeleteCompetingCables(scenarioBridgePort, connectedSwitchPort);
                    CableBuilder.BuildCable(scenarioBridgePort, connectedSwitchPort);
                }
            }
        }
    }
}
