/*
 * Builds FC-to-SAS bridge objects for a stack and wires them into the stack's channel slots. Only
 * FC stacks get bridges: two are made from the first switch row typed "FC-Bridge". Each bridge
 * gets a slot-0 embedded card holding Ethernet and FC ports counted from that switch model, plus
 * SAS ports "A" and "B". Each bridge's "SAS A" port then fills a channel slot on the stack. Any
 * existing channel mappings are cleared before building. Deleting removes the bridge the stack
 * uses and clears the same four slots.
 */
namespace GaldaLor.Synergy.Model.Building
{
    using System.Linq;
    using GaldaLor.Synergy.CommonMath;
    using GaldaLor.Synergy.Data;
    using static GaldaLor.Synergy.Data.DM;
    using GaldaLor.Synergy.Model.Things;

    public static class ATTOBridgeBuilder
    {
        public static void BuildATTOBridgeWithStack(Stack stack)
        {
            if (stack.AllChannelMappings.Count > 0)
            {
                ClearStackMapping(stack);
            }

            // First throws InvalidOperationException when no switch row has type "FC-Bridge", and
            // this happens even for non-FC stacks.
            var switchRow = LazyDataManagerLoader.DataManager.Switch.Where(s => s.SwitchType == "FC-Bridge").First();

            if (stack.Type == ShelfConnectionType.FC)
            {
                // Bridges take the site of the first shelf, or a null site when the stack has no
                // shelves.
                var site = stack.Shelves.Any() ? stack.Shelves.First().Site : null;
                for (int i = 1; i <= 2; i++)
                {
                    var bridge = CreateATTOBridge(stack.StorageSystem, site, switchRow);
                    bridge.Name = string.Format("ATTO_{0}_{1}", stack.ToString(), i);

                    var sasPort = bridge.Cards.SelectMany(c => c.Ports).OfType<PhysicalBlockPort>()
                        .Where(p => p.Type.HasFlag((PortType.SAS))).Where(p => p.Name == "SAS A").FirstOrDefault();

                    // With the slots cleared, the first bridge fills ChannelAIn and the second
                    // finds it set and fills ChannelBOut.
                    if (stack.ChannelAIn == null)
                    {
                        stack.ChannelAIn = sasPort;
                    }
                    else
                    {
                        stack.ChannelBOut = sasPort;
                    }
                }
            }
        }

        public static Bridge CreateATTOBridge(StorageSystem system, Site site, SwitchRow bridgeModel)
        {
            var bridge = new Bridge
            {
                SwitchModelIfKnown = bridgeModel,
                StorageSystem = system,
                Site = site,
                RackNumber = 0,
                PositionInRack = 0
            };

            // The embedded card is added only after SwitchModelIfKnown is set, because its port
            // counts are read from that model.
            bridge.WithEmbeddedPort();
            return bridge;
        }

        private static void WithEmbeddedPort(this Bridge bridge)
        {
            if (bridge != null)
            {
                // SingleOrDefault throws if the bridge already holds more than one card in slot 0;
                // an existing slot-0 card is emptied and refilled rather than duplicated.
                var card = bridge.Cards.Where(c => c.Slot == 0).SingleOrDefault();
                if (card == null)
                {
                    card = new Card()
                    {
                        Controller = bridge,
                        Slot = 0,
                        Description = "Embedded Ports"
                    };
                }
                else
                {
                    card.Clear();
                }

                // SwitchModelIfKnown is read without a null check, so a bridge with no known model
                // throws here.
                AddPorts(card, bridge.SwitchModelIfKnown.EthPortCount, PortType.Ethernet);
                AddPorts(card, bridge.SwitchModelIfKnown.FCPortCount, PortType.FibreChannel);
                
                AddSASPortToBridge(card, "A");
                AddSASPortToBridge(card, "B");
            }
        }

        /// <summary>
        /// Each port is linked to the card only through its Card property. Identifiers run from "1"
        /// to count, so a count of 0 or less adds nothing, and any type other than Ethernet or
        /// FibreChannel adds nothing.
        /// </summary>
        private static void AddPorts(Card card, int count, PortType type)
        {
            if (type == PortType.Ethernet)
            {
                for (int i = 1; i <= count; i++)
                {
                    var port = new PhysicalNetworkPort
                        {
                            Card = card,
                            Type = PortType.Ethernet,
                            PortIdentifier = i.ToString()
                        };
                }
            }
            else if (type == PortType.FibreChannel)
            {
                for (int i = 1; i <= count; i++)
                {
                    var port = new PhysicalBlockPort
                    {
                        Card = card,
                        Type = type,
                        PortIdentifier = i.ToString()
                    };
                }
            }
        }

        private static void ClearStackMapping(Stack stack)
        {
            stack.ChannelAIn = null;
            stack.ChannelAOut = null;
            stack.ChannelBIn = null;
            stack.ChannelBOut = null;
        }

        public static void DeleteBridgeAttachedToStack(Stack stack)
        {
            // Whatever FindBridgeUsedByStack returns is deleted before the four channel slots are
            // cleared.
            stack.FindBridgeUsedByStack().DeleteAll();

            ClearStackMapping(stack);
        }

        private static void AddSASPortToBridge(Card card, string portIdentifier)
        {
            var port = new PhysicalBlockPort
            {
                Card = card,
                Type = PortType.SAS,
                PortIdentifier = portIdentifier
            };
        }
    }
}
