/*
 * Turns one ASUP into rows of a PortableModel. Parse copies the non-empty sections and stops on
 * wrapped content. It then reads asup_info, or one built from SYSCONFIG-A, to find the sending
 * controller, which the later steps need. Each known section name is then handed to its section
 * parser type, and absent sections only add warnings. Afterwards version code names are replaced
 * with version numbers, drives are linked to shelves by shelf number, shelf channels are
 * registered from mapping rows, and any drive still without a shelf is matched by shelf number
 * plus channel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Data;
using GaldaLor.Synergy.Model.Portability;

namespace GaldaLor.Synergy.Asup.Parsing
{
    public class AsupParser : BaseAsupParser
    {
        /// <summary>
        /// Uses the shared data manager; the chained constructor passes typeof(ParsesAsupSections),
        /// so ParseSection calls ParsesAsupSections.Parse on every section parser.
        /// </summary>
        public AsupParser() : this(LazyDataManagerLoader.DataManager){}

        /// <summary>
        /// The dataManager argument is passed on to the base.
        /// </summary>
        public AsupParser(DM dataManager): base(dataManager, typeof(ParsesAsupSections))
        {
            Model = new PortableModel {DataManagerBasics = DataManager};
            // The messenger keeps a reference to this parser and reads CurrentAsup and
            // SendingController at each call to label messages and exceptions.
            Messenger = new AsupParsingMessenger(this);
        }

        public PortableModel Model { get; private set; }
        /// <summary>
        /// Same object as Model; the methods below use both names.
        /// </summary>
        public PortableModel PortableModel { get { return Model; } }

        /// <summary>
        /// Set only through the ParsesAsupInfo callback; the post-section steps dereference it, so
        /// ParseAsupInfo must run before them.
        /// </summary>
        public PortableModel.ControllerRow SendingController { get; private set; }

        public override void Parse(AsupContents asup)
        {
            // Set before anything else so messages and refusals raised during this parse carry
            // this ASUP's identifier.
            CurrentAsup = asup;

            // Must come before the wrapped-content check and every ParseSection call, which all
            // read the copied section dictionary.
            ScrapeAsupToSectionContent(asup);
            ThrowFailureIfWrappedContentDetected();

            ParseAsupInfo();
            // Each name is parsed only if present. Pairs such as VOL-STATUS and VOL-STATUS-V share
            // one parser type, and a missing member of such a pair is not reported while the other
            // is present.
            ParseSection("SYSCONFIG-M", typeof(ParsesSysConfigM));
            ParseSection("SYSCONFIG-D", typeof(ParsesSysConfigD));
            ParseSection("SYSCONFIG-A", typeof(ParsesSysConfigA));
            ParseSection("VOL-STATUS", typeof (ParsesVolStatus));
            ParseSection("VOL-STATUS-V", typeof (ParsesVolStatus));
            ParseSection("AGGR-STATUS", typeof (ParsesAggrStatus));       
            ParseSection("AGGR-STATUS-V", typeof (ParsesAggrStatus));       
            ParseSection("QTREE-STATUS", typeof (ParseQtreeStatus));
            ParseSection("SYSCONFIG-R", typeof (ParsesSysConfigR));
            ParseSection("SNAP-RESERVE", typeof (ParsesSnapReserve));
            ParseSection("SNAP-RESERVE-A", typeof(ParsesSnapReserveA));
            ParseSection("INITIATOR-GROUPS", typeof(ParsesInitiatorGroups));
            ParseSection("LUN-CONFIGURATION", typeof(ParsesLunConfiguration));
            ParseSection("DF", typeof(ParsesDF));
            ParseSection("SNAP-SCHED", typeof(ParsesSnapSched));
            ParseSection("SNAP-SCHED-A", typeof(ParsesSnapSched));
            ParseSection("ENVIRONMENT", typeof (ParsesEnvironment));
            ParseSection("OPTIONS", typeof (ParsesOptions));
            ParseSection("SYSCONFIG-HARDWARE-IDS", typeof(ParsesSysConfigHardwareIds));
            ParseSection("UNOWNED-DISKS", typeof(ParsesUnownedDisks));
            ParseSection("SOFTWARE-LICENSES", typeof (ParsesSoftwareLicenses));
            ParseSection("SOFTWARE-LICENSES.xml", typeof (ParsesSoftwareLicenses));
            ParseSection("STORAGE", typeof (ParsesStorageSection));
            ParseSection("DF-R", typeof (ParsesDFR));
            ParseSection("DF-S", typeof (ParsesDFS));
            ParseSection("DF-A", typeof(ParsesDFA));
            ParseSection("SNAP-LIST-N", typeof (ParsesSnapListN));
            ParseSection("SIS-STAT", typeof(ParsesSisStat));
            ParseSection("AGGR-SHOW_SPACE", typeof(ParsesAggrShowSpace));

            // Runs after all sections, so it sees the operating system version as the parsers left
            // it.
            UpdateCodeNamesWithActualVersions();

            // These three steps depend on their order: unique shelf numbers are assigned first,
            // channels are registered next, and only drives whose ShelfId is still null are then
            // matched by channel.
            AssignShelfIdToDrivesBasedOnImportedShelfNumber();

            CorrectShelfImportedChannelUsingShelfChannelMappingRows();

            MapDrivesWithShelfBasedOnShelfNumberAndChannel();
        }

        /// <summary>
        /// Looks only at drives with no ShelfId that have both an imported shelf number and an
        /// imported device. If several shelves with that number match, the last one in Shelf order
        /// becomes the drive's shelf.
        /// </summary>
        private void MapDrivesWithShelfBasedOnShelfNumberAndChannel()
        {
            var drivesWithNullInShelfId = PortableModel.DiskDrive.Where(d => d.IsShelfIdNull() && !d.IsImportedShelfNumberNull() && !d.IsImportedDeviceNull());
            foreach (PortableModel.DiskDriveRow drive in drivesWithNullInShelfId)
            {
                var shelvesWithSameShelfNumberOfDrive = PortableModel.Shelf.Where(s => !s.IsNumberNull() && s.Number.Equals(drive.ImportedShelfNumber));
                foreach (PortableModel.ShelfRow shelf in shelvesWithSameShelfNumberOfDrive)
                {
                    if (ShelfChannelExistsInDiskDevice(shelf.ImportedChannel, drive.ImportedDevice))
                    {
                        drive.ShelfRow = shelf;
                    }
                }
            }
        }

        /// <summary>
        /// Reads importedChannel as a CommaDelimitedDictionary and splits each value on '|'. A
        /// value of "a|b" with device "xb" returns true, because "b" is found at index 1; with
        /// device "bx" the index is 0, which the &gt; 0 test does not count.
        /// </summary>
        private bool ShelfChannelExistsInDiskDevice(string importedChannel, string importedDevice)
        {
            var channelCommaDelimited = new CommaDelimitedDictionary(importedChannel);
            foreach (var channel in channelCommaDelimited)
            {
                foreach (var controller in channel.Value.Split('|'))
                {
                    if(importedDevice.IndexOf(controller)>0) return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Considers only the sending controller's mapping rows. A channel is registered only when
        /// exactly one shelf in that storage system has the row's shelf number and imported module;
        /// zero or several matches are skipped.
        /// </summary>
        private void CorrectShelfImportedChannelUsingShelfChannelMappingRows()
        {
            foreach (PortableModel.ShelfChannelMappingRow row in ((PortableModel.ShelfChannelMappingDataTable)PortableModel.ShelfChannelMapping).Rows.Cast<PortableModel.ShelfChannelMappingRow>().Where(m=>m.ControllerId == SendingController.ControllerId))
            {
                var shelvesWithSameShelfNumberOfRow = PortableModel.Shelf.Where(s => !s.IsNumberNull() && !s.IsImportedModuleIdentifierNull() && s.StorageSystemId == row.ControllerRow.StorageSystemId &&
                                                                                     s.Number.Equals(row.ShelfNumber) && s.ImportedModuleIdentifier == row.ImportedModule);
                if (shelvesWithSameShelfNumberOfRow.Count() == 1)
                {
                    var theOnlyShelfRow = shelvesWithSameShelfNumberOfRow.First();
                    theOnlyShelfRow.RegisterChannelForController(row.ControllerRow, row.Channel);
                }
            }
        }

        /// <summary>
        /// When any shelf number repeats, nothing is assigned here and drives are left to the
        /// channel-based matching. Otherwise every drive whose imported shelf number equals a
        /// shelf's number gets that ShelfId, replacing any value it already had.
        /// </summary>
        private void AssignShelfIdToDrivesBasedOnImportedShelfNumber()
        {
            if (!IsDuplicateShelfNumberExist())
            {
                foreach (var shelf in Model.Shelf.Where(s => !s.IsNumberNull()))
                {
                    foreach (var drive in Model.DiskDrive.Where(d => !d.IsImportedShelfNumberNull() && d.ImportedShelfNumber.Equals(shelf.Number)))
                    {
                        drive.ShelfId = shelf.ShelfId;
                    }
                }
            }
        }

        /// <summary>
        /// Shelves with a null Number are ignored, so only repeated non-null numbers count as
        /// duplicates.
        /// </summary>
        private bool IsDuplicateShelfNumberExist()
        {
            if (Model.Shelf.Where(s => !s.IsNumberNull()).GroupBy(s => s.Number).Where(g => g.Count() > 1).Count() > 0)
            {
                return true;
            }
            return false;
        }

        private void ParseAsupInfo()
        {
            // The content is the real asup_info if present, else one synthesized from SYSCONFIG-A,
            // which may throw a refusal for a system in takeover.
            var parser = new ParsesAsupInfo(this, FindOrBuildAsupInfoContent()) { SendingControllerFoundCallback = (controller) => SendingController = controller};
            parser.Parse();
            // Gaps are filled from SYSCONFIG-A only when a real asup_info existed. IsImported is
            // set inside that call, so it is set only on this path.
            if (SectionsContentForThisAsup.ContainsKey("asup_info"))
            {
                GetMissingAsupInfoFromSYSCONFIG_A();
            }
        }

        private void UpdateCodeNamesWithActualVersions()
        {
            PortableModel.StorageSystemRow storageSystem = SendingController.StorageSystemRow;
            // Only these prefixes are rewritten: a version starting with "Rmain" becomes "8.2",
            // and any other value is left unchanged.
            if (storageSystem.ImportedOperatingSystemVersion.StartsWith("Rrollingrock"))
                storageSystem.ImportedOperatingSystemVersion = "8.1";
            else if (storageSystem.ImportedOperatingSystemVersion.StartsWith("Rboilermaker"))
                storageSystem.ImportedOperatingSystemVersion = "8.0";
            else if (storageSystem.ImportedOperatingSystemVersion.StartsWith("R8_1x_"))
                storageSystem.ImportedOperatingSystemVersion = "8.1";
            else if (storageSystem.ImportedOperatingSystemVersion.StartsWith("Rmain"))
                storageSystem.ImportedOperatingSystemVersion = "8.2";
            else if (storageSystem.ImportedOperatingSystemVersion.StartsWith("Rsierranevada"))
                storageSystem.ImportedOperatingSystemVersion = "8.2";
        }

        /// <summary>
        /// When SYSCONFIG-A is present and any of six identity fields is empty, those fields are
        /// filled from an asup_info synthesized from SYSCONFIG-A, and the refusal check then runs
        /// on those details.
        /// </summary>
        private void GetMissingAsupInfoFromSYSCONFIG_A()
        {
            PortableModel.StorageSystemRow storageSystem = SendingController.StorageSystemRow;
            if (SectionsContentForThisAsup.ContainsKey("SYSCONFIG-A"))
            {
                if (String.IsNullOrEmpty(SendingController.ImportedSystemID) || String.IsNullOrEmpty(SendingController.ImportedSerialNumber)
                    || String.IsNullOrEmpty(SendingController.Name)
                    || String.IsNullOrEmpty(storageSystem.ImportedModel) || String.IsNullOrEmpty(storageSystem.ImportedOperatingSystemVersion)
                    || String.IsNullOrEmpty(storageSystem.ImportedOSVersionType))
                {
                    // can we build an asup_info from sysconfig-a and use that
                    string fakeAsupInfo = BuildAsupInfoFromSYSCONFIG_AContent() ?? string.Empty;
                    // A null synthesized text was turned into an empty string above; that yields
                    // an empty dictionary, so no field changes.
                    Dictionary<string, string> asupDetails = ExtractAsupDetailsFromAsupInfoContent(fakeAsupInfo);
                    SetMissingAsupInformation(asupDetails);

                    // Runs only when something was missing; Check receives the messenger so it can
                    // raise a refusal for this ASUP.
                    new RefusesParsingByOntapVersionAndSystemModel(Messenger, asupDetails).Check();
                }
            }
            storageSystem.IsImported = true;
        }

        private void SetMissingAsupInformation(Dictionary<string, string> asupDetails)
        {
            // Fills only fields that are empty and whose key is present; all others keep their
            // current value.
            Func<string, string, string> setInitialValueIfCurrentIsNullOrEmpty = (field, key) => !String.IsNullOrEmpty(field) || !asupDetails.ContainsKey(key) ? field : asupDetails[key];

            PortableModel.StorageSystemRow storageSystem = SendingController.StorageSystemRow;
            // Example: an empty Name with "hostname" present in the details takes that value,
            // while a Name of "n1" is kept.
            SendingController.ImportedSystemID = setInitialValueIfCurrentIsNullOrEmpty(SendingController.ImportedSystemID, "system_id");
            SendingController.ImportedSerialNumber = setInitialValueIfCurrentIsNullOrEmpty(SendingController.ImportedSerialNumber, "sys_serialno");
            SendingController.Name = setInitialValueIfCurrentIsNullOrEmpty(SendingController.Name, "hostname");
            storageSystem.ImportedModel = setInitialValueIfCurrentIsNullOrEmpty(storageSystem.ImportedModel, "sys_model");
            storageSystem.ImportedOperatingSystemVersion = setInitialValueIfCurrentIsNullOrEmpty(storageSystem.ImportedOperatingSystemVersion, "sys_version");
            storageSystem.ImportedOSVersionType = setInitialValueIfCurrentIsNullOrEmpty(storageSystem.ImportedOSVersionType, "sys_version_type");
        }
    }

}
