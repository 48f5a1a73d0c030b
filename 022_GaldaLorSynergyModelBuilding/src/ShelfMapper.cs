/*
 * Builds a daisy chain of cables through a sequence of shelves and assigns controller ports to a
 * stack's four channel ends. Every search first rebuilds the set of ports that are taken. That set
 * holds ports already used by cables, ports already assigned to any stack's channels and ports in
 * any stack's channel mappings. Each port a search picks is added to the set at once, so one pass
 * never hands out the same port twice. MapShelves links each shelf's A and B outs to the next
 * shelf's ins and closes the ring back to the first shelf. MapStackPorts spreads a stack's channel
 * ends across one or two controllers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Data;

namespace GaldaLor.Synergy.Model.Building
{
    public class ShelfMapper
    {
        readonly StorageSystem system;
        /// <summary>
        /// Ports counted as taken. It stays null until ResetCabledOrToBeCabled runs, so the public
        /// port finders need MapShelves or MapStackPorts to have run first.
        /// </summary>
        HashSet<IPort> cabledOrToBeCabled;

        public ShelfMapper(StorageSystem system)
        {
            this.system = system;
        }

        /// <summary>
        /// The shelves are copied to a list first, so the loop is not enumerating Shelves while
        /// Delete runs.
        /// </summary>
        public void DeleteShelves()
        {
            system.Shelves.ToList().ForEach(s => s.Delete());
        }

        public static void BuildShelves(Stack stack)
        {
            new ShelfMapper(stack.StorageSystem).MapShelves(stack);
        }

        public void MapShelves(Stack stack)
        {
            MapShelves(stack.Shelves, stack.Model);
        }

        /// <summary>
        /// Rebuilds the taken set from scratch. Ports picked in an earlier call but never cabled or
        /// assigned to a stack therefore count as free again.
        /// </summary>
        private void ResetCabledOrToBeCabled(IModel model)
        {
            cabledOrToBeCabled = new HashSet<IPort>();
            FindAllCabledPorts(model);
            FindAllStackPorts(model);
        }

        private void FindAllCabledPorts(IModel model)
        {
            foreach (var cable in model.OfType<Cable>())
            {
                cabledOrToBeCabled.Add(cable.Head);
                cabledOrToBeCabled.Add(cable.Tail);
            }
        }

        /// <summary>
        /// Unassigned (null) channel ends are skipped by UnFree, so stacks mapped on only one
        /// controller still work.
        /// </summary>
        private void FindAllStackPorts(IModel model)
        {
            var stacks = model.OfType<Stack>();
            foreach (var stack in stacks)
            {
                UnFree(stack.ChannelAIn);
                UnFree(stack.ChannelAOut);
                UnFree(stack.ChannelBIn);
                UnFree(stack.ChannelBOut);

                foreach (var mappedPort in stack.AllChannelMappings.Values)
                {
                    UnFree(mappedPort);
                }
            }
        }

        private bool IsPortFree(IPort port)
        {
            return !cabledOrToBeCabled.Contains(port);
        }

        private void UnFree(IPort port)
        {
            if (port != null && IsPortFree(port))
            {
                cabledOrToBeCabled.Add(port);
            }
        }

        /// <summary>
        /// Each shelf gets an A-in, A-out, B-in and B-out port. For shelves S1, S2 and S3 the A
        /// cables run S1 to S2, S2 to S3 and S3 back to S1, and B follows the same path. A lone
        /// shelf is cabled from its own out to its own in. Passing the same shelf twice makes
        /// Dictionary.Add throw ArgumentException.
        /// </summary>
        public void MapShelves(IEnumerable<Shelf> shelves, IModel model)
        {
            var firstAIns = new Dictionary<Shelf, IPort>();
            var firstAOuts = new Dictionary<Shelf, IPort>();
            var firstBIns = new Dictionary<Shelf, IPort>();
            var firstBOuts = new Dictionary<Shelf, IPort>();

            ResetCabledOrToBeCabled(model);

            Shelf firstShelf = null;
            Shelf priorShelf = null;
            foreach (var shelf in shelves)
            {
                if (firstShelf == null)
                {
                    firstShelf = shelf;
                }
                // The four calls run in this order because each marks its port as taken. A
                // fallback for A-in can therefore consume a port that A-out would otherwise have
                // matched.
                firstAIns.Add(shelf, FindAppropriatePortOrFirstFree(shelf, "A", "In"));
                firstAOuts.Add(shelf, FindAppropriatePortOrFirstFree(shelf, "A", "Out"));
                firstBIns.Add(shelf, FindAppropriatePortOrFirstFree(shelf, "B", "In"));
                firstBOuts.Add(shelf, FindAppropriatePortOrFirstFree(shelf, "B", "Out"));

                if (priorShelf != null)
                {
                    if (firstAOuts.ContainsKey(priorShelf) && firstAIns.ContainsKey(shelf))
                    {
                        BuildCable(firstAOuts[priorShelf], firstAIns[shelf]);
                    }
                    if (firstBOuts.ContainsKey(priorShelf) && firstBIns.ContainsKey(shelf))
                    {
                        BuildCable(firstBOuts[priorShelf], firstBIns[shelf]);
                    }
                }

                priorShelf = shelf;
            }

            // Closes the ring: the last shelf's outs go to the first shelf's ins. Nothing is built
            // when there are no shelves.
            if (priorShelf != null)
            {
                if (firstAOuts.ContainsKey(priorShelf) && firstAIns.ContainsKey(firstShelf))
                {
                    BuildCable(firstAOuts[priorShelf], firstAIns[firstShelf]);
                }
                if (firstBOuts.ContainsKey(priorShelf) && firstBIns.ContainsKey(firstShelf))
                {
                    BuildCable(firstBOuts[priorShelf], firstBIns[firstShelf]);
                }
            }
        }

        /// <summary>
        /// A port matched by channel and direction is preferred. Otherwise any free port on any
        /// card of the shelf is used, or null when none is left.
        /// </summary>
        public IPort FindAppropriatePortOrFirstFree(Shelf shelf, string channel, string direction)
        {
            return FindAppropriatePort(shelf, channel, direction) ?? FindFirstFreePort(shelf.Cards);
        }

        /// <summary>
        /// Matching is by case-sensitive substring. A card whose description contains the channel
        /// letter qualifies, and so does any port whose name contains "In" or "Out". The first free
        /// match is claimed at once.
        /// </summary>
        public IPort FindAppropriatePort(Shelf shelf, string channel, string direction)
        {
            foreach (var card in shelf.Cards)
            {
                if (card.Description.Contains(channel))
                {
                    foreach (var port in card.Ports.OfType<PhysicalBlockPort>())
                    {
                        if (port.Name.Contains(direction) && !cabledOrToBeCabled.Contains(port))
                        {
                            cabledOrToBeCabled.Add(port);
                            return port;
                        }
                    }
                }
            }
            return null;
        }

        public IPort FindFirstFreePort(IEnumerable<Card> cards)
        {
            foreach (var card in cards)
            {
                foreach (var port in card.Ports.OfType<PhysicalBlockPort>())
                {
                    if (!cabledOrToBeCabled.Contains(port))
                    {
                        cabledOrToBeCabled.Add(port);
                        return port;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Both ports are cast to PhysicalPortBase, so any other IPort type throws
        /// InvalidCastException. A null port passes through as a null end.
        /// </summary>
        public Cable BuildCable(IPort a, IPort b)
        {
            return new Cable { Head = (PhysicalPortBase)a, Tail = (PhysicalPortBase)b };
        }

        /// <summary>
        /// A complement is a different, still-free port with exactly the same name, such as the
        /// same-named port on the other controller.
        /// </summary>
        private IEnumerable<IPort> GetFreeComplement(IPort port, IEnumerable<IPort> consider)
        {
            return consider.Where(p => p != port && p.Name == port.Name && IsPortFree(p));
        }

        private bool HasFreeComplement(IPort port, IEnumerable<IPort> consider)
        {
            return GetFreeComplement(port, consider).Count() > 0;
        }

        /// <summary>
        /// The free ports of the stack's connection type are grouped by controller. One controller
        /// needs at least one group, and two controllers need at least two groups. Every group
        /// needs two or more ports, or nothing is assigned.
        /// </summary>
        public void MapStackPorts(Stack stack)
        {
            ResetCabledOrToBeCabled(stack.Model);
            
            var portsMap = PortsConsideredForStack(stack).GroupBy(p => p.Controller).ToDictionary(group => group.Key, group => group.ToHashSet());

            var minimumPorts = system.HasTwoControllers? 2 : 1;

            if ((portsMap.Count < minimumPorts) || portsMap.Where(group => group.Value.Count() < 2).Any())
                return;

            // With one controller only A-in and B-out are set: the first and last ports of its
            // set. These differ because the set has at least two members.
            if (!system.HasTwoControllers)
            {
                stack.ChannelAIn = portsMap.First().Value.First();
                UnFree(stack.ChannelAIn);

                stack.ChannelBOut = portsMap.First().Value.Last();
                UnFree(stack.ChannelBOut);

                return;
            }
            else
            {
                // First, look for distinct complements
                var distinctPorts = portsMap.First().Value;
                // This sequence is lazy and is re-evaluated on every Count, First and Last. Its
                // result stays stable only because no port is marked taken until the end of the
                // method.
                var distinctPortsWithPartners = distinctPorts.Where(p => HasFreeComplement(p, portsMap.Last().Value));

                // Example: the first controller has free ports 0a and 0b, and the last has 0a and
                // 0c. Only 0a has a partner, so A-in becomes 0a and B-out becomes 0b on the first
                // controller. B-in is 0a on the last controller. No 0b is there, so A-out falls
                // back to 0c.
                if (distinctPortsWithPartners.Count() > 0)
                {
                    stack.ChannelAIn = distinctPortsWithPartners.First();
                    if (distinctPortsWithPartners.Count() > 1)
                    {
                        stack.ChannelBOut = distinctPortsWithPartners.Last();
                    }
                    else
                    {
                        stack.ChannelBOut = portsMap.First().Value.Where(p => p != stack.ChannelAIn).First();
                    }
                }
                else
                {
                    stack.ChannelAIn = portsMap.First().Value.First();
                    stack.ChannelBOut = portsMap.First().Value.Where(p => p != stack.ChannelAIn).First();
                }

                // B-in mirrors A-in by name on the other controller. SingleOrDefault throws
                // InvalidOperationException if that controller has two free ports with the same
                // name.
                stack.ChannelBIn = portsMap.Last().Value.Where(p => p.Name == stack.ChannelAIn.Name).SingleOrDefault();
                if (stack.ChannelBIn == null)
                {
                    stack.ChannelBIn = portsMap.Last().Value.First();
                }

                stack.ChannelAOut = portsMap.Last().Value.Where(p => p.Name == stack.ChannelBOut.Name).SingleOrDefault();
                if (stack.ChannelAOut == null)
                {
                    // Because this group has at least two ports, a port other than B-in always
                    // exists here.
                    stack.ChannelAOut = portsMap.Last().Value.Where(p => p != stack.ChannelBIn).First();
                }
            }

            // The chosen ends are marked taken, so later searches in this pass skip them.
            UnFree(stack.ChannelAIn);
            UnFree(stack.ChannelBOut);
            UnFree(stack.ChannelAOut);
            UnFree(stack.ChannelBIn);
        }

        /// <summary>
        /// A Mini stack looks for ports with the Mini flag, and every other stack type for ports
        /// with Full. Only free ports are kept.
        /// </summary>
        private IEnumerable<PhysicalBlockPort> PortsConsideredForStack(Stack stack)
        {
            var portType = stack.Type.Equals(ShelfConnectionType.Mini) ? PortType.Mini : PortType.Full;

            return stack.StorageSystem.Controllers.SelectMany(ctrl => ctrl.Cards)
                .SelectMany(card => card.Ports.OfType<PhysicalBlockPort>())
                .Where(port => port.Type.HasFlag(portType))
                .Where(port => IsPortFree(port));
        }

        private static bool IsValidForChannelAIn(IPort port, Stack stack)
        {
            return IsValidPerPattern(port, stack.ChannelAOut, stack.ChannelBIn, stack.ChannelBOut) && IsOut(port);
        }

        private static bool IsValidForChannelAOut(IPort port, Stack stack)
        {
            return IsValidPerPattern(port, stack.ChannelAIn, stack.ChannelBOut, stack.ChannelBIn) && IsOut(port);
        }

        private static bool IsValidForChannelBIn(IPort port, Stack stack)
        {
            return IsValidPerPattern(port, stack.ChannelBOut, stack.ChannelAIn, stack.ChannelAOut) && IsOut(port);
        }

        /// <summary>
        /// The full pattern check applies only on a clustered platform; otherwise the two-argument
        /// overload is used.
        /// </summary>
        private static bool IsValidForChannelBOut(IPort port, Stack stack)
        {
            if (stack.StorageSystem.BoundPlatformIfKnown.PlatformModelRow.IsClustered())
            {
                return IsValidPerPattern(port, stack.ChannelBIn, stack.ChannelAOut, stack.ChannelAIn) && IsOut(port);
            }

            return IsValidPerPattern(port, stack.ChannelAIn);
        }

        /// <summary>
        /// Ports needing a lookup read their direction from the owning controller's onboard
        /// configuration. All others are judged from their type flags alone.
        /// </summary>
        private static bool IsIn(IPort port)
        {
            if (PortsNeedsAndCanBeLookedUp(port))
            {
                string configValue = LookupAndSetDefaultOnboardPortConfigDictionary(port);
                return "IN".Equals(configValue.ToUpperInvariant());
            }

            return port.Type.HasFlag(PortType.Full | PortType.Miniscule) || (!port.Type.HasFlag(PortType.Full) && port.Type.HasFlag(PortType.Miniscule)); 
        }

        private static bool IsOut(IPort port)
        {
            if (PortsNeedsAndCanBeLookedUp(port))
            {
                string configValue = LookupAndSetDefaultOnboardPortConfigDictionary(port);
                return "OUT".Equals(configValue.ToUpperInvariant());
            }

            return port.Type.HasFlag(PortType.Full | PortType.Teeny) || (!port.Type.HasFlag(PortType.Full) && port.Type.HasFlag(PortType.Teeny)); 
        }

        private static bool PortsNeedsAndCanBeLookedUp(IPort port)
        {
            return port.Controller is Controller && PortNeedsLookup(port);
        }

        /// <summary>
        /// A lookup is needed when the type carries both Teeny and Miniscule, or neither of them.
        /// </summary>
        private static bool PortNeedsLookup(IPort port)
        {
            PortType portType = port.Type;
            return portType.HasFlag(PortType.Teeny) && portType.HasFlag(PortType.Miniscule)
                || (!portType.HasFlag(PortType.Miniscule) && !portType.HasFlag(PortType.Teeny)
                                                          && !portType.HasFlag(PortType.Full | PortType.Miniscule)
                                                          && !portType.HasFlag(PortType.Full | PortType.Teeny));
        }

        /// <summary>
        /// A port missing from the onboard configuration is written in as "Out". This changes the
        /// controller's settings as a side effect and makes later reads of that port return "Out".
        /// </summary>
        private static string LookupAndSetDefaultOnboardPortConfigDictionary(IPort port)
        {
            var controller = port.Controller as Controller;
            if (!controller.OnboardPortConfiguration.ContainsKey(port.Name))
            {
                controller.OnboardPortConfiguration.Add(port.Name, "Out");
            }

            return controller.OnboardPortConfiguration[port.Name];
        }

        private static bool IsValidPerPattern(IPort considered, IPort otherOnSameChannel, IPort otherChannelSameDirection, IPort otherChannelOppositeDirection)
        {
            return IsValidCrossoverPattern(considered, otherOnSameChannel, otherChannelSameDirection);
        }

        private static bool IsValidPerPattern(IPort considered, IPort otherChannelOppositeDirection)
        {
            return IsValidCrossoverPattern(considered, null, null);
        }

        /// <summary>
        /// The port must be non-null and sit on a different controller from both the other end of
        /// its channel and the other channel's end in the same direction. Null comparison ports are
        /// ignored, so with A-out on controller 1 and B-in unset, a controller-2 port passes for
        /// A-in.
        /// </summary>
        private static bool IsValidCrossoverPattern(IPort considered, IPort otherOnSameChannel, IPort otherChannelSameDirection)
        {
            return
                considered != null
                && ( ( otherOnSameChannel == null ) || ( otherOnSameChannel.Controller != considered.Controller ) )
                && ( ( otherChannelSameDirection == null ) || ( otherChannelSameDirection.Controller != considered.Controller ) );
        }
    }
}
