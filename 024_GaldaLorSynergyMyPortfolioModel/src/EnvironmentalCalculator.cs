/*
 * Builds a per-site, per-cabinet table of Environmental rows for a set of storage systems and
 * keeps its totals and power-cost projections in step with the user's choices. A constructor
 * collects the storage systems. IdentifyRackPosition then asks DetermineRackPosition for a rack
 * map and walks each site and cabinet. Controllers, shelves, switches and bridges become rows
 * whose specs come from the data-manager rows bound to each component. Changing LineVoltage or
 * ResultType re-reads the power figures of every row, while changing ResultUnit converts weights
 * in place. Every rebuild ends in CreateEnvironmentalsView, which regroups the shared view and
 * raises change notices for the totals.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using GaldaLor.Synergy.Common;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.Data;
using static GaldaLor.Synergy.Data.DM;
using GaldaLor.Synergy.Model.Building;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.MyPortfolio.Model
{
    /// <summary>
    /// The string totals are announced by hand in CreateEnvironmentalsView through
    /// IHaveOnPropertyChangedMethod. The class declaration lists no interfaces, so that cast only
    /// succeeds if this attribute's aspect adds the interface at runtime.
    /// </summary>
    [AutoNotifyPropertyChanged]
    public partial class EnvironmentalCalculator
    {
        private readonly GaldaLor.Synergy.Model.Things.ScenarioModel scenarioModel;
        private Project project;
        private ScenarioMetadata scenario;
        /// <summary>
        /// Storage systems this calculator covers. The parameterless constructor leaves it null, so
        /// IdentifyRackPosition must not run on an instance built only that way.
        /// </summary>
        List<StorageSystem> ssl;

        /// <summary>
        /// Multiplies pounds into kilograms: 10 lbs × 0.45359237 = 4.54 kg.
        /// </summary>
        public const decimal PoundsToKilograms = 0.45359237m;
        /// <summary>
        /// Multiplies grams into pounds. Times 1000 it turns kilograms into pounds, so 10 kg ×
        /// 0.00220462262 × 1000 = 22.05 lbs.
        /// </summary>
        public const decimal GramstoPound = 0.00220462262m;
        /// <summary>
        /// Kilowatt-hours in one BTU. Multiplying a BTU-per-hour figure by it gives kilowatts, so
        /// 3412 BTU/h is about 1.0 kW.
        /// </summary>
        public const decimal KWHperBTU = 0.00029307107m;

        /// <summary>
        /// Index 1 (220) is the default voltage and also decides which fallback spec voltage
        /// UpdateEnvironmentConfigSpecs tries.
        /// </summary>
        private int[] lineVoltages = new[] { 110, 220 };
        /// <summary>
        /// Index 0 is the typical case; isTypical is true only while ResultType equals this entry.
        /// </summary>
        private string[] resultTypes = new[] { "Typical Case", "Worst Case" };

        /// <summary>
        /// Sets the choice lists and defaults but builds no rows, so Environmentals stays null
        /// until IdentifyRackPosition runs. The result unit from settings is written to the field
        /// directly, so the weight conversion in the ResultUnit setter does not run here.
        /// </summary>
        public EnvironmentalCalculator()
        {
            LineVoltages = new List<int>(lineVoltages);
            ResultTypes = new List<string>(resultTypes);
            ResultUnits = new List<string>(new[] { "English", "Metric" });
            // initially assign default line voltage to 220V
            lineVoltage = lineVoltages[1];
            // initially assign default result type to "Typical Case"
            resultType = resultTypes[0];
            // initially assign default result unit from the option settings
            resultUnit = SynergySettings.Instance.GetOptionValue("ResultUnits");
            // initially assigned Typical evaluation type
            isTypical = true;
            //initially fill the weight header based on the option result unit selection
            WeightHeader = CheckIfResultUnitSelectedIsEnglish ? "Weight (lbs)" : "Weight (kg)";
        }

        /// <summary>
        /// Copies the scenario's storage systems into a new list before building rows, so systems
        /// added to the model afterwards are not included. Only this constructor sets Project and
        /// Scenario.
        /// </summary>
        public EnvironmentalCalculator(ScenarioModel scenarioModel, Project project, ScenarioMetadata scenario)
            : this()
        {
            this.scenarioModel = scenarioModel;
            this.project = project;
            this.scenario = scenario;
            ssl = new List<StorageSystem>();
            foreach (var sys in scenarioModel.StorageSystems.ToList())
            {
                ssl.Add(sys);
            }
            IdentifyRackPosition();
        }

        /// <summary>
        /// Covers one storage system and takes the scenario model from that system; Project and
        /// Scenario stay null.
        /// </summary>
        public EnvironmentalCalculator(StorageSystem ss) : this()
        {
            scenarioModel = (ScenarioModel)ss.Model;
            ssl = new List<StorageSystem>();
            ssl.Add(ss);
            IdentifyRackPosition();
            if (Environmentals.Count() > 0)
                IsEnabled = true;
            else
                IsEnabled = false;
        }
        /// <summary>
        /// Takes the model from the first system. With an empty sequence the model is null, no rows
        /// are built, and the view gets no site grouping.
        /// </summary>
        public EnvironmentalCalculator(IEnumerable<StorageSystem> storageSystems) : this()
        {
            scenarioModel = storageSystems.FirstOrDefault() != null ? (ScenarioModel)(storageSystems.First().Model) : null;
            ssl = storageSystems.ToList();
            IdentifyRackPosition();
        }


        public Project Project { get { return project; } }
        public ScenarioMetadata Scenario { get { return scenario; } }
        public GaldaLor.Synergy.Model.Things.ScenarioModel Model { get { return scenarioModel; } }

        public ObservableCollection<Environmental> Environmentals { get; private set; }
        public List<int> LineVoltages { get; private set; }
        public List<string> ResultTypes { get; private set; }
        public List<string> ResultUnits { get; private set; }
        /// <summary>
        /// Setting a different voltage re-reads every row's power figures; assigning the current
        /// value does nothing.
        /// </summary>
        public int LineVoltage
        {
            get
            {
                return lineVoltage;
            }
            set
            {
                if (lineVoltage != value)
                {
                    lineVoltage = value;
                    UpdateGridViewValuesOnResultTypeOrLineVoltageChanged();
                    OnPropertyChanged("LineVoltage");
                }
            }
        }
        /// <summary>
        /// Setting a different case re-reads every row's power figures from the typical or
        /// worst-case columns.
        /// </summary>
        public string ResultType
        {
            get
            {
                return resultType;
            }
            set
            {
                if (resultType != value)
                {
                    resultType = value;
                    UpdateGridViewValuesOnResultTypeOrLineVoltageChanged();
                    OnPropertyChanged("ResultType");
                }
            }
        }

        /// <summary>
        /// Converts the existing row weights in place instead of re-reading specs, so the equality
        /// check matters: setting the same unit twice must not convert twice.
        /// </summary>
        public string ResultUnit
        {
            get
            {
                return resultUnit;
            }
            set
            {
                if (resultUnit != value)
                {
                    resultUnit = value;
                    UpdateGridViewValuesOnResultUnitChanged();
                    OnPropertyChanged("ResultUnit");
                }

            }
        }

        /// <summary>
        /// Column header text, switched between pounds and kilograms by
        /// UpdateGridViewValuesOnResultUnitChanged.
        /// </summary>
        public string WeightHeader { get; private set; }
        /// <summary>
        /// True when IdentifyRackPosition produced at least one row.
        /// </summary>
        public bool IsEnabled { get; private set; }

        /// <summary>
        /// Rows with no controller count (shelves, switches, bridges and controllers without a
        /// bound platform) add 0.
        /// </summary>
        public int TotalControllerCount
        {
            get
            {
                return Environmentals.Sum(environmentals => environmentals.ControllerCount ?? 0);
            }
        }

        /// <summary>
        /// Rows without a quantity, which includes controllers with a bound platform, add 0.
        /// </summary>
        public decimal TotalQuantity
        {
            get
            {
                return Environmentals.Sum(environmentals => environmentals.Quantity);
            }
        }

        /// <summary>
        /// Returns the bare sum, or 'sum / capacity' when a preferred cabinet exists, where
        /// capacity is the cabinet's amps times the cabinet count. For 12.5 A over two 30 A
        /// cabinets the text is '12.50 / 60.00'. The '#.00' format drops a leading zero, so 0.5 A
        /// shows as '.50'.
        /// </summary>
        public String TotalAmps
        {
            get
            {
                var cabinets = GetTotalCabinetsCount();
                string totalAmps = Environmentals.Sum(environmentals => environmentals.Amps).ToString("#.00");
                if (scenarioModel?.PreferredCabinet != null) totalAmps = string.Format("{0} / {1}", totalAmps, (scenarioModel.PreferredCabinet.Amps * cabinets).ToString("#0.00"));
                return totalAmps;
            }
        }

        public decimal TotalWatts
        {
            get
            {
                return Environmentals.Sum(environmentals => environmentals.Watts);
            }
        }

        public decimal TotalVA
        {
            get
            {
                return Environmentals.Sum(environmentals => environmentals.VA);
            }
        }

        /// <summary>
        /// Same 'used / available' pattern as TotalAmps with whole rack units: 30 units over two
        /// 42-unit cabinets reads '30 / 84'.
        /// </summary>
        public String TotalRackUnits
        {
            get
            {
                var cabinets = GetTotalCabinetsCount();
                string totalRackUnits = Environmentals.Sum(environmentals => environmentals.RackUnits).ToString();
                if (scenarioModel?.PreferredCabinet != null) totalRackUnits = string.Format("{0} / {1}", totalRackUnits, (scenarioModel.PreferredCabinet.RackUnits * cabinets).ToString());
                return totalRackUnits;
            }
        }

        /// <summary>
        /// Same pattern with outlet counts; each row's outlets are its power-supply count times its
        /// quantity.
        /// </summary>
        public String TotalOutlets
        {
            get
            {
                var cabinets = GetTotalCabinetsCount();
                string totalOutlets = Environmentals.Sum(environmentals => environmentals.Outlets).ToString();
                if (scenarioModel?.PreferredCabinet != null) totalOutlets = string.Format("{0} / {1}", totalOutlets, (scenarioModel.PreferredCabinet.Outlets * cabinets).ToString());
                return totalOutlets;
            }
        }

        public decimal TotalBTU
        {
            get
            {
                return Environmentals.Sum(environmentals => environmentals.BTU);
            }
        }

        /// <summary>
        /// Adds the empty weight of every cabinet to the equipment weight, both in the selected
        /// unit. It then appends the combined maximum when a preferred cabinet exists. With 300 lbs
        /// of equipment and two 250 lb cabinets rated 2000 lbs each, the text is '800.00 /
        /// 4000.00'.
        /// </summary>
        public String TotalWeight
        {
            get
            {
                var cabinets = GetTotalCabinetsCount();
                // PreferredCabinetWeightUnit and PreferredCabinetMaxWeightUnit are set by the
                // caller; when null, GetWeightInSelectedUnit returns the stored number
                // unconverted.
                decimal cabinetWeights = this.Model?.PreferredCabinet != null ? GetWeightInSelectedUnit(this.Model.PreferredCabinet.Weight, PreferredCabinetWeightUnit) : 0;
                decimal totalWeight = Environmentals.Sum(environmentals => environmentals.Weight) + (cabinetWeights * cabinets);
                if (scenarioModel?.PreferredCabinet != null)
                {
                    decimal prefCabMaxWeight = GetWeightInSelectedUnit(this.Model.PreferredCabinet.MaxWeight, PreferredCabinetMaxWeightUnit);
                    prefCabMaxWeight *= cabinets;
                    string totalMaxWeight = prefCabMaxWeight.ToString("#0.00");
                    return string.Format("{0} / {1}", totalWeight.ToString("#0.00"), totalMaxWeight);
                }
                return totalWeight.ToString("#0.00");
            }
        }

        public decimal TotalKilowattsPerYear
        {
            get
            {
                return Environmentals.Sum(environmentals => environmentals.KiloWattsPerYear);
            }
        }

        /// <summary>
        /// Re-reads per-unit amps, watts, BTU and VA from the spec rows for the new voltage and
        /// case, then multiplies them by quantity again. Passing false leaves rack units, outlets
        /// and weight alone, because they do not depend on voltage or case and are already
        /// multiplied.
        /// </summary>
        private void UpdateGridViewValuesOnResultTypeOrLineVoltageChanged()
        {
            // isTypical must be refreshed first because UpdateEnvironmentConfigSpecs picks typical
            // or worst values from it.
            CheckIfResultTypeSelectedIsTypicalAndAssignValue();
            Environmentals.ToList().ForEach(environmental =>
            {
                GetDMDataForTypeAndUpdateEnvironmentalSummary(environmental, false);
            });
            // Environmentals is set to null and then restored by CreateEnvironmentalsView, so the
            // final assignment is a change of value even though the same collection comes back.
            var tempCollection = Environmentals;
            Environmentals = null;
            CreateEnvironmentalsView(tempCollection);
        }

        /// <summary>
        /// Converts each row's weight from the other unit. Switching to pounds treats the stored
        /// figure as kilograms, and switching to kilograms treats it as pounds: 10 kg becomes 22.05
        /// lbs, and 22.05 lbs becomes 10.00 kg. Cabinet weights are recomputed from the preferred
        /// cabinet's own figures, not converted.
        /// </summary>
        private void UpdateGridViewValuesOnResultUnitChanged()
        {
            var isEnglish = CheckIfResultUnitSelectedIsEnglish;
            WeightHeader = isEnglish ? "Weight (lbs)" : "Weight (kg)";

            // Relies on every row already being in the previous unit; the setter's equality check
            // keeps this from running twice for one change.
            Environmentals.ToList().ForEach(environmental =>
            {
                var weight = isEnglish ? (((environmental.Weight * GramstoPound) * 1000)) : (environmental.Weight * PoundsToKilograms);
                UpdateCabinetWeightInfoBasedOnSelectedUnit(environmental);
                environmental.Weight = Math.Round(weight, 2);
            });
            var tempCollection = Environmentals;
            Environmentals = null;
            CreateEnvironmentalsView(tempCollection);
        }

        /// <summary>
        /// Any string other than resultTypes[0] counts as worst case.
        /// </summary>
        private void CheckIfResultTypeSelectedIsTypicalAndAssignValue()
        {
            isTypical = (resultType == resultTypes[0]);
        }

        /// <summary>
        /// Exact match on 'English'; any other string, including null, means metric.
        /// </summary>
        private bool CheckIfResultUnitSelectedIsEnglish { get { return resultUnit == "English"; } }
        /// <summary>
        /// Lower-cased and used as a prefix test against cabinet unit strings in
        /// GetWeightInSelectedUnit.
        /// </summary>
        public String GetSelectedResultUnitType { get { return CheckIfResultUnitSelectedIsEnglish ? "lbs" : "kg"; } }

        /// <summary>
        /// Controllers with a bound platform get one row per platform model and cabinet; later
        /// controllers merge into that row by raising ControllerCount. Controllers without a known
        /// platform each get their own row keyed by a text description, with no spec lookup, so
        /// their figures are not filled from data-manager rows.
        /// </summary>
        private void DetermineControllersEnvironmentalSummmary(string siteName, string cabinetName, IEnumerable<Controller> controllers)
        {
            controllers.ToList().ForEach(controller =>
            {
                if (controller.StorageSystem.BoundPlatformIfKnown != null && controller.StorageSystem.BoundPlatformIfKnown.PlatformModelRow != null)
                {
                    if (!CheckIfTheStorageSystemAlreadyExistsAndIncrementTheQuantity(siteName, cabinetName, controller))
                    {
                        // Only the first distinct internal drive model names the row. Without an
                        // embedded shelf the drive is null and the plain model name is used. A
                        // capacity of 599.6 prints as 600 because of the F0 format.
                        var data = GetInternalDriveIfExists(controller.StorageSystem);
                        var drive = data != null ? data.FirstOrDefault() : null;
                        Environmental environments = new Environmental
                        {
                            Model = this.Model,
                            ComponentId = controller,
                            ComponentType = controller.StorageSystem.IsEmbedded() ? Environmental.Type.ControllerWithInternalDrives : Environmental.Type.Controller,
                            Component = drive != null ? string.Format("{0} with {1:F0}GB {2} internal drives", controller.StorageSystem.ImportedModel, drive.MarketingCapacity_GB, drive.DriveType) : controller.StorageSystem.ImportedModel,
                            ControllerCount = 1,
                            ComponentSite = siteName,
                            CabinetName = cabinetName
                        };
                        // True because this is the first fill: rack units, outlets and weight are
                        // set from the specs and multiplied along with the power figures.
                        GetDMDataForTypeAndUpdateEnvironmentalSummary(environments, true);
                        UpdateCabinetWeightInfoBasedOnSelectedUnit(environments);
                        Environmentals.Add(environments);
                    }
                }
                else
                {
                    // Built from model, OS version and system name, so two unbound controllers of
                    // one system share this text but still get separate rows.
                    var importedModel = string.Format("{0} {1}  ({2})", controller.StorageSystem.ImportedModel, controller.StorageSystem.ImportedOperatingSystemVersion, controller.StorageSystem.StorageSystemName);
                    Environmental environments = new Environmental()
                    {

                        Model = this.Model,
                        ComponentId = importedModel,
                        ComponentType = Environmental.Type.Controller,
                        Component = importedModel,
                        Quantity = 1,
                        ComponentSite = siteName,
                        CabinetName = cabinetName
                    };
                    UpdateCabinetWeightInfoBasedOnSelectedUnit(environments);
                    Environmentals.Add(environments);

                }
            });
        }

        /// <summary>
        /// Runs once after all cabinets are filled. It targets controller rows with count 1 whose
        /// storage system has more than one controller and whose partner has no row anywhere in the
        /// table, and raises each to 2. The pair is then counted even when only one of its
        /// controllers produced a row.
        /// </summary>
        private void IncreaseControllerCountIfPartnerExistInSameCabinet()
        {
            var environmentals = Environmentals.Where(e => e.ComponentId is Controller && (e.ComponentId as Controller).StorageSystem.Controllers.Count() > 1 && e.ControllerCount == 1);
            foreach (var e in environmentals)
            {
                var controller = e.ComponentId as Controller;
                // Single expects exactly one other controller in the system; with none, or with
                // two or more, it throws.
                var partnerController = controller.StorageSystem.Controllers.Where(c => c.Identifier != controller.Identifier).Single();
                var partnerEnvironment = Environmentals.Where(e1 => e1.ComponentId is Controller && (e1.ComponentId as Controller).Identifier == partnerController.Identifier).FirstOrDefault();
                if (partnerEnvironment == null)
                    e.ControllerCount = e.ControllerCount + 1;
            }
        }

        /// <summary>
        /// Looks for a row in the same site and cabinet with the same platform model. If one is
        /// found, its ControllerCount goes up by one and its figures are rebuilt with
        /// updateSpecsAlso true. Rack units, outlets and weight are reset to per-unit values before
        /// multiplying, so nothing compounds. Returns whether a row was found.
        /// </summary>
        private bool CheckIfTheStorageSystemAlreadyExistsAndIncrementTheQuantity(string siteName, string cabinetName, Controller controller)
        {
            var drive = GetFirstInternalDriveIfExists(controller.StorageSystem);
            Environmental environment = null;
            // SingleOrDefault relies on at most one matching row. For systems without internal
            // drives both drive lookups return null and so compare equal.
            environment = Environmentals.Where(environmental => environmental.ComponentId is Controller && environmental.ComponentSite == siteName && environmental.CabinetName == cabinetName
                                                                && controller.StorageSystem.BoundPlatformIfKnown.PlatformModelId == (environmental.ComponentId as Controller).StorageSystem.BoundPlatformIfKnown.PlatformModelId
                                                                && drive == GetFirstInternalDriveIfExists((environmental.ComponentId as Controller).StorageSystem)).SingleOrDefault();
            if (environment != null)
            {
                environment.ControllerCount = environment.ControllerCount + 1;
                GetDMDataForTypeAndUpdateEnvironmentalSummary(environment, true);
            }
            return environment != null ? true : false;
        }

        /// <summary>
        /// Skips shelves that have no drives, an unknown first drive model, an unknown shelf model,
        /// or are embedded; embedded shelves are already covered by the controller row with
        /// internal drives. Each group of like configurations becomes one row with Quantity equal
        /// to the group size, or adds that size to a matching row.
        /// </summary>
        private void DetermineShelvesEnvironmentalSummmary(string siteName, string cabinetName, IEnumerable<Shelf> shelvesBySite)
        {
            var shelves2 = shelvesBySite
                            .Where(shelf => shelf.Drives.Any() && shelf.Drives.First().PhysicalModelIfKnown != null && !shelf.IsEmbedded)
                            .Where(shelf => shelf.ShelfModelIfKnown != null);
            var groupedShelves = GroupShelves(shelves2);
            groupedShelves.ToList().ForEach(group =>
            {
                if (!CheckIfTheShelfDriveAlreadyExistsAndIncrementTheQuantity(siteName, cabinetName, group.Item1, group.Item2))
                {
                    Environmental environments = new Environmental
                    {
                        Model = this.Model,
                        ComponentId = group.Item1,
                        ComponentType = Environmental.Type.Shelf,
                        Component = string.Format("{0} w/ {1}", group.Item1.ShelfRow, group.Item1.Description),
                        Quantity = group.Item2,
                        ComponentSite = siteName,
                        CabinetName = cabinetName
                    };
                    GetDMDataForTypeAndUpdateEnvironmentalSummary(environments, true);
                    UpdateCabinetWeightInfoBasedOnSelectedUnit(environments);
                    Environmentals.Add(environments);
                }
            });
        }

        /// <summary>
        /// Groups first by shelf model, then by drive mix. The inner grouping builds a new
        /// ShelfConfigProxy per shelf, so shelves merge only if ShelfConfigProxy compares equal by
        /// content. Yields one (configuration, shelf count) pair per group, lazily.
        /// </summary>
        private IEnumerable<Tuple<ShelfConfigProxy, int>> GroupShelves(IEnumerable<Shelf> shelves)
        {
            foreach (var group in shelves.GroupBy(shelf => shelf.ShelfModelIfKnown))
            {
                var subList = group.ToList();

                foreach (var subgroup in subList.GroupBy(shelf => CreateBoundedShelfDriveFromExistingShelf(shelf)))
                    yield return new Tuple<ShelfConfigProxy, int>(subgroup.Key, subgroup.Count());
            }
        }

        /// <summary>
        /// Lists each distinct drive model on the shelf with the number of drives using it: 12
        /// drives of model A and 12 of model B give [(A, 12), (B, 12)]. A null model can appear in
        /// the list but always counts 0, since the count skips drives with no model.
        /// </summary>
        private static ShelfConfigProxy CreateBoundedShelfDriveFromExistingShelf(Shelf shelf)
        {
            if (shelf != null)
            {
                List<Tuple<DriveRow, int>> drives = new List<Tuple<DriveRow, int>>();
                foreach (var uniqueDriveRow in shelf.Drives.Select(d => d.PhysicalModelIfKnown).Distinct())
                {
                    drives.Add(new Tuple<DriveRow, int>(uniqueDriveRow, shelf.Drives.Where(d => d.PhysicalModelIfKnown != null && d.PhysicalModelIfKnown.Equals(uniqueDriveRow)).Count()));
                }
                return new ShelfConfigProxy(drives, shelf.ShelfModelIfKnown);
            }
            return null;
        }

        /// <summary>
        /// Groups switches by model, and the first switch stands for the group: its rack height is
        /// used for every switch in it. Quantity is the group size. Unlike shelves, switch rows are
        /// never merged into earlier rows.
        /// </summary>
        private void DetermineSwitchesEnvironmentalSummmary(string siteName, string cabinetName, IEnumerable<Switch> switchBelongsToSite)
        {
            switchBelongsToSite.GroupBy(s => s.SwitchModel).ToList().ForEach(s =>
            {
                Environmental environments = new Environmental
                {
                    Model = this.Model,
                    ComponentId = s.ElementAt(0),
                    ComponentType = Environmental.Type.Switch,
                    Component = string.Format("{0} {1}", s.Key.Manufacturer, s.Key.SDS_ModelName),
                    Quantity = s.Count(),
                    ComponentSite = siteName,
                    CabinetName = cabinetName
                };
                GetDMDataForTypeAndUpdateEnvironmentalSummary(environments, true);
                UpdateCabinetWeightInfoBasedOnSelectedUnit(environments);
                Environmentals.Add(environments);
            });
        }
        /// <summary>
        /// Same grouping for bridges by switch model; the row text comes from the model's
        /// PartDescription.
        /// </summary>
        private void DetermineFCBridgesEnvironmentalSummmary(string siteName, string cabinetName, IEnumerable<Bridge> bridgeBelongsToSite)
        {
            bridgeBelongsToSite.GroupBy(b => b.SwitchModelIfKnown).ToList().ForEach(b =>
            {
                Environmental environments = new Environmental
                {
                    Model = this.Model,
                    ComponentId = b.ElementAt(0),
                    ComponentType = Environmental.Type.FCBridge,
                    Component = b.Key?.PartDescription,
                    Quantity = b.Count(),
                    ComponentSite = siteName,
                    CabinetName = cabinetName
                };
                GetDMDataForTypeAndUpdateEnvironmentalSummary(environments, true);
                UpdateCabinetWeightInfoBasedOnSelectedUnit(environments);
                Environmentals.Add(environments);
            });
        }

        /// <summary>
        /// Adds the new shelf count to an existing row with an equal configuration in the same site
        /// and cabinet, then rebuilds that row from the specs. With 4 shelves already counted and 3
        /// new, Quantity becomes 7 and every figure is seven times the per-shelf value.
        /// </summary>
        private bool CheckIfTheShelfDriveAlreadyExistsAndIncrementTheQuantity(string siteName, string cabinetName, ShelfConfigProxy boundedShelfDrive, int quantity)
        {
            Environmental environment = Environmentals.Where(environmental => boundedShelfDrive.Equals(environmental.ComponentId) && environmental.ComponentSite == siteName && environmental.CabinetName == cabinetName).SingleOrDefault();
            if (environment != null)
            {
                environment.Quantity = environment.Quantity + quantity;
                GetDMDataForTypeAndUpdateEnvironmentalSummary(environment, true);
            }
            return environment != null;
        }

        /// <summary>
        /// Finds the data-manager spec row for the row's type and writes per-unit values through
        /// UpdateEnvironmentConfigSpecs. UpdateEnvironmentalData then multiplies them by quantity
        /// and controller count. With updateSpecsAlso true, rack units, outlets and weight are
        /// reset as well; with false, only the power figures change.
        /// </summary>
        private void GetDMDataForTypeAndUpdateEnvironmentalSummary(Environmental environment, bool updateSpecsAlso)
        {
            environment.Amps = 0;
            environment.Watts = 0;
            environment.BTU = 0;
            environment.VA = 0;
            switch (environment.ComponentType)
            {
                case Environmental.Type.Controller:
                    if (!(environment.ComponentId is Controller)) break;
                    var platformModelRow = (environment.ComponentId as Controller).StorageSystem.BoundPlatformIfKnown.PlatformModelRow;
                    // Only the first environmental config bound to the platform is used. When
                    // there is none, no spec values are written before UpdateEnvironmentalData
                    // runs.
                    var envConfigData = platformModelRow.GetBoundEnvPlatformConfigRows().FirstOrDefault();
                    if (envConfigData != null)
                    {
                        UpdateEnvironmentConfigSpecs(envConfigData != null ? envConfigData.EnvProductConfigRow : null, environment, platformModelRow.RackUnits, updateSpecsAlso);
                    }
                    break;
                case Environmental.Type.ControllerWithInternalDrives:
                    var controller = environment.ComponentId as Controller;
                    var embeddedPlatformModelRow = controller.StorageSystem.BoundPlatformIfKnown.PlatformModelRow;
                    var driveData = GetInternalDriveIfExists(controller.StorageSystem);
                    var drive = driveData != null ? driveData.First() : null;
                    // Matches the embedded config by platform and by the internal drive's
                    // marketing capacity only. With no drive nothing matches, and the row gets
                    // zero outlets and weight.
                    var embeddedConfigData = embeddedPlatformModelRow.GetBoundEnvEmbeddedPlatformRows().Where(envData => envData.PlatformModelId == embeddedPlatformModelRow.PlatformModelId && drive != null && envData.DriveRow.MarketingCapacity_GB == drive.MarketingCapacity_GB).FirstOrDefault();
                    UpdateEnvironmentConfigSpecs(embeddedConfigData != null ? embeddedConfigData.EnvProductConfigRow : null, environment, embeddedPlatformModelRow.RackUnits, updateSpecsAlso);
                    break;
                case Environmental.Type.Shelf:
                    var shelDrivefRow = environment.ComponentId as ShelfConfigProxy;
                    // A shelf with mixed drives is matched using only the first drive model in its
                    // configuration.
                    var shelfConfigData = shelDrivefRow.ShelfRow.GetBoundEnvShelfDriveRows().Where(envData => envData.ShelfId == shelDrivefRow.ShelfRow.ShelfId && envData.DriveId == shelDrivefRow.DriveRow.First().Item1.DriveId).FirstOrDefault();
                    UpdateEnvironmentConfigSpecs(shelfConfigData != null ? shelfConfigData.EnvProductConfigRow : null, environment, shelDrivefRow.ShelfRow.RackUnits, updateSpecsAlso);
                    break;
                case Environmental.Type.Switch:
                    var switchReference = environment.ComponentId as Switch;
                    if (switchReference != null && switchReference.SwitchModel != null)
                    {
                        var envConfig = switchReference.SwitchModel.GetEnvProductConfigData();
                        // Rack height comes from the switch object, not from the spec row.
                        UpdateEnvironmentConfigSpecs(envConfig, environment, (int)switchReference.RackHeight, updateSpecsAlso);
                    }
                    break;
                case Environmental.Type.FCBridge:
                    var bridge = environment.ComponentId as Bridge;
                    if (bridge != null && bridge.SwitchModelIfKnown != null)
                    {
                        var data = LazyDataManagerLoader.DataManager.EnvProductConfig;
                        // The bridge spec is the first config whose name contains the bridge
                        // model's SDS_ModelName, so the order of EnvProductConfig decides which
                        // one wins when several names contain it.
                        var envConfig = data.Where(c => c.ConfigName.Contains(bridge.SwitchModelIfKnown.SDS_ModelName)).FirstOrDefault();
                        UpdateEnvironmentConfigSpecs(envConfig, environment, (int)bridge.RackHeight, updateSpecsAlso);
                    }
                    break;
                default:
                    break;
            }
            UpdateEnvironmentalData(environment, updateSpecsAlso);
        }
        /// <summary>
        /// Returns the distinct drive models on the system's embedded shelf, or null when the
        /// system is not embedded or that shelf has no drives. Single throws if the system reports
        /// more than one distinct embedded shelf.
        /// </summary>
        private IEnumerable<DriveRow> GetInternalDriveIfExists(StorageSystem storageSystem)
        {
            if (storageSystem != null && storageSystem.IsEmbedded())
            {
                var shelves = storageSystem.Shelves.Where(shelf => shelf.IsEmbedded);
                if (shelves.Count() > 0)
                {
                    var shelf = shelves.Distinct().Single();
                    if (shelf.Drives.Count() > 0)
                    {
                        return shelf.Drives.Select(d => d.PhysicalModelIfKnown).Distinct();
                    }
                }
            }
            return null;
        }

        private DriveRow GetFirstInternalDriveIfExists(StorageSystem storageSystem)
        {
            var drives = GetInternalDriveIfExists(storageSystem);
            return drives != null ? drives.FirstOrDefault() : null;
        }

        /// <summary>
        /// With updateSpecsAlso, rack units always take the given value, while outlets (the
        /// power-supply count) and weight fall back to 0 without a spec row. Power figures come
        /// from the power spec for the selected line voltage. Nulls in the chosen case read as 0.
        /// </summary>
        private void UpdateEnvironmentConfigSpecs(EnvProductConfigRow envProductConfigRow, Environmental environment, int rackUnits, bool updateSpecsAlso)
        {
            if (updateSpecsAlso)
            {
                environment.RackUnits = rackUnits;
                environment.Outlets = envProductConfigRow != null ? envProductConfigRow.PSUCount : 0;
                environment.Weight = envProductConfigRow != null ? envProductConfigRow.Weight : 0;
            }

            if (envProductConfigRow != null)
            {
                var envSpecs = envProductConfigRow.GetEnvProductConfigPowerSpecsRows();
                var envPowerSpec = envSpecs.Where(envPowerData => envPowerData.EnvProductConfigId == envProductConfigRow.EnvProductConfigId && envPowerData.LineVoltageActual == lineVoltage).FirstOrDefault();
                if (envPowerSpec == null)
                {
                    // When no spec exists for the exact voltage, 220 falls back to a 200 spec and
                    // any other voltage to a 100 spec.
                    envPowerSpec = envSpecs.Where(envPowerData => envPowerData.EnvProductConfigId == envProductConfigRow.EnvProductConfigId && envPowerData.LineVoltageActual == (lineVoltage == lineVoltages[1] ? 200 : 100)).FirstOrDefault();
                }
                if (envPowerSpec != null)
                {
                    environment.Amps = (decimal)(isTypical ? envPowerSpec.IsAmpsTypicalNull() ? 0 : envPowerSpec.AmpsTypical : envPowerSpec.IsAmpsWorstNull() ? 0 : envPowerSpec.AmpsWorst);
                    environment.Watts = (decimal)(isTypical ? envPowerSpec.IsWattsTypicalNull() ? 0 : envPowerSpec.WattsTypical : envPowerSpec.IsWattsWorstNull() ? 0 : envPowerSpec.WattsWorst);
                    environment.BTU = (decimal)(isTypical ? envPowerSpec.IsBtusPerHourTypicalNull() ? 0 : envPowerSpec.BtusPerHourTypical : envPowerSpec.IsBtusPerHourWorstNull() ? 0 : envPowerSpec.BtusPerHourWorst);
                    // VA is watts divided by 0.95, rounded to two places, so 190 W gives 200.00
                    // VA.
                    environment.VA = Math.Round((environment.Watts / (decimal)0.95), 2);
                }
            }
        }

        #region Power Cost Calculation
        /// <summary>
        /// Price of one kilowatt-hour, set by the caller before cost projections are requested.
        /// </summary>
        public decimal PowerCostPerKWH { get { return powerCostPerKWH; } set { powerCostPerKWH = value; OnPropertyChanged("PowerCostPerKWH"); } }
        /// <summary>
        /// Expected to hold the currency code in parentheses for GetCurrency.
        /// </summary>
        public String CurrencyType { get { return currencyType; } set { currencyType = value; OnPropertyChanged("CurrencyType"); } }
        public CostSummaryTimeFrame Timeframe { get { return timeframe; } set { timeframe = value; OnPropertyChanged("Timeframe"); } }

        /// <summary>
        /// Nothing means no projection: CalculateCostBasedOnTimeFrame returns an empty dictionary
        /// and the duration label is empty.
        /// </summary>
        public enum CostSummaryTimeFrame
        {
            Nothing,
            Daily,
            Weekly,
            Monthly,
            Yearly
        }

        public delegate string GetIdentifierForControllerDelegate(Controller c);

        /// <summary>
        /// Returns the text between the first '(' and the first ')', wrapped as '(in …)'; 'Euro
        /// (EUR)' gives '(in EUR)'. CurrencyType must be non-null and contain '(' before ')'.
        /// </summary>
        public String GetCurrency()
        {
            var startIndex = CurrencyType.IndexOf('(');
            var lastIndex = CurrencyType.IndexOf(')');
            var currencyString = CurrencyType.Substring(startIndex + 1, (lastIndex - startIndex) - 1);
            return string.Format("(in {0})", currencyString);
        }

        public Dictionary<int, decimal> CalculateCostBasedOnTimeFrame()
        {
            return CalculateCostBasedOnTimeFrame(Timeframe);
        }

        /// <summary>
        /// Chart points are counts of the chosen period, matched on the enum name as text; for
        /// Weekly the chart shows 1, 4, 8, 12 and 26 weeks. Any other text, including 'Nothing',
        /// returns null.
        /// </summary>
        public static int[] GetCostChartXAxisValues(string timeFrame)
        {
            int[] costChartXAxisValues = null;

            if (timeFrame == CostSummaryTimeFrame.Daily.ToString())
            {
                costChartXAxisValues = new[] { 1, 7, 14, 30, 60 };
            }
            else if (timeFrame == CostSummaryTimeFrame.Weekly.ToString())
            {
                costChartXAxisValues = new[] { 1, 4, 8, 12, 26 };
            }
            else if (timeFrame == CostSummaryTimeFrame.Monthly.ToString())
            {
                costChartXAxisValues = new[] { 1, 2, 3, 6, 12 };
            }
            else if (timeFrame == CostSummaryTimeFrame.Yearly.ToString())
            {
                costChartXAxisValues = new[] { 1, 2, 3, 4, 5 };
            }
            return costChartXAxisValues;
        }

        /// <summary>
        /// Cost per day is PowerCostPerKWH × 24 × TotalBTU × KWHperBTU, treating TotalBTU as BTU
        /// per hour. Each chart point is that daily cost × the point's count × days per period (1,
        /// 7, 30 or 365). At 3412 BTU/h and 0.10 per kWh a day costs about 2.40, so the Weekly
        /// point 4 is 4 × 7 × 2.40 = 67.20.
        /// </summary>
        public Dictionary<int, decimal> CalculateCostBasedOnTimeFrame(CostSummaryTimeFrame timeFrame)
        {
            Dictionary<int, decimal> connectivityResults = new Dictionary<int, decimal>();
            if (timeFrame != CostSummaryTimeFrame.Nothing)
            {
                var chartXAxisValues = GetCostChartXAxisValues(timeFrame.ToString());
                decimal totalDuration = 0;
                switch (timeFrame)
                {
                    case CostSummaryTimeFrame.Daily:
                        totalDuration = 1;
                        break;
                    case CostSummaryTimeFrame.Weekly:
                        totalDuration = 7;
                        break;
                    case CostSummaryTimeFrame.Monthly:
                        totalDuration = 30;
                        break;
                    case CostSummaryTimeFrame.Yearly:
                        totalDuration = 365;
                        break;
                }

                if (chartXAxisValues != null)
                {
                    var totalCost = PowerCostPerKWH * 24 * TotalBTU * KWHperBTU;

                    for (int i = 0; i <= chartXAxisValues.Length - 1; i++)
                    {
                        var value = chartXAxisValues[i] * totalCost * totalDuration;
                        // Dictionary.Add throws on a repeated key, so each axis array must hold
                        // distinct values.
                        connectivityResults.Add(chartXAxisValues[i], Math.Round(value, 2));
                    }
                }
            }
            return connectivityResults;
        }

        public string DurationUsedForCostingBasedOnTimeFrame()
        {
            return DurationUsedForCostingBasedOnTimeFrame(Timeframe);
        }

        /// <summary>
        /// Singular label for the period; Nothing gives an empty string.
        /// </summary>
        public string DurationUsedForCostingBasedOnTimeFrame(CostSummaryTimeFrame timeFrame)
        {
            string durationUsedForCosting = string.Empty;
            switch (timeFrame)
            {
                case CostSummaryTimeFrame.Daily:
                    durationUsedForCosting = "Day";
                    break;
                case CostSummaryTimeFrame.Weekly:
                    durationUsedForCosting = "Week";
                    break;
                case CostSummaryTimeFrame.Monthly:
                    durationUsedForCosting = "Month";
                    break;
                case CostSummaryTimeFrame.Yearly:
                    durationUsedForCosting = "Year";
                    break;
            }
            return durationUsedForCosting;
        }

        #endregion

        /// <summary>
        /// Backing fields for the three user choices. isTypical mirrors resultType but is only
        /// refreshed through CheckIfResultTypeSelectedIsTypicalAndAssignValue.
        /// </summary>
        int lineVoltage;
        Boolean isTypical = true;
        string resultType;
        string resultUnit;

        /// <summary>
        /// Regroups the default WPF view of the collection, by site only when the scenario model
        /// holds more than one Site and then always by cabinet. The default view is shared per
        /// collection, so old group descriptions are removed first to keep rebuilds from stacking
        /// levels. The totals are computed on read, so their change notices are raised here.
        /// </summary>
        public void CreateEnvironmentalsView(ObservableCollection<Environmental> environmentals)
        {
            try
            {
                ICollectionView view = CollectionViewSource.GetDefaultView(environmentals);
                if (view.GroupDescriptions.Count > 0)
                {
                    // ToList copies the descriptions first, since removing from the live
                    // collection while enumerating it would throw.
                    view.GroupDescriptions.ToList().ForEach(i => view.GroupDescriptions.Remove(i));
                }
                if (view.GroupDescriptions.Count == 0)
                {
                    if (scenarioModel != null && scenarioModel.OfType<Site>().Distinct().Count() > 1) view.GroupDescriptions.Add(new PropertyGroupDescription("ComponentSite"));
                    view.GroupDescriptions.Add(new PropertyGroupDescription("CabinetName"));
                }
                Environmentals = environmentals;
                EnvironmentalsView = view;
                OnPropertyChanged("Environmentals");
                OnPropertyChanged("EnvironmentalsView");
                OnPropertyChanged("WeightHeader");

                ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("TotalAmps");
                ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("TotalRackUnits");
                ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("TotalOutlets");
                ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("TotalWeight");
                ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("TotalWatts");
                ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("TotalVA");
                ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("TotalBTU");
                ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("TotalKilowattsPerYear");
            }
            catch (Exception ex)
            {

                var mt = ex.Message;
            }
        }

        /// <summary>
        /// Grouped view over Environmentals, replaced on every rebuild.
        /// </summary>
        public ICollectionView EnvironmentalsView { get; private set; }
        /// <summary>
        /// Unit text for the preferred cabinet's maximum and own weight, compared by prefix with
        /// 'lbs' or 'kg'. Set these before rows are built, because each row copies the converted
        /// cabinet weights when it is created.
        /// </summary>
        public string PreferredCabinetMaxWeightUnit { get; set; }
        public string PreferredCabinetWeightUnit { get; set; }

        /// <summary>
        /// Rebuilds all rows from scratch. The rack map holds, for each site key, cabinets of
        /// placed components. Cabinets are named 'Cabinet 1', 'Cabinet 2' and so on in map order,
        /// restarting for each site. With one site the site name is empty; otherwise it is the key
        /// without its first five characters. Each cabinet adds controllers first, then shelves,
        /// switches and bridges.
        /// </summary>
        public void IdentifyRackPosition(int rackUnit = 42)
        {
            Environmentals = new ObservableCollection<Environmental>();
            if (ssl.Count() > 0)
            {
                var rackMap = DetermineRackPosition.BuildRackMaps(ssl, rackUnit);
                int multipleSites = rackMap.Count;
                foreach (var key in rackMap.Keys)
                {
                    var cabinets = rackMap[key];
                    if (cabinets.Keys.Count() > 0)
                    {
                        for (int i = 0; i <= cabinets.Keys.Count() - 1; i++)
                        {
                            var cabinetKey = cabinets.Keys.ElementAt(i);
                            var cabinetName = "Cabinet " + (i + 1);
                            var siteName = multipleSites == 1 ? string.Empty : key.Substring(5);
                            AddEnvironmentalsForControllers(siteName, cabinetName, cabinets[cabinetKey].Where(obj => obj.Item1 is Controller));
                            AddEnvironmentalsForShelves(siteName, cabinetName, cabinets[cabinetKey].Where(obj => obj.Item1 is Shelf));
                            AddEnvironmentalsForSwitches(siteName, cabinetName, cabinets[cabinetKey].Where(obj => obj.Item1 is Switch));
                            AddEnvironmentalsForBridges(siteName, cabinetName, cabinets[cabinetKey].Where(obj => obj.Item1 is Bridge));
                        }
                    }
                }
            }
            // Must run after every cabinet is filled, since it looks for a partner's row anywhere
            // in the table.
            IncreaseControllerCountIfPartnerExistInSameCabinet();
            var tempCollection = Environmentals;
            Environmentals = null;
            CreateEnvironmentalsView(tempCollection);
            IsEnabled = Environmentals.Count() > 0;
        }

        /// <summary>
        /// Empty slices return early, so a cabinet without this kind of component produces no rows
        /// for it; the same holds in the three methods below.
        /// </summary>
        private void AddEnvironmentalsForControllers(string siteName, string cabinetName, IEnumerable<Tuple<IHaveRackPosition, int>> controllersMap)
        {
            if (controllersMap.Count() == 0)
                return;

            DetermineControllersEnvironmentalSummmary(siteName, cabinetName, controllersMap.Select(c => c.Item1 as Controller).AsEnumerable());
        }

        private void AddEnvironmentalsForShelves(string siteName, string cabinetName, IEnumerable<Tuple<IHaveRackPosition, int>> shelvesMap)
        {
            if (shelvesMap.Count() == 0)
                return;

            List<Shelf> shelvesBySite = new List<Shelf>();
            shelvesMap.ToList().ForEach(obj => shelvesBySite.Add(obj.Item1 as Shelf));
            DetermineShelvesEnvironmentalSummmary(siteName, cabinetName, shelvesBySite.AsEnumerable());
        }

        private void AddEnvironmentalsForSwitches(string siteName, string cabinetName, IEnumerable<Tuple<IHaveRackPosition, int>> switchesMap)
        {
            if (switchesMap.Count() == 0)
                return;

            List<Switch> switchesBySite = new List<Switch>();
            switchesMap.ToList().ForEach(obj => switchesBySite.Add(obj.Item1 as Switch));

            DetermineSwitchesEnvironmentalSummmary(siteName, cabinetName, switchesBySite.AsEnumerable());
        }

        private void AddEnvironmentalsForBridges(string siteName, string cabinetName, IEnumerable<Tuple<IHaveRackPosition, int>> bridgesMap)
        {
            if (bridgesMap.Count() == 0)
                return;

            List<Bridge> bridgesBySite = new List<Bridge>();
            bridgesMap.ToList().ForEach(obj => bridgesBySite.Add(obj.Item1 as Bridge));

            DetermineFCBridgesEnvironmentalSummmary(siteName, cabinetName, bridgesBySite.AsEnumerable());

        }

        /// <summary>
        /// Counts distinct cabinet names within each site and adds them, since names restart at
        /// 'Cabinet 1' in every site. Site A with cabinets 1 and 2 plus site B with cabinet 1 gives
        /// 3. Every row needs a non-null ComponentSite.
        /// </summary>
        private int GetTotalCabinetsCount()
        {
            int totals = 0;
            foreach (var site in Environmentals.Select(e => e.ComponentSite).Distinct())
            {
                totals += Environmentals.Where(e => e.ComponentSite.Equals(site)).Select(c => c.CabinetName).Distinct().Count();
            }
            return totals;
        }

        /// <summary>
        /// Copies the preferred cabinet's empty and maximum weights, converted to the selected
        /// unit, onto the row; without a preferred cabinet the row is left unchanged.
        /// </summary>
        public void UpdateCabinetWeightInfoBasedOnSelectedUnit(Environmental environment)
        {
            if (this.Model.PreferredCabinet != null)
            {
                var maxWeight = GetWeightInSelectedUnit(this.Model.PreferredCabinet.MaxWeight, PreferredCabinetMaxWeightUnit);
                var weight = GetWeightInSelectedUnit(this.Model.PreferredCabinet.Weight, PreferredCabinetWeightUnit);
                environment.CabinetMaxWeightInSelectedUnit = maxWeight;
                environment.CabinetWeightInSelectedUnit = weight;
            }
        }

        /// <summary>
        /// Multiplies per-unit figures by Quantity (1 when unset) times ControllerCount (1 when
        /// unset or for a single-enclosure system); a shelf row with Quantity 3 at 50 W per shelf
        /// ends at 150 W. With updateSpecsAlso, stored weight is read as grams, turned into pounds,
        /// converted to kilograms when metric, then multiplied: 10,000 g × 2 gives 44.09 lbs.
        /// </summary>
        private void UpdateEnvironmentalData(Environmental environment, bool updateSpecsAlso)
        {
            var isSingleEnclosure = environment.ComponentId is StorageSystem ? (environment.ComponentId as StorageSystem).IsSingleEnclosure() : false;
            var controllerCount = environment.ControllerCount == null || isSingleEnclosure ? 1 : environment.ControllerCount;
            var quantity = environment.Quantity == 0 ? 1 : environment.Quantity;
            quantity = quantity * Convert.ToInt32(controllerCount);
            if (updateSpecsAlso)
            {
                environment.RackUnits = environment.RackUnits * quantity;
                environment.Outlets = environment.Outlets * quantity;
                environment.Weight = Math.Round(GetWeightInSelectedUnit((environment.Weight * GramstoPound), "lbs") * quantity, 2);
            }
            environment.Amps = environment.Amps * quantity;
            environment.Watts = environment.Watts * quantity;
            environment.BTU = environment.BTU * quantity;
            environment.VA = environment.VA * quantity;
        }

        /// <summary>
        /// Converts only when the given unit does not start with the selected unit's short name.
        /// With metric selected, 100 in 'lbs' becomes 45.36; with English selected, 50 in 'kg'
        /// becomes 110.23. A null unit, or one that already matches, returns the number unrounded.
        /// </summary>
        public decimal GetWeightInSelectedUnit(decimal maxWeight, string unit)
        {
            if (unit != null && !unit.StartsWith(GetSelectedResultUnitType.ToLower()))
            {
                if (GetSelectedResultUnitType.ToLower().Equals("lbs"))
                    maxWeight = maxWeight * EnvironmentalCalculator.GramstoPound * 1000;
                else
                    maxWeight *= EnvironmentalCalculator.PoundsToKilograms;

                maxWeight = Math.Round(maxWeight, 2);
            }
            return maxWeight;
        }

        /// <summary>
        /// Same per-site cabinet count as GetTotalCabinetsCount, but over a list the caller
        /// supplies, grouped by site and then by cabinet name.
        /// </summary>
        public int GetCabinetsCount(List<Environmental> envList)
        {
            int cabinetCount = 0;
            envList.GroupBy(e => e.ComponentSite).ToList().ForEach(siteGroup =>
            {
                cabinetCount += siteGroup.GroupBy(s => s.CabinetName).Count();
            });
            return cabinetCount;
        }
    }
}
