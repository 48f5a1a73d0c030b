/*
 * Decides which controller or switch ports may feed a stack, then hands them to a subclass that
 * sets them as channel inputs or cables them to bridges. A set of taken ports is built from every
 * cable end and every stack channel mapping in the model. That set is checked whenever a port is
 * filtered, and UnFree adds ports to it as they are claimed. MapStackPorts is the entry point: it
 * resets the set, gathers destinations from the subclass, builds and checks the port map, then
 * dispatches on whether the stack is attached to a bridge.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Data;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Building
{
    public abstract class ShelfMapperBase
    {
        /// <summary>
        /// Ports counted as used; entries are only added, and the set is replaced as a whole by
        /// ResetCabledOrToBeCabled.
        /// </summary>
        private HashSet<IPort> cabledOrToBeCabled;
        protected readonly StorageSystem System;
        protected readonly ScenarioModel Model;

        protected abstract int PortRequiredPerDestination { get;}

        public ShelfMapperBase(StorageSystem system)
        {
            System = system;
            Model = (ScenarioModel)system.Model;
            ResetCabledOrToBeCabled();
        }

        public void MapStackPorts(Stack stack)
        {
            // The set is rebuilt on each call, so cables and mappings added since construction or
            // since the last call count as used.
            ResetCabledOrToBeCabled();
            var controllerOrSwitches = GetControllersOrSwitches(stack);
            var portsMap = PortsMapConsideredForStack(stack, controllerOrSwitches);
            // Bails out if a destination had no usable port and was left out of the map, or has
            // fewer than PortRequiredPerDestination. For example, two switches where one has no
            // usable port give a map of one entry against two destinations.
            if (portsMap.Count < controllerOrSwitches.Count() ||
                portsMap.Where(group => group.Value.Count() < PortRequiredPerDestination).Any())
                return;

            if (ExtendsStack.IsStackAttachedToBridge(stack))
                MapPortToFCBridge(stack, portsMap);
            else
                MapPortToShelfModule(stack, portsMap);
        }

        protected abstract IEnumerable<IHaveCards> GetControllersOrSwitches(Stack stack);

        protected void ResetCabledOrToBeCabled()
        {
            cabledOrToBeCabled = new HashSet<IPort>();
            FindAllCabledPorts();
            FindAllPortsMappedToShelf();
        }
        private void FindAllCabledPorts()
        {
            var cables = Model.OfType<Cable>();
            foreach (var cable in cables)
            {
                cabledOrToBeCabled.Add(cable.Head);
                cabledOrToBeCabled.Add(cable.Tail);
            }
        }
        private void FindAllPortsMappedToShelf()
        {
            var stacks = Model.OfType<Stack>();
            foreach (var stack in stacks)
            {
                UnFreeStackModulePorts(stack);
            }
        }

        protected bool IsPortFree(IPort port)
        {
            return !cabledOrToBeCabled.Contains(port);
        }

        protected void UnFree(IPort port)
        {
            // A null port is ignored, and a port already in the set is not added again.
            if (port != null && IsPortFree(port))
                cabledOrToBeCabled.Add(port);
        }

        public Cable BuildCable(IPort a, IPort b)
        {
            return CableBuilder.BuildCable(((PhysicalPortBase)a), ((PhysicalPortBase)b));
        }

        private IEnumerable<IPort> GetFreeComplement(IPort port, IEnumerable<IPort> consider)
        {
            // Matches another port with the same name that is still free; reference inequality,
            // not the name, excludes the port itself.
            return consider.Where(p => p != port &&
                                        p.Name == port.Name &&
                                        IsPortFree(p));
        }

        protected bool HasFreeComplement(IPort port, IEnumerable<IPort> consider)
        {
            return GetFreeComplement(port, consider).Count() > 0;
        }

        protected PortType GetControllerPortTypeForPortMappedToStack(Stack stack)
        {
            if (ExtendsStack.IsStackAttachedToBridge(stack))
                return PortType.SAS;

            // Bridge-attached stacks always use SAS; otherwise SAS-type stacks use
            // SerialAttachedSCSI ports and all others use SAS.
            return stack.Type == ShelfConnectionType.SAS ? PortType.SerialAttachedSCSI : PortType.SAS;
        }

        private IEnumerable<PhysicalBlockPort> PortsConsideredForStack(Stack stack, IHaveCards controllerOrswitch)
        {
            // Null tells PortsMapConsideredForStack to skip this switch, so switches are left out
            // for SAS-type stacks unless the stack is attached to a bridge.
            if (controllerOrswitch is Switch && stack.Type == ShelfConnectionType.SAS && !ExtendsStack.IsStackAttachedToBridge(stack))
                return null;

            // The query is deferred, so IsPortFree is checked again each time the result is
            // enumerated, and ports marked used later drop out.
            return controllerOrswitch.Cards.SelectMany(card => card.Ports.OfType<PhysicalBlockPort>())
                                           .Where(port => CanPortConsideredForStack(port, stack));
        }

        private bool CanPortConsideredForStack(PhysicalBlockPort port, Stack stack)
        {
            // Switch ports need only the SAS flag and to be free; controller ports must also be
            // initiators of the type chosen for the stack.
            if (port.Controller is Switch)
                return port.Type.HasFlag(PortType.SAS) && IsPortFree(port);

            return port.Controller is Controller &&
                   port.IsCurrentlyConfiguredAsAnInitiator() &&
                   port.Type.HasFlag(GetControllerPortTypeForPortMappedToStack(stack)) &&
                   IsPortFree(port);
        }

        public Dictionary<IHaveCards, IEnumerable<PhysicalBlockPort>> PortsMapConsideredForStack(Stack stack, IEnumerable<IHaveCards> controllerOrswitches)
        {
            Dictionary<IHaveCards, IEnumerable<PhysicalBlockPort>> dict = new Dictionary<IHaveCards, IEnumerable<PhysicalBlockPort>>();
            IEnumerable<PhysicalBlockPort> ports;
            foreach (var controllerOrSwitch in controllerOrswitches)
            {
                ports = PortsConsideredForStack(stack, controllerOrSwitch);
                // Destinations with no usable port are left out, which MapStackPorts detects by
                // comparing counts.
                if (ports == null || ports.Count() == 0)
                    continue;

                dict.Add(controllerOrSwitch, ports);
            }

            return dict;
        }

        private void UnFreeStackModulePorts(Stack stack)
        {
            // Ports already assigned as any stack's channel inputs count as taken, whether or not
            // they are cabled.
            foreach (var port in stack.AllChannelMappings.Values)
                UnFree(port);
        }

        protected IEnumerable<PhysicalBlockPort> FindComplementPorts(Dictionary<IHaveCards, IEnumerable<PhysicalBlockPort>> portsMap)
        {
            // Returns ports of the first entry whose name has a free twin in the last entry, and
            // middle entries are ignored. For example, first {P1, P2} and last {P2} yields {P2}.
            if (portsMap.Count > 1)
            {
                return portsMap.First()
                               .Value
                               .Where(p => HasFreeComplement(p, portsMap.Last().Value));
            }

            return new PhysicalBlockPort[0];
        }

        protected abstract void MapPortToShelfModule(Stack stack, Dictionary<IHaveCards, IEnumerable<PhysicalBlockPort>> portsMap);
        protected abstract void MapPortToFCBridge(Stack stack, Dictionary<IHaveCards, IEnumerable<PhysicalBlockPort>> portsMap);
    }
}
