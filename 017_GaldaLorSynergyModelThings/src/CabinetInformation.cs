/*
 * Keeps a cabinet's specification (model name, PDU amps, rack units, weights, volts, outlets),
 * either copied from a looked-up EnvCabinetConfigRow or zeroed when none is given, and re-finds
 * that row by name after binary deserialization. Alongside it sit extension helpers: text
 * summaries of a scenario's storage systems for metrics, a flattening of a cluster's controllers,
 * and read-modify-write access to per-controller device and channel lists that drives and shelves
 * keep in one string column. Those lists are keyed by controller system ID through
 * CommaDelimitedDictionary, with each list joined by '|'. Small queries over a switch's cables
 * finish the file.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Data;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Core.ModelSupport.Json;
using static GaldaLor.Synergy.Data.DM;

namespace GaldaLor.Synergy.Model.Things
{
    /// <summary>
    /// Only the spec values and ModelName are serialized; the source row is not.
    /// </summary>
    [Serializable]
    public class CabinetInformation : BelongsToScenario
    {
        #region class data

        #region constants

        public const int DefaultRackUnitsPerCabinet = 42;

        public const int CustomEnvCabinetConfigId = 17326;

        #endregion constants

        #region instance data

        /// <summary>
        /// Marked NonSerialized, so it is null after deserialization until Fix looks it up again by
        /// ModelName.
        /// </summary>
        [NonSerialized]
        private EnvCabinetConfigRow cabinetModelIfKnown;

        private string cabinetModel;

        private decimal standardPDUAmps;

        private int rackUnits;

        private decimal weight;

        private decimal voltage;

        private int powerOutlets;

        private decimal maxWeight;

        #endregion instance data

        #endregion class data

        #region instance properties

        /// <summary>
        /// Assigning a row copies its values into the individual fields, and assigning null zeroes
        /// them. Setting the individual properties later does not touch this row, so the fields can
        /// drift from it.
        /// </summary>
        [AlsoNotifyForDerivedProperties("IsCustom", "ModelName", "Amps", "RackUnits", "Weight", "Volts", "Outlets", "MaxWeight")]
        public EnvCabinetConfigRow CabinetModel
        {
            get { return cabinetModelIfKnown; }
            set
            {
                if (value != null)
                {
                    CopyDetails(value);
                }
                else
                {
                    SetDetailDefaults();
                }
            }
        }

        public string ModelName
        {
            get { return cabinetModel; }
            set { cabinetModel = value; }
        }

        public decimal Amps
        {
            get { return standardPDUAmps; }
            set
            {
                standardPDUAmps = value;
            }
        }

        public int RackUnits
        {
            get { return rackUnits; }
            set
            {
                rackUnits = value;
            }
        }

        public decimal Weight
        {
            get { return weight; }
            set
            {
                weight = value;
            }
        }

        public decimal Volts
        {
            get { return voltage; }
            set
            {
                voltage = value;
            }
        }

        public int Outlets
        {
            get { return powerOutlets; }
            set
            {
                powerOutlets = value;
            }
        }

        public decimal MaxWeight
        {
            get { return maxWeight; }
            set
            {
                maxWeight = value;
            }
        }

        public bool IsCustom
        {
            // False whenever no row is known, even if ModelName is set and the row has not yet
            // been re-found.
            get { return cabinetModelIfKnown != null && cabinetModelIfKnown.EnvCabinetConfigId == CustomEnvCabinetConfigId; }
        }

        #endregion instance properties

        #region instance methods

        private void CopyDetails(EnvCabinetConfigRow value)
        {
            // Remembers the row so IsCustom and the getter can report it; the values below are
            // then read from that stored row.
            ModelName = value.CabinetName;

            cabinetModelIfKnown = value;

            Amps = cabinetModelIfKnown.PDUMaxAmps;
            RackUnits = cabinetModelIfKnown.RackUnits;
            Weight = cabinetModelIfKnown.CabinetWeightEmpty;
            Volts = cabinetModelIfKnown.PDULineVoltageDisplay;
            Outlets = cabinetModelIfKnown.PDUOutlets;
            MaxWeight = cabinetModelIfKnown.CabinetWeightMax;
        }

        /// <summary>
        /// Clearing ModelName as well means Fix will not re-find a row for this cabinet after
        /// deserialization.
        /// </summary>
        private void SetDetailDefaults()
        {
            this.ModelName = null;
            this.cabinetModelIfKnown = null;

            Amps = 0;
            RackUnits = 0;
            Weight = 0;
            Volts = 0;
            Outlets = 0;
            MaxWeight = 0;
        }

        private void Fix()
        {
            // Runs only when the row is missing but a name is known; an existing row is kept as
            // is.
            if (cabinetModelIfKnown == null && ModelName != null)
            {
                // SingleOrDefault yields null when no config row has this name, leaving IsCustom
                // false, and throws if more than one row shares the name. Only the row is
                // restored; the deserialized field values are left unchanged.
                cabinetModelIfKnown = LazyDataManagerLoader.DataManager.EnvCabinetConfig.Where(c => c.CabinetName == ModelName).SingleOrDefault();
            }
        }

        #endregion instance methods

        #region serialization

        [System.Runtime.Serialization.OnDeserialized()]
        internal void OnDeserialized(System.Runtime.Serialization.StreamingContext context)
        {
            Fix();
        }

        public override void SaveStateToJsonObject(JsonObject json, IJsonPopulationSettings settings)
        {
            // Null settings fall through to the full form written by the base class.
            var useShortForm = settings != null && settings.TargetOutputMode == OutputMode.MetricsApi;
            if (useShortForm)
            {
                // The short form writes only the model name under "cabinet_model".
                json["cabinet_model"] = ModelName;
            }
            else
            {
                base.SaveStateToJsonObject(json, settings);
            }
        }

        #endregion serialization
    }

    public static class ExtendsModel
    {
        public static string GetProductLinesString(this ScenarioModel model)
        {
            return GetProductLinesString(model.StorageSystems);
        }

        /// <summary>
        /// Systems without a bound platform are skipped; names are de-duplicated and sorted, so
        /// platform types "B", "A", "B" give "A,B", and no bound systems gives an empty string.
        /// </summary>
        public static string GetProductLinesString(IEnumerable<StorageSystem> storageSystems)
        {
            return string.Join(
                ",",
                storageSystems
                    .Where(s => s.BoundPlatformIfKnown != null)
                    .Select(s => s.BoundPlatformIfKnown.PlatformModelRow.GetPlatformTypeName())
                    .Distinct()
                    .OrderBy(n => n));
        }

        public static string GetMetricsSystemsCompositionDataString(this ScenarioModel model)
        {
            // A null StorageSystems collection is reported as "No storage systems"; an empty one
            // still goes through the summary.
            var storageSystems = model.StorageSystems;

            if (storageSystems != null)
            {
                var anyCMode = storageSystems.Any(s => s.IsCMode);
                var anyNotCMode = storageSystems.Any(s => !s.IsCMode);
                var anyImported = storageSystems.Any(s => s.IsImported);
                var anyNotImported = storageSystems.Any(s => !s.IsImported);

                // With an empty collection both Any checks are false, so the result is "7-Mode"
                // and, on the next line, "all-from-scratch".
                var cmodeValue = (anyCMode && anyNotCMode) ? "mixed" : (anyCMode ? "c-mode" : "7-Mode");
                var importedValue = (anyImported && anyNotImported) ? "mixed" : (anyImported ? "all-imported" : "all-from-scratch");
                var productLines = model.GetProductLinesString();
                // For example, imported and non-imported systems that are all C-mode give "mixed;
                // c-mode; ProductLines(A,B)".
                var csv = string.Format("{0}; {1}; ProductLines({2})", importedValue, cmodeValue, productLines);

                return csv;
            }

            return "No storage systems";
        }
    }

    public static class ExtendsCluster
    {
        public static IEnumerable<Controller> AllNodes(this Cluster cluster)
        {
            // Flattens the controllers of every storage system in the cluster into one sequence.
            return cluster.StorageSystems.SelectMany(c => c.Controllers);
        }
    }

    public static class ExtendsShelfAndDrive
    {
        public static void InitializeImportedDeviceColumnIfNecessary(this Drive drive)
        {
            // Turns a null column into an empty string; a non-empty value is left untouched.
            if (string.IsNullOrEmpty(drive.ImportedDevice)) drive.ImportedDevice = string.Empty;
        }

        /// <summary>
        /// Read-modify-write of the drive's column: a device already listed for this controller is
        /// ignored, so repeated registration does not duplicate it.
        /// </summary>
        public static void RegisterDeviceForController(this Drive drive, Controller controller, string device)
        {
            var devices = drive.GetDevicesForController(controller);
            if (devices.Contains(device)) return;
            devices.Add(device);
            drive.SetDevicesForController(controller, devices);
        }

        /// <summary>
        /// Returns a fresh list, so changes to it reach the drive only through
        /// SetDevicesForController.
        /// </summary>
        public static List<string> GetDevicesForController(this Drive drive, Controller controller)
        {
            // An empty column or a controller with no entry both give an empty list rather than
            // null.
            if (string.IsNullOrEmpty(drive.ImportedDevice)) return new List<string>();
            var systemIdToDevices = new CommaDelimitedDictionary(drive.ImportedDevice);
            if (!systemIdToDevices.ContainsKey(controller.ImportedSystemID)) return new List<string>();
            // The entry for the controller's imported system ID holds the devices joined by '|'.
            return systemIdToDevices[controller.ImportedSystemID].Split('|').ToList();
        }

        public static void SetDevicesForController(this Drive drive, Controller controller, IEnumerable<string> devices)
        {
            // Ensures the column is not null before it is parsed.
            InitializeImportedDeviceColumnIfNecessary(drive);
            var systemIdToDevices = new CommaDelimitedDictionary(drive.ImportedDevice);
            var devicesColumn = string.Join("|", devices.ToArray());
            // Replaces this controller's whole entry, not just one device; other controllers'
            // entries are written back when the dictionary is serialized into the column.
            systemIdToDevices[controller.ImportedSystemID] = devicesColumn;
            drive.ImportedDevice = systemIdToDevices.ToString();
        }

        public static void InitializeImportedChannelColumnIfNecessary(this Shelf shelf)
        {
            if (string.IsNullOrEmpty(shelf.ImportedChannel)) shelf.ImportedChannel = string.Empty;
        }

        /// <summary>
        /// Same read-modify-write pattern as for drive devices, but keyed by a system ID string
        /// instead of a controller.
        /// </summary>
        public static void RegisterChannelForController(this Shelf shelf, string systemId, string channel)
        {
            var channels = shelf.GetChannelsForController(systemId);
            // A channel already present is ignored, and once two channels are registered for a
            // system ID any further channel is dropped.
            if (channels.Contains(channel) || channels.Count() == 2) return;

            channels.Add(channel);
            shelf.SetChannelsForController(systemId, channels);
        }

        public static List<string> GetChannelsForController(this Shelf shelf, string systemId)
        {
            // An empty column or an unknown system ID both give an empty list.
            if (string.IsNullOrEmpty(shelf.ImportedChannel)) return new List<string>();
            var systemIdToChannels = new CommaDelimitedDictionary(shelf.ImportedChannel);

            if (!systemIdToChannels.ContainsKey(systemId)) return new List<string>();

            return systemIdToChannels[systemId].Split('|').ToList();
        }

        public static void SetChannelsForController(this Shelf shelf, string systemId, IEnumerable<string> channels)
        {
            // Ensures the column is not null before it is parsed, so the dictionary starts from an
            // empty string.
            InitializeImportedChannelColumnIfNecessary(shelf);
            var systemIdToChannels = new CommaDelimitedDictionary(shelf.ImportedChannel);
            var channelsColumn = string.Join("|", channels.ToArray());
            systemIdToChannels[systemId] = channelsColumn;
            // The system ID's entry is overwritten with the '|'-joined list and the column is
            // rebuilt from the dictionary.
            shelf.ImportedChannel = systemIdToChannels.ToString();
        }
    }

    public static class ExtendsSwitch
    {
        /// <summary>
        /// Indicates if the switch is connected to the specified controller.
        /// </summary>
        /// <param name="swtch">Switch to check.</param>
        /// <param name="controller">Controller to check against.</param>
        /// <returns>
        /// True if the swtch has a cable that is connected to the controller. False otherwise.
        /// </returns>
        public static bool IsSwitchCabledToController(this Switch swtch, IHaveCards controller)
        {
            // Compares by reference against the given controller at either end of each cable.
            return swtch.Cables.Where(c => c.Head.Controller == controller || c.Tail.Controller == controller).Any();
        }

        /// <summary>
        /// Indicates if the switch is connected to any controller.
        /// </summary>
        /// <param name="swtch">The switch to check.</param>
        /// <returns>
        /// True if the switch is connected to a controller. False otherwise.
        /// </returns>
        public static bool IsSwitchCabledToAnyController(this Switch swtch)
        {
            // A type test, so cables whose ends are only switches or other IHaveCards types do not
            // count.
            return swtch.Cables.Where(c => c.Head.Controller is Controller || c.Tail.Controller is Controller).Any();
        }

        /// <summary>
        /// Indicates if the swtch is connected to another swtch.
        /// </summary>
        /// <param name="swtch">The swtch to check.</param>
        /// <returns>
        /// True if the swtch is connected to another switch. False otherwise.
        /// </returns>
        public static bool IsSwitchCabledToSwitch(this Switch swtch)
        {
            // Unlike the controller checks, both ends must be switches for a cable to count.
            return swtch.Cables.Where(cable => cable.Head.Controller is Switch && cable.Tail.Controller is Switch).Any();
        }
    }
}
