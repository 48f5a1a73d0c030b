/*
 * Maps a stack's two input channels to ports on switches at the stack's site, needing one usable
 * port per switch. When the stack is attached to bridges, each bridge is rewired instead: its two
 * SAS ports are unmapped and its FC1 port is cabled to a switch port. The base class supplies the
 * port map, the complement-port search and the used-port set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Building
{
    public class FMCShelfMapper : ShelfMapperBase
    {
        private const int PortRequiredPerSwitch = 1;

        public FMCShelfMapper(StorageSystem system)
            : base(system)
        {
        }

        protected override IEnumerable<IHaveCards> GetControllersOrSwitches(Stack stack)
        {
            // A stack without shelves yields a null site, so only switches whose Site is also null
            // are returned.
            var site = stack.Shelves.Any() ? stack.Shelves.First().Site : null;
            return System.Switches.Where(s => s.Site == site);
        }

        protected override int PortRequiredPerDestination
        {
            get { return PortRequiredPerSwitch; }
        }

        protected override void MapPortToShelfModule(Stack stack, Dictionary<IHaveCards, IEnumerable<PhysicalBlockPort>> portsMap)
        {
            // Channels A and B come from the first and last entries of the map, so one destination
            // is not enough.
            if (portsMap.Count < 2)
                return;

            IEnumerable<PhysicalBlockPort> complementPorts = FindComplementPorts(portsMap);
            // A port name present on both ends is preferred: if the first switch has usable P1 and
            // P2 and the last switch has a free P2, then A is the first switch's P2 and B is the
            // last switch's P2.
            if (complementPorts.Count() > 0)
            {
                stack.ChannelAIn = complementPorts.First();
                stack.ChannelBIn = portsMap.Last()
                                      .Value
                                      .Where(p => p.Name == stack.ChannelAIn.Name)
                                      .SingleOrDefault();
            }
            else
            {
                // With no shared name, the first usable port of each end is taken.
                stack.ChannelAIn = portsMap.First().Value.First();
                stack.ChannelBIn = portsMap.Last().Value.First();
            }
        }

        protected override void MapPortToFCBridge(Stack stack, Dictionary<IHaveCards, IEnumerable<PhysicalBlockPort>> portsMap)
        {
            if (portsMap.Count < 2)
                return;
            var bridges = ExtendsStack.FindBridgeUsedByStack(stack);
            var builder = new CableBuilder((ScenarioModel)stack.Model);
            IEnumerable<PhysicalBlockPort> complementPorts = FindComplementPorts(portsMap);
            // The name is fixed once, before any port is marked used, and is then looked up on
            // every destination.
            string complementPortName = complementPorts.Count() > 0 ? complementPorts.First().Name : null;
            int i = 0;
            IEnumerable<PhysicalPortBase> physicalPortBases;
            PhysicalPortBase fc1;
            foreach (var bridge in bridges)
            {
                physicalPortBases = bridge.Cards.SelectMany(c => c.Ports.Where(p => p.Type.HasFlag(PortType.SAS)));
                // A bridge without exactly two SAS ports ends the whole mapping, and later bridges
                // are left untouched.
                if (physicalPortBases.Count() != 2)
                    return;
                // Unmap
                builder.UnMapPort(physicalPortBases.ElementAt(0));
                builder.UnMapPort(physicalPortBases.ElementAt(1));

                fc1 = physicalPortBases.Where(p => p.Name == "FC1").SingleOrDefault();


                // Bridges pair with destinations by position in enumeration order; a bridge past
                // the last destination is unmapped but gets no cable.
                if (portsMap.Count > i)
                {
                    // Map Controller to Bridge
                    if (complementPortName != null)
                    {
                        var consider = portsMap.ElementAt(i).Value;
                        var cablePortCtrl = consider.Where(p => p.Name == complementPortName).First();
                        CableBuilder.BuildCable(cablePortCtrl, fc1);
                        // Marking the port used removes it from later enumerations of the lazily
                        // filtered port lists.
                        UnFree(cablePortCtrl);
                    }
                    else
                    {
                        var cablePortCtrl = portsMap.ElementAt(i).Value.First();
                        CableBuilder.BuildCable(cablePortCtrl, fc1);
                        UnFree(cablePortCtrl);
                    }
                }
                i++;
            }
        }
    }
}
