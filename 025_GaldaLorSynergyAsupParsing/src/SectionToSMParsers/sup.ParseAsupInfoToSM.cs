/*
 * Collects the key/value lines of an asup_info section into a dictionary, then builds the sending
 * controller from those values when the line handler receives null at the end of input. Required
 * keys are read through GetOrComplain, and optional keys through TryGet. Blank fields and the IO
 * expansion and fabric metro cluster flags are then filled from SYSCONFIG-A before the metro
 * cluster flags are reconciled and the bound platform row is looked up. A storage system and its
 * controllers are created only when ParserHelper knows no controller for the system id; in both
 * cases the callback then receives the controller and the version and model check runs.
 */
using System;
using System.Collections.Generic;
using static GaldaLor.Synergy.Asup.Parsing.Expressions.AsupInfo;
using GaldaLor.Synergy.Model.Building;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Asup.Parsing.SectionToSMParsers
{
    public class ParseAsupInfoToSM : ParseAsupSectionsToSM
    {
        /// <summary>
        /// Keyed by the raw text before the separator. A repeated key keeps the value from its last
        /// line.
        /// </summary>
        private readonly Dictionary<string, string> asupInfoMap;

        public ParseAsupInfoToSM(AsupToSMParser parser, string asupInfo)
            : base(parser, asupInfo)
        {
            // HandleAllLines treats a null line as the end of input, so no controller is built
            // until all lines have been stored.
            NextLineHandler = HandleAllLines;
            asupInfoMap = new Dictionary<string, string>();
        }

        /// <summary>
        /// Optional; when it is unset, OnSendingControllerFound does nothing.
        /// </summary>
        public Action<Controller> SendingControllerFoundCallback { get; set; }
        /// <summary>
        /// Returns the same dictionary instance that ExtractInfo fills, not a copy.
        /// </summary>
        public Dictionary<string, string> AsupInfo { get { return asupInfoMap; } }

        private static string TryGet(IDictionary<string, string> info, string key)
        {
            string val;
            // A missing key gives null, while a key present with an empty value gives the empty
            // string.
            return info.TryGetValue(key, out val) ? val : null;
        }

        private string GetOrComplain(IDictionary<string, string> info, string key)
        {
            try
            {
                // A key that is present with an empty value passes here; only an absent key fails.
                return info[key];
            }
            catch (KeyNotFoundException)
            {
                // Turns the dictionary's KeyNotFoundException into the messenger's failure
                // exception, naming the missing key.
                throw Messenger.MakeFailureException("required key not found in asup_info ({0})", key);
            }
        }

        private void HandleAllLines(string line)
        {
            if (line == null)
                HandleEndOfFile();
            else
                ExtractInfo(line);
        }

        private void ExtractInfo(string line)
        {
            var resultParts = LineSplitter.Split(line);
            // Lines that do not split into exactly two parts are skipped without notice. Only the
            // value is trimmed, and only at its end.
            if (resultParts.Length == 2)
                AsupInfo[resultParts[0]] = resultParts[1].TrimEnd();
        }

        private void HandleEndOfFile()
        {
            // These keys must exist in asup_info even when their values are empty, because
            // GetOrComplain throws first; the SYSCONFIG-A step below can only fill values that are
            // present but blank.
            var systemId = GetOrComplain(AsupInfo, "system_id");
            var model = GetOrComplain(AsupInfo, "sys_model");
            var name = GetOrComplain(AsupInfo, "hostname");
            var version = GetOrComplain(AsupInfo, "sys_version");
            // Never null from here on, so the ToLower calls below cannot meet a null.
            var versionType = string.IsNullOrEmpty(TryGet(AsupInfo, "sys_version_type")) ? string.Empty : TryGet(AsupInfo, "sys_version_type");
            var serialNumber = GetOrComplain(AsupInfo, "sys_serialno");
            var partnerSystemId = TryGet(AsupInfo, "p0_system_id");
            var partnerHostname = TryGet(AsupInfo, "p0_hostname");
            // Both flags start as "no", which on its own satisfies the SYSCONFIG-A step's
            // condition whenever that section exists.
            var hasIOExpansionModule = "no";
            var fabricMetroCluster = "no";
            var hasStrechMetroCluster = false;

            // The stretch metro cluster probe runs only for a 7-mode version type, compared
            // without regard to case.
            if (versionType.ToLower().Equals("7-mode"))
            {
                hasStrechMetroCluster = CheckIfSystemIsStrechMetroCluster();
            }
            // Any of these locals may be replaced, so the values used below can differ from the
            // asup_info ones.
            GetMissingAsupInfoFromSYSCONFIG_A(ref systemId, ref serialNumber, ref name, ref model, ref version, ref versionType,
                                                ref partnerSystemId, ref partnerHostname, ref hasIOExpansionModule, ref fabricMetroCluster);

            //Stretch cluster can be true only if it was not identified as a fabric metro cluster system & it is operating in 7-mode.
            if (hasStrechMetroCluster && fabricMetroCluster.Equals("yes"))
                hasStrechMetroCluster = false;
            else if (versionType.ToLower().Equals("cluster-mode"))
                fabricMetroCluster = "no";

            version = ParserHelper.UpdateCodeNamesWithActualVersions(version);

            // When a controller with this system id already exists, no new system or controllers
            // are created, and that controller goes to the callback.
            var controller = ParserHelper.CheckIfSystemIsAlreadyCreated(systemId);
            if (controller == null)
            {
                // A partner id of "-" counts as no partner, the same as a missing or empty one.
                var hasPartner = !string.IsNullOrEmpty(partnerSystemId) && !partnerSystemId.Equals("-");
                var boundPlatformOsRow = ParserHelper.GetRespectiveBoundPlatformOSRow(model, version, versionType, hasPartner,
                    hasIOExpansionModule.Equals("yes"), hasStrechMetroCluster, fabricMetroCluster.Equals("yes"));

                // A missing platform row only adds a warning. The system is still built, using
                // only the imported model and version.
                if (boundPlatformOsRow == null)
                    Messenger.AddWarning(string.Format("Product database lacks details for platform {0} running {1}; " +
                                                       "some Synergy features might not work.", model,
                        (version + " " + versionType).Trim()));


                // The version text joins version and type, then trims. For example, "9.1" with an
                // empty type gives "9.1", and "8.2" with "7-mode" gives "8.2 7-mode".
                var system = CreateStorageSystem(model, (version + " " + versionType).Trim(),
                    hasIOExpansionModule, fabricMetroCluster, hasStrechMetroCluster, boundPlatformOsRow);

                var platformModel = boundPlatformOsRow != null ? boundPlatformOsRow.PlatformModelRow : null;
                // Only the sending controller gets a serial number; the partner gets an empty one.
                controller = AddController(platformModel, system, systemId, serialNumber, name);
                if (!string.IsNullOrEmpty(partnerSystemId) && !partnerSystemId.Equals("-"))
                    AddController(platformModel, system, partnerSystemId, string.Empty, partnerHostname);
                // Runs after both controllers are added, so that both can be given a site.
                AssignSiteToControllerIfNecessary(system);
            }

            OnSendingControllerFound(controller);

            // Checks the asup_info values after the callback. The SYSCONFIG-A details get their
            // own check inside GetMissingAsupInfoFromSYSCONFIG_A.
            new RefusesParsingByOntapVersionAndSystemModel(Messenger, AsupInfo).Check();
        }

        private Controller AddController(Data.DM.PlatformModelRow platform, StorageSystem system, string system_id,
            string sys_serialno, string hostname)
        {
            var controller = new Controller
            {
                StorageSystem = system,
                ImportedSystemID = system_id,
                ImportedSerialNumber = sys_serialno,
                Name = hostname
            };

            // Without a platform row, the controller gets no motherboard card.
            if (platform != null)
                StorageSystemBuilder.CreateMotherBoardCard(platform, controller);

            return controller;
        }

        private void AssignSiteToControllerIfNecessary(StorageSystem system)
        {
            // Sites are assigned only on fabric metro cluster systems.
            if (!system.IsFabricMetroCluster)
                return;

            int countController = 0;
            foreach (var controller in system.Controllers)
            {
                // Only controllers without a site are counted. The first of them is named "local
                // site", and every later one "remote site", each in its own Site object.
                if (controller.Site == null)
                {
                    countController++;
                    var siteName = countController == 1 ? "local site" : "remote site";

                    controller.Site = new Site
                    {
                        Name = siteName
                    };
                }
            }
        }

        private StorageSystem CreateStorageSystem(string sys_model, string sys_version, string hasIOExpansionModule, string fabricMetroCluster, bool strechMetroCluster, Data.DM.BoundPlatformOSRow boundPlatformOSRow)
        {
            var system = new StorageSystem
            {
                Model = Parser.ScenarioModel,
                ImportedModel = sys_model,
                ImportedOperatingSystemVersion = sys_version
            };

            if (boundPlatformOSRow != null)
            {
                // A known platform row replaces the imported version text with the row's Version.
                system.ImportedOperatingSystemVersion = boundPlatformOSRow.Version;
                system.BoundPlatformIfKnown = boundPlatformOSRow;
                system.DM_OSId = boundPlatformOSRow.OSId;
                system.DM_PlatformModelId = boundPlatformOSRow.PlatformModelId;
            }


            system.IsImported = true;
            system.HasIOExpansionModule = hasIOExpansionModule.Equals("yes");
            system.IsFabricMetroCluster = fabricMetroCluster.Equals("yes");
            system.IsStrechMetroCluster = strechMetroCluster;

            return system;
        }

        private bool CheckIfSystemIsStrechMetroCluster()
        {
            // A missing section map or a missing or empty SYSCONFIG-M section gives false.
            if (Parser.SectionsContentForThisAsup == null)
                return false;

            var sysconfigM = Parser.SectionsContentForThisAsup.ContainsKey("SYSCONFIG-M") ?
                Parser.SectionsContentForThisAsup["SYSCONFIG-M"] : string.Empty;

            return !string.IsNullOrEmpty(sysconfigM) && sysconfigM.IndexOf("Cluster Interconnect Adapter") > 0;
        }

        private void FillInFoundPartnerDetails(string partner_system_id, string partner_hostname, Controller controller)
        {
            controller.ImportedSystemID = partner_system_id;
            controller.Name = partner_hostname;
        }

        private void OnSendingControllerFound(Controller sendingController)
        {
            if (SendingControllerFoundCallback == null)
                return;
            SendingControllerFoundCallback(sendingController);
        }

        /// <summary>
        /// Fills blank fields from SYSCONFIG-A; a field that already has a value keeps it. Only the
        /// IO expansion and fabric metro cluster flags, which start as "no", are overwritten.
        /// </summary>
        private void GetMissingAsupInfoFromSYSCONFIG_A(
            ref string systemId, 
            ref string serialNumber, 
            ref string name,
            ref string model, 
            ref string version,
            ref string versionType,
            ref string partner_system_id, 
            ref string partner_hostname,
            ref string hasIOExpansionModule,
            ref string fabricMetroCluster)
        {
            if (Parser.SectionsContentForThisAsup == null)
                return;

            if (Parser.SectionsContentForThisAsup.ContainsKey("SYSCONFIG-A"))
            {
                // Any blank field, or either flag still at "no", triggers the SYSCONFIG-A lookup.
                if (string.IsNullOrEmpty(systemId) ||
                    string.IsNullOrEmpty(serialNumber) ||
                    string.IsNullOrEmpty(name) ||
                    string.IsNullOrEmpty(model) ||
                    string.IsNullOrEmpty(version) ||
                    string.IsNullOrEmpty(versionType) ||
                    hasIOExpansionModule == "no"||
                    fabricMetroCluster == "no")
                {
                    // A null SYSCONFIG-A build becomes an empty string before it is parsed into
                    // details.
                    var asupInfoContent = Parser.BuildAsupInfoFromSYSCONFIG_AContent() ?? string.Empty;
                    var asupDetails = Parser.ExtractAsupDetailsFromAsupInfoContent(asupInfoContent);

                    // tryUpdateField replaces the value whenever the key exists, even over a
                    // non-empty value. tryFillField does so only for a blank field. For example,
                    // an empty hostname becomes the SYSCONFIG-A hostname, but a set one stays.
                    Func<string, string, string> tryUpdateField = (field, key) =>
                                                  !asupDetails.ContainsKey(key) ? field : asupDetails[key].ToString();
                    Func<string, string, string> tryFillField = (field, key) =>
                                                  !string.IsNullOrEmpty(field) ? field : tryUpdateField(field, key);

                    systemId = tryFillField(systemId, "system_id");
                    serialNumber = tryFillField(serialNumber, "sys_serialno");
                    name = tryFillField(name, "hostname");
                    model = tryFillField(model, "sys_model");
                    version = tryFillField(version, "sys_version");
                    versionType = tryFillField(versionType, "sys_version_type");
                    partner_system_id = tryFillField(partner_system_id, "p0_system_id");
                    partner_hostname = tryFillField(partner_hostname, "p0_hostname");
                    hasIOExpansionModule = tryUpdateField(hasIOExpansionModule, "has_io_expansion_module");
                    fabricMetroCluster = tryUpdateField(fabricMetroCluster, "fabric_metro_cluster");
                    new RefusesParsingByOntapVersionAndSystemModel(Messenger, asupDetails).Check();
                }
            }
        }

    }
}
