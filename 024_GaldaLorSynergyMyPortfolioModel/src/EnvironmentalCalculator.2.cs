/*
 * Builds a per-cabinet table of environmental figures (rack units, outlets, weight, amps, watts,
 * BTU, VA) for storage systems and their shelves, switches and bridges, and derives totals and
 * power-cost projections from it. Every constructor stores the systems in ssl and calls
 * IdentifyRackPosition, which lays the systems out in cabinets and, for each cabinet, sends
 * controllers, shelves, switches and bridges through the Add and Determine methods that create or
 * merge rows in Environmentals. Each row is filled with per-unit specs from data-manager rows by
 * GetDMDataForTypeAndUpdateEnvironmentalSummary, then scaled by its quantity in
 * UpdateEnvironmentalData. Changing line voltage or result type re-reads only the power figures,
 * and changing the unit converts weights between pounds and kilograms. Each rebuild ends in
 * CreateEnvironmentalsView, which regroups the view and re-announces the cabinet-based totals.
 */
#pragma warning disable 0169

namespace GaldaLor.Synergy.MyPortfolio.Model
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows.Data;
    using PostSharp.Aspects;
    using System.Collections.ObjectModel;
    using GaldaLor.Synergy.Model.Things;
    using GaldaLor.Synergy.Model.Building;
    using GaldaLor.Synergy.Data;
    using static GaldaLor.Synergy.Data.DM;
    using GaldaLor.Synergy.Core.Aspects;
    using GaldaLor.Synergy.Core.Interfaces;
    using GaldaLor.Synergy.Core.ModelSupport;

    /// <summary>
    /// Environmentals must be built by IdentifyRackPosition before any total, selection setter or
    /// cost method is used, since each of them enumerates it.
    /// </summary>
    [AutoNotifyPropertyChanged(OnExceptionContinue = true)]
    public class EnvironmentalCalculator
    {
        private readonly ScenarioModel scenarioModel;
        private Project project;
        private ScenarioMetadata scenario;
        private bool isTypical;
        /// <summary>
        /// The three arrays hold the choices shown to the user, and the code reads them by index:
        /// lineVoltages[1] (220) is the default and picks the fallback voltage, resultTypes[0]
        /// means typical figures and resultUnits[0] means English units.
        /// </summary>
        private int[] lineVoltages = new[] { 110, 220 };
        private string[] resultTypes = new[] { "Typical Case", "Worst Case" };
        private string[] resultUnits = new[] { "English", "Metric" };

        /// <summary>
        /// The selections are written to the backing fields rather than through the setters,
        /// because each setter rebuilds the rows and Environmentals does not exist yet at this
        /// point.
        /// </summary>
        public EnvironmentalCalculator()
        {
            LineVoltages = new List<int>(lineVoltages);
            ResultTypes = new List<string>(resultTypes);
            ResultUnits = new List<string>(resultUnits);
            lineVoltage = lineVoltages[1];
            resultType = resultTypes[0];
            resultUnit = resultUnits[0];
            isTypical = true;
            WeightHeader = "Weight (lbs)";
        }

        /// <summary>
        /// Chains to the default constructor for the selections, copies the scenario's storage
        /// systems into ssl and builds the rows at once.
        /// </summary>
        public EnvironmentalCalculator(ScenarioModel scenarioModel, Project project, ScenarioMetadata scenario) : this()
        {
            this.scenarioModel = scenarioModel;
            this.project = project;
            this.scenario = scenario;
            ssl = new List<StorageSystem>();
            foreach (var storageSystem in scenarioModel.StorageSystems.ToList())
            {
                ssl.Add(storageSystem);
            }
            IdentifyRackPosition();
        }

        private IEnumerable<StorageSystem> GetStorageSystemBySite(List<StorageSystem> storageSystems, Site site)
        {
            return storageSystems.Where(sys => sys.Controllers.Where(c => c.Site.Equals(site)).Count() > 0);
        }

        /// <summary>
        /// Repeats the default selections instead of chaining, takes the model from the system
        /// itself, and builds rows for that one system only.
        /// </summary>
        public EnvironmentalCalculator(StorageSystem ss)
        {
            scenarioModel = (ScenarioModel)((BelongsToModel)ss).Model;
            ssl = new List<StorageSystem>();
            ssl.Add(ss);
            LineVoltages = new List<int>(lineVoltages);
            ResultTypes = new List<string>(resultTypes);
            ResultUnits = new List<string>(resultUnits);
            lineVoltage = lineVoltages[1];
            resultType = resultTypes[0];
            resultUnit = resultUnits[0];
            isTypical = true;
            WeightHeader = "Weight (lbs)";
            IdentifyRackPosition();
            IsEnabled = Environmentals.Count() > 0;
        }

        public EnvironmentalCalculator(IEnumerable<StorageSystem> storageSystems)
        {
            // An empty input leaves the model null, and the totals then show no preferred cabinet.
            scenarioModel = storageSystems.FirstOrDefault() != null ? (ScenarioModel)((BelongsToModel)storageSystems.First()).Model : null;
            // The sequence is materialised once so later layout passes see a fixed list.
            ssl = storageSystems.ToList();
            LineVoltages = new List<int>(lineVoltages);
            ResultTypes = new List<string>(resultTypes);
            ResultUnits = new List<string>(resultUnits);
            lineVoltage = lineVoltages[1];
            resultType = resultTypes[0];
            resultUnit = resultUnits[0];
            isTypical = true;
            WeightHeader = "Weight (lbs)";
            IdentifyRackPosition();
        }

        public Project Project
        {
            get { return project; }
        }

        public ScenarioMetadata Scenario
        {
            get { return scenario; }
        }

        public ScenarioModel Model
        {
            get { return scenarioModel; }
        }

        public ObservableCollection<Environmental> Environmentals { get; private set; }
        /// <summary>
        /// Systems whose rows are built; only IdentifyRackPosition reads it.
        /// </summary>
        private List<StorageSystem> ssl;
        public List<int> LineVoltages { get; private set; }

        public List<string> ResultTypes { get; private set; }

        public List<string> ResultUnits { get; private set; }

        private int lineVoltage;
        /// <summary>
        /// Setting the same voltage again does nothing; a new value re-reads the power specs for
        /// every row at that voltage.
        /// </summary>
        public int LineVoltage
        {
            get { return lineVoltage; }
            set
            {
                if (lineVoltage != value)
                {
                    lineVoltage = value;
                    UpdateGridViewValuesOnResultTypeOrLineVoltageChanged();
                }
            }
        }

        private string resultType;
        /// <summary>
        /// A change re-reads amps, watts, BTU and VA as typical or worst-case figures; rack units,
        /// outlets and weight are kept.
        /// </summary>
        public string ResultType
        {
            get { return resultType; }
            set
            {
                if (resultType != value)
                {
                    resultType = value;
                    UpdateGridViewValuesOnResultTypeOrLineVoltageChanged();
                }
            }
        }

        private string resultUnit;
        /// <summary>
        /// A change converts every row's weight and the cabinet weights in place rather than
        /// re-reading specs.
        /// </summary>
        public string ResultUnit
        {
            get { return resultUnit; }
            set
            {
                if (resultUnit != value)
                {
                    resultUnit = value;
                    UpdateGridViewValuesOnResultUnitChanged();
                }
            }
        }

        /// <summary>
        /// Column header text; it follows ResultUnit and starts out in pounds.
        /// </summary>
        public string WeightHeader { get; private set; }

        public bool IsEnabled { get; private set; }

        /// <summary>
        /// Rows without a controller count add zero.
        /// </summary>
        public int TotalControllerCount
        {
            get { return Environmentals.Sum(environmentals => environmentals.ControllerCount ?? 0); }
        }

        public decimal TotalQuantity
        {
            get { return Environmentals.Sum(environmentals => environmentals.Quantity); }
        }
        /// <summary>
        /// Shows the row sum against the preferred cabinet's capacity for all cabinets; for example
        /// rows summing to 12.5 with a 30 A cabinet and 2 cabinets give "12.50 / 60.00".
        /// </summary>
        public string TotalAmps
        {
            get
            {
                int cabinetsCount = GetTotalCabinetsCount();
                var totalAmps = Environmentals.Sum(environmentals => environmentals.Amps).ToString("#.00");
                return scenarioModel?.PreferredCabinet != null ? $"{totalAmps} / {scenarioModel.PreferredCabinet.Amps * cabinetsCount:#0.00}"
                     : totalAmps;
            }
        }

        public decimal TotalWatts
        {
            get { return Environmentals.Sum(environmentals => environmentals.Watts); }
        }

        public decimal TotalVA
        {
            get { return Environmentals.Sum(environmentals => environmentals.VA); }
        }

        /// <summary>
        /// With a preferred cabinet of 42 units and 3 cabinets, rows using 50 units read "50 /
        /// 126".
        /// </summary>
        public string TotalRackUnits
        {
            get
            {
                var cabinetsCount = GetTotalCabinetsCount();
                var totalRackUnits = Environmentals.Sum(environmentals => environmentals.RackUnits).ToString();
                return scenarioModel?.PreferredCabinet != null ? totalRackUnits + " / " + (scenarioModel.PreferredCabinet.RackUnits * cabinetsCount)
                                    : totalRackUnits;
            }
        }

        /// <summary>
        /// Outlet capacity is the preferred cabinet's outlet count times the number of cabinets in
        /// use.
        /// </summary>
        public string TotalOutlets
        {
            get
            {
                var cablinetsCount = GetTotalCabinetsCount();
                var totalOutlets = Environmentals.Sum(environmentals => environmentals.Outlets).ToString();
                return scenarioModel?.PreferredCabinet != null ? totalOutlets + " / " + (scenarioModel.PreferredCabinet.Outlets * cablinetsCount)
                            : totalOutlets;
            }
        }

        public decimal TotalBTU
        {
            get { return Environmentals.Sum(environmentals => environmentals.BTU); }
        }

        /// <summary>
        /// Row weights plus the empty weight of each cabinet, shown against the cabinets' combined
        /// maximum; components of 300 with a 250 cabinet, 2 cabinets and a 2000 maximum give
        /// "800.00 / 4000.00".
        /// </summary>
        public string TotalWeight
        {
            get
            {
                var cablinetsCount = GetTotalCabinetsCount();
                // Cabinet weights are converted to the selected unit, so they can be added to row
                // weights, which the unit setter keeps in that unit.
                var cabinetWeight = (Model?.PreferredCabinet != null ? GetWeightInSelectedUnit(Model.PreferredCabinet.Weight, PreferredCabinetWeightUnit) : 0);
                var totalWeight = Environmentals.Sum(environmentals => environmentals.Weight) + (cabinetWeight * cablinetsCount);

                if (scenarioModel?.PreferredCabinet != null)
                {
                    var modelMaxWeight = GetWeightInSelectedUnit(Model.PreferredCabinet.MaxWeight, PreferredCabinetMaxWeightUnit);
                    modelMaxWeight = modelMaxWeight * cablinetsCount;
                    return (totalWeight.ToString("#0.00") + " / " + modelMaxWeight.ToString("#0.00"));
                }

                return totalWeight.ToString("#0.00");
            }
        }

        public decimal TotalKilowattsPerYear
        {
            get { return Environmentals.Sum(environmentals => environmentals.KiloWattsPerYear); }
        }

        /// <summary>
        /// Rows are re-filled from per-unit specs with updateSpecsAlso false, so only the power
        /// figures are re-read and rescaled.
        /// </summary>
        private void UpdateGridViewValuesOnResultTypeOrLineVoltageChanged()
        {
            // isTypical must be refreshed first, because UpdateEnvironmentConfigSpecs reads it for
            // every row.
            CheckIfResultTypeSelectedIsTypicalAndAssignValue();
            Environmentals.ToList().ForEach(environmental =>
            {
                GetDMDataForTypeAndUpdateEnvironmentalSummary(environmental, false);
            });
            var environmentals = Environmentals;
            Environmentals = null;
            CreateEnvironmentalsView(environmentals);
        }

        /// <summary>
        /// resultUnit is already set when this runs, so both the header and the cabinet weight
        /// helpers see the new unit.
        /// </summary>
        private void UpdateGridViewValuesOnResultUnitChanged()
        {
            var isEnglish = CheckIfResultUnitSelectedIsEnglish;
            WeightHeader = isEnglish ? "Weight (lbs)" : "Weight (kg)";

            Environmentals.ToList().ForEach(environmental =>
            {

                // Converting to kilograms multiplies pounds by 0.45359237, so 10 becomes 4.54;
                // converting to pounds multiplies kilograms by 2.20462262, so 4.54 becomes 10.01.
                var weight = isEnglish ? (((environmental.Weight * GramstoPound)) * 1000) : environmental.Weight * PoundsToKilograms;
                UpdateCabinetWeightInfoBasedOnSelectedUnit(environmental);
                environmental.Weight = Math.Round(weight, 2);
            });
            var environmentals = Environmentals;
            Environmentals = null;
            CreateEnvironmentalsView(environmentals);
        }

        private void CheckIfResultTypeSelectedIsTypicalAndAssignValue()
        {
            // Anything other than the first result type counts as worst case.
            isTypical = resultType == resultTypes[0];
        }

        private bool CheckIfResultUnitSelectedIsEnglish
        {
            get { return resultUnit == resultUnits[0]; }
        }

        /// <summary>
        /// Returns "Lb" or "Kg"; GetWeightInSelectedUnit compares the lowercase form against the
        /// start of the stored unit text.
        /// </summary>
        public string GetSelectedResultUnitType
        {
            get
            {
                if (CheckIfResultUnitSelectedIsEnglish)
                    return "Lb";
                else
                    return "Kg";
            }
        }

        /// <summary>
        /// Adds one row per controller platform, with a quantity, for each cabinet. Systems without
        /// a known platform model get a bare row that has no specs, and those
        /// rows are never merged.
        /// </summary>
        private void DetermineControllersEnvironmentalSummmary(string siteName, string cabinetName, IEnumerable<StorageSystem> storageSystemsBySite)
        {
            storageSystemsBySite.ToList().ForEach(system =>
            {
                // Only systems with a known platform model can be looked up in the spec data or
                // merged with an existing row.
                if (system.BoundPlatformIfKnown != null && system.BoundPlatformIfKnown.PlatformModelRow != null)
                {
                    // chk if environmental data already contains the similar controller/enclosure thereby adding the quantity and updating environment calculations
                    if (!CheckIfTheControllerAlreadyExistsAndIncrementTheQuantity(siteName, cabinetName, system))
                    {
                        // get controller internal shelf drive information if present
                        var drive = GetInternalDriveIfExists(system);
                        // Only the first distinct internal drive model is named in the row label.
                        var driveRow = drive != null ? drive.FirstOrDefault() : null;
                        var environmental = new Environmental
                        {
                            Model = Model,
                            ComponentId = system,
                            ComponentType = (system.IsEmbedded()) ? Environmental.Type.ControllerWithInternalDrives : Environmental.Type.Controller,
                            Component = driveRow != null ? $@"{system.ImportedModel} with {driveRow.MarketingCapacity_GB:F0}GB {driveRow.DriveType} internal drives" : system.ImportedModel,
                            Quantity = 1,
                            ComponentSite = siteName,
                            CabinetName = cabinetName
                        };
                        // assign specs and update environmental summary
                        GetDMDataForTypeAndUpdateEnvironmentalSummary(environmental, true);
                        UpdateCabinetWeightInfoBasedOnSelectedUnit(environmental);
                        Environmentals.Add(environmental);
                    }
                }
                else
                {
                    var componentId = $"{system.ImportedModel} {system.ImportedOperatingSystemVersion}  ({system.StorageSystemName})";
                    var environmental = new Environmental
                    {
                        Model = Model,
                        ComponentId = componentId,
                        ComponentType = Environmental.Type.Controller,
                        Component = componentId,
                        Quantity = 1,
                        ComponentSite = siteName,
                        CabinetName = cabinetName
                    };
                    UpdateCabinetWeightInfoBasedOnSelectedUnit(environmental);
                    Environmentals.Add(environmental);
                }
            });
        }

        /// <summary>
        /// Matches a row that already holds a system of the same platform model with the same
        /// internal drive models, in the same site and cabinet; SingleOrDefault expects at most
        /// one, which holds because a match is merged instead of added.
        /// </summary>
        private bool CheckIfTheControllerAlreadyExistsAndIncrementTheQuantity(string siteName, string cabinetName, StorageSystem system)
        {
            var drive = GetInternalDriveIfExists(system);
            Environmental filteredResultItem = null;
            filteredResultItem = Environmentals.Where(environmental =>
                    environmental.ComponentId is StorageSystem &&
                    environmental.ComponentSite == siteName &&
                    environmental.CabinetName == cabinetName &&
                    system.BoundPlatformIfKnown.PlatformModelId == (environmental.ComponentId as StorageSystem).BoundPlatformIfKnown.PlatformModelId &&
                    SameDrives(drive, GetInternalDriveIfExists(environmental.ComponentId as StorageSystem))).SingleOrDefault();

            if (filteredResultItem != null)
            {
                // The quantity grows by one and the row is re-filled from per-unit specs with
                // updateSpecsAlso true, so every figure becomes per-unit value times the new
                // quantity rather than being added to.
                filteredResultItem.Quantity = filteredResultItem.Quantity = filteredResultItem.Quantity + 1;
                GetDMDataForTypeAndUpdateEnvironmentalSummary(filteredResultItem, true);
            }
            return filteredResultItem != null;
        }
        /// <summary>
        /// Two missing drive lists count as equal and one missing list never does; otherwise the
        /// distinct drive models must match in the same order.
        /// </summary>
        private static bool SameDrives(IEnumerable<DriveRow> first, IEnumerable<DriveRow> second)
        {
            if (first == null || second == null)
                return first == null && second == null;
            return first.SequenceEqual(second);
        }
        /// <summary>
        /// Shelves are kept only when they have drives, a known model for the first drive, a known
        /// shelf model, and are not embedded; embedded shelves are covered by the
        /// controller-with-internal-drives rows.
        /// </summary>
        private void DetermineShelvesEnvironmentalSummmary(string siteName, string cabinetName, IEnumerable<Shelf> shelvesBySite)
        {
            GroupShelves(
                shelvesBySite.Where(shelf => shelf.Drives.Any() && shelf.Drives.First().PhysicalModelIfKnown != null && !shelf.IsEmbedded)
                    .Where(shelf => shelf.ShelfModelIfKnown != null))
                .ToList().ForEach(group =>
                {
                    // A group whose configuration already has a row in this site and cabinet adds
                    // its count to that row instead of creating a second one.
                    if (!CheckIfTheShelfDriveAlreadyExistsAndIncrementTheQuantity(siteName, cabinetName, group.Item1, group.Item2))
                    {
                        Environmental environmental = new Environmental
                        {
                            Model = Model,
                            ComponentId = group.Item1,
                            ComponentType = Environmental.Type.Shelf,
                            Component = $"{group.Item1.ShelfRow} w/ {group.Item1.Description}",
                            Quantity = group.Item2,
                            ComponentSite = siteName,
                            CabinetName = cabinetName
                        };
                        // assign specs and update environmental summary
                        GetDMDataForTypeAndUpdateEnvironmentalSummary(environmental, true);
                        UpdateCabinetWeightInfoBasedOnSelectedUnit(environmental);
                        Environmentals.Add(environmental);
                    }
                });
        }

        /// <summary>
        /// Groups shelves first by shelf model, then by a ShelfConfigProxy describing their drive
        /// mix, and yields each proxy with the number of shelves that share it; how far shelves
        /// merge depends on the proxy's equality.
        /// </summary>
        private IEnumerable<Tuple<ShelfConfigProxy, int>> GroupShelves(IEnumerable<Shelf> shelves)
        {
            foreach (var group in shelves.GroupBy(shelf => shelf.ShelfModelIfKnown))
            {
                List<Shelf> shelvesOfSameModel = group.ToList();
                foreach (var subgroup in shelvesOfSameModel.GroupBy(shelf => CreateBoundedShelfDriveFromExistingShelf(shelf)))
                {
                    yield return new Tuple<ShelfConfigProxy, int>
                    (
                        subgroup.Key,
                        subgroup.Count()
                    );
                }
            }
        }
        /// <summary>
        /// Builds one (drive model, count) pair per distinct drive model; a shelf with 12 drives of
        /// model A and 12 of model B gives [(A, 12), (B, 12)]. A null shelf gives null.
        /// </summary>
        private static ShelfConfigProxy CreateBoundedShelfDriveFromExistingShelf(Shelf shelf)
        {
            var uniqueDrives = new List<Tuple<DriveRow, int>>();
            if (shelf != null)
            {
                foreach (var uniqueDriveRow in shelf.Drives.Select(d => d.PhysicalModelIfKnown).Distinct())
                {
                    uniqueDrives.Add(new Tuple<DriveRow, int>(uniqueDriveRow, shelf.Drives.Where(d => d.PhysicalModelIfKnown != null && d.PhysicalModelIfKnown.Equals(uniqueDriveRow)).Count()));
                }
            }
            return shelf != null ? new ShelfConfigProxy(uniqueDrives, shelf.ShelfModelIfKnown) : null;
        }

        /// <summary>
        /// Switches of the same model share one row whose quantity is the group size; the first
        /// switch is the row's id and supplies the rack height.
        /// </summary>
        private void DetermineSwitchesEnvironmentalSummmary(string siteName, string cabinetName, IEnumerable<Switch> switchBelongsToSite)
        {
            switchBelongsToSite.GroupBy(s => s.SwitchModel).ToList().ForEach(s =>
            {
                //assign environment with switch specs and update details
                var environmental = new Environmental
                {
                    Model = Model,
                    ComponentId = s.ElementAt(0),
                    ComponentType = Environmental.Type.Switch,
                    Component = $"{s.Key.Manufacturer} {s.Key.SDS_ModelName}",
                    Quantity = s.Count(),
                    ComponentSite = siteName,
                    CabinetName = cabinetName
                };
                // assign specs and update environmental summary
                GetDMDataForTypeAndUpdateEnvironmentalSummary(environmental, true);
                UpdateCabinetWeightInfoBasedOnSelectedUnit(environmental);
                Environmentals.Add(environmental);
            });
        }

        /// <summary>
        /// Bridges are grouped by their known model; a group with no known model gets no label and
        /// no spec lookup.
        /// </summary>
        private void DetermineFCBridgesEnvironmentalSummmary(string siteName, string cabinetName, IEnumerable<Bridge> bridgeBelongsToSite)
        {
            bridgeBelongsToSite.GroupBy(b => b.SwitchModelIfKnown).ToList().ForEach(b =>
            {
                //assign environment with fc-bridge specs and update details
                var environmental = new Environmental
                {
                    Model = Model,
                    ComponentId = b.ElementAt(0),
                    ComponentType = Environmental.Type.FCBridge,
                    Component = b.Key?.PartDescription,
                    Quantity = b.Count(),
                    ComponentSite = siteName,
                    CabinetName = cabinetName
                };
                // assign specs and update environmental summary
                GetDMDataForTypeAndUpdateEnvironmentalSummary(environmental, true);
                UpdateCabinetWeightInfoBasedOnSelectedUnit(environmental);
                Environmentals.Add(environmental);
            });
        }

        /// <summary>
        /// Adds the given shelf count to the row in this site and cabinet whose id equals the
        /// proxy, then re-fills it from per-unit specs.
        /// </summary>
        private bool CheckIfTheShelfDriveAlreadyExistsAndIncrementTheQuantity(string siteName, string cabinetName, ShelfConfigProxy boundedShelfDrive, int quantity)
        {
            var filteredResultItem = Environmentals.Where(environmental =>
            boundedShelfDrive.Equals(environmental.ComponentId) && environmental.ComponentSite == siteName && environmental.CabinetName == cabinetName).SingleOrDefault();

            if (filteredResultItem != null)
            {
                filteredResultItem.Quantity = filteredResultItem.Quantity + quantity;
                GetDMDataForTypeAndUpdateEnvironmentalSummary(filteredResultItem, true);
            }
            return filteredResultItem != null;
        }

        /// <summary>
        /// Reads per-unit specs for the row's component type and then scales them by quantity;
        /// updateSpecsAlso false re-reads only the power figures and leaves rack units, outlets and
        /// weight as they are.
        /// </summary>
        private void GetDMDataForTypeAndUpdateEnvironmentalSummary(Environmental environment, bool updateSpecsAlso)
        {
            switch (environment.ComponentType)
            {
                case Environmental.Type.Controller:
                    // Bare rows keyed by a text id have no platform data to read.
                    if (!(environment.ComponentId is StorageSystem))
                        break;
                    PlatformModelRow platformModelRow = (environment.ComponentId as StorageSystem).BoundPlatformIfKnown.PlatformModelRow;
                    var platformConfig = platformModelRow.GetBoundEnvPlatformConfigRows().FirstOrDefault();
                    // Without an environmental platform config row no specs are written for the
                    // controller.
                    if (platformConfig != null)
                        UpdateEnvironmentConfigSpecs(platformConfig?.EnvProductConfigRow, environment, platformModelRow.RackUnits, updateSpecsAlso);
                    break;
                case Environmental.Type.ControllerWithInternalDrives:
                    PlatformModelRow embeddedPlatformModelRow = (environment.ComponentId as StorageSystem).BoundPlatformIfKnown.PlatformModelRow;
                    // fetch internal drive model
                    var drives = GetInternalDriveIfExists(environment.ComponentId as StorageSystem);
                    // GetInternalDriveIfExists returns null rather than an empty list, so a
                    // non-null result has at least one drive.
                    var drive = drives != null ? drives.First() : null;
                    // The embedded config is chosen by platform model and by the marketing
                    // capacity of the first internal drive model; with no drive no config matches.
                    var embeddedPlatformConfig = embeddedPlatformModelRow.GetBoundEnvEmbeddedPlatformRows().Where(
                         envData => envData.PlatformModelId == embeddedPlatformModelRow.PlatformModelId && drive != null &&
                         envData.DriveRow.MarketingCapacity_GB == drive.MarketingCapacity_GB).FirstOrDefault();
                    UpdateEnvironmentConfigSpecs(embeddedPlatformConfig?.EnvProductConfigRow, environment, embeddedPlatformModelRow.RackUnits, updateSpecsAlso);
                    break;
                case Environmental.Type.Shelf:
                    // The shelf config is looked up by shelf id and by the drive id of the proxy's
                    // first drive entry only.
                    var shelDrivefRow = environment.ComponentId as ShelfConfigProxy;
                    var shelfConfig = shelDrivefRow.ShelfRow.GetBoundEnvShelfDriveRows().Where(
                       envData => envData.ShelfId == shelDrivefRow.ShelfRow.ShelfId && envData.DriveId == shelDrivefRow.DriveRow.First().Item1.DriveId).FirstOrDefault();
                    UpdateEnvironmentConfigSpecs(shelfConfig?.EnvProductConfigRow, environment, shelDrivefRow.ShelfRow.RackUnits, updateSpecsAlso);
                    break;
                case Environmental.Type.Switch:
                    var switchModel = environment.ComponentId as Switch;
                    if (switchModel != null && switchModel.SwitchModel != null)
                    {
                        var switchConfig = switchModel.SwitchModel.GetEnvProductConfigData();
                        // Rack height is truncated to a whole number of rack units.
                        UpdateEnvironmentConfigSpecs(switchConfig, environment, (int)switchModel.RackHeight, updateSpecsAlso);
                    }
                    break;
                case Environmental.Type.FCBridge:
                    var fcBridge = environment.ComponentId as Bridge;
                    if (fcBridge != null && fcBridge.SwitchModelIfKnown != null)
                    {
                        // The bridge config is the first product config whose name contains the
                        // bridge model name.
                        var bridgeConfig = LazyDataManagerLoader.DataManager.EnvProductConfig.Where(c => c.ConfigName.Contains(fcBridge.SwitchModelIfKnown.SDS_ModelName)).FirstOrDefault();
                        UpdateEnvironmentConfigSpecs(bridgeConfig, environment, (int)fcBridge.RackHeight, updateSpecsAlso);
                    }
                    break;
            }
            // Runs for every type, including rows where no spec lookup happened.
            UpdateEnvironmentalData(environment, updateSpecsAlso);
        }

        /// <summary>
        /// Returns the distinct drive models of an embedded system's internal shelf, or null when
        /// the system is not embedded or has no internal shelf or drives.
        /// </summary>
        private IEnumerable<DriveRow> GetInternalDriveIfExists(StorageSystem storageSystem)
        {
            if (storageSystem.IsEmbedded())
            {
                var internalShelf = storageSystem.Shelves.Where(shelf => shelf.IsEmbedded);
                if (internalShelf.Count() > 0)
                {
                    // Single requires exactly one distinct internal shelf; more than one throws.
                    Shelf shelf = internalShelf.Distinct().Single();
                    if (shelf.Drives.Count() > 0)
                        return shelf.Drives.Select(d => d.PhysicalModelIfKnown).Distinct();
                }

            }
            return null;
        }

        /// <summary>
        /// Fills the per-unit specs from a product config row. With no row, rack units are still
        /// set, while outlets and weight become 0. Amps, watts, BTU and VA keep their current
        /// values when no row is found, and become 0 when no power spec is found.
        /// </summary>
        private void UpdateEnvironmentConfigSpecs(EnvProductConfigRow envProductConfigRow, Environmental environment, int rackUnits, bool updateSpecsAlso)
        {
            // Rack units, outlets and weight are written only when updateSpecsAlso is true, so a
            // voltage or type change leaves their scaled totals untouched.
            if (updateSpecsAlso)
            {
                environment.RackUnits = rackUnits;
                environment.Outlets = (decimal)(envProductConfigRow?.PSUCount ?? 0);
                environment.Weight = (decimal)(envProductConfigRow?.Weight ?? 0);
            }

            if (envProductConfigRow != null)
            {
                var envProductConfigPowerSpecsRows = envProductConfigRow.GetEnvProductConfigPowerSpecsRows();
                // Looks for power specs measured at exactly the selected line voltage first.
                var configPowerSpecsRow = envProductConfigPowerSpecsRows.Where(
                            envPowerData => envPowerData.EnvProductConfigId == envProductConfigRow.EnvProductConfigId && envPowerData.LineVoltageActual == lineVoltage).FirstOrDefault();

                if (configPowerSpecsRow == null)
                {
                    // Falls back to measurements at 200 V when 220 V is selected and at 100 V
                    // otherwise.
                    configPowerSpecsRow = envProductConfigPowerSpecsRows.Where(envPowerData => envPowerData.EnvProductConfigId == envProductConfigRow.EnvProductConfigId && envPowerData.LineVoltageActual == ((lineVoltage == lineVoltages[1]) ? 200 : 100)).FirstOrDefault();
                }
                if (configPowerSpecsRow != null)
                {
                    environment.Amps = isTypical ? (configPowerSpecsRow.IsAmpsTypicalNull() ? 0 : configPowerSpecsRow.AmpsTypical) : (configPowerSpecsRow.IsAmpsWorstNull() ? 0 : configPowerSpecsRow.AmpsWorst);
                    environment.Watts = isTypical ? (configPowerSpecsRow.IsWattsTypicalNull() ? 0 : configPowerSpecsRow.WattsTypical) : (configPowerSpecsRow.IsWattsWorstNull() ? 0 : configPowerSpecsRow.WattsWorst);
                    environment.BTU = isTypical ? (configPowerSpecsRow.IsBtusPerHourTypicalNull() ? 0 : configPowerSpecsRow.BtusPerHourTypical) : (configPowerSpecsRow.IsBtusPerHourWorstNull() ? 0 : configPowerSpecsRow.BtusPerHourWorst);
                    // VA is derived from watts with a 0.95 factor; 190 W gives 200.00 VA.
                    environment.VA = Math.Round(environment.Watts / 0.95m, 2);
                }
                else
                {
                    environment.Amps = 0;
                    environment.Watts = 0;
                    environment.BTU = 0;
                    environment.VA = 0;
                }
            }
        }
        public decimal PowerCostPerKWH { get; set; }

        public string CurrencyType { get; set; }

        /// <summary>
        /// Returns the text between the first '(' and the first ')' of CurrencyType, so "Euro
        /// (EUR)" gives "(in EUR)"; CurrencyType must contain '(' before ')'.
        /// </summary>
        public string GetCurrency()
        {
            int first = CurrencyType.IndexOf('(');
            int last = CurrencyType.IndexOf(')');
            var currency = CurrencyType.Substring(first + 1, last - first - 1);
            return $"(in {currency})";
        }
        /// <summary>
        /// Nothing produces no cost points and an empty duration label.
        /// </summary>
        public enum CostSummaryTimeFrame
        {
            Nothing,
            Daily,
            Weekly,
            Monthly,
            Yearly
        }

        public CostSummaryTimeFrame Timeframe { get; set; }
        /// <summary>
        /// Uses the Timeframe property as the period.
        /// </summary>
        public Dictionary<int, decimal> CalculateCostBasedOnTimeFrame()
        {
            return CalculateCostBasedOnTimeFrame(Timeframe);
        }
        /// <summary>
        /// The values are the numbers of periods plotted for each time frame, such as 1 to 60 days;
        /// the match is on the enum name, and any other text gives null.
        /// </summary>
        public static int[] GetCostChartXAxisValues(string timeFrame)
        {
            int[] xSeriesValues = null;
            if (timeFrame == CostSummaryTimeFrame.Daily.ToString())
                xSeriesValues = new[] { 1, 7, 14, 30, 60 };
            else if (timeFrame == CostSummaryTimeFrame.Weekly.ToString())
                xSeriesValues = new[] { 1, 4, 8, 12, 26 };
            else if (timeFrame == CostSummaryTimeFrame.Monthly.ToString())
                xSeriesValues = new[] { 1, 2, 3, 6, 12 };
            else if (timeFrame == CostSummaryTimeFrame.Yearly.ToString())
                xSeriesValues = new[] { 1, 2, 3, 4, 5 };
            return xSeriesValues;
        }
        /// <summary>
        /// Returns one cost per x-axis point, keyed by the number of periods; Nothing or an unknown
        /// frame gives an empty dictionary.
        /// </summary>
        public Dictionary<int, decimal> CalculateCostBasedOnTimeFrame(CostSummaryTimeFrame timeFrame)
        {
            Dictionary<int, decimal> dic = new Dictionary<int, decimal>();
            if (timeFrame != CostSummaryTimeFrame.Nothing)
            {
                var xValues = GetCostChartXAxisValues(timeFrame.ToString());
                decimal timeFrameMultiplier = 0;
                switch (timeFrame)
                {
                    case CostSummaryTimeFrame.Daily:
                        timeFrameMultiplier = 1; break;
                    case CostSummaryTimeFrame.Weekly:
                        timeFrameMultiplier = 7; break;
                    case CostSummaryTimeFrame.Monthly:
                        timeFrameMultiplier = 30; break;
                    case CostSummaryTimeFrame.Yearly:
                        timeFrameMultiplier = 365; break;
                }
                if (xValues != null)
                {
                    // TotalBTU times KWHperBTU gives kilowatts, times 24 gives kilowatt-hours per
                    // day, times the price gives daily cost; 3412.14 BTU at 0.10 per kWh is about
                    // 2.40 a day.
                    var value = PowerCostPerKWH * 24/*hrs*/ * TotalBTU * KWHperBTU;
                    for (int indx = 0; indx <= xValues.Length - 1; indx++)
                    {
                        // The multiplier turns periods into days; with the 2.40 daily cost, Weekly
                        // at 4 weeks gives 4 × 2.40 × 7 = 67.20.
                        var defaultAmount = xValues[indx] * value * timeFrameMultiplier;
                        dic.Add(xValues[indx], Math.Round(defaultAmount, 2));
                    }
                }
            }
            return dic;
        }
        public string DurationUsedForCostingBasedOnTimeFrame()
        {
            return DurationUsedForCostingBasedOnTimeFrame(Timeframe);
        }
        /// <summary>
        /// Returns the singular period name used in labels, or an empty string for Nothing.
        /// </summary>
        public string DurationUsedForCostingBasedOnTimeFrame(CostSummaryTimeFrame timeFrame)
        {
            var duration = string.Empty;
            switch (timeFrame)
            {
                case CostSummaryTimeFrame.Daily:
                    duration = "Day"; break;
                case CostSummaryTimeFrame.Weekly:
                    duration = "Week"; break;
                case CostSummaryTimeFrame.Monthly:
                    duration = "Month"; break;
                case CostSummaryTimeFrame.Yearly:
                    duration = "Year"; break;
            }
            return duration;

        }
        /// <summary>
        /// Builds the default collection view for the rows, grouped by cabinet and also by site
        /// when the model has more than one distinct site, then publishes rows and view and
        /// re-announces the totals that depend on cabinet counts.
        /// </summary>
        public void CreateEnvironmentalsView(ObservableCollection<Environmental> environmentals)
        {
            try
            {
                ICollectionView view = CollectionViewSource.GetDefaultView(environmentals);
                // Existing groupings on the shared default view are removed first so repeated
                // rebuilds do not stack them.
                if (view.GroupDescriptions.Count > 0)
                    view.GroupDescriptions.ToList().ForEach(i => view.GroupDescriptions.Remove(i));
                if (view.GroupDescriptions.Count == 0)
                {
                    if (scenarioModel != null && scenarioModel.OfType<Site>().Distinct().Count() > 1)
                    {
                        view.GroupDescriptions.Add(new PropertyGroupDescription("ComponentSite"));
                    }
                    view.GroupDescriptions.Add(new PropertyGroupDescription("CabinetName"));
                }
                Environmentals = environmentals;
                EnvironmentalsView = view;
                ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("TotalAmps");
                ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("TotalRackUnits");
                ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("TotalOutlets");
                ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("TotalWeight");
            }
            catch (Exception e)
            {
                var a = e.Message;
            }
        }

        public ICollectionView EnvironmentalsView { get; private set; }

        public string PreferredCabinetMaxWeightUnit { get; set; }
        public string PreferredCabinetWeightUnit { get; set; }

        public const decimal PoundsToKilograms = 0.45359237m;
        public const decimal GramstoPound = 0.00220462262m;
        /// <summary>
        /// Rebuilds every row from scratch: BuildRackMaps places the systems in cabinets of
        /// rackUnit height, and each cabinet's items are split by type and summarised.
        /// </summary>
        public void IdentifyRackPosition(int rackUnit = 42)
        {
            Environmentals = new ObservableCollection<Environmental>();
            if (ssl.Count() > 0)
            {
                // From its use, the result maps a site key to cabinet keys, each holding the items
                // placed in that cabinet with a number.
                var climasst = GaldaLor.Synergy.Model.Building.DetermineRackPosition.BuildRackMaps(ssl, rackUnit);
                var siteCount = climasst.Count;
                foreach (var item in climasst.Keys)
                {
                    var envRecord = climasst[item];
                    if (envRecord.Keys.Count() > 0)
                    {
                        // Cabinets are numbered from 1 within each site, so two sites can each
                        // have "Cabinet 1".
                        for (int keyIndx = 1; keyIndx <= envRecord.Keys.Count(); keyIndx++)
                        {
                            var index = keyIndx - 1;
                            var cabinetKey = envRecord.Keys.ElementAt(index);
                            var siteName = "Cabinet " + keyIndx;
                            // With one site the site text is empty; otherwise it is the site key
                            // without its first five characters.
                            var cabinetName = siteCount == 1 ? string.Empty : item.Substring(5);
                            // The local names are reversed against the parameters: the site text
                            // becomes ComponentSite and "Cabinet n" becomes CabinetName.
                            AddEnvironmentalsForControllers(cabinetName, siteName, envRecord[cabinetKey].Where(obj => obj.Item1 is Controller));
                            AddEnvironmentalsForShelves(cabinetName, siteName, envRecord[cabinetKey].Where(obj => obj.Item1 is Shelf));
                            AddEnvironmentalsForSwitches(cabinetName, siteName, envRecord[cabinetKey].Where(obj => obj.Item1 is Switch));
                            AddEnvironmentalsForBridges(cabinetName, siteName, envRecord[cabinetKey].Where(obj => obj.Item1 is Bridge));
                        }
                    }
                }
            }

            // Environmentals goes through null before CreateEnvironmentalsView sets it again, so
            // the property takes a new value instead of the same instance.
            var environmentals = Environmentals;
            Environmentals = null;
            CreateEnvironmentalsView(environmentals);
            // The calculator is enabled only when at least one row was produced.
            IsEnabled = Environmentals.Count() > 0;
        }

        public delegate string GetIdentifierForControllerDelegate(Controller c);

        /// <summary>
        /// Turns a cabinet's controllers into the list of their storage systems, each system once,
        /// and summarises them.
        /// </summary>
        private void AddEnvironmentalsForControllers(string siteName, string cabinetName, IEnumerable<Tuple<IHaveRackPosition, int>> controllersMap)
        {
            if (controllersMap.Count() == 0)
                return;
            List<StorageSystem> storageSystemsBySite = new List<StorageSystem>();
            // Controllers are told apart by name, or by Identifier when the name is empty.
            GetIdentifierForControllerDelegate getControllerIdentifier =
                new GetIdentifierForControllerDelegate(c =>
                {
                    if (string.IsNullOrEmpty(c.Name))
                    {
                        return c.Identifier.ToString();
                    }

                    return c.Name;
                });

            controllersMap.ToList().ForEach(obj =>
            {
                var controller = (obj.Item1 as Controller);
                StorageSystem storageSystem = controller.StorageSystem;
                // A system is added only if no listed system already has a controller with this
                // controller's identifier, so a dual-controller system placed in one cabinet gives
                // one entry.
                if (storageSystemsBySite.Where(sys => sys.Controllers.Where(c => getControllerIdentifier(c).Equals(getControllerIdentifier(controller))).Count() > 0).Count() == 0)
                {
                    storageSystemsBySite.Add(storageSystem);
                }
            });
            DetermineControllersEnvironmentalSummmary(siteName, cabinetName, storageSystemsBySite.AsEnumerable());
        }

        /// <summary>
        /// Items reach here already filtered by type, so each cast yields a shelf.
        /// </summary>
        private void AddEnvironmentalsForShelves(string siteName, string cabinetName, IEnumerable<Tuple<IHaveRackPosition, int>> shelvesMap)
        {
            if (shelvesMap.Count() == 0)
                return;
            List<Shelf> shelvesBySite = new List<Shelf>();
            shelvesMap.ToList().ForEach(obj =>
            {
                shelvesBySite.Add(obj.Item1 as Shelf);
            });
            DetermineShelvesEnvironmentalSummmary(siteName, cabinetName, shelvesBySite.AsEnumerable());
        }
        /// <summary>
        /// Collects the cabinet's switches and summarises them grouped by switch model.
        /// </summary>
        private void AddEnvironmentalsForSwitches(string siteName, string cabinetName, IEnumerable<Tuple<IHaveRackPosition, int>> switchesMap)
        {
            if (switchesMap.Count() == 0)
                return;
            List<Switch> switchesBySite = new List<Switch>();
            switchesMap.ToList().ForEach(obj =>
            {
                switchesBySite.Add(obj.Item1 as Switch);
            });
            DetermineSwitchesEnvironmentalSummmary(siteName, cabinetName, switchesBySite.AsEnumerable());
        }

        /// <summary>
        /// Collects the cabinet's bridges and summarises them grouped by bridge model.
        /// </summary>
        private void AddEnvironmentalsForBridges(string siteName, string cabinetName, IEnumerable<Tuple<IHaveRackPosition, int>> bridgesMap)
        {
            if (bridgesMap.Count() == 0)
                return;
            List<Bridge> bridgesBySite = new List<Bridge>();
            bridgesMap.ToList().ForEach(obj =>
            {
                bridgesBySite.Add(obj.Item1 as Bridge);
            });
            DetermineFCBridgesEnvironmentalSummmary(siteName, cabinetName, bridgesBySite.AsEnumerable());
        }
        /// <summary>
        /// Counts distinct cabinet names per site and adds them up; site A with cabinets 1 and 2
        /// and site B with cabinet 1 give 3.
        /// </summary>
        private int GetTotalCabinetsCount()
        {
            int count = 0;
            Environmentals.Select(e => e.ComponentSite).Distinct().ToList().ForEach(site =>
            {
                count = count + Environmentals.Select(e => e).Where(e => e.ComponentSite.Equals(site)).Select(c => c.CabinetName).Distinct().Count();
            });
            return count;
        }

        /// <summary>
        /// Copies the preferred cabinet's empty and maximum weight, in the selected unit, onto the
        /// row; without a preferred cabinet nothing changes.
        /// </summary>
        public void UpdateCabinetWeightInfoBasedOnSelectedUnit(Environmental environment)
        {
            if (Model.PreferredCabinet != null)
            {
                var max = GetWeightInSelectedUnit(Model.PreferredCabinet.MaxWeight, PreferredCabinetMaxWeightUnit);
                var empty = GetWeightInSelectedUnit(Model.PreferredCabinet.Weight, PreferredCabinetWeightUnit);
                environment.CabinetMaxWeightInSelectedUnit = max;
                environment.CabinetWeightInSelectedUnit = empty;
            }
        }

        /// <summary>
        /// Multiplies the per-unit figures by quantity times controller count; quantity 2 with no
        /// controller count gives 2, so 4 rack units become 8.
        /// </summary>
        private void UpdateEnvironmentalData(Environmental environment, bool updateSpecsAlso)
        {
            var isEmbedded = environment.ComponentId is StorageSystem ? (environment.ComponentId as StorageSystem).IsSingleEnclosure() : false;
            // Single-enclosure systems and rows without a controller count are counted as one
            // controller.
            int? controllerCount = (environment.ControllerCount == null || isEmbedded) ? 1 : environment.ControllerCount;
            var calc = (environment.Quantity * Convert.ToInt32(controllerCount));
            if (updateSpecsAlso)
            {
                environment.RackUnits = (environment.RackUnits * calc);
                environment.Outlets = (environment.Outlets * calc);
                // Weight is also multiplied by GramstoPound, so a stored 20000 with a factor of 2
                // becomes 88.18.
                environment.Weight = Math.Round((environment.Weight * GramstoPound * calc), 2);
            }
            environment.Amps = (environment.Amps * calc);
            environment.Watts = (environment.Watts * calc);
            environment.BTU = (environment.BTU * calc);
            environment.VA = (environment.VA * calc);
        }

        /// <summary>
        /// Kilowatt-hours per BTU, used to turn the BTU total into energy in the cost projection.
        /// </summary>
        public const decimal KWHperBTU = 0.00029307107m;

        /// <summary>
        /// Converts a cabinet weight to the selected unit unless its unit text already starts with
        /// it; with English selected, 100 in "kg" becomes 220.46, and a null unit leaves the value
        /// unchanged.
        /// </summary>
        private decimal GetWeightInSelectedUnit(decimal maxWeight, string unit)
        {
            // The comparison is case-sensitive, so the unit text must begin with lowercase "lb" or
            // "kg" to count as already matching.
            if (unit != null && !unit.StartsWith(GetSelectedResultUnitType.ToLower()))
            {
                if (GetSelectedResultUnitType.ToLower().Equals("lb"))
                    maxWeight = maxWeight * GramstoPound * 1000;
                else
                    maxWeight = maxWeight * PoundsToKilograms;
                maxWeight = Math.Round(maxWeight, 2);
            }

            return maxWeight;
        }
    }
}
#pragma warning restore 0169
