/*
 * Builds a switch from a DM switch row and gives it cards and ports. Slot 0 holds the embedded
 * ports, whose counts come from the switch row. Module cards take their counts from the
 * DataManager's SwitchModule table, looked up by description. New cards and ports are kept in no
 * local list; they are linked only through their Controller or Card property. Port identifiers
 * start at 0 for Brocade and at 1 otherwise. CreateSwitch, or the constructor taking a switch,
 * must supply Switch before the With methods run.
 */
using System;
using System.Linq;

using GaldaLor.Synergy.Data;
using GaldaLor.Synergy.Model.Things;

using PortType = GaldaLor.Synergy.CommonMath.PortType;

namespace GaldaLor.Synergy.Model.Building
{
    public class SwitchBuilder
    {
        #region Constructor
        public SwitchBuilder()
        {
            Switch = null;
        }

        public SwitchBuilder(Switch swtch)
        {
            Switch = swtch;
        } 
        #endregion

        #region Public Properties
        public Switch Switch { get; private set; }
        #endregion

        public SwitchBuilder CreateSwitch(ScenarioModel model, DM.SwitchRow switchModel)
        {
            // A new switch starts at rack 0, position 0.
            var newSwitch = new Switch {
                Model = model,
                Manufacturer = switchModel.Manufacturer,
                SwitchModel = switchModel,
                Type = DetermineSwitchType(switchModel),
                RackNumber = 0,
                PositionInRack = 0
            };

            Switch = newSwitch;
            // Runs after Switch is set, because WithEmbeddedPort reads Switch.SwitchModel.
            WithEmbeddedPort();

            return this;
        }

        public void WithSwitchModule(int slot, string moduleDescription)
        {
            var switchModule = new Card { Controller = Switch, Slot = slot, Description = moduleDescription };
            AddPortToSwitchModule(switchModule);
        }

        public void WithEmbeddedPort()
        {
            if (Switch.SwitchModel != null)
            {
                var portStartIndex = DeterminePortStartIndex(Switch.SwitchModel.Manufacturer);
                // SingleOrDefault throws if more than one card sits in slot 0. A second call
                // reuses and clears the existing slot-0 card instead of creating another.
                var currentCard = Switch.Cards.Where(c => c.Slot == 0).SingleOrDefault();

                if (currentCard == null)
                {
                    currentCard = new Card { Controller = Switch, Slot = 0, Description = "Embedded Ports" };
                }
                else
                {
                    currentCard.Clear();
                }

                var ethPortCount = Switch.SwitchModel.EthPortCount;
                var fcPortCount  = Switch.SwitchModel.FCPortCount;

                AddPortsToCard(currentCard, ethPortCount, fcPortCount, portStartIndex);
            }
        }

        public void AddPortToSwitchModule(Card switchModule)
        {
            // This reads SwitchModel.Manufacturer without the null check WithEmbeddedPort makes,
            // so Switch needs a model here.
            var portStartIndex = DeterminePortStartIndex(Switch.SwitchModel.Manufacturer);

            if (switchModule.Description != null)
            {
                var modules = LazyDataManagerLoader.DataManager.SwitchModule;
                // A null description, or one that matches no SDS_ModelName, leaves the card's
                // ports as they are.
                var swtchModule = modules.Where(swt => swt.SDS_ModelName == switchModule.Description).FirstOrDefault();

                if (swtchModule != null)
                {
                    var ethPortCount = swtchModule.EthPortCount;
                    var fcPortCount  = swtchModule.FCPortCount;
                    // The ports are copied with ToList first, so deleting them does not disturb
                    // this loop.
                    switchModule.Ports.ToList().ForEach(port => { port.Delete(); });

                    AddPortsToCard(switchModule, ethPortCount, fcPortCount, portStartIndex);
                }
            }
        }

        private static void AddPortsToCard(Card card, int ethPortCount, int fcportCount, int startIndex)
        {
            AddPorts(card, ethPortCount, PortType.Network, startIndex);
            // Both types start at the same index: a non-Brocade card with two Ethernet and two FC
            // ports gets network ports 1 and 2 and block ports 1 and 2.
            AddPorts(card, fcportCount, PortType.Block, startIndex);
        }

        // idx = startIndex to fit current manufacturer port starting number
        private static void AddPorts(Card card, int count, PortType type, int startIdx)
        {
            if (type == PortType.Network)
            {
                // Count 4 with startIdx 1 gives identifiers 1 to 4; a count of 0 adds no ports.
                for (int idx = startIdx; idx < (count + startIdx); idx++)
                {
                    var port = new PhysicalNetworkPort
                    {
                        Card = card,
                        Type = PortType.Network,
                        PortIdentifier = idx.ToString()
                    };
                }
            }
            else if (type == PortType.Block)
            {
                for (int idx = startIdx; idx < (count + startIdx); idx++)
                {
                    var port = new PhysicalBlockPort
                    {
                        Card = card,
                        Type = PortType.Block,
                        PortIdentifier = idx.ToString()
                    };
                }
            }
        }

        public static Switch.SwitchType DetermineSwitchType(DM.SwitchRow switchModel)
        {
            if (switchModel.SwitchType == "FC")
                return Switch.SwitchType.FIBER_CHANNEL;

            if (switchModel.SwitchType == "Ethernet")
                return Switch.SwitchType.ETHERNET;

            if (switchModel.SwitchType == "FC/Ethernet Combo")
                return Switch.SwitchType.BOTH;

            // Any other value, null included, falls back to FIBER_CHANNEL; all comparisons are
            // exact and case-sensitive.
            return Switch.SwitchType.FIBER_CHANNEL;
        }

        public static int DeterminePortStartIndex(string manufacturer)
        {
            // Exact, case-sensitive match; any other manufacturer numbers its ports from 1.
            if (manufacturer == "Brocade")
                return 0;

            return 1;
        }
    }
}
