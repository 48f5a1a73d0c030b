/*
 * Decides which controller block ports feed a stack's shelf channels and which controller ports
 * are cabled to each FC bridge the stack uses. The destinations are the storage system's
 * controllers, two ports each. Ports from FindComplementPorts are preferred; otherwise the first
 * entry of the ports map supplies the A-side ports and the last entry supplies the matching B-side
 * ports.
 */
namespace GaldaLor.Synergy.Model.Building
{
    using GaldaLor.Synergy.CommonMath;
    using GaldaLor.Synergy.Model.Things;
    using GaldaLor.Synergy.Core.ModelSupport;
    using System.Collections.Generic;
    using System.Linq;

    public class GeneralShelfMapper : ShelfMapperBase
    {
        private const int PortRequiredPerController = 2;

        public GeneralShelfMapper(StorageSystem system)
            : base(system)
        {
        }

        protected override IEnumerable<IHaveCards> GetControllersOrSwitches(Stack stack)
        {
            return stack.StorageSystem.Controllers;
        }

        protected override int PortRequiredPerDestination
        {
            get { return PortRequiredPerController; }
        }

        protected override void MapPortToShelfModule(Stack stack, Dictionary<IHaveCards, IEnumerable<PhysicalBlockPort>> portsMap)
        {
            // With a single controller, channel A in and channel B out both come from its port
            // list: the first and the last port.
            if (!System.HasTwoControllers)
            {
                stack.ChannelAIn = portsMap.First().Value.First();
                stack.ChannelBOut = portsMap.First().Value.Last();
                return;
            }
            IEnumerable<PhysicalBlockPort> complementPorts = FindComplementPorts(portsMap);
            if (complementPorts.Count() > 0)
            {
                stack.ChannelAIn = complementPorts.First();
                if (complementPorts.Count() > 1)
                {
                    stack.ChannelBOut = complementPorts.Last();
                }
                else
                {
                    // With only one complement port, channel B out is the first other port on the
                    // first controller, so A in and B out never share a port.
                    stack.ChannelBOut = portsMap.First().Value.Where(p => p != stack.ChannelAIn).First();
                }
            }
            else
            {
                stack.ChannelAIn = portsMap.First().Value.First();
                stack.ChannelBOut = portsMap.First().Value.Where(p => p != stack.ChannelAIn).First();
            }

            // The second controller mirrors the first by port name, so B in uses the same-named
            // port as A in; if there is no match, its first port is used.
            stack.ChannelBIn = portsMap.Last().Value.Where(p => p.Name == stack.ChannelAIn.Name).SingleOrDefault();
            if (stack.ChannelBIn == null)
                stack.ChannelBIn = portsMap.Last().Value.First();

            // A out mirrors B out by name; the fallback skips B in, so the two channels on the
            // second controller differ.
            stack.ChannelAOut = portsMap.Last().Value.Where(p => p.Name == stack.ChannelBOut.Name).SingleOrDefault();
            if (stack.ChannelAOut == null)
                stack.ChannelAOut = portsMap.Last().Value.Where(p => p != stack.ChannelBIn).First();
        }

        protected override void MapPortToFCBridge(Stack stack, Dictionary<IHaveCards, IEnumerable<PhysicalBlockPort>> portsMap)
        {
            IEnumerable<Bridge> usingBridges = stack.FindBridgeUsedByStack();
            CableBuilder _cableBuilder = new CableBuilder((ScenarioModel)stack.Model);

            int bridgeIndex = 0;
            // bridgeIndex counts the bridges in order. Bridge 0 takes complement port 0 or port 0 of each
            // controller, bridge 1 takes index 1, and so on.
            foreach(Bridge bridge in usingBridges)
            {
                IEnumerable<PhysicalPortBase> bridgePorts = bridge.Cards.SelectMany(c => c.Ports.Where(p => p.Type.HasFlag(PortType.FibreChannel))) ;
                // A bridge without exactly two FC ports ends the method, so later bridges are left
                // as they are.
                if (bridgePorts.Count() != PortRequiredPerController)
                {
                    return;
                }

                _cableBuilder.UnMapPort(bridgePorts.ElementAt(0));
                _cableBuilder.UnMapPort(bridgePorts.ElementAt(1));
                IEnumerable<PhysicalBlockPort> complementPorts = FindComplementPorts(portsMap);
                // Example: with one complement port, bridge 0 takes this branch, but bridge 1
                // falls to the else branch and uses port index 1 of the first and last controller.
                if (complementPorts.Count() > bridgeIndex)
                {
                    PhysicalBlockPort complementPort = complementPorts.ElementAt(bridgeIndex);
                    CableBuilder.BuildCable(complementPort, bridgePorts.ElementAt(0));
                    KeyValuePair<IHaveCards, IEnumerable<PhysicalBlockPort>> pair = portsMap.Last();
                    // First() requires the last controller to have a port with the complement
                    // port's name.
                    PhysicalBlockPort samePort = pair.Value.Where(p => p.Name == complementPort.Name).First();
                    CableBuilder.BuildCable(samePort, bridgePorts.ElementAt(1));
                }
                else
                {
                    KeyValuePair<IHaveCards, IEnumerable<PhysicalBlockPort>> pair = portsMap.First();
                    CableBuilder.BuildCable(pair.Value.ElementAt(bridgeIndex), bridgePorts.ElementAt(0));
                    CableBuilder.BuildCable(portsMap.Last().Value.ElementAt(bridgeIndex), bridgePorts.ElementAt(1));
                }
                ++bridgeIndex;

            }
        }
    }
}
