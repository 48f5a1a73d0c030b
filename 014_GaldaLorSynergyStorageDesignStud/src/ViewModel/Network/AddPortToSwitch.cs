/*
 * Gives a switch or a switch module a fresh set of ports, with the Ethernet and Fibre Channel
 * counts taken from the switch's model or from the catalogue row matching the module's name. Both
 * public methods end in AddPortsToCard, which creates the Ethernet ports first and then the block
 * ports. Each kind is numbered from 1 on its own, so an Ethernet port and a block port can share
 * an identifier. A new port is tied to its card only by setting its Card property.
 */
using System;
using System.Linq;
using GaldaLor.Synergy;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Data;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Network
{
    public static class AddPortToSwitch
    {
        public static void AddEmbeddedPort(Switch swtch)
        {
            // A switch with no model gets no card and no ports.
            if (swtch.SwitchModel != null)
            {
                // SingleOrDefault throws if more than one card sits in slot 0.
                Card card = swtch.Cards.Where(c => c.Slot == 0).SingleOrDefault();
                if (card == null)
                {
                    card = new Card { Controller = swtch, Slot = 0, Description = "Embedded Ports" };
                }
                else
                {
                    card.Clear();
                }
                int EthPortCount = swtch.SwitchModel.EthPortCount;
                int FCPortCount = swtch.SwitchModel.FCPortCount;
                AddPortsToCard(card, EthPortCount, FCPortCount);
            }
        }

        public static void AddPortToSwitchModule(Card switchModule)
        {
            if (switchModule.Description != null)
            {
                // The module's Description is matched against the catalogue model name, and the
                // first match wins. If nothing matches, the existing ports are left as they are.
                DM.SwitchModuleRow switchModuleRow = LazyDataManagerLoader.DataManager.SwitchModule.Where(swt => swt.SDS_ModelName == switchModule.Description).FirstOrDefault();
                if (switchModuleRow != null)
                {

                    int EthPortCount = switchModuleRow.EthPortCount;
                    int FCPortCount = switchModuleRow.FCPortCount;
                    // ToList takes a snapshot first, so the deletes do not run against the live
                    // sequence.
                    switchModule.Ports.ToList().ForEach(port => port.Delete());

                    AddPortsToCard(switchModule, EthPortCount, FCPortCount);
                }

            }
        }

        private static void AddPortsToCard(Card card, int ethPortCount, int fcportCount)
        {
            AddPorts(card, ethPortCount, PortType.Ethernet);
            AddPorts(card, fcportCount, PortType.Block);
        }

        /// <summary>
        /// A zero or negative count creates nothing, and so does any type other than Physical or
        /// Block.
        /// </summary>
        private static void AddPorts(Card card, int count, PortType type)
        {
            if (type == PortType.Ethernet)
            {
                // For example, a count of 3 gives identifiers "1", "2" and "3".
                for (int i = 1; i <= count; i++)
                {
                    PhysicalNetworkPort physicalPort = new PhysicalNetworkPort();
                    physicalPort.Card = card;
                    physicalPort.Type = PortType.Ethernet;
                    physicalPort.PortIdentifier = i.ToString();

                }
            }
            else if (type == PortType.Block)
            {
                for (int i = 1; i <= count; i++)
                {
                    PhysicalBlockPort blockPorts = new PhysicalBlockPort();
                    blockPorts.Card = card;
                    blockPorts.Type = PortType.Block;
                    blockPorts.PortIdentifier = i.ToString();

                }
            }
        }

          
    }



}
