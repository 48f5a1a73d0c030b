/*
 * Counts, for one StorageSystem, the shelf-connection ports of each ShelfConnectionType, split
 * into ports on slot-0 cards (on board) and ports on cards in any other slot. All the work happens
 * in the constructor, which builds two per-type count tables and zips them into PortCountsByType
 * as ShelfPortCounts pairs. On board, only FC and SAS ports configured as initiators are counted;
 * off board, every Block port is sorted by the type BoundPlatformShelfPortCounter maps it to.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Data;

namespace GaldaLor.Synergy.Model.Things
{
    public class StorageSystemShelfPortCounter
    {
        /// <summary>
        /// Calculates these things for a single <see cref="StorageSystem"/> and exposes the results via the
        /// object's properties (see constructor definition).
        /// </summary>
        /// <param name="system">The <see cref="StorageSystem"/> whose properties will be examined.</param>
        public StorageSystemShelfPortCounter(StorageSystem system)
        {
            // Calculate the port counts as much as possible with straight LINQ.
            this.system = system;
            // Must be set before the two counting calls, which both read it; the fields system and
            // validPortTypes are their only input.
            validPortTypes = Enum.GetValues(typeof(ShelfConnectionType)).Cast<ShelfConnectionType>();
            var portsOnBoard = CountOnBoardPorts();
            var portsOffBoard = CountOffBoardPorts();
            // Both tables hold a key for every enum value, so each of these lookups finds its
            // type.
            PortCountsByType = validPortTypes.ToDictionary(portType => portType, portType =>
            {
                int onBoard = portsOnBoard[portType];
                int offBoard = portsOffBoard[portType];
                return new ShelfPortCounts(onBoard, offBoard);
            });
        }

        /// <summary>
        /// Key is the port type.  Value is a count of the number of ports
        /// of the given type.
        /// </summary>
        public Dictionary<ShelfConnectionType, ShelfPortCounts> PortCountsByType { get; private set; }

        #region Private stuff

        private StorageSystem system;
        private IEnumerable<ShelfConnectionType> validPortTypes;

        private Dictionary<ShelfConnectionType, int> CountOnBoardPorts()
        {
            // set all connection types to 0, and then manually fill in the ones that aren't
            var result = validPortTypes.ToDictionary(portType => portType, portType => 0);
            // The indexer overwrites the zero seeded above; types other than FC and SAS stay at
            // zero.
            result[ShelfConnectionType.FC] = GetFCPortCount();
            result[ShelfConnectionType.SAS] = GetSASPortCount();
            return result;
        }

        private int GetFCPortCount()
        {
            // Counts ports on slot-0 cards of all controllers whose type has every FibreChannel
            // bit and that are configured as initiators; e.g. four FC ports with two set up as
            // initiators gives 2.
            return system.Controllers.SelectMany(c => c.Cards.Where(card => card.Slot == 0))
                .SelectMany(card => card.Ports).Where(p => p.Type.HasFlag(PortType.FibreChannel))
                .Where(p => DeterminesPortInitiatorStatus.IsCurrentlyConfiguredAsAnInitiator(p)).Count();
        }

        private int GetSASPortCount()
        {
            return system.Controllers.SelectMany(c => c.Cards.Where(card => card.Slot == 0))
                .SelectMany(card => card.Ports).Where(p => p.Type.HasFlag(PortType.SAS))
                .Where(p => DeterminesPortInitiatorStatus.IsCurrentlyConfiguredAsAnInitiator(p)).Count();
        }

        private Dictionary<ShelfConnectionType, int> CountOffBoardPorts()
        {
            var result = new Dictionary<ShelfConnectionType, int>();
            // Off-board counts take any Block port on a non-zero slot, with no initiator check;
            // this lazy query is re-run once per connection type.
            var allOffBoardPorts = system.Controllers.SelectMany(c => c.Cards.Where(card => card.Slot != 0))
                .SelectMany(card => card.Ports).Where(p => p.Type.HasFlag(PortType.Block));
            foreach (var connectionType in validPortTypes)
            {
                // e.g. a slot-1 card with two ports mapped to SAS adds 2 to the SAS entry.
                result.Add(connectionType, allOffBoardPorts.Where(
                    p => BoundPlatformShelfPortCounter.GetShelfConnectionType(p.Type) == connectionType).Count());
            }
            return result;
        }

        #endregion

        #region Nested types

        public class ShelfPortCounts
        {
            public ShelfPortCounts(int portsOnBoard, int portsOnCards)
            {
                PortsOnBoard = portsOnBoard;
                PortsOnCards = portsOnCards;
            }

            public int PortsOnBoard { get; private set; }
            public int PortsOnCards { get; private set; }
            public int PortsTotal { get { return PortsOnBoard + PortsOnCards; } }

            public override string ToString()
            {
                return string.Format("onBoard={0}, offBoard={1}, total={2}", PortsOnBoard, PortsOnCards, PortsTotal);
            }

            public override bool Equals(object obj)
            {
                var other = obj as ShelfPortCounts;
                if (other == null)
                    return false;

                return PortsOnBoard == other.PortsOnBoard && PortsOnCards == other.PortsOnCards;
            }

            public override int GetHashCode()
            {
                // An int hashes to its own value, so (1, 2) hashes to (1 << 3) ^ 2 = 10; the shift
                // binds tighter than XOR.
                return PortsOnBoard.GetHashCode() << 3 ^ PortsOnCards.GetHashCode();
            }
        }

        #endregion
    }
}
