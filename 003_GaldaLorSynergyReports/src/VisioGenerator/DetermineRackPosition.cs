/*
 * Places every controller, shelf and switch of one storage system into numbered racks and returns,
 * per rack, each item with its first rack unit. BuildRackElevationMap drives the work and goes
 * through AddToMap. Items with a stated rack are recorded first, then DeterminePosition finds
 * slots for the rest. The rackPositions occupancy arrays are shared between these steps, so each
 * placement sees the units already taken. For a fabric MetroCluster, devices at the second
 * controller's site are steered away from the first rack checked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Reports.VisioGenerator
{
    public class DetermineRackPosition
    {
        /// <summary>
        /// Height of every rack in rack units; it sizes each occupancy array and bounds the
        /// free-space check in DeterminePosition.
        /// </summary>
        private const int TotalRUPerRack = 42;
        private readonly StorageSystem system;
        /// <summary>
        /// Occupancy per rack number: one int per rack unit, 1 where taken, at index position minus
        /// 1. It is rebuilt on each BuildRackElevationMap call and read by DeterminePosition and
        /// IsPositionWork.
        /// </summary>
        private readonly Dictionary<int, int[]> rackPositions;
        private Site localSite;
        /// <summary>
        /// Set only for a fabric MetroCluster, from the second controller's site; otherwise it
        /// stays null, so HardwareBelongsToDiffSite is false for every device.
        /// </summary>
        private Site remoteSite;

        public DetermineRackPosition(StorageSystem system)
        {
            this.system = system;
            rackPositions = new Dictionary<int, int[]>();
            // A fabric MetroCluster needs at least two controllers here, since ElementAt(1) throws
            // otherwise.
            if (system.IsFabricMetroCluster())
            {
                localSite = this.system.Controllers.ElementAt(0).Site;
                remoteSite = this.system.Controllers.ElementAt(1).Site;
            }
        }

        /// <summary>
        /// Maps each rack number to pairs of item and first rack unit. Items with a stated rack go
        /// in first so their units are marked taken before anything is placed automatically.
        /// Unplaced controllers come next, then unplaced shelves and switches fill the remaining
        /// gaps.
        /// </summary>
        public Dictionary<int, List<Tuple<IHaveRackPosition, int>>> BuildRackElevationMap()
        {
            var map = new Dictionary<int, List<Tuple<IHaveRackPosition, int>>>();
            // Clearing stops occupancy from an earlier call from blocking slots in this one.
            rackPositions.Clear();
            system.Controllers.Where(c => c.RackNumber > 0).ToList()
                .ForEach(c => AddToMap(c, map));
            // Because OrderBy is stable, the later OrderBy by Number sets the order and
            // PositionInRack only breaks ties.
            system.Shelves.Where(s => s.RackNumber > 0 && !s.IsEmbedded)
                .OrderBy(s => s.PositionInRack).OrderBy(s => s.Number).ToList()
                .ForEach(s => AddToMap(s, map));
            system.Switches.Where(s => s.RackNumber > 0).OrderBy(s => s.PositionInRack)
                .ToList().ForEach(s => AddToMap(s, map));

            // Add 1st 2nd controller to map if they do not pass in unplaced components
            SetControllerPositionInMapIfNeed(map);
            
            // ADD Unplaced components
            system.Shelves.Where(s => s.ShelfModelIfKnown != null && s.RackNumber == 0 && !s.IsEmbedded)
                .OrderBy(s => s.ShelfModelIfKnown.ShelfName).OrderBy(s => s.Number).ToList()
                .ForEach(s => AddToMap(s, map));
            system.Switches.Where(s => s.SwitchModel != null && s.RackNumber == 0)
                .OrderBy(s => s.SwitchModel.SDS_ModelName).ToList().ForEach(s => AddToMap(s, map));
            
            return map;
        }

        private void SetControllerPositionInMapIfNeed(
            Dictionary<int, List<Tuple<IHaveRackPosition, int>>> map)
        {
            // Controllers are placed before unplaced shelves and switches, so their default slots
            // at unit 18 are still free.
            if (system.Controllers.ElementAt(0).RackNumber == 0)
            {
                AddToMap(system.Controllers.ElementAt(0), map);
            }

            // The second controller gets its own slot only when the system is not a single
            // enclosure.
            if (system.HasTwoControllers &&
                system.Controllers.ElementAt(1).RackNumber == 0 && !system.IsSingleEnclosure())
            {
                AddToMap(system.Controllers.ElementAt(1), map);
            }
        }

        private void SetSwitchPositionInMapIfNeed(
            Dictionary<int, List<Tuple<IHaveRackPosition, int>>> map)
        {
            if (system.Controllers.ElementAt(0).RackNumber == 0)
            {
                AddToMap(system.Controllers.ElementAt(0), map);
            }

            if (system.HasTwoControllers &&
                system.Controllers.ElementAt(1).RackNumber == 0 && !system.IsSingleEnclosure())
            {
                AddToMap(system.Controllers.ElementAt(1), map);
            }
        }

        /// <summary>
        /// A rack number above zero keeps the item's stated rack and position; rack 0 means
        /// unplaced, and DeterminePosition picks the slot.
        /// </summary>
        private void AddToMap(IHaveRackPosition obj, 
            Dictionary<int, List<Tuple<IHaveRackPosition, int>>> map)
        {
            if (obj.RackNumber > 0)
            {
                AddToMap(obj, new Tuple<int, int>(obj.RackNumber, obj.PositionInRack), map);
            }
            else
            {
                var tuple = DeterminePosition(obj);
                AddToMap(obj, new Tuple<int, int>(tuple.Item1, tuple.Item2), map);
            }
        }

        /// <summary>
        /// Creates the rack's list when the key is missing or holds null, then records occupancy,
        /// so the map and rackPositions stay in step.
        /// </summary>
        private void AddToMap(IHaveRackPosition obj, Tuple<int, int> position, 
            Dictionary<int, List<Tuple<IHaveRackPosition, int>>> map)
        {
            if (map.ContainsKey(position.Item1))
            {
                if (map[position.Item1] == null)
                {
                    map[position.Item1] = new List<Tuple<IHaveRackPosition, int>>();
                }
            }
            else
            {
                map.Add(position.Item1, new List<Tuple<IHaveRackPosition, int>>());
            }
            map[position.Item1].Add(
                new Tuple<IHaveRackPosition, int>(obj, position.Item2));
            // The cast truncates RackHeight to a whole number of units.
            AddToRackList(position.Item1, position.Item2, (int)obj.RackHeight);
        }

        /// <summary>
        /// Marks units positionInRack through positionInRack + height - 1. For position 18 and
        /// height 2, array indices 17 and 18 become 1.
        /// </summary>
        private void AddToRackList(int rackNumber, int positionInRack, int rackhight)
        {
            if (rackPositions.ContainsKey(rackNumber))
            {
                if (rackPositions[rackNumber] == null)
                {
                    rackPositions[rackNumber] = InitializeRackArray();
                }
            }
            else
            {
                rackPositions.Add(rackNumber, InitializeRackArray());
            }
            // Position is occupied
            foreach (var position in Enumerable.Range(positionInRack, rackhight))
            {
                rackPositions[rackNumber][position - 1] = 1;
            }
        }

        private int[] InitializeRackArray()
        {
            var rackArr = new int[TotalRUPerRack];
            foreach (var index in Enumerable.Range(0, 41))
            {
                rackArr[index] = 0;
            }
            return rackArr;
        }

        /// <summary>
        /// Returns rack and position. A controller first tries its default slot. Otherwise it scans
        /// racks already in use for the lowest run of free units that fits. Failing that, it takes
        /// the lowest unused rack number below the highest used one, or else the next rack after
        /// it, each at position 1.
        /// </summary>
        private Tuple<int, int> DeterminePosition(IHaveRackPosition obj)
        {
            IBelongToSite belongToSiteDevice = null;
            var jumpSite = false;
            var biggestRack = 0;
            var rackHight = (int) obj.RackHeight;

            if (obj is Controller)
            {
                var pos = GetDefaultPositionForController((Controller) obj);
                if (IsPositionWork(pos.Item1, pos.Item2, rackHight))
                {
                    return new Tuple<int, int>(pos.Item1, pos.Item2);
                }
            }
            
            if (obj is IBelongToSite)
            {
                belongToSiteDevice = (IBelongToSite)obj;
            }
            foreach (var rack in rackPositions.Keys)
            {
                biggestRack = Math.Max(biggestRack, rack);
                var positions = rackPositions[rack];
                // A remote-site device skips only the first rack it visits; later racks stay
                // available to it.
                if (!jumpSite && HardwareBelongsToDiffSite(belongToSiteDevice))
                {
                    jumpSite = true;
                }
                else
                {
                    if (positions == null ||
                        positions.Where(v => v == 1).Count() == 0)
                    {
                        return new Tuple<int, int>(rack, 1);
                    }
                    else if (positions.Where(v => v == 1).Count() <= TotalRUPerRack - rackHight)
                    {
                        for (var i = 1; i<= positions.Count() - rackHight +1; i++)
                        {
                            if (IsPositionWork(rack, i, rackHight))
                            {
                                return new Tuple<int, int>(rack, i);
                            }
                        }
                    }
                }
            }
            
            // Fills a gap in rack numbering: with racks 1 and 3 in use, rack 2 is chosen. The loop
            // returns on its first element.
            foreach (var newRack in Enumerable.Range(1, biggestRack).Where(i => !rackPositions.ContainsKey(i)))
            {
                return new Tuple<int, int>(newRack, 1);
            }
            
            return new Tuple<int, int>(biggestRack +1, 1);
        }

        private bool HardwareBelongsToDiffSite(IBelongToSite hardware)
        {
            return hardware.Site != null && hardware.Site == remoteSite;
        }

        /// <summary>
        /// A rack with no occupancy entry counts as empty, so any position fits. Otherwise every
        /// unit from position through position + rackunit - 1 must be free and no higher than 42.
        /// </summary>
        private bool IsPositionWork(int rack, int position, int rackunit)
        {
            if (!rackPositions.ContainsKey(rack) || rackPositions[rack] == null)
            {
                return true;
            }
            foreach (var index in Enumerable.Range(position, rackunit))
            {
                if (index > TotalRUPerRack || rackPositions[rack][index - 1] == 1)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The first controller defaults to rack 1, unit 18. The second stacks directly above it,
        /// so height 2 gives unit 20. If it is taller than 3 units or at the remote site, it goes
        /// to rack 2, unit 18.
        /// </summary>
        private Tuple<int, int> GetDefaultPositionForController(Controller controller)
        {
            // Any controller other than the first is treated as the second.
            var index = system.Controllers.ElementAt(0) == controller ? 0 : 1;
            if (index == 0)
            {
                return new Tuple<int, int>(1, 18);
            }
            var rackHight = (int) controller.RackHeight;
            if (rackHight > 3 || HardwareBelongsToDiffSite(controller))
            {
                return new Tuple<int, int>(2, 18);
            }
            return new Tuple<int, int>(1, 18 + rackHight);
        }

        /// <summary>
        /// One rack elevation map per storage system, keyed by the system's name (the cluster name
        /// for clustered systems). Racks are TotalRUPerRack high; callers pass that same height.
        /// </summary>
        public static Dictionary<string, Dictionary<int, List<Tuple<IHaveRackPosition, int>>>> BuildRackMaps(IEnumerable<StorageSystem> systems, int rackUnitsPerRack = TotalRUPerRack)
        {
            var maps = new Dictionary<string, Dictionary<int, List<Tuple<IHaveRackPosition, int>>>>();
            foreach (var system in systems)
            {
                maps[system.GetStorageSystemName()] = new DetermineRackPosition(system).BuildRackElevationMap();
            }
            return maps;
        }
    }
}
