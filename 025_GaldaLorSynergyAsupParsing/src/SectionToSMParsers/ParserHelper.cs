/*
 * Provides shared lookups for the section parsers. It finds controllers, aggregates, volumes and
 * vservers in the scenario model, resolves drive, platform and shelf rows in the data manager, and
 * parses comma-separated key=value text into option dictionaries. It keeps two caches. Drive rows
 * by model name are filled lazily on successful lookups. Drives by serial number must be built by
 * InitializeDriveCache before the serial-number methods are called. Model searches return the
 * first match or null, except the controller lookup in FindVolumeOwnedByController(string,
 * string), which requires exactly one controller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.CommonMath.Units;
using GaldaLor.Synergy.Data;
using static GaldaLor.Synergy.Data.DM;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Asup.Parsing.SectionToSMParsers
{
    public class ParserHelper
    {
        private ScenarioModel scenarioModel;
        /// <summary>
        /// Captures "X" plus digits and ignores an optional "_digits" tail; for example, "X10_2"
        /// yields "X10". The pattern is not anchored, so the first such run anywhere in the text is
        /// used.
        /// </summary>
        private Regex importedDriveModelMatcher = new Regex("(?<model_identifier>(X[0-9]+))(?:_[0-9]+)?");
        /// <summary>
        /// Only successful lookups are cached, so a miss is searched again on each call.
        /// </summary>
        private Dictionary<string, DriveRow> drivesByModelName;
        private Dictionary<string, Drive> drivesBySerialNumber;
        private DM dataManager;

        public ParserHelper(ScenarioModel model, DM dataManager)
        {
            scenarioModel = model;
            this.dataManager = dataManager;
            drivesByModelName = new Dictionary<string, DriveRow>();
        }

        /// <summary>
        /// Checks the prefixes in the order shown; for example, "R8_1x_..." gives "8.1". A string
        /// with none of the listed prefixes comes back unchanged.
        /// </summary>
        public string UpdateCodeNamesWithActualVersions(string version)
        {
            string actualVersion = version;

            if (version.StartsWith("Rrollingrock"))
                actualVersion = "8.1";
            else if (version.StartsWith("Rboilermaker"))
                actualVersion = "8.0";
            else if (version.StartsWith("R8_1x_"))
                actualVersion = "8.1";
            else if (version.StartsWith("Rmain"))
                actualVersion = "8.2";
            else if (version.StartsWith("Rsierranevada"))
                actualVersion = "8.2";
            return actualVersion;
        }

        public Controller CheckIfSystemIsAlreadyCreated(string systemId)
        {
            // Returns null when no controller has the ID.
            return scenarioModel.OfType<Controller>().Where(c => c.ImportedSystemID.Equals(systemId)).FirstOrDefault();
        }

        public DriveRow GetDMDriveByModelName(string importedModelIdentifier)
        {
            Match match = importedDriveModelMatcher.Match(importedModelIdentifier);
            if (!match.Success)
                return null;

            string modelName = match.Groups["model_identifier"].Value;
            if (drivesByModelName.ContainsKey(modelName))
                return drivesByModelName[modelName];

            return this.LookUpDriveModelByModelName(modelName);
        }

        public DriveRow GetDMDriveForThirdPartyDrive(string modelName)
        {
            // The name is lowercased before a substring test on each DriveModel value, and the
            // first row that passes is taken.
            BoundDriveDriveModelRow BoundDriveDriveModel = dataManager.BoundDriveDriveModel.Where(d =>
                                                                                d.DriveModel.Contains(modelName.ToLower()))
                                                              .FirstOrDefault();

            if (BoundDriveDriveModel == null)
                return null;

            // Single throws unless exactly one drive row is bound to that drive model.
            DriveRow driveRow = BoundDriveDriveModel.GetDriveRows().Single();

            // Here the cache key is the full part number, while GetDMDriveByModelName uses the
            // regex capture as the key.
            if (drivesByModelName.ContainsKey(driveRow.PartNumber))
                return drivesByModelName[driveRow.PartNumber];

            return this.LookUpDriveModelByModelName(driveRow.PartNumber);
        }

        private DriveRow LookUpDriveModelByModelName(string modelName)
        {
            // OrderBy on a bool puts false first, so rows whose SDS drive name is present come
            // before rows without one. OrderBy is stable, so table order breaks ties. The first
            // row whose part number starts with modelName is returned.
            DriveRow row = ((System.Data.DataTable)dataManager.Drive).Rows.Cast<DriveRow>().OrderBy(dr => dr.IsSDS_DriveNameNull()).FirstOrDefault(dr => dr.PartNumber.StartsWith(modelName));
            if (row != null)
            {
                drivesByModelName[modelName] = row;
                return row;
            }
            return null;
        }

        public void InitializeDriveCache(StorageSystem storageSystem)
        {
            // Runs once per helper. A later call keeps the first system's drives even when it is
            // given a different storage system.
            if (drivesBySerialNumber != null)
                return;

            drivesBySerialNumber = new Dictionary<string, Drive>();
            foreach (Drive drive in storageSystem.AllDrives)
                drivesBySerialNumber[drive.ImportedSerialNumber] = drive;
        }

        public Drive GetDriveBySerialNumber(string importedSerialNumber)
        {
            // Throws NullReferenceException if InitializeDriveCache has not run yet.
            if (drivesBySerialNumber.ContainsKey(importedSerialNumber))
                return drivesBySerialNumber[importedSerialNumber];

            return null;
        }

        internal void AddDriveToListOfDrivesBySerialNumber(string serialNumber, Drive drive)
        {
            // The first registration of a serial number wins, and later ones are ignored.
            if(drivesBySerialNumber.ContainsKey(serialNumber))
                return;
            
            drivesBySerialNumber[serialNumber] = drive;
        }

        internal void RemoveDriveFromListOfDrivesBySerialNumber(string serialNumber)
        {
            drivesBySerialNumber.Remove(serialNumber);
        }

        public Aggregate FindAggregateOwnedByController(string systemId, string aggregateName)
        {
            // Matches on the controller's import ID and an exact, case-sensitive aggregate name.
            return scenarioModel.OfType<Aggregate>().Where(a => a.Controller.ImportedSystemID.Equals(systemId) && a.Name.Equals(aggregateName)).FirstOrDefault();
        }

        public Volume FindVolumeOwnedByController(Aggregate aggregate, string volumeName)
        {
            // Compares the aggregate's controller ID and aggregate name rather than object
            // identity, and skips volumes with no aggregate or controller.
            return scenarioModel.OfType<Volume>().Where(v => v.Aggregate != null && v.Aggregate.Controller != null &&
                                                             v.Aggregate.Controller.ImportedSystemID == aggregate.Controller.ImportedSystemID &&
                                                             v.Aggregate.Name == aggregate.Name &&
                                                             v.Name.Equals(volumeName)).FirstOrDefault();
        }

        public Volume FindVolumeOwnedByController(string systemId, string volumeName)
        {
            // Single throws InvalidOperationException when no controller, or more than one, has
            // this ID. Callers therefore rely on the sending controller already being in the
            // model.
            return scenarioModel.OfType<Controller>().Where(c => c.ImportedSystemID.Equals(systemId)).Single().Volumes.Where(v => v.Name.Equals(volumeName)).FirstOrDefault();
        }

        public Volume FindVolumeByName(string volumeName)
        {
            return scenarioModel.OfType<Volume>().Where(v => v.Name.Equals(volumeName)).FirstOrDefault();
        }

        public VServer FindVServerByName(string vserverName)
        {
            return scenarioModel.OfType<VServer>().Where(v => v.Name.Equals(vserverName)).FirstOrDefault();
        }

        /// <summary>
        /// For example, "a=1, b , c=x=y" adds a→"1", b→"" and c→"x", since text after a second '='
        /// is dropped. Items with an empty key are skipped. Any exception ends the loop and is
        /// caught, so earlier items stay added and later ones are lost.
        /// </summary>
        public void AddKeyValuePairToRespectiveOptionDictionary(string values, OptionDictionary dictionary)
        {
            try
            {
                string[] items = values.Trim().Split(',');
                foreach (string item in items)
                {
                    string[] keyValue = item.Trim().Split('=');
                    if (!String.IsNullOrEmpty(keyValue[0]))
                        dictionary.Add(keyValue[0], keyValue.Length > 1 ? keyValue[1] : string.Empty);
                }
            }
            catch(Exception ex)
            {
                string message = ex.Message;
            }
        }

        public BoundPlatformOSRow GetRespectiveBoundPlatformOSRow(string sys_model, string sys_version, string sys_version_type, bool clustered, bool hasIOExpansionModule, bool strechMetroCluster, bool fabricMetroCluster)
        {
            PlatformModelRow platformModel = dataManager.PlatformModel.FindModelConsideringWhetherSystemIsClustered(sys_model, clustered, hasIOExpansionModule, fabricMetroCluster, strechMetroCluster);

            if (platformModel != null)
            {
                // Joins version and type with a space and trims the result, so an empty type
                // leaves just the version.
                string versionSearchKey = (sys_version + " " + sys_version_type).Trim();

                // Try as-is and if all else fails, convert 8.x.0xx to 8.x.y where all ys that have the same size xs have the same hardware versioning.
                if (platformModel.VersionedSelves.ContainsKey(versionSearchKey))
                {
                    return platformModel.VersionedSelves[versionSearchKey];
                }
                else
                {
                    OntapVersion versionStruct = OntapVersion.FromVersionString(sys_version);
                    if (!String.IsNullOrEmpty(versionStruct.Suffix))
                    {
                        // Removes every occurrence of the suffix text from the version's string
                        // form and retries once. A version with no suffix gets no retry and
                        // returns null.
                        string parsedVersion = versionStruct.ToString().Replace(versionStruct.Suffix, String.Empty);
                        versionSearchKey = (parsedVersion + " " + sys_version_type).Trim();

                        if (platformModel.VersionedSelves.ContainsKey(versionSearchKey))
                        {
                            return platformModel.VersionedSelves[versionSearchKey];
                        }
                    }
                }
            }

            return null;
        }

        public void SetShelfIdAndDriveSlotCountFromDM(Shelf shelf)
        {
            // Looks the row up by the shelf's imported model identifier; when no row matches, the
            // shelf is left unchanged.
            ShelfRow row = Data.ExtendsShelfDataTable.FindByShelfName(dataManager.Shelf, shelf.ImportedModelIdentifier);
            if (row != null)
            {
                shelf.DM_ShelfId = row.ShelfId;
                shelf.ShelfModelIfKnown = row;
            }
        }

        public string ExtractTagValueFromNode(string possibleXMLTags, System.Xml.XmlNode node)
        {
            //This function return the first XMLTag that has a none null value.
            string value = String.Empty;
            // Splits the names on commas without trimming them. The XmlNode indexer returns the
            // first child element with each name. The first name found ends the search even if its
            // text is empty, and an empty string is returned when no name matches.
            foreach (string XmlTag in possibleXMLTags.Split(','))
                if (node[XmlTag] != null)
                {
                    value = node[XmlTag].InnerText;
                    break;
                }
            return value;
        }
    }
}
