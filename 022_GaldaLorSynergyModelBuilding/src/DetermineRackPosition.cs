/*
 * Lays out storage hardware (controllers, shelves, switches and bridges) in numbered racks for
 * each site. For every site it produces a map from rack number to the items in that rack and each
 * item's starting unit. Items that already have a rack number keep their stated place. The rest
 * are placed by searching a per-rack grid of occupied units for the first gap that fits their
 * height. The static Build walks every site of the model and then the null site; for each one it
 * first loads manual placements, which resets the working map and grid, and then auto-places each
 * system's unplaced items, so rack numbers and occupancy are tracked per site. All placement goes
 * through the two AddToMap overloads, which keep the working map and the occupancy grid in step.
 */
namespace GaldaLor.Synergy.Model.Building
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using GaldaLor.Synergy.Model.Things;

    public partial class DetermineRackPosition
    {
        private const int VACANT = 0;
        private const int OCCUPIED = 1;

        /// <summary>
        /// Finished maps keyed by site label ("Site {name}" or "Default Site"); each value maps
        /// rack number to (item, starting unit) pairs.
        /// </summary>
        public readonly Dictionary<string, Dictionary<int, List<Tuple<IHaveRackPosition, int>>>> Maps;
        /// <summary>
        /// Occupancy grid per rack number: slot i holds OCCUPIED when unit i+1 is taken. It is
        /// reset together with map by BuildManualMap and BuildRackElevationMap.
        /// </summary>
        private readonly Dictionary<int, int[]> rackPositions;
        private readonly IEnumerable<StorageSystem> selectedSystems;

        /// <summary>
        /// Fixed order of the selected systems; a system's index here picks the default racks for
        /// its controllers.
        /// </summary>
        private List<StorageSystem> systemsList;
        /// <summary>
        /// Working map that AddToMap fills; the same instance may already be stored in Maps, so
        /// later additions show up there too.
        /// </summary>
        private Dictionary<int, List<Tuple<IHaveRackPosition, int>>> map;

        public DetermineRackPosition(IEnumerable<StorageSystem> selectedSystems, bool allowMix = false, int rackUnit = 42)
        {
            this.TotalRUPerRack = rackUnit;
            this.Maps = new Dictionary<string, Dictionary<int, List<Tuple<IHaveRackPosition, int>>>>();
            this.rackPositions = new Dictionary<int, int[]>();

            this.selectedSystems = selectedSystems;
            this.systemsList = this.selectedSystems.ToList();
            this.MixHeterogeneousStorageSystemsAtSite = allowMix;
        }

        public int TotalRUPerRack { get; set; }

        public Dictionary<int, List<Tuple<IHaveRackPosition, int>>> Map
        {
            get { return this.map; }
        }

        public bool MixHeterogeneousStorageSystemsAtSite { get; set; }

        public static Dictionary<string, Dictionary<int, List<Tuple<IHaveRackPosition, int>>>> BuildRackMaps(
                IEnumerable<StorageSystem> selectedSystems,
                int rackUnit = 42)
        {
            var ptng = Build(
                selectedSystems, 
                false, 
                rackUnit);

            return ptng.Maps;
        }

        public static DetermineRackPosition Build(
            IEnumerable<StorageSystem> selectedSystems, 
            bool allowMix = false,
            int rackUnit = 42)
        {
            var ptng = new DetermineRackPosition(selectedSystems, rackUnit: rackUnit) { MixHeterogeneousStorageSystemsAtSite = allowMix };
            // Sites come from the model of the first system that has one; First throws
            // InvalidOperationException when no selected system has a Model.
            var sites = selectedSystems.Where(s => s.Model != null).First().Model.OfType<Site>();

            foreach (var site in sites)
            {
                ptng.Build(site, string.Format("Site {0}", site.Name));
            }

            // also map for systems already in a site
            ptng.Build(null, "Default Site");
            return ptng;
        }

        private void Build(Site site, string siteName)
        {
            // The local map is the same object as this.map, so items placed by
            // BuildAutoPositionedAtSite below land in it as well.
            var map = this.BuildManualMap(site);

            // Collects each system that owns at least one controller, shelf, switch or bridge at
            // this site, once per system.
            var systems = selectedSystems.SelectMany(s => s.Controllers)
                .Where(x => x.Site == site).Select(x => x.StorageSystem)
                .Concat(selectedSystems.SelectMany(s => s.Shelves).Where(x => x.Site == site).Select(x => x.StorageSystem))
                .Concat(selectedSystems.SelectMany(s => s.Switches).Where(x => x.Site == site).Select(x => x.StorageSystem))
                .Concat(selectedSystems.SelectMany(s => s.Bridges).Where(x => x.Site == site).Select(x => x.StorageSystem))
                .Where(s => s != null)
                .Distinct();

            // With a single system, or with mixing allowed, a site that has manual placements is
            // stored right away, and auto-placed items are then added into that stored map; this
            // path returns before the merge below.
            if (systems.Count() == 1 || this.MixHeterogeneousStorageSystemsAtSite)
            {
                if (map.Count() > 0)
                {
                    this.Maps.Add(siteName, map);
                    systems.ToList().ForEach(s => this.BuildAutoPositionedAtSite(s, site));
                    return;
                }
            }

            foreach (var system in systems)
            {
                this.BuildAutoPositionedAtSite(system, site);
            }
             
            // When the label already exists, only racks not yet in the stored map are copied; a
            // rack present in both keeps the stored list.
            if (this.map.Count > 0)
            {
                if (!this.Maps.ContainsKey(siteName))
                {
                    this.Maps.Add(siteName, this.map);
                }
                else
                {
                    var snapshot = this.Maps[siteName];
                    foreach (var kvp in this.map)
                    {
                        if (!snapshot.ContainsKey(kvp.Key))
                        {
                            snapshot.Add(kvp.Key, kvp.Value);
                        }
                    }
                }
            }
        }

        public Dictionary<int, List<Tuple<IHaveRackPosition, int>>> BuildManualMap(Site site)
        {
            // Only items already assigned a rack (RackNumber > 0) at this site count as manual; a
            // null site selects items that have no site.
            var controllers = selectedSystems.SelectMany(s => s.Controllers).Where(c => c.RackNumber > 0 && c.Site == site);
            var shelves = selectedSystems.SelectMany(s => s.Shelves).Where(s => s.RackNumber > 0 && s.Site == site);
            var switches = selectedSystems.SelectMany(s => s.Switches).Where(s => s.RackNumber > 0 && s.Site == site);
            var bridges = selectedSystems.SelectMany(s => s.Bridges).Where(b => b.RackNumber > 0 && b.Site == site);

            return this.BuildManualMap(controllers, shelves, switches, bridges);
        }

        public Dictionary<int, List<Tuple<IHaveRackPosition, int>>> BuildManualMap(
            IEnumerable<Controller> controllers,
            IEnumerable<Shelf> shelves,
            IEnumerable<Switch> switches,
            IEnumerable<Bridge> bridges)
        {
            // Starts a fresh map and grid, so anything from an earlier site or call is dropped.
            this.map = new Dictionary<int, List<Tuple<IHaveRackPosition, int>>>();
            this.rackPositions.Clear();

            controllers.Where(c => c.RackNumber > 0).ToList().ForEach(c => this.AddToMap(c));
            // The second OrderBy replaces the first as the main key; because LINQ ordering is
            // stable, shelves end up sorted by Number with PositionInRack breaking ties. Embedded
            // shelves are left out of the map.
            shelves.Where(s => s.RackNumber > 0 && s.IsEmbedded == false).OrderBy(s => s.PositionInRack).OrderBy(s => s.Number).ToList().ForEach(s => this.AddToMap(s));
            switches.Where(s => s.RackNumber > 0).OrderBy(s => s.PositionInRack).ToList().ForEach(s => this.AddToMap(s));
            bridges.Where(s => s.RackNumber > 0).OrderBy(s => s.PositionInRack).ToList().ForEach(s => this.AddToMap(s));
           
            return this.map;
        }

        public Dictionary<int, List<Tuple<IHaveRackPosition, int>>> BuildRackElevationMap(StorageSystem system, Site site = null)
        {
            // Lays out one system on its own: clears the state, then auto-places only those of its
            // items that have no rack yet.
            this.map = new Dictionary<int, List<Tuple<IHaveRackPosition, int>>>();
            this.rackPositions.Clear();

            this.BuildAutoPositionedAtSite(system, site);

            return this.map;
        }

        public void BuildAutoPositionedAtSite(IEnumerable<StorageSystem> systems, Site site)
        {
            systems.ToList().ForEach(s => this.BuildAutoPositionedAtSite(s, site));
        }

        public void BuildAutoPositionedAtSite(StorageSystem system, Site site)
        {
            // Controllers are placed before shelves, switches and bridges so they can take their
            // default slots before other items fill the racks.
            this.SetControllerPositionInMapIfNeed(system, site);

            // Child shelves should keep previous positions except new shelves.
            var flashShelves = system.Shelves.Where(s => s.ShelfModelIfKnown != null && s.RackNumber == 0 && s.IsEmbedded == false && s.Site == site)
                .OrderBy(s => s.ShelfModelIfKnown.ShelfName).ToList();
            
            // The shelf with smallest number in each stack is placed first.
            flashShelves.GroupBy(s => s.Stack != null ? s.Stack.Name : string.Empty)
                .ToList()
                .ForEach(grp =>
                    {
                        // Groups come out in the order their first shelf appears in the
                        // name-sorted list; shelves with no stack share the empty-name group.
                        grp.OrderBy(s => s.Number).ToList().ForEach(s => this.AddToMap(s));
                    });

            // Only switches with a known model and no rack yet are placed, ordered by model name;
            // bridges below follow the same rule.
            system.Switches.Where(s => s.SwitchModel != null && s.RackNumber == 0 && s.Site == site)
                .OrderBy(s => s.SwitchModel.SDS_ModelName).ToList()
                .ForEach(s => this.AddToMap(s));

            system.Bridges.Where(s => s.SwitchModelIfKnown != null && s.RackNumber == 0 && s.Site == site)
                .OrderBy(s => s.SwitchModelIfKnown.SDS_ModelName).ToList()
                .ForEach(s => this.AddToMap(s));
        }

        private void SetControllerPositionInMapIfNeed(StorageSystem system, Site site)
        {
            // ElementAt(0) throws when the system has no controllers.
            var controller = system.Controllers.ElementAt(0);
            if (controller.RackNumber == 0 && controller.Site == site)
            {
                this.AddToMap(controller);
            }

            // The second controller gets its own space only when HasTwoControllers is true and
            // IsSingleEnclosure() is false.
            var controller2 = system.HasTwoControllers == true ? system.Controllers.ElementAt(1) : null;
            if (controller2 != null && controller2.RackNumber == 0 && controller2.Site == site && system.IsSingleEnclosure() == false)
            {
                this.AddToMap(controller2);
            }
        }

        private void SetSwitchPositionInMapIfNeed(StorageSystem system)
        {
            if (system.Switches.Count > 0 && system.Switches.ElementAt(0).RackNumber == 0)
            {
                this.AddToMap(system.Switches.ElementAt(0));
            }

            if (system.HasTwoControllers == true && system.Switches.Count > 1 && system.Switches.ElementAt(1).RackNumber == 0 && system.IsSingleEnclosure() == false)
            {
                this.AddToMap(system.Switches.ElementAt(1));
            }
        }

        private void AddToMap(IHaveRackPosition obj)
        {
            // An item with a rack keeps its own rack and unit; any other item gets a computed
            // place. Neither branch writes the position back to the object.
            if (obj.RackNumber > 0)
            {
                this.AddToMap(obj, new Tuple<int, int>(obj.RackNumber, obj.PositionInRack));
            }
            else
            {
                var pos = this.DeterminePosition(obj);
                this.AddToMap(obj, new Tuple<int, int>(pos.Item1, pos.Item2));
            }
        }

        private void AddToMap(IHaveRackPosition obj, Tuple<int, int> position)
        {
            if (this.map.ContainsKey(position.Item1))
            {
                if (this.map[position.Item1] == null)
                {
                    this.map[position.Item1] = new List<Tuple<IHaveRackPosition, int>>();
                }
            }
            else
            {
                this.map.Add(position.Item1, new List<Tuple<IHaveRackPosition, int>>());
            }

            // Records the item, then marks its height in the grid so later DeterminePosition calls
            // see that space as taken.
            this.map[position.Item1].Add(new Tuple<IHaveRackPosition, int>(obj, position.Item2));
            this.AddToRackList(position.Item1, position.Item2, (int)obj.RackHeight);
        }

        private void AddToRackList(int rackNumber, int positionInRack, int rackheight)
        {
            if (this.rackPositions.ContainsKey(rackNumber))
            {
                if (this.rackPositions[rackNumber] == null)
                {
                    this.rackPositions[rackNumber] = this.InitializeRackArray();
                }
            }
            else
            {
                this.rackPositions.Add(rackNumber, this.InitializeRackArray());
            }

            // Unit 0 is treated as unit 1, because the grid is 1-based.
            if (positionInRack == 0) positionInRack++;

            // Marks units from position to position+height-1, stopping at the top. Example: in a
            // 42U rack, position 41 with height 3 marks units 41 and 42 and drops the third unit.
            // A height of 0 marks nothing.
            foreach (var index in Enumerable.Range(positionInRack, rackheight))
            {
                if (index > this.TotalRUPerRack) break;
                this.rackPositions[rackNumber][index - 1] = OCCUPIED;
            }
        }

        private int[] InitializeRackArray()
        {
            // One slot per unit, all VACANT (0), since C# zero-fills new arrays.
            int[] positions = new int[this.TotalRUPerRack];
            foreach (var index in Enumerable.Range(0, this.TotalRUPerRack - 1))
            {
                positions[index] = VACANT;
            }

            return positions;
        }

        private Tuple<int, int> DeterminePosition(IHaveRackPosition obj)
        {
            var numberOfRacks = 0;
            var rackHeight = (int)obj.RackHeight;

            // A controller first tries its fixed default slot; if that slot is taken, it falls
            // through to the general search.
            if (obj is Controller)
            {
                var tuple = this.GetDefaultPositionForController((Controller)obj);
                if (this.IsPositionWork(tuple.Item1, tuple.Item2, rackHeight) == true)
                {
                    return new Tuple<int, int>(tuple.Item1, tuple.Item2);
                }
            }

            foreach (var rackNo in this.rackPositions.Keys)
            {
                // Tracks the highest rack number seen, which is used below to find gaps or the
                // next new rack.
                numberOfRacks = Math.Max(numberOfRacks, rackNo);

                var positions = this.rackPositions[rackNo];

                // If each rack is empty associated with rackNo put it
                if (positions == null || positions.Where(v => v == OCCUPIED).Count() == 0)
                {
                    // An empty rack accepts the item at unit 1 without the same-system check.
                    return new Tuple<int, int>(rackNo, 1);
                }

                // This counts free units in total, not a contiguous run, so it only rules out
                // racks that cannot fit at all; the scan below then tries each start unit from 1
                // upward and takes the first fit. Example: a 42U rack with 38 units used passes
                // for height 4, but the scan may still find no run of four free units.
                if (positions.Where(v => v == OCCUPIED).Count() <= this.TotalRUPerRack - rackHeight)
                {
                    // for each rack with index, dtetermine possibility for placing new comer.
                    for (var index = 1; index <= positions.Count() - rackHeight + 1; index++)
                    {
                        if (this.IsPositionWork(rackNo, index, rackHeight) == true)
                        {
                            // In a partly used rack, a fit is taken only if every item already
                            // there belongs to the same system, unless mixing is allowed.
                            if (this.IsRackHomogeneouslyComposedOfSameStorageSystem(rackNo, obj) == true
                                || this.MixHeterogeneousStorageSystemsAtSite == true)
                            {
                                return new Tuple<int, int>(rackNo, index);
                            }
                        }
                    }
                }
            }

            // Find to not exist rackIndex
            foreach (var index in Enumerable.Range(1, numberOfRacks))
            {
                // No existing rack fits, so the lowest unused rack number up to the highest seen
                // is reused, and otherwise the next rack is opened. Example: with racks 1 and 3
                // full this gives rack 2; with racks 1 and 2 full it gives rack 3; with no racks
                // it gives rack 1.
                if (!this.rackPositions.ContainsKey(index))
                {
                    return new Tuple<int, int>(index, 1);
                }
            }

            return new Tuple<int, int>(numberOfRacks + 1, 1);    // return one more new rack to be added.
        }

        private bool IsPositionWork(int rack, int position, int rackunit)
        {
            // A rack with no grid yet counts as empty, so any position fits; this lets a
            // controller's default slot open a new rack.
            if (!this.rackPositions.ContainsKey(rack) || this.rackPositions[rack] == null)
            {
                return true;
            }

            //Is position able to hold new unit
            foreach (var index in Enumerable.Range(position, rackunit))
            {
                // Units above the top (index greater than TotalRUPerRack) are refused. Example: 42U
                // rack, height 2 fits at 41 but not at 42.
                if (index > this.TotalRUPerRack || this.rackPositions[rack][index - 1] == OCCUPIED)
                {
                    return false;
                }
            }

            return true;
        }

        private Tuple<int, int> GetDefaultPositionForController(Controller controller)
        {
            // Index 0 for the system's first controller, 1 for any other.
            var controllerIndex = controller.StorageSystem.Controllers.ElementAt(0) == controller ? 0 : 1;
            // Example: the third selected system gets systemIndex 4, so its controllers default to
            // racks 5 and 6.
            var systemIndex = 2 * this.systemsList.IndexOf(controller.StorageSystem); // 0, 2, 4, 6, 8

            if (controllerIndex == 0)
            {
                // The first controller defaults to unit 18 of the system's first rack.
                return new Tuple<int, int>(1 + systemIndex, 18);
            }
            else
            {
                var controllerHeight = (int)controller.RackHeight;
                // A second controller taller than 3 units goes to the next rack at unit 18; a
                // shorter one stacks directly above the first. Example: height 2 gives unit 20 in
                // the same rack.
                if (controllerHeight > 3)
                {
                    return new Tuple<int, int>(2 + systemIndex, 18);
                }
                else
                {
                    return new Tuple<int, int>(1 + systemIndex, 18 + controllerHeight);
                }
            }
        }

        private bool IsRackHomogeneouslyComposedOfSameStorageSystem(int rackNumber, IHaveRackPosition target)
        {
            var targetObjectsSystem = GetSystem(target);
            // Uses the working map, not the grid; a rack with no list, or with an empty list,
            // counts as homogeneous.
            var list = this.map.ContainsKey(rackNumber) ? this.map[rackNumber] : null;

            if (list != null)
            {
                return list.Select(t => t.Item1).All(o => GetSystem(o) == targetObjectsSystem);
            }

            return true;
        }

        /// <summary>
        /// Returns null for any type other than the four handled, so two such items compare as
        /// belonging to the same system.
        /// </summary>
        private static StorageSystem GetSystem(IHaveRackPosition o)
        {
            if (o is Controller)
            {
                return ((Controller)o).StorageSystem;
            }
            else if (o is Shelf)
            {
                return ((Shelf)o).StorageSystem;
            }
            else if (o is Switch)
            {
                return ((Switch)o).StorageSystem;
            }
            else if (o is Bridge)
            {
                return ((Bridge)o).StorageSystem;
            }

            return null;
        }
    }
}
