/*
 * Converts a PortableModel dataset into a ScenarioModel object graph in two passes that share a
 * set of row-to-object dictionaries. In the first pass, GetResult starts at each storage system
 * row and walks down through controllers, stacks, shelves, cards, aggregates, volumes, qtrees,
 * LUNs, igroups, drives, switches and bridges. Each row becomes one new object, recorded in the
 * dictionary for its kind. In the second pass, the Wire methods set each object's parent links and
 * model reference by looking up the parent row in those dictionaries. A ConfigureScenarioModel
 * pass then runs over the linked result, so the order must stay copy, then wire, then configure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static GaldaLor.Synergy.Data.DM;
using GaldaLor.Synergy.Model.Portability;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Core.ModelSupport;
using System.Diagnostics;
using Switch = GaldaLor.Synergy.Model.Things.Switch;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.CommonMath.Units;

namespace GaldaLor.Synergy.Model.Translation
{
    /// <summary>
    /// Holds the source dataset and, for one GetResult call, the target model and every
    /// row-to-object map; an instance is not meant for concurrent GetResult calls because all of
    /// this is instance state.
    /// </summary>
    public class TranslatesPortableModelToScenarioModel
    {
        /// <summary>
        /// Set once in the constructor, so repeated GetResult calls translate the same dataset.
        /// </summary>
        private readonly PortableModel source;
        private ScenarioModel model = null;
        /// <summary>
        /// Used as the operating system version of any storage system whose imported version is
        /// null; it also drives the bound-platform lookup in that case.
        /// </summary>
        private string defaultVersion = "7.3.2";
        /// <summary>
        /// The maps are keyed by the typed DataRow objects, which compare by reference, so a row
        /// reached along several parent paths maps to exactly one translated object; all stay null
        /// until InitializeMaps runs.
        /// </summary>
        private Dictionary<PortableModel.StorageSystemRow, StorageSystem> storageSystemMap = null;
        private Dictionary<PortableModel.DiskDriveRow, Drive> driveMap = null;
        private Dictionary<PortableModel.StackRow, Stack> stackMap = null;
        private Dictionary<PortableModel.ShelfRow, Shelf> shelfMap = null;
        private Dictionary<PortableModel.CardRow, Card> cardMap = null;
        private Dictionary<PortableModel.ControllerRow, Controller> controllerMap = null;
        private Dictionary<PortableModel.ShelfModuleRow, Card> shelfModuleMap = null;
        private Dictionary<PortableModel.IGroupRow, IGroup> igroupMap = null;
        private Dictionary<PortableModel.AggregateRow, Aggregate> aggregateMap = null;
        private Dictionary<PortableModel.VolumeRow, Volume> volumeMap = null;
        private Dictionary<PortableModel.RaidGroupRow, RaidGroup> raidGroupMap = null;
        private Dictionary<PortableModel.LunRow, Lun> lunMap = null;
        private Dictionary<PortableModel.QtreeRow, Qtree> qtreeMap = null;
        private Dictionary<PortableModel.LunMappingRow, LunMapping> lunMappingMap = null;
        private Dictionary<PortableModel.SwitchRow, Switch> switchMap = null;
        private Dictionary<PortableModel.BridgeRow, Bridge> bridgeMap = null;

        public TranslatesPortableModelToScenarioModel(PortableModel source)
        {
            this.source = source;
        }
        
        /// <summary>
        /// Only used when GetResult is called without a model to fill.
        /// </summary>
        private void InitializeTargetModel()
        {
            SimpleStorageForModels storage = new SimpleStorageForModels();
            this.model = new ScenarioModel(storage);
        }

        /// <summary>
        /// Replaces every map with an empty one, so a second GetResult call creates fresh objects
        /// instead of reusing those of the first call.
        /// </summary>
        private void InitializeMaps()
        { 
            storageSystemMap = new Dictionary<PortableModel.StorageSystemRow, StorageSystem>();
            stackMap = new Dictionary<PortableModel.StackRow, Stack>();
            shelfMap = new Dictionary<PortableModel.ShelfRow, Shelf>();
            cardMap = new Dictionary<PortableModel.CardRow, Card>();
            controllerMap = new Dictionary<PortableModel.ControllerRow, Controller>();
            shelfModuleMap = new Dictionary<PortableModel.ShelfModuleRow, Card>();
            igroupMap = new Dictionary<PortableModel.IGroupRow, IGroup>();
            aggregateMap = new Dictionary<PortableModel.AggregateRow, Aggregate>();
            raidGroupMap = new Dictionary<PortableModel.RaidGroupRow, RaidGroup>();
            qtreeMap = new Dictionary<PortableModel.QtreeRow, Qtree>();
            driveMap = new Dictionary<PortableModel.DiskDriveRow, Drive>();
            volumeMap = new Dictionary<PortableModel.VolumeRow, Volume>();
            lunMap = new Dictionary<PortableModel.LunRow, Lun>();
            lunMappingMap = new Dictionary<PortableModel.LunMappingRow, LunMapping>();
            switchMap = new Dictionary<PortableModel.SwitchRow, Switch>();
            bridgeMap = new Dictionary<PortableModel.BridgeRow, Bridge>();
        }
        
        /// <summary>
        /// Runs only after WireMaps, so the configurator receives maps whose objects already have
        /// their parents and model set.
        /// </summary>
        private void UpdateScenarioModel()
        {
            ConfigureScenarioModel configurator = new ConfigureScenarioModel(this.model);
            configurator.CreateMotherBoardCards(this.controllerMap);
            configurator.CalculateDrivesCountAndDriveSummaryForAggregate(this.aggregateMap);
            configurator.CorrectCardBindingInformation(this.storageSystemMap);
            configurator.CreateStacks(this.storageSystemMap);
            configurator.CorrectMissingMetroClusterConfiguration(this.storageSystemMap, this.controllerMap, this.switchMap, this.bridgeMap, this.shelfMap);
        }

        /// <summary>
        /// Entry point of the copy pass; every other Copy method is reached recursively from
        /// CopyOneStorageSystem.
        /// </summary>
        private void CopyStorageSystemsAndBuildMap(PortableModel pm)
        {
            StorageSystem targetStorageSystem;
            foreach (PortableModel.StorageSystemRow storageSystem in pm.StorageSystem.Rows.Cast<PortableModel.StorageSystemRow>())
            {
                // Skips a row already translated; without this check Dictionary.Add would throw on
                // a duplicate key.
                if (storageSystemMap.ContainsKey(storageSystem) == false)
                {
                    targetStorageSystem = CopyOneStorageSystem(storageSystem);
                    storageSystemMap.Add(storageSystem, targetStorageSystem);
                }
            }
        }

        /// <summary>
        /// Given the list of PortableModel DiskDriveRows of interest, copies each one. In this context,
        /// a drive is a drive that is attached to a storage system/controller.
        /// </summary>
        /// <param name="diskDriveRows">Array of disk drive rows from the PortableModel.</param>
        private void CopyDrivesAndBuildMap(PortableModel.DiskDriveRow[] diskDriveRows)
        {
            Drive copiedDrive;

            // Drive rows are reached from storage systems, controllers, shelves and raid groups,
            // so the same row often arrives here more than once and the map check keeps one Drive
            // per row.
            foreach (PortableModel.DiskDriveRow row in diskDriveRows)
            {
                if (driveMap.ContainsKey(row) == false)
                {
                    copiedDrive = CopyOneDrive(row);

                    // A null result is not recorded, so that row stays out of driveMap, gets no
                    // wiring, and is tried again, with the same null result, each time another
                    // parent path reaches it.
                    if (copiedDrive != null)
                    {
                        driveMap.Add(row, copiedDrive);
                    }
                }
            }
        }

        /// <summary>
        /// Each new stack also copies its own shelves through CopyOneStack.
        /// </summary>
        private void CopyStacksAndBuildMap(PortableModel.StorageSystemRow storageSystem)
        {
            Stack copiedStack;
            
            foreach (PortableModel.StackRow row in storageSystem.GetStackRows())
            {
                if (stackMap.ContainsKey(row) == false)
                {
                    copiedStack = CopyOneStack(row);
                    stackMap.Add(row, copiedStack);                    
                }
            }
        }

        /// <summary>
        /// Copies shelves reached through a stack; shelves reached directly from the storage system
        /// use the overload below, and the shared shelfMap check prevents a shelf from being copied
        /// twice.
        /// </summary>
        private void CopyShelvesAndBuildMap(PortableModel.StackRow stack)
        {
            Shelf copiedShelf;
            
            foreach (PortableModel.ShelfRow row in stack.GetShelfRows())
            {
                if (shelfMap.ContainsKey(row) == false)
                {
                    copiedShelf = CopyOneShelf(row);
                    shelfMap.Add(row, copiedShelf);
                }
            }
        }

        /// <summary>
        /// Runs after the stacks are copied, so it only adds shelves that no stack row listed.
        /// </summary>
        private void CopyShelvesAndBuildMap(PortableModel.StorageSystemRow storageSystem)
        {
            Shelf copiedShelf;

            foreach (PortableModel.ShelfRow row in storageSystem.GetShelfRows())
            {
                if (shelfMap.ContainsKey(row) == false)
                {
                    copiedShelf = CopyOneShelf(row);
                    shelfMap.Add(row, copiedShelf);
                }
            }
        }
        
        /// <summary>
        /// Each new controller pulls in its cards, aggregates, volumes, igroups, drives and
        /// switches before its own object is built.
        /// </summary>
        private void CopyControllersAndBuildMap(PortableModel.StorageSystemRow storageSystem)
        {
            Controller copiedController;
            
            foreach (PortableModel.ControllerRow controller in storageSystem.GetControllerRows())
            {
                if (controllerMap.ContainsKey(controller) == false)
                {
                    copiedController = CopyOneController(controller);
                    controllerMap.Add(controller, copiedController);
                }
            }
        }
        
        /// <summary>
        /// Only card rows owned by a controller are copied here; shelf modules become Card objects
        /// in a separate map.
        /// </summary>
        private void CopyCardsAndBuildMap(PortableModel.ControllerRow row)
        {
            Card copiedCard;
            
            foreach (PortableModel.CardRow portableCard in row.GetCardRows())
            {
                if (cardMap.ContainsKey(portableCard) == false)
                {
                    copiedCard = CopyOneCard(portableCard);
                    cardMap.Add(portableCard, copiedCard);
                }
            }
        }
        
        /// <summary>
        /// Each new aggregate also copies its raid groups and its volumes.
        /// </summary>
        private void CopyAggregatesAndBuildMap(PortableModel.ControllerRow row)
        {
            Aggregate copiedAggregate;
            
            foreach (PortableModel.AggregateRow aggregate in row.GetAggregateRows())
            {
                if (aggregateMap.ContainsKey(aggregate) == false)
                {
                    copiedAggregate = CopyOneAggregate(aggregate);
                    aggregateMap.Add(aggregate, copiedAggregate);
                }
            }
        }

        /// <summary>
        /// Called with a controller's volume rows and again with each aggregate's volume rows, so
        /// the map check merges volumes listed under both.
        /// </summary>
        private void CopyVolumesAndBuildMap(PortableModel.VolumeRow[] rows)
        {
            Volume copiedVolume;

            foreach (PortableModel.VolumeRow row in rows)
            {
                if (volumeMap.ContainsKey(row) == false)
                {
                    copiedVolume = CopyOneVolume(row);
                    volumeMap.Add(row, copiedVolume);
                }
            }
        }
        
        /// <summary>
        /// Each new igroup copies its LUN mappings, which are also reachable through LUNs; the LUN
        /// mapping map keeps them single.
        /// </summary>
        private void CopyIGroupAndBuildMap(PortableModel.ControllerRow row)
        {
            IGroup copiedIGroup;
            
            foreach (PortableModel.IGroupRow igroup in row.GetIGroupRows())
            {
                if (igroupMap.ContainsKey(igroup) == false)
                {
                    copiedIGroup = CopyOneIGroup(igroup);
                    igroupMap.Add(igroup, copiedIGroup);
                }
            }
        }

        /// <summary>
        /// Given a PortableModel shelf row, copies any associated shelf modules.
        /// </summary>
        /// <param name="shelf">The PortableModel's shelf row which owns the shelf modules.</param>
        private void CopyShelfModulesAndBuildMap(PortableModel.ShelfRow shelf)
        {
            // The Card objects made here are tied to their shelf only later, in
            // WireShelfModuleMap, which also assigns their slot.
            Card copiedShelfModule;

            // Shelf modules are IO modules (a card) in the new data model
            foreach (PortableModel.ShelfModuleRow shelfModule in shelf.GetShelfModuleRows())
            {
                if (this.shelfModuleMap.ContainsKey(shelfModule) == false)
                {
                    copiedShelfModule = CopyOneShelfModule(shelfModule);
                    this.shelfModuleMap.Add(shelfModule, copiedShelfModule);
                }
            }
        }

        /// <summary>
        /// Each new raid group also copies the drive rows it lists.
        /// </summary>
        private void CopyRaidGroupsAndBuildMap(PortableModel.AggregateRow aggregate)
        {
            RaidGroup copiedRaidGroup;
            foreach (PortableModel.RaidGroupRow raidGroup in aggregate.GetRaidGroupRows())
            {
                if(raidGroupMap.ContainsKey(raidGroup) == false)
                {
                    copiedRaidGroup = CopyOneRaidGroup(raidGroup);
                    raidGroupMap.Add(raidGroup, copiedRaidGroup);
                }
            }
        }

        /// <summary>
        /// Each new qtree also copies the LUN rows under it.
        /// </summary>
        private void CopyQtreesAndBuildMap(PortableModel.VolumeRow volume)
        {
            Qtree copiedQtree;
            foreach (PortableModel.QtreeRow qtree in volume.GetQtreeRows())
            {
                if(qtreeMap.ContainsKey(qtree) == false)
                {
                    copiedQtree = CopyOneQtree(qtree);
                    qtreeMap.Add(qtree, copiedQtree);
                }
            }
        }

        /// <summary>
        /// Called for volume LUNs and for qtree LUNs; a LUN listed under both is copied once.
        /// </summary>
        private void CopyLunsAndBuildMap(PortableModel.LunRow[] lunRows)
        {
            Lun copiedLun;
            foreach (PortableModel.LunRow lun in lunRows)
            {
                if(lunMap.ContainsKey(lun) == false)
                {
                    copiedLun = CopyOneLun(lun);
                    lunMap.Add(lun, copiedLun);
                }
            }
        }

        /// <summary>
        /// Called from LUNs and from igroups, so a mapping reached from both sides is copied once.
        /// </summary>
        private void CopyLunMappingsAndBuildMap(PortableModel.LunMappingRow[] lunMappings)
        {
            LunMapping copiedLunMapping;
            foreach(PortableModel.LunMappingRow lunMapping in lunMappings)
            {
                if(lunMappingMap.ContainsKey(lunMapping) == false)
                {
                    copiedLunMapping = CopyOneLunMapping(lunMapping);
                    lunMappingMap.Add(lunMapping, copiedLunMapping);
                }
            }
        }
        
        /// <summary>
        /// Switch rows come from controllers; CopyOneStorageSystem copies bridges before
        /// controllers, so bridgeMap already holds that storage system's bridges when this runs.
        /// </summary>
        private void CopySwitchAndBuildMap(PortableModel.SwitchRow[] switchRows)
        {
            switchRows.Where(s => bridgeMap.Where(b => b.Key.ConnectedToSwitch.Equals(s.Name)).Count() > 0);
            
            Switch copiedSwitch;
            foreach (PortableModel.SwitchRow switchRow in switchRows)
            {
                if (switchMap.ContainsKey(switchRow) == false)
                {
                    copiedSwitch = CopyOneSwitch(switchRow);
                    switchMap.Add(switchRow, copiedSwitch);
                }
            }
        }

        /// <summary>
        /// Each bridge gets an embedded-ports card with two Fibre Channel and two SAS ports through
        /// CopyOneBridge.
        /// </summary>
        private void CopyBridgeAndBuildMap(PortableModel.StorageSystemRow storageSystem)
        {
            Bridge copiedBridge;
            foreach (PortableModel.BridgeRow bridgeRow in storageSystem.GetBridgeRows())
            {
                if (bridgeMap.ContainsKey(bridgeRow) == false)
                {
                    copiedBridge = CopyOneBridge(bridgeRow);
                    bridgeMap.Add(bridgeRow, copiedBridge);
                }
            }
        }
        
        /// <summary>
        /// Copies all child rows first and builds the StorageSystem object last; the children are
        /// not linked to it here, because that happens in the wiring pass.
        /// </summary>
        private StorageSystem CopyOneStorageSystem(PortableModel.StorageSystemRow storageSystem)
        {
            // Drives, stacks and shelves are copied before controllers, so shelf drives are
            // already in driveMap when the controller pass reaches the same rows; the map check
            // then skips them.
            this.CopyDrivesAndBuildMap(storageSystem.GetDiskDriveRows());
            this.CopyStacksAndBuildMap(storageSystem); // needed for translating DriveDisk-ShelfRows
            this.CopyShelvesAndBuildMap(storageSystem); // needed for translating DriveDisk-ShelfRows
            this.CopyBridgeAndBuildMap(storageSystem);
            this.CopyControllersAndBuildMap(storageSystem);
            
            // Fall back to the platform model name when no imported model is present
            string x;
            // Uses ImportedModel when it is non-empty; otherwise, if a platform model id and
            // PlatformModel are present, uses the platform model's name; otherwise an empty string
            // remains.
            if (string.IsNullOrEmpty(x = storageSystem.IsImportedModelNull() ? string.Empty : storageSystem.ImportedModel)
                && storageSystem.IsDM_PlatformModelIdNull() == false && (storageSystem.PlatformModel != null))
            {
                x = storageSystem.PlatformModel.Name;
            }

            // A null imported version becomes defaultVersion, so a system without one is later
            // matched against the "7.3.2" bound platform rows.
            string importedVersion = storageSystem.IsImportedOperatingSystemVersionNull() ? this.defaultVersion : storageSystem.ImportedOperatingSystemVersion;
            // A null id is stored as -1 in the translated object.
            int thisPlatformModelId = storageSystem.IsDM_PlatformModelIdNull() ? -1 : storageSystem.DM_PlatformModelId;
            // The following lookup takes the first bound platform row whose Version equals
            // importedVersion exactly and yields null when PlatformModel is missing or no version
            // matches.
            string thisPlatformModel = x;


            // Let's fix the version dropdown
            BoundPlatformOSRow boundPlatform = (storageSystem.PlatformModel != null && storageSystem.PlatformModel.GetBoundPlatformOSRows() != null)
                ? storageSystem.PlatformModel.GetBoundPlatformOSRows()
                      .Where(p => p.Version == importedVersion).FirstOrDefault() : null;

            // A null HasIOExpansionModule becomes false; the other flags are copied unchanged.
            StorageSystem ss = new StorageSystem()
            {
                DM_OSId = storageSystem.IsDM_OSIdNull() ? -1 : storageSystem.DM_OSId,
                DM_PlatformModelId = thisPlatformModelId,
                ImportedModel = thisPlatformModel,
                ImportedOperatingSystemVersion = importedVersion,
                BoundPlatformIfKnown = boundPlatform,
                IsImported = storageSystem.IsImported,
                HasIOExpansionModule = storageSystem.IsHasIOExpansionModuleNull() == false && storageSystem.HasIOExpansionModule,
                IsFabricMetroCluster = storageSystem.IsFabricMetroCluster,
                IsStrechMetroCluster = storageSystem.IsStrechMetroCluster,
            };
            return ss;
        }

        /// <summary>
        /// Console diagnostic that prints one line per storage system with its controller count.
        /// </summary>
        public static void DispControllerCount(ScenarioModel sm, string prepend)
        {
            int ncnt = 0;
            foreach (StorageSystem ss in sm.StorageSystems)
            {
                // The format arguments are out of order on purpose: {2} is the running index,
                // starting at 0 because of the post-increment, and {1} is the count, for example
                // "dispControllerCount: x SM[0]: 2 controllers".
                Console.WriteLine(string.Format("dispControllerCount: {0} SM[{2}]: {1} controllers", prepend, ss.Controllers.Count(), ncnt++));
            }
        }

        /// <summary>
        /// Same diagnostic as above, read from the portable dataset instead of the translated
        /// model.
        /// </summary>
        public static void DispControllerCount(PortableModel pm, string prepend)
        {
            int ncnt = 0;
            foreach (PortableModel.StorageSystemRow ss in pm.StorageSystem.Rows)
            {
                Console.WriteLine(string.Format("dispControllerCount: {0} PM[{2}]: {1} controllers", prepend, ss.GetControllerRows().Count(), ncnt++));
            }
        }

        /// <summary>
        /// Copies the controller's child rows before building the Controller object; their links
        /// back to it are set during wiring.
        /// </summary>
        private Controller CopyOneController(PortableModel.ControllerRow controller)
        {
            this.CopyCardsAndBuildMap(controller);
            this.CopyAggregatesAndBuildMap(controller);
            this.CopyVolumesAndBuildMap(controller.GetVolumeRows());
            this.CopyIGroupAndBuildMap(controller);
            this.CopyDrivesAndBuildMap(controller.GetDiskDriveRows());
            // Switches are copied here and not per storage system, because switch rows are listed
            // under controllers.
            this.CopySwitchAndBuildMap(controller.GetSwitchRows());

            // Each of the three option dictionaries is built from its comma-delimited column, or
            // from null when the column is null.
            Controller c = new Controller()
            {
                Name = controller.Name,
                ImportedSerialNumber = controller.IsImportedSerialNumberNull() ? null : controller.ImportedSerialNumber,
                ImportedSystemID = controller.IsImportedSystemIDNull() ? null : controller.ImportedSystemID,
                Licenses = new OptionDictionary(controller.IsCommaDelimitedLicensesNull() ? null : new CommaDelimitedDictionary(controller.CommaDelimitedLicenses)),
                Options = new OptionDictionary(controller.IsCommaDelimitedOptionsNull() ? null : new CommaDelimitedDictionary(controller.CommaDelimitedOptions)),
                OnboardPortConfiguration = new OptionDictionary(controller.IsCommaDelimitedOnboardPortConfigurationNull() ? null : new CommonMath.CommaDelimitedDictionary(controller.CommaDelimitedOnboardPortConfiguration))
            };
            return c;
        }

        /// <summary>
        /// A stack carries no copied fields; its only role here is to pull in its shelves and to
        /// get its storage system during wiring.
        /// </summary>
        private Stack CopyOneStack(PortableModel.StackRow stack)
        {
            this.CopyShelvesAndBuildMap(stack); // needed for DriveDisk-ShelfRows and shelf-shelf parent

            Stack s = new Stack();
            return s;
        }

        /// <summary>
        /// Copies shelf modules and shelf drives before building the Shelf object.
        /// </summary>
        private Shelf CopyOneShelf(PortableModel.ShelfRow shelf)
        {
            this.CopyShelfModulesAndBuildMap(shelf);
            this.CopyDrivesAndBuildMap(shelf.GetDiskDriveRows());

            // A null shelf Number becomes 0; the other nullable text columns become null.
            Shelf s = new Shelf()
            {
                ShelfModelIfKnown = shelf.ShelfModel,
                DM_ShelfId = shelf.DM_ShelfId,
                ImportedModelIdentifier = shelf.IsImportedModelIdentifierNull() ? null : shelf.ImportedModelIdentifier,
                ImportedLocation = shelf.IsImportedLocationNull() ? null : shelf.ImportedLocation,
                ImportedModuleIdentifier = shelf.IsImportedModuleIdentifierNull() ? null : shelf.ImportedModuleIdentifier,
                ImportedSerialNumber = shelf.IsImportedSerialNumberNull() ? null : shelf.ImportedSerialNumber,
                ImportedFirmwareVersion = shelf.IsImportedFirmwareVersionNull() ? null : shelf.ImportedFirmwareVersion,
                DriveSlotCount = shelf.DriveSlotCount,
                ImportedChannel = shelf.IsImportedChannelNull() ? null : shelf.ImportedChannel,
                IsEmbedded = shelf.IsEmbedded,
                Number = shelf.IsNumberNull() ? 0 : shelf.Number,

            };
            return s;
        }

        /// <summary>
        /// Returns a PhysicalDrive when the row has a drive model, a ThirdPartyDrive built from
        /// imported capacities when it does not, and null when either capacity is zero or negative.
        /// </summary>
        private Drive CopyOneDrive(PortableModel.DiskDriveRow drive)
        {
            // Both ShelfSlot and ShelfBay in the object below come from the ShelfBay column, with
            // -1 for null; Pool defaults to 0 and PositionInCarrier defaults to 1.
            if (drive.DriveModel != null)
            {
                // The drive model is known: create a physical drive.
                PhysicalDrive result = new PhysicalDrive(drive.DriveModel)
                {
                    PhysicalModelIfKnown = drive.DriveModel,                 
                    Role = drive.IsRoleNull() ? null : drive.Role,                    
                    ShelfSlot = drive.IsShelfBayNull() ? -1 : drive.ShelfBay,
                    DM_DriveId = drive.DM_DriveId,
                    ImportedSerialNumber = drive.IsImportedSerialNumberNull() ? null : drive.ImportedSerialNumber,
                    ImportedModelIdentifier = drive.IsImportedModelIdentifierNull() ? null : drive.ImportedModelIdentifier,
                    ImportedDevice = drive.IsImportedDeviceNull() ? null : drive.ImportedDevice,
                    ShelfBay = drive.IsShelfBayNull() ? -1 : drive.ShelfBay,
                    ImportedShelfNumber = drive.IsImportedShelfNumberNull() ? -1 : drive.ImportedShelfNumber,
                    ImportedRightSizedCapacity_KiB = drive.ImportedRightSizedCapacity_KiB,
                    ImportedPhysicalCapacity_KiB = drive.ImportedPhysicalCapacity_KiB,
                    ImportedVendor = drive.IsImportedVendorNull() ? null : drive.ImportedVendor,
                    ImportedDriveSpeed = drive.ImportedDriveSpeed,
                    Pool = drive.IsPoolNull() ? 0 : drive.Pool,
                    PositionInCarrier = drive.IsPositionInCarrierNull() ? 1 : drive.PositionInCarrier,                    
                };

                // Called after the initializer so that Role is already assigned when it runs.
                result.FixDriveRole();
                
                return result;
            }
            else
            {
                // Without a known drive model, make up drive information based on the imported capacities.
                if (drive.ImportedPhysicalCapacity_KiB > 0 && drive.ImportedRightSizedCapacity_KiB > 0)
                {
                    // The capacities are converted through the unit types, where 1,048,576 KiB is
                    // 1 GiB; the physical size is stated both as GB and as GiB, and the
                    // right-sized size as GiB.
                    DriveSummary ds = new DriveSummary(DriveType.LUN, drive.ImportedDriveSpeed, (GB)(GiB)new KiB(drive.ImportedPhysicalCapacity_KiB), (GiB)new KiB(drive.ImportedRightSizedCapacity_KiB), (GiB)new KiB(drive.ImportedPhysicalCapacity_KiB));
                    
                    // Size_Bytes is taken from the right-sized capacity, not the physical one, and
                    // the drive class is LUN in both the summary and the object.
                    ThirdPartyDrive result = new ThirdPartyDrive()
                    {
                        CapacitySummary = ds,
                        Size_Bytes = (long) ((KiB)drive.ImportedRightSizedCapacity_KiB).ToByte(),
                        DriveClass = DriveType.LUN,
                        Role = drive.IsRoleNull() ? null : drive.Role,
                        ImportedSerialNumber = drive.IsImportedSerialNumberNull() ? null : drive.ImportedSerialNumber,
                        ImportedModelIdentifier = drive.IsImportedModelIdentifierNull() ? null : drive.ImportedModelIdentifier,
                        ImportedDevice = drive.IsImportedDeviceNull() ? null : drive.ImportedDevice,
                        ImportedRightSizedCapacity_KiB = drive.ImportedRightSizedCapacity_KiB,
                        ImportedPhysicalCapacity_KiB = drive.ImportedPhysicalCapacity_KiB,
                        ImportedVendor = drive.IsImportedVendorNull() ? null : drive.ImportedVendor,
                        ImportedDriveSpeed = drive.ImportedDriveSpeed,
                    };

                    result.FixDriveRole();

                    // Construct the device name from the drive's string representation.
                    result.Name = result.ToString().Replace('-', '_');

                    return result;
                }
                else
                {
                    // If there is no imported capacity for this virtual drive, then abort
                    return null;
                }
            }
        }
        
        /// <summary>
        /// Copies raid groups and volumes first, then builds the Aggregate and fills its options
        /// and status.
        /// </summary>
        private Aggregate CopyOneAggregate(PortableModel.AggregateRow aggregate)
        {
            this.CopyRaidGroupsAndBuildMap(aggregate);
            this.CopyVolumesAndBuildMap(aggregate.GetVolumeRows());

            // SnapReserve is stored as a percentage and divided by 100, so 5 becomes the
            // proportion 0.05 and null becomes 0; SnapSched is copied as the raw string.
            Aggregate ag = new Aggregate()
            {
                Name = aggregate.IsNameNull() ? null : aggregate.Name,
                SnapReserve = new Proportion((decimal)(aggregate.IsSnapReserveNull() ? 0 : aggregate.SnapReserve) / 100m),
                SnapSched = aggregate.IsSnapSchedNull() ? null : aggregate.SnapSched,
            };

            // The Inhale calls add to the Options and Status collections of the new aggregate, and
            // only run when the column has a value.
            if (aggregate.IsCommaDelimitedOptionsNull() == false)
            {
                ag.Options.Inhale(new CommaDelimitedDictionary(aggregate.CommaDelimitedOptions));
            }

            if (aggregate.IsCommaDelimitedStatusNull() == false)
            {
                ag.Status.Inhale(new CommaDelimitedDictionary(aggregate.CommaDelimitedStatus));
            }

            // Only the exact string "32-bit" gives Standard32Bit; any other value gives
            // Large64Bit.
            ag.AggrType = aggregate.AggregateType == "32-bit" ? AggregateType.Standard32Bit : AggregateType.Large64Bit;
            // A null IsImported counts as false.
            ag.IsImported = aggregate.IsIsImportedNull() == false && aggregate.IsImported == true ? true : false;

            // An option "syncmirrored" or a status "mirrored" marks the aggregate as mirrored;
            // otherwise IsSyncMirrored is left unchanged.
            if (ag.Options.ContainsKey("syncmirrored") || ag.Status.ContainsKey("mirrored")) 
            {
                ag.IsSyncMirrored = true;
            }

            // A null IsTraditionalVolume counts as false.
            ag.IsTradVolume = aggregate.IsIsTraditionalVolumeNull() == false && aggregate.IsTraditionalVolume ? true : false;

            return ag;
        }


        /// <summary>
        /// The card is linked to its controller later, in WireCardMap.
        /// </summary>
        private Card CopyOneCard(PortableModel.CardRow card)
        {                        
            Card c = new Card()
            {
                PartNumberMask = card.IsControllerIdNull() ? null : card.PartNumberMask,                
                Slot = card.Slot
            };            
            return c;
        }

        /// <summary>
        /// Copies qtrees and LUNs before building the Volume; missing size and snap reserve
        /// percentage become -1.
        /// </summary>
        private Volume CopyOneVolume(PortableModel.VolumeRow volume)
        {
            this.CopyQtreesAndBuildMap(volume);
            this.CopyLunsAndBuildMap(volume.GetLunRows());

            Volume v = new Volume()
            {
                Name = volume.Name,
                ProvisionedSize_Bytes = volume.IsProvisionedSize_BytesNull() ? -1 : volume.ProvisionedSize_Bytes,
                SecurityStyle = volume.IsSecurityStyleNull() ? null : volume.SecurityStyle,

                Options = new OptionDictionary(volume.IsCommaDelimitedOptionsNull() ? null : new CommaDelimitedDictionary(volume.CommaDelimitedOptions)),
                Status = new OptionDictionary(volume.IsCommaDelimitedStatusNull() ? null : new CommaDelimitedDictionary(volume.CommaDelimitedStatus)),

                AutoGrowSettings = new OptionDictionary(volume.IsCommaDelimitedVolAutoSizeSettingsNull() ? null : new CommonMath.CommaDelimitedDictionary(volume.CommaDelimitedVolAutoSizeSettings)),
                SnapshotAutoDeleteSettings = new OptionDictionary(volume.IsCommaDelimitedSnapshotAutoDeleteSettingsNull() ? null : new CommonMath.CommaDelimitedDictionary(volume.CommaDelimitedSnapshotAutoDeleteSettings)),
                SnapReserve_Pct = volume.IsSnapReserve_PctNull() ? -1 : volume.SnapReserve_Pct
            };
            
            // A schedule string is split into the volume's snapshot schedule settings, and any
            // fourth part is kept as SnapSched.
            if (volume.IsSnapSchedNull() == false)
            {
                CopySnapScheduleInto(v, volume.SnapSched);
            }
            return v;
        }

        /// <summary>
        /// Writes the weekly, daily and hourly entries into options and returns the fourth part, or
        /// an empty string when there are three parts or fewer.
        /// </summary>
        private static string CopySnapScheduleInto(OptionDictionary options, string portableModelSnapSched) 
        {
            // The schedule holds weekly, daily and hourly counts, optionally followed by a fourth part,
            // which is returned to the caller.
            const int weeklyDailyHourly = 3;
            // For "0 2 6@8,12,16,20" the split gives "0", "2", "6" and "8,12,16,20", so weekly is
            // 0, daily 2 and hourly 6, and "8,12,16,20" is returned.
            string[] splitOfSnapSched = portableModelSnapSched.Split(new char[] { ' ', '@' });

            // Missing parts become "0"; Split keeps empty entries, so an empty string gives weekly
            // "" with daily and hourly "0", and a doubled space shifts later values one field
            // along.
            var wasOnly = splitOfSnapSched.Length > 0 ? splitOfSnapSched[0] : "0";
            var dayWasOnly = splitOfSnapSched.Length > 1 ? splitOfSnapSched[1] : "0";
            var hourWasOnly = splitOfSnapSched.Length > 2 ? splitOfSnapSched[2] : "0";

            options["weekly"] = wasOnly;
            options["daily"] = dayWasOnly;
            options["hourly"] = hourWasOnly;

            if(splitOfSnapSched.Length <=weeklyDailyHourly)
                return string.Empty;
            return splitOfSnapSched[weeklyDailyHourly];
        }

        /// <summary>
        /// Stores the schedule counts in SnapshotScheduleSettings and the returned fourth part in
        /// SnapSched.
        /// </summary>
        private static void CopySnapScheduleInto(Volume vol, string portableModelSnapSched)
        {
            vol.SnapSched = CopySnapScheduleInto(vol.SnapshotScheduleSettings, portableModelSnapSched);
        }

        /// <summary>
        /// Same split as for volumes, but the counts go into the aggregate's Options.
        /// </summary>
        private static void CopySnapScheduleInto(Aggregate aggr, string portableModelSnapSched)
        {
            aggr.SnapSched = CopySnapScheduleInto(aggr.Options, portableModelSnapSched);
        }

        /// <summary>
        /// Copies the igroup's LUN mappings first; the igroup is linked to its controller in
        /// WireIGroupMap.
        /// </summary>
        private IGroup CopyOneIGroup(PortableModel.IGroupRow igroup)
        {
            this.CopyLunMappingsAndBuildMap(igroup.GetLunMappingRows());

            // A null member list becomes an empty string, while the other null text columns stay
            // null.
            IGroup i = new IGroup() 
            {
                Name = igroup.IsNameNull() ? null : igroup.Name,
                OSType = igroup.IsOSTypeNull() ? null : igroup.OSType,
                Protocol = igroup.IsProtocolNull() ? null : igroup.Protocol,
                SpaceDelimitedMemberList = igroup.IsSpaceDelimitedMemberListNull() ? string.Empty : igroup.SpaceDelimitedMemberList
            };
            return i;            
        }

        /// <summary>
        /// Only the serial number is copied; WireShelfModuleMap sets the owning shelf and the slot.
        /// </summary>
        private Card CopyOneShelfModule(PortableModel.ShelfModuleRow shelfModule)
        {
            // Shelf modules are treated as Cards in the new data model
            Card c = new Card() 
            {
                SerialNumber = shelfModule.IsImportedSerialNumberNull() ? null : shelfModule.ImportedSerialNumber
            };
            return c; 
        }

        /// <summary>
        /// Copies the drive rows of the raid group; WireDriveMap later points those drives back at
        /// this raid group.
        /// </summary>
        private RaidGroup CopyOneRaidGroup(PortableModel.RaidGroupRow raidGroup)
        {
            this.CopyDrivesAndBuildMap(raidGroup.GetDiskDriveRows());
            RaidGroup rg = new RaidGroup()
            {
                PlexNumber = raidGroup.PlexNumber,
                RaidGroupNumber = raidGroup.RaidGroupNumber,
            };
            return rg;            
        }

        /// <summary>
        /// Copies LUNs under the qtree; WireLunMap later links each LUN to the qtree when the qtree
        /// is in qtreeMap.
        /// </summary>
        private Qtree CopyOneQtree(PortableModel.QtreeRow qtree)
        {
            this.CopyLunsAndBuildMap(qtree.GetLunRows());
            Qtree q = new Qtree()
            {
                Name = qtree.IsNameNull() ? null : qtree.Name,
                SecurityStyle = qtree.IsSecurityStyleNull() ? null : qtree.SecurityStyle
            };
            return q;
        }

        /// <summary>
        /// Copies the LUN's mappings before building the Lun; the volume and qtree links are set
        /// during wiring.
        /// </summary>
        private Lun CopyOneLun(PortableModel.LunRow lun)
        {
            this.CopyLunMappingsAndBuildMap(lun.GetLunMappingRows());
            // RelativePath is the trimmed last path segment from GetLUNNameFromFullPath; a missing
            // size becomes -1 and a null reservation flag becomes false.
            Lun l = new Lun()
            {
                RelativePath = lun.IsFullPathNull() ? null : this.GetLUNNameFromFullPath(lun.FullPath),
                MultiProtocolType = lun.IsMultiProtocolTypeNull() ? null : lun.MultiProtocolType,
                Size_Bytes = lun.IsSize_BytesNull() ? -1 : lun.Size_Bytes,
                SpaceReservationIsEnabled = lun.IsSpaceReservationIsEnabledNull() == false && lun.SpaceReservationIsEnabled == true ? true : false
            };
            return l;

        }

        /// <summary>
        /// Only the address is copied; its LUN and igroup are linked in WireLunMappingMap.
        /// </summary>
        private LunMapping CopyOneLunMapping(PortableModel.LunMappingRow lunMapping)
        {
            LunMapping l = new LunMapping()
            {
                Address = lunMapping.Address
            };
            return l;
        }
        /// <summary>
        /// Every copied switch is typed as Fibre Channel, and gets one embedded card holding the
        /// ports named by GetSwitchPorts.
        /// </summary>
        private Switch CopyOneSwitch(PortableModel.SwitchRow switchRow)
        {
            // This and AddEmbeddedPorts use this.model, which GetResult sets before the copy pass
            // starts.
            Switch result = new Switch() { Name = switchRow.Name, Type = Switch.SwitchType.FIBER_CHANNEL };
            this.AddEmbeddedPorts(result, ExtendsSwitchRow.GetSwitchPorts(switchRow));
            return result;
        }

        /// <summary>
        /// The bridge is named by its serial number and gets a fixed port set, not one read from
        /// the row.
        /// </summary>
        private Bridge CopyOneBridge(PortableModel.BridgeRow bridgeRow)
        {
            Bridge result = new Bridge() { Name = bridgeRow.SerialNumber };
            // Fibre Channel ports "1" and "2" go on the slot-0 embedded card, and SAS ports "A"
            // and "B" are added to the same card.
            Card embeddedPorts = this.AddEmbeddedPorts(result, new List<string>() { "1", "2" });
            this.AddSASPortToBridge(embeddedPorts, "A");
            this.AddSASPortToBridge(embeddedPorts, "B");

            return result;
        }

        /// <summary>
        /// No reference to the new port is kept here; setting Card is the only tie made between the
        /// port and the card.
        /// </summary>
        private void AddSASPortToBridge(Card card, string portIdentifier)
        {
            new PhysicalBlockPort()
            {
                Card = card,
                Type = PortType.SerialAttachedSCSI,
                PortIdentifier = portIdentifier,
            };
        }

        /// <summary>
        /// Builds a slot-0 card described as "Embedded Ports" for any IHaveCards owner, with one
        /// Fibre Channel port per name in ports; an empty list gives a card with no ports.
        /// </summary>
        public Card AddEmbeddedPorts(IHaveCards controller, List<string> ports)
        {
            Card result = new Card() { Model = this.model, Controller = controller, Slot = 0, Description = "Embedded Ports" };

            foreach (string port in ports)
            {
                this.AddPortsToCard(result, port);
            }
            return result;
        }

        /// <summary>
        /// Like AddSASPortToBridge, the port is only tied to the card through its Card property.
        /// </summary>
        public void AddPortsToCard(Card card, string port)
        {
            new PhysicalBlockPort() { Card = card, Type = PortType.FibreChannel, PortIdentifier = port };
        }

        /// <summary>
        /// Most Wire methods read only the maps, but WireSwitchMap reads the StorageSystem that
        /// WireControllerMap assigns, so the controller wiring must stay ahead of the switch
        /// wiring.
        /// </summary>
        private void WireMaps()
        {
            // Each Wire method looks up parent rows with the map indexer, which throws
            // KeyNotFoundException if a parent row was never copied; only the LUN-to-qtree and
            // mapping-to-igroup links check ContainsKey first.
            this.WireStorageSystemMap();
            this.WireControllerMap();
            this.WireStackMap(); // Needed for shelf-stack parent
            this.WireShelfMap();
            this.WireAggregateMap();
            this.WireIGroupMap();
            this.WireCardMap();
            this.WireShelfModuleMap();                        
            this.WireVolumeMap();
            this.WireRaidGroupMap();
            this.WireQTreeMap();
            this.WireLunMap();
            this.WireLunMappingMap();

            this.WireDriveMap();
            this.WireSwitchMap();
            this.WireBridgeMap();
        }

        /// <summary>
        /// Only drives that were translated, meaning those in driveMap, get links; the rows
        /// rejected by CopyOneDrive are skipped.
        /// </summary>
        private void WireDriveMap()
        {
            if ((this.driveMap != null)
                && this.storageSystemMap != null
                && this.shelfMap != null
                && this.controllerMap != null)
            {
                foreach (PortableModel.DiskDriveRow item in this.driveMap.Keys)
                {
                    Drive drive = this.driveMap[item];
                    // A null parent row gives a null link instead of a lookup.
                    drive.StorageSystem = item.StorageSystemRow == null ? null : this.storageSystemMap[item.StorageSystemRow];

                    // Only physical drives get a shelf; a third-party drive keeps no shelf link.
                    if (drive is PhysicalDrive)
                    {
                        ((PhysicalDrive)drive).Shelf = item.ShelfRow == null ? null : this.shelfMap[item.ShelfRow];
                    }
                    
                    drive.OwningController = item.ControllerRow == null ? null : this.controllerMap[item.ControllerRow];
                    // Reads raidGroupMap without checking it for null, which holds here because
                    // InitializeMaps creates every map before the copy pass.
                    drive.RaidGroup = item.RaidGroupRow == null ? null : this.raidGroupMap[item.RaidGroupRow];
                }
            }
        }

        /// <summary>
        /// Links stacks to their storage systems; shelves then link to stacks in WireShelfMap.
        /// </summary>
        private void WireStackMap()
        {
            if (this.stackMap != null)
            {
                foreach (PortableModel.StackRow item in this.stackMap.Keys)
                {
                    this.stackMap[item].StorageSystem = item.StorageSystemRow == null ? null : this.storageSystemMap[item.StorageSystemRow];
                }
            }
        }

        /// <summary>
        /// A shelf gets both a storage system and a stack, and either one is null when the row has
        /// no such parent.
        /// </summary>
        private void WireShelfMap()
        {
            if (this.shelfMap != null)
            {
                foreach (PortableModel.ShelfRow item in this.shelfMap.Keys)
                {
                    Shelf shelf = this.shelfMap[item];
                    shelf.StorageSystem = item.StorageSystemRow == null ? null : this.storageSystemMap[item.StorageSystemRow];
                    shelf.Stack = item.StackRow == null ? null : this.stackMap[item.StackRow];
                }
            }
        }

        /// <summary>
        /// Cards are linked only to controllers; shelf-module cards are handled by
        /// WireShelfModuleMap.
        /// </summary>
        private void WireCardMap()
        {
            if (this.cardMap != null)
            {
                foreach (PortableModel.CardRow item in this.cardMap.Keys)
                {
                    this.cardMap[item].Controller = item.ControllerRow == null ? null : this.controllerMap[item.ControllerRow];
                }
            }
        }

        /// <summary>
        /// Storage systems have no parent row, so only the model reference is set.
        /// </summary>
        private void WireStorageSystemMap()
        {
            if (this.storageSystemMap != null)
            {
                foreach (PortableModel.StorageSystemRow item in this.storageSystemMap.Keys)
                {
                    this.storageSystemMap[item].Model = this.model;
                }
            }
        }

        /// <summary>
        /// Must run before WireSwitchMap, which takes a switch's storage system from its controller
        /// object.
        /// </summary>
        private void WireControllerMap()
        {
            if (this.controllerMap != null)
            {
                foreach (PortableModel.ControllerRow item in this.controllerMap.Keys)
                {
                    this.controllerMap[item].Model = this.model;
                    this.controllerMap[item].StorageSystem = item.StorageSystemRow == null ? null : this.storageSystemMap[item.StorageSystemRow];
                }
            }
        }

        /// <summary>
        /// Shelf modules use the shelf as their Controller, so a shelf owns them in the same way a
        /// controller owns its cards.
        /// </summary>
        private void WireShelfModuleMap()
        {
            if (this.shelfModuleMap != null)
            {
                foreach (PortableModel.ShelfModuleRow item in this.shelfModuleMap.Keys)
                {
                    this.shelfModuleMap[item].Model = this.model;

                    // A module without a shelf row keeps its model reference but no owner and no
                    // assigned slot.
                    if (item.ShelfRow != null)
                    {
                        Shelf shelf = this.shelfMap[item.ShelfRow];
                        this.shelfModuleMap[item].Controller = shelf;
                        // The count is read after the Controller assignment, so if that assignment
                        // registers the card with the shelf, the module gets the last index; for
                        // example, a shelf whose Cards then counts 2 puts the module in slot 1.
                        this.shelfModuleMap[item].Slot = shelf.Cards.Count() - 1;
                    }
                }
            }
        }

        /// <summary>
        /// Links each igroup to the controller that listed it.
        /// </summary>
        private void WireIGroupMap()
        {
            if (this.igroupMap != null)
            {
                foreach (PortableModel.IGroupRow item in this.igroupMap.Keys)
                {
                    this.igroupMap[item].Model = this.model;
                    this.igroupMap[item].Controller = item.ControllerRow == null ? null : this.controllerMap[item.ControllerRow];
                }
            }
        }

        /// <summary>
        /// Links each aggregate to its controller; volumes and raid groups then point at the
        /// aggregate.
        /// </summary>
        private void WireAggregateMap()
        {
            if (this.aggregateMap != null)
            {
                foreach (PortableModel.AggregateRow item in this.aggregateMap.Keys)
                {
                    this.aggregateMap[item].Model = this.model;
                    this.aggregateMap[item].Controller = item.ControllerRow == null ? null : this.controllerMap[item.ControllerRow];
                }
            }
        }

        /// <summary>
        /// Links volumes to aggregates only; a volume whose row has no aggregate gets a null
        /// Aggregate even if a controller listed it.
        /// </summary>
        private void WireVolumeMap()
        {
            if (this.volumeMap != null)
            {
                foreach (PortableModel.VolumeRow item in this.volumeMap.Keys)
                {
                    this.volumeMap[item].Model = this.model;
                    this.volumeMap[item].Aggregate = item.AggregateRow == null ? null : this.aggregateMap[item.AggregateRow];
                }
            }
        }

        /// <summary>
        /// Links each raid group to its aggregate.
        /// </summary>
        private void WireRaidGroupMap()
        {
            if (this.raidGroupMap != null)
            {
                foreach (PortableModel.RaidGroupRow item in this.raidGroupMap.Keys)
                {
                    this.raidGroupMap[item].Model = this.model;
                    this.raidGroupMap[item].Aggregate = item.AggregateRow == null ? null : this.aggregateMap[item.AggregateRow];
                }
            }
        }

        /// <summary>
        /// Links LUNs to their volume and, when available, their qtree.
        /// </summary>
        private void WireLunMap()
        {
            if (this.lunMap != null)
            {
                foreach (PortableModel.LunRow item in this.lunMap.Keys)
                {
                    this.lunMap[item].Model = this.model;
                    this.lunMap[item].Volume = item.VolumeRow == null ? null : this.volumeMap[item.VolumeRow];
                    // A qtree row that was never copied gives a null link instead of an exception.
                    this.lunMap[item].Qtree = (item.QtreeRow == null) || (this.qtreeMap.ContainsKey(item.QtreeRow) == false) ? null : this.qtreeMap[item.QtreeRow];
                }
            }
        }

        /// <summary>
        /// Links each qtree to its volume.
        /// </summary>
        private void WireQTreeMap()
        {
            if (this.qtreeMap != null)
            {
                foreach (PortableModel.QtreeRow item in qtreeMap.Keys)
                {
                    this.qtreeMap[item].Model = this.model;
                    this.qtreeMap[item].Volume = item.VolumeRow == null ? null : this.volumeMap[item.VolumeRow];
                }
            }

        }

        /// <summary>
        /// Links each mapping to its LUN and, when available, its igroup.
        /// </summary>
        private void WireLunMappingMap()
        {
            if (this.lunMappingMap != null)
            {
                foreach (PortableModel.LunMappingRow item in this.lunMappingMap.Keys)
                {
                    this.lunMappingMap[item].Model = this.model;
                    this.lunMappingMap[item].Lun = item.LunRow == null ? null : this.lunMap[item.LunRow];
                    // A mapping whose igroup row was never copied gets a null IGroup instead of
                    // throwing.
                    this.lunMappingMap[item].IGroup = (item.IGroupRow == null) || (this.igroupMap.ContainsKey(item.IGroupRow) == false) ? null : this.igroupMap[item.IGroupRow];
                }
            }

        }

        /// <summary>
        /// Convert a lun path into a lun name.  e.g. "/vol/TPCC_test01_r5_SAS2_vol02/csk_index_06_q4_4_20GB" -> csk_index_06_q4_4_20GB".
        /// Needed because the volume names of target and source don't match.
        /// </summary>
        /// <param name="lunFullpath"></param>
        /// <returns></returns>
        private string GetLUNNameFromFullPath(string lunFullpath)
        {
            // Only paths starting with "/vol/" and having three or four segments after the leading
            // slash are trimmed; all other input is returned unchanged.
            string result = lunFullpath;

            if (lunFullpath.StartsWith("/vol/"))
            {
                // Splitting on '/' gives an empty first element, so "/vol/v1/l1" yields four parts
                // and "/vol/v1/q1/l1" yields five.
                string[] splitPath = lunFullpath.Split(new char[] { '/' });

                if (splitPath.Length == 4 || splitPath.Length == 5)
                {
                    // The last part is the LUN name, with braces removed, so "/vol/v1/q1/{l1}"
                    // becomes "l1".
                    result = splitPath[splitPath.Length - 1];
                    result = result.Replace("{", string.Empty);
                    result = result.Replace("}", string.Empty);
                }
            }

            return result;
        }

        /// <summary>
        /// Switch rows hang off controllers, so a switch's storage system is the one already set on
        /// its controller object.
        /// </summary>
        private void WireSwitchMap()
        {
            if (this.switchMap != null)
            {
                foreach (PortableModel.SwitchRow item in this.switchMap.Keys)
                {
                    this.switchMap[item].Model = this.model;
                    // A switch whose row has no controller gets a null StorageSystem.
                    this.switchMap[item].StorageSystem = item.ControllerRow == null ? null : this.controllerMap[item.ControllerRow].StorageSystem;
                }
            }
        }

        /// <summary>
        /// Links each bridge to its storage system.
        /// </summary>
        private void WireBridgeMap()
        {
            if (this.bridgeMap != null)
            {
                foreach (PortableModel.BridgeRow item in this.bridgeMap.Keys)
                {
                    this.bridgeMap[item].Model = this.model;
                    this.bridgeMap[item].StorageSystem = item.StorageSystemRow == null ? null : this.storageSystemMap[item.StorageSystemRow];
                }
            }
        }

        /// <summary>
        /// Fills the given model, or a new model on SimpleStorageForModels when none is given, and
        /// returns it; each call rebuilds the maps and creates new objects.
        /// </summary>
        public ScenarioModel GetResult(ScenarioModel model = null)
        {
            if (model == null)
            {
                this.InitializeTargetModel();
            }
            else
            {
                this.model = model;
            }

            // The maps must exist before copying, because every Copy method calls ContainsKey on
            // them.
            this.InitializeMaps();

            // The copy pass must finish before wiring, because wiring looks up parent rows that
            // are copied anywhere in the tree.
            this.CopyStorageSystemsAndBuildMap(source);

            this.WireMaps();

            // Runs last, on the fully wired objects.
            this.UpdateScenarioModel();

            return this.model;
        }
    }
}
