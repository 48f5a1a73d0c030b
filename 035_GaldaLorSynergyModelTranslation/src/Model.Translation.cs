/*
 * Converts a ScenarioModel object graph into a PortableModel of typed table rows in two passes.
 * GetResult starts a fresh PortableModel and empty maps, then walks each storage system from the
 * top down: each CopyOne method first copies its children into the per-type dictionaries and then
 * builds its own row without adding it to its table. The dictionaries map each source object to
 * its new row, so an object reached by more than one path, such as a drive listed on a system, a
 * shelf, a controller and a raid group, usually ends up with a single row. The second pass,
 * WireMaps, sets each row's parent links by looking the parent object up in these maps and then
 * adds the row to its table. Static helpers flatten option dictionaries, lists and snapshot
 * schedules into delimited strings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Model.Portability;
using GaldaLor.Synergy.Model.Building;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Core.ModelSupport;
using System.Xml.Linq;

namespace GaldaLor.Synergy.Model.Translation
{
    public class TranslatesScenarioModelToPortableModel
    {
        /// <summary>
        /// Scenario whose storage systems are read on each GetResult call; controller and aggregate
        /// names may be written back into it during copying.
        /// </summary>
        private ScenarioModel source;
        /// <summary>
        /// Target built by the current GetResult call; replaced by a new PortableModel at the start
        /// of each call.
        /// </summary>
        private PortableModel model;

        /// <summary>
        /// Source object to row maps, one per type. The copy pass fills them and the wire pass
        /// reads them to resolve parent links, so a parent missing from its map makes the indexer
        /// lookups in the Wire methods throw KeyNotFoundException.
        /// </summary>
        private Dictionary<StorageSystem, PortableModel.StorageSystemRow> storageSystemMap;
        private Dictionary<Drive, PortableModel.DiskDriveRow> driveMap;
        private Dictionary<Stack, PortableModel.StackRow> stackMap;
        private Dictionary<Shelf, PortableModel.ShelfRow> shelfMap;
        private Dictionary<Card, PortableModel.CardRow> cardMap;
        private Dictionary<Controller, PortableModel.ControllerRow> controllerMap;
        /// <summary>
        /// Shelf modules are Card objects taken from Shelf.Cards; they are kept apart from cardMap,
        /// which holds only the cards reached through controllers.
        /// </summary>
        private Dictionary<Card, PortableModel.ShelfModuleRow> shelfModuleMap;
        private Dictionary<IGroup, PortableModel.IGroupRow> igroupMap;
        private Dictionary<Aggregate, PortableModel.AggregateRow> aggregateMap;
        private Dictionary<Volume, PortableModel.VolumeRow> volumeMap;
        private Dictionary<RaidGroup, PortableModel.RaidGroupRow> raidGroupMap;
        private Dictionary<Lun, PortableModel.LunRow> lunMap;
        private Dictionary<Qtree, PortableModel.QtreeRow> qtreeMap;
        private Dictionary<LunMapping, PortableModel.LunMappingRow> lunMappingMap;

        /// <summary>
        /// Only stores the source; all work happens in GetResult.
        /// </summary>
        public TranslatesScenarioModelToPortableModel(ScenarioModel source)
        {
            this.source = source;
        }

        /// <summary>
        /// Gives each GetResult call its own empty PortableModel, so rows from an earlier call are
        /// never mixed in.
        /// </summary>
        private void InitializeTargetModel()
        {
            new SimpleStorageForModels();
            model = new PortableModel();
        }

        /// <summary>
        /// Must run before any Copy method, because those methods call ContainsKey and Add on these
        /// dictionaries.
        /// </summary>
        private void InitializeMaps()
        {
            storageSystemMap = new Dictionary<StorageSystem, PortableModel.StorageSystemRow>();
            stackMap = new Dictionary<Stack, PortableModel.StackRow>();
            shelfMap = new Dictionary<Shelf, PortableModel.ShelfRow>();
            cardMap = new Dictionary<Card, PortableModel.CardRow>();
            controllerMap = new Dictionary<Controller, PortableModel.ControllerRow>();
            shelfModuleMap = new Dictionary<Card, PortableModel.ShelfModuleRow>();
            igroupMap = new Dictionary<IGroup, PortableModel.IGroupRow>();
            aggregateMap = new Dictionary<Aggregate, PortableModel.AggregateRow>();
            raidGroupMap = new Dictionary<RaidGroup, PortableModel.RaidGroupRow>();
            qtreeMap = new Dictionary<Qtree, PortableModel.QtreeRow>();
            driveMap = new Dictionary<Drive, PortableModel.DiskDriveRow>();
            volumeMap = new Dictionary<Volume, PortableModel.VolumeRow>();
            lunMap = new Dictionary<Lun, PortableModel.LunRow>();
            lunMappingMap = new Dictionary<LunMapping, PortableModel.LunMappingRow>();
        }

        /// <summary>
        /// The order is required: the model and maps must exist before copying, and every row must
        /// already be in its map before WireMaps resolves links. Each call builds a new, separate
        /// PortableModel.
        /// </summary>
        public PortableModel GetResult()
        {
            InitializeTargetModel();
            InitializeMaps();
            CopyStorageSystemsAndBuildMap();
            WireMaps();
            return model;
        }



        #region SpreadSheetModel CopySolutionModel()
        private void CopyStorageSystemsAndBuildMap()
        {

            // Replaces the map created in InitializeMaps with one keyed by storage system. The
            // whole object tree under each system is copied inside CopyOneStorageSystem while this
            // dictionary is being built. ToDictionary throws if the same system appears twice, and
            // Cast throws if an element is not a StorageSystem.
            storageSystemMap = source.StorageSystems.Cast<StorageSystem>().ToDictionary(row => row,
                                                                                        row => CopyOneStorageSystem(row));
        }

        /// <summary>
        /// The ContainsKey check means the first path that reaches a drive creates its row and
        /// every later path reuses it, so a drive on a shelf that is also in a raid group still
        /// gets one row.
        /// </summary>
        private void CopyDrivesAndBuildMap(IEnumerable<Drive> drives)
        { 

            foreach (Drive d in drives)
            {
                if (!driveMap.ContainsKey(d))
                {
                    driveMap.Add(d, CopyOneDrive(d));
                }
            }
        }

        /// <summary>
        /// Each stack copies its own shelves through CopyOneStack before its row is stored.
        /// </summary>
        private void CopyStacksAndBuildMap(StorageSystem storageSystem)
        {
            foreach (Stack s in storageSystem.Stacks)
            {
                if (!stackMap.ContainsKey(s))
                {
                    stackMap.Add(s, CopyOneStack(s));
                }
            }
        }

        private void CopyShelvesAndBuildMap(Stack stack)
        { 
            foreach (Shelf s in stack.Shelves)
            {
                if (!shelfMap.ContainsKey(s))
                {
                    shelfMap.Add(s, CopyOneShelf(s));
                }
            }
        }

        /// <summary>
        /// Covers shelves attached to the system directly; shelves already copied through a stack
        /// are skipped by the ContainsKey check.
        /// </summary>
        private void CopyShelvesAndBuildMap(StorageSystem storageSystem)
        {
            foreach (Shelf s in storageSystem.Shelves)
            {
                if (!shelfMap.ContainsKey(s))
                {
                    shelfMap.Add(s, CopyOneShelf(s));
                }
            }
        }

        /// <summary>
        /// Unlike the other loops this one has no ContainsKey check, so a controller listed twice,
        /// or by two systems, makes Dictionary.Add throw ArgumentException. Returns the controller
        /// names in enumeration order.
        /// </summary>
        private string[] CopyControllersAndBuildMap(StorageSystem storageSystem)
        { 
            List<string> controllerNames = new List<string>();

            foreach (Controller c in storageSystem.Controllers)
            {
                controllerMap.Add(c, CopyOneController(c));
                controllerNames.Add(c.Name);
            }

            return controllerNames.ToArray();
        }

        private void CopyCardsAndBuildMap(Controller row)
        {
            foreach (Card c in row.Cards)
            {
                if (!cardMap.ContainsKey(c))
                {
                    cardMap.Add(c, CopyOneCard(c));
                }
            }
        }

        /// <summary>
        /// The row is built before the map check, so an aggregate seen again is copied again,
        /// children included, and only its first row is kept.
        /// </summary>
        private void CopyAggregatesAndBuildMap(Controller row)
        {
            foreach (Aggregate a in row.Aggregates)
            {
                PortableModel.AggregateRow targetRow = CopyOneAggregate(a);
                if (!aggregateMap.ContainsKey(a))
                {
                    aggregateMap.Add(a, targetRow);
                }
            }
        }

        /// <summary>
        /// Called for volumes reached through aggregates and for those reached through controllers.
        /// As with aggregates, a volume seen again is copied again and its first row is kept.
        /// </summary>
        private void CopyVolumesAndBuildMap(Volume[] rows)
        {
            foreach (Volume v in rows)
            {
                PortableModel.VolumeRow targetRow = CopyOneVolume(v);
                if (!volumeMap.ContainsKey(v))
                {
                    volumeMap.Add(v, targetRow);
                }
            }
        }

        /// <summary>
        /// The only collection loop that guards against a null owner and a null collection; a
        /// controller without igroups adds nothing.
        /// </summary>
        private void CopyIGroupAndBuildMap(Controller row)
        {
            if (row != null && row.IGroups != null)
            { 
                foreach (IGroup i in row.IGroups)
                {
                    if (!igroupMap.ContainsKey(i))
                    {
                        igroupMap.Add(i, CopyOneIGroup(i));
                    }
                }
            }
        }

        /// <summary>
        /// Shelf cards are stored in shelfModuleMap and produce ShelfModuleRow rows, not CardRow
        /// rows.
        /// </summary>
        private void CopyShelfModulesAndBuildMap(Shelf shelf)
        {
            foreach (Card m in shelf.Cards)
            {
                if (!shelfModuleMap.ContainsKey(m))
                {
                    shelfModuleMap.Add(m, CopyOneShelfModule(m));
                }
            }
        }

        private void CopyRaidGroupsAndBuildMap(Aggregate aggregate)
        {
            foreach (RaidGroup r in aggregate.RaidGroups)
            {
                if (!raidGroupMap.ContainsKey(r))
                {
                    raidGroupMap.Add(r, CopyOneRaidGroup(r));
                }
            }
        }

        private void CopyQtreesAndBuildMap(Volume volume)
        {
            foreach (Qtree q in volume.Qtrees)
            {
                if (!qtreeMap.ContainsKey(q))
                {
                    qtreeMap.Add(q, CopyOneQtree(q));
                }
            }
        }

        /// <summary>
        /// Called for LUNs reached through qtrees and for those reached through volumes; the first
        /// row built for a LUN is the one kept.
        /// </summary>
        private void CopyLunsAndBuildMap(Lun[] lunRows)
        {
            foreach (Lun l in lunRows)
            {
                PortableModel.LunRow targetRow = CopyOneLun(l);
                if (!lunMap.ContainsKey(l))
                {
                    lunMap.Add(l, targetRow);
                }
            }
        }

        private void CopyLunMappingsAndBuildMap(LunMapping[] lunMappings)
        {
            foreach (LunMapping lm in lunMappings)
            {
                PortableModel.LunMappingRow targetRow = CopyOneLunMapping(lm);
                if (!lunMappingMap.ContainsKey(lm))
                {
                    lunMappingMap.Add(lm, targetRow);
                }
            }
        }


        #region Row population
        /// <summary>
        /// Copies children first: all drives, stacks and their shelves, shelves attached directly,
        /// then controllers with everything below them. Unlike the other rows, this one is added to
        /// its table at once, before any child is wired.
        /// </summary>
        private PortableModel.StorageSystemRow CopyOneStorageSystem(StorageSystem storageSystem)
        {
            if (storageSystem != null)
            {
                CopyDrivesAndBuildMap(storageSystem.AllDrives.ToArray());
                CopyStacksAndBuildMap(storageSystem);
                CopyShelvesAndBuildMap(storageSystem);
                CopyControllersAndBuildMap(storageSystem);

                // An empty imported model or operating system string is stored as null. Both
                // properties must be non-null, since Equals is called on them.
                string purchaseModelString = storageSystem.ImportedModel.Equals(string.Empty) ? null : storageSystem.ImportedModel;
                string purchaseOperatingSystemVersion = storageSystem.ImportedOperatingSystemVersion.Equals(string.Empty) ? null : storageSystem.ImportedOperatingSystemVersion;
                int purchaseModel = storageSystem.DM_PlatformModelId == -1 ? -1 : storageSystem.DM_PlatformModelId;
                int purchaseOperatingSystem = storageSystem.DM_OSId == -1 ? -1 : storageSystem.DM_OSId;


                var storageModel = storageSystem.BoundPlatformIfKnown;

                PortableModel.StorageSystemRow result = model.StorageSystem.NewStorageSystemRow();
                result.DM_OSId = purchaseOperatingSystem;
                result.DM_PlatformModelId = purchaseModel;
                result.ImportedModel = purchaseModelString;
                result.ImportedOperatingSystemVersion = purchaseOperatingSystemVersion;
                result.IsImported = storageSystem.IsImported;
                result.HasIOExpansionModule = storageSystem.HasIOExpansionModule;
                result.IsFabricMetroCluster = storageSystem.IsFabricMetroCluster;
                result.IsStrechMetroCluster = storageSystem.IsStrechMetroCluster;
                model.StorageSystem.AddStorageSystemRow(result);
                return result;
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// Children are copied in this order: cards, aggregates with their raid groups and volumes,
        /// volumes attached directly to the controller, igroups, then owned drives. Drives and
        /// volumes already in their maps are not given second rows.
        /// </summary>
        private PortableModel.ControllerRow CopyOneController(Controller controller)
        {

            CopyCardsAndBuildMap(controller);
            CopyAggregatesAndBuildMap(controller);

            if (controller.Volumes != null)
            {
                CopyVolumesAndBuildMap(controller.Volumes.ToArray());
            }
            CopyIGroupAndBuildMap(controller);
            if (controller.OwnedDrives != null)
            { 
                CopyDrivesAndBuildMap(controller.OwnedDrives.ToArray());
            }

            PortableModel.ControllerRow result = model.Controller.NewControllerRow();
            // A null or empty name is replaced with one generated from the whole scenario and
            // written back to the source controller, so the source changes and a later call reuses
            // this name.
            if (controller.Name == null || controller.Name.Length < 1)
            {
                controller.Name = DetermineNewControllerName.DetermineControllerName(source);
            }
            result.Name = controller.Name;
            result.ImportedSerialNumber = controller.ImportedSerialNumber;
            result.ImportedSystemID = controller.ImportedSystemID;
            // Licenses and OnboardPortConfiguration are passed without a null check, while Options
            // is checked and stored as null when missing.
            result.CommaDelimitedLicenses = CommaDelimitedOptionsDictionary(controller.Licenses);
            result.CommaDelimitedOptions = (controller.Options != null) ? SerializableOptionsDictionary(controller.Options)
                                                                        : null;
            result.CommaDelimitedOnboardPortConfiguration = CommaDelimitedOptionsDictionary(controller.OnboardPortConfiguration);

            return result;

        }

        public static string CatDictionary(Dictionary<string, string> source)
        {
            return CatDictionary(source, ",", "=");
        }
        /// <summary>
        /// Joins key, assignment delimiter and value for each entry, adding a delimiter after each
        /// pair, then drops the last character. For {a:1, b:2} with the defaults the result is
        /// "a=1,b=2". A null or empty dictionary gives an empty string. Since only one character is
        /// removed, only a single-character delimiter is fully stripped from the end.
        /// </summary>
        public static string CatDictionary(Dictionary<string, string> source, string delimiter, string assignmentDelimiter)
        {
            string target = string.Empty;
            if (source != null)
            {
                foreach (string i in source.Keys)
                {
                    target += i + assignmentDelimiter + source[i] + delimiter;
                }

                // Remove the trailing delimiter if there are elements in the list.
                if (target.Length > 0)
                {
                    target = target.Remove(target.Length - 1);
                }
            }
            return target;
        }

        /// <summary>
        /// Joins the items with the delimiter and drops the final character; ["x","y"] with " "
        /// gives "x y". A null or empty list gives an empty string.
        /// </summary>
        public static string CatList(List<string> source, string delimiter)
        {
            string target = string.Empty;
            if (source != null)
            {
                foreach (string i in source)
                {
                    target += i + delimiter;
                }

                // Remove the trailing comma.
                if (target.Length > 0)
                {
                    target = target.Remove(target.Length - 1);
                }
            }
            return target;
        }

        /// <summary>
        /// Same joining as CatList but for an array; ["a","b","c"] with "," gives "a,b,c", and a
        /// null array gives an empty string.
        /// </summary>
        public static string CatArray(string[] source, string delimiter)
        {
            string target = string.Empty;
            if (source != null)
            {
                foreach (string i in source)
                {
                    target += i + delimiter;
                }

                // Remove the trailing comma.
                if (target.Length > 0)
                {
                    target = target.Remove(target.Length - 1);
                }
            }
            return target;
        }

        /// <summary>
        /// Copies the stack's shelves first. The row itself carries no values here; its only link,
        /// to the storage system, is set in WireStackMap.
        /// </summary>
        private PortableModel.StackRow CopyOneStack(Stack stack)
        {
            CopyShelvesAndBuildMap(stack);
            PortableModel.StackRow result = model.Stack.NewStackRow();
            return result;
        }

        /// <summary>
        /// Shelf modules and drives are copied before the row, so they are in their maps when
        /// WireShelfModuleMap and WireDriveMap look up this shelf.
        /// </summary>
        private PortableModel.ShelfRow CopyOneShelf(Shelf shelf)
        {
            CopyShelfModulesAndBuildMap(shelf);
            CopyDrivesAndBuildMap(shelf.Drives.ToArray());
            PortableModel.ShelfRow result = model.Shelf.NewShelfRow();
            result.DM_ShelfId = shelf.DM_ShelfId;
            result.ImportedModelIdentifier = shelf.ImportedModelIdentifier;
            result.ImportedLocation = shelf.ImportedLocation;
            result.ImportedModuleIdentifier = shelf.ImportedModuleIdentifier;
            result.ImportedSerialNumber = shelf.ImportedSerialNumber;
            result.ImportedFirmwareVersion = shelf.ImportedFirmwareVersion;
            result.DriveSlotCount = shelf.DriveSlotCount;
            result.ImportedChannel = shelf.ImportedChannel;
            result.IsEmbedded = shelf.IsEmbedded;
            result.Number = shelf.Number;

            return result;
        }

        /// <summary>
        /// The fields read through PerformIfPhysical and GetIfPhysical apply only to physical
        /// drives. For other drives, -1 is passed as the fallback for bay, shelf number and
        /// position in carrier, and DM_DriveId keeps the row's default.
        /// </summary>
        private PortableModel.DiskDriveRow CopyOneDrive(Drive drive)
        {
            PortableModel.DiskDriveRow result = model.DiskDrive.NewDiskDriveRow();

            #region shelf bay 
            result.Role = drive.Role;

            drive.PerformIfPhysical(d => result.DM_DriveId = d.DM_DriveId);

            result.ImportedSerialNumber = drive.ImportedSerialNumber;
            result.ImportedModelIdentifier = drive.ImportedModelIdentifier;
            result.ImportedDevice = drive.ImportedDevice;

            result.ShelfBay = drive.GetIfPhysical(d => d.ShelfBay, -1);
            result.ImportedShelfNumber = drive.GetIfPhysical(d => d.ImportedShelfNumber, -1);

            result.ImportedRightSizedCapacity_KiB = drive.ImportedRightSizedCapacity_KiB;
            result.ImportedPhysicalCapacity_KiB = drive.ImportedPhysicalCapacity_KiB;
            result.ImportedVendor = drive.ImportedVendor;
            result.ImportedDriveSpeed = drive.ImportedDriveSpeed;
            result.Pool = drive.Pool;

            result.PositionInCarrier = drive.GetIfPhysical(d => d.PositionInCarrier, -1);

            #endregion
            return result;
        }

        /// <summary>
        /// Copies raid groups with their drives and then the aggregate's volumes before building
        /// its row.
        /// </summary>
        private PortableModel.AggregateRow CopyOneAggregate(Aggregate aggregate)
        {
            CopyRaidGroupsAndBuildMap(aggregate);
            if (aggregate.Volumes != null)
            {
                CopyVolumesAndBuildMap(aggregate.Volumes.ToArray());
            }
            PortableModel.AggregateRow newAggregateRow = model.Aggregate.NewAggregateRow();
            // A null or empty name is replaced with a new "aggr" name from the owning controller
            // and written back to the source. In that case the aggregate must have a controller.
            if (aggregate.Name == null || aggregate.Name.Length < 1)
            {
                aggregate.Name = aggregate.Controller.GetNextUncontestedAggregateName("aggr");
            }
            newAggregateRow.Name = aggregate.Name;
            // Scales the fraction to a whole percentage, truncating toward zero: 0.05 becomes 5
            // and 0.055 becomes 5.
            newAggregateRow.SnapReserve = (int)((decimal)aggregate.SnapReserve * 100m);
            newAggregateRow.CommaDelimitedOptions = CommaDelimitedOptionsDictionary(aggregate.Options);
            newAggregateRow.CommaDelimitedStatus = CommaDelimitedOptionsDictionary(aggregate.Status);
            newAggregateRow.SnapSched = aggregate.SnapSched;
            // Any AggrType other than Standard32Bit is written as "64-bit".
            newAggregateRow.AggregateType = (aggregate.AggrType == AggregateType.Standard32Bit)
                ? "32-bit" : "64-bit";

            newAggregateRow.IsTraditionalVolume = aggregate.IsTradVolume;

            return newAggregateRow;
        }

        /// <summary>
        /// Copies every option into a CommaDelimitedDictionary and returns its string form. The
        /// options must be non-null, since they are enumerated directly.
        /// </summary>
        public static string SerializableOptionsDictionary(OptionDictionary options)
        {
            CommaDelimitedDictionary serdict = new CommaDelimitedDictionary();
            foreach (KeyValuePair<string, string> kvp in options)
            {
                serdict[kvp.Key] = kvp.Value;
            }
            return serdict.ToString();
        }

        /// <summary>
        /// Builds the same string as SerializableOptionsDictionary; every comma-delimited column in
        /// the rows is produced by one of these two methods.
        /// </summary>
        public static string CommaDelimitedOptionsDictionary(OptionDictionary options)
        {
            CommaDelimitedDictionary commaDict = new CommaDelimitedDictionary();
            foreach (KeyValuePair<string, string> kvp in options)
            {
                commaDict[kvp.Key] = kvp.Value;
            }
            return commaDict.ToString();
        }
        private PortableModel.CardRow CopyOneCard(Card card)
        {
            PortableModel.CardRow result = model.Card.NewCardRow();
            
            result.PartNumberMask = card.PartNumberMask;
            result.Slot = card.Slot;
            return result;
        }

        /// <summary>
        /// Qtrees are copied before the volume's own LUNs, so a LUN reached through both is first
        /// built along the qtree path.
        /// </summary>
        private PortableModel.VolumeRow CopyOneVolume(Volume volume)
        {
            CopyQtreesAndBuildMap(volume);
            CopyLunsAndBuildMap(volume.Luns.ToArray());
            PortableModel.VolumeRow newVolumeRow = model.Volume.NewVolumeRow();

            newVolumeRow.Name = volume.Name;
            newVolumeRow.ProvisionedSize_Bytes = (volume.ProvisionedSize_Bytes == -1 ? -1 : volume.ProvisionedSize_Bytes);
            newVolumeRow.SecurityStyle = volume.SecurityStyle;
            newVolumeRow.CommaDelimitedOptions = CommaDelimitedOptionsDictionary(volume.Options);
            newVolumeRow.CommaDelimitedStatus = CommaDelimitedOptionsDictionary(volume.Status);
            newVolumeRow.CommaDelimitedVolAutoSizeSettings = CommaDelimitedOptionsDictionary(volume.AutoGrowSettings);
            newVolumeRow.CommaDelimitedSnapshotAutoDeleteSettings = CommaDelimitedOptionsDictionary(volume.SnapshotAutoDeleteSettings);
            newVolumeRow.SnapSched = ConcatVolumeSnapSched(volume.SnapshotScheduleSettings, volume.SnapSched);
            newVolumeRow.SnapReserve_Pct = volume.SnapReserve_Pct == -1 ? -1 : volume.SnapReserve_Pct;

            return newVolumeRow;
        }
        /// <summary>
        /// Prefixes the schedule times with the weekly, daily and hourly counts only when a
        /// non-empty schedule string and all three counts are present: weekly 0, daily 2, hourly 6
        /// with "8,12,16" gives "0 2 6@8,12,16". An empty or null schedule is returned unchanged
        /// even when the counts exist, which differs from ConcatAggregateSnapSched. The dictionary
        /// is read only after the string test passes.
        /// </summary>
        public static string ConcatVolumeSnapSched(OptionDictionary d, string snapSched)
        {
            if (!string.IsNullOrEmpty(snapSched) && d.ContainsKey("weekly") && d.ContainsKey("daily") && d.ContainsKey("hourly"))
            {
                return string.Format("{0} {1} {2}@{3}", d["weekly"], d["daily"], d["hourly"], snapSched);
            }
            else
            {
                return snapSched;
            }
        }
        /// <summary>
        /// The dictionary is tested first here, so it must be non-null even when the schedule
        /// string is empty.
        /// </summary>
        public static string ConcatAggregateSnapSched(OptionDictionary d, string snapSched)
        {
            // When all three counts exist the schedule times follow an "@" if present: weekly 0,
            // daily 2, hourly 6 and "8,12,16" gives "0 2 6@8,12,16", and no times give "0 2 6".
            if (d.ContainsKey("weekly") && d.ContainsKey("daily") && d.ContainsKey("hourly"))
            {
                return string.IsNullOrEmpty(snapSched)
                    ? string.Format("{0} {1} {2}", d["weekly"], d["daily"], d["hourly"])
                    : string.Format("{0} {1} {2}@{3}", d["weekly"], d["daily"], d["hourly"], snapSched);
            }
            else
            {
                return snapSched;
            }
        }

        /// <summary>
        /// The igroup's LUN mappings are copied first. A mapping already built through its LUN
        /// keeps that row, and the one built here is not used.
        /// </summary>
        private PortableModel.IGroupRow CopyOneIGroup(IGroup igroup)
        {
            CopyLunMappingsAndBuildMap(igroup.LunMappings.ToArray());

            PortableModel.IGroupRow newIGroupRow = model.IGroup.NewIGroupRow();
            newIGroupRow.Name = igroup.Name;
            newIGroupRow.OSType = igroup.OSType;
            newIGroupRow.Protocol = igroup.Protocol;
            newIGroupRow.SpaceDelimitedMemberList = igroup.SpaceDelimitedMemberList;
            return newIGroupRow;
        }

        /// <summary>
        /// Only the serial number is copied; the link to the shelf is set in WireShelfModuleMap.
        /// </summary>
        private PortableModel.ShelfModuleRow CopyOneShelfModule(Card shelfModule)
        {
            PortableModel.ShelfModuleRow result = model.ShelfModule.NewShelfModuleRow();
            result.ImportedSerialNumber = shelfModule.SerialNumber;
            return result;
        }

        /// <summary>
        /// Copies the raid group's drives first, so each drive in it has a row before WireDriveMap
        /// resolves its RaidGroupRow.
        /// </summary>
        private PortableModel.RaidGroupRow CopyOneRaidGroup(RaidGroup raidGroup)
        {
            CopyDrivesAndBuildMap(raidGroup.Drives.ToArray());
            PortableModel.RaidGroupRow result = model.RaidGroup.NewRaidGroupRow();
            result.PlexNumber = raidGroup.PlexNumber;
            result.RaidGroupNumber = raidGroup.RaidGroupNumber;
            return result;
        }

        /// <summary>
        /// LUNs in a qtree are copied here, before the volume's own LUN list is processed.
        /// </summary>
        private PortableModel.QtreeRow CopyOneQtree(Qtree qtree)
        {
            CopyLunsAndBuildMap(qtree.Luns.ToArray());
            PortableModel.QtreeRow result = model.Qtree.NewQtreeRow();
            result.Name = qtree.Name;
            result.SecurityStyle = qtree.SecurityStyle;
            return result;
        }

        /// <summary>
        /// The LUN's mappings are copied before its row is built, so mappings reached through LUNs
        /// are normally stored before those reached through igroups.
        /// </summary>
        private PortableModel.LunRow CopyOneLun(Lun lun)
        {
            CopyLunMappingsAndBuildMap(lun.LunMappings.ToArray());
            PortableModel.LunRow result = model.Lun.NewLunRow();
            result.FullPath = lun.FullPath;
            result.MultiProtocolType = lun.MultiProtocolType;
            result.Size_Bytes = (lun.Size_Bytes == -1 ? -1 : lun.Size_Bytes);
            result.SpaceReservationIsEnabled = lun.SpaceReservationIsEnabled;
            return result;
        }

        /// <summary>
        /// Only the address is copied; WireLunMappingMap sets the LUN and igroup links and decides
        /// whether the row is added.
        /// </summary>
        private PortableModel.LunMappingRow CopyOneLunMapping(LunMapping lunMapping)
        {
            PortableModel.LunMappingRow result = model.LunMapping.NewLunMappingRow();
            result.Address = lunMapping.Address;
            return result;
        }
        #endregion


        #endregion


        /// <summary>
        /// In this sequence each table's rows are added before the rows that point to them:
        /// controllers before aggregates, cards and igroups; aggregates before volumes and raid
        /// groups; stacks before shelves; shelves before shelf modules and drives; volumes before
        /// qtrees; qtrees before LUNs; LUNs and igroups before LUN mappings.
        /// </summary>
        private void WireMaps()
        {
            WireControllerMap();
            WireAggregateMap();
            WireVolumeMap();
            WireCardMap();
            WireStackMap();
            WireShelfMap();
            WireShelfModuleMap();
            WireIGroupMap();
            WireRaidGroupMap();
            WireDriveMap();
            WireQTreeMap();
            WireLunMap();
            WireLunMappingMap();
        }

        /// <summary>
        /// For each copied drive, sets its system, shelf, owning controller and raid group links
        /// and then adds the row. raidGroupMap is not null-checked here, unlike the other maps.
        /// </summary>
        private void WireDriveMap()
        {
            // key = PhysicalDrive
            // value = DiskDriveRow
            if (driveMap != null && storageSystemMap != null && shelfMap != null && controllerMap != null)
            {
                foreach (Drive driveKey in this.driveMap.Keys)
                {
                    PortableModel.DiskDriveRow diskDriveRow = driveMap[driveKey];

                    diskDriveRow.StorageSystemRow = (driveKey.StorageSystem != null) ? storageSystemMap[driveKey.StorageSystem] : null;
                    PhysicalDrive physicalDrive = driveKey as PhysicalDrive;
                    // Only a PhysicalDrive can have a shelf link; other drive types get a null
                    // ShelfRow.
                    diskDriveRow.ShelfRow = (physicalDrive != null && physicalDrive.Shelf != null) ? shelfMap[physicalDrive.Shelf] : null;
                    diskDriveRow.ControllerRow = (driveKey.OwningController != null) ? controllerMap[driveKey.OwningController] : null;
                    diskDriveRow.RaidGroupRow = (driveKey.RaidGroup != null) ? raidGroupMap[driveKey.RaidGroup] : null;

                    model.DiskDrive.AddDiskDriveRow(diskDriveRow);
                }
            }
        }

        private void WireStackMap()
        {
            // key = Stack 
            // value = StackRow
            if (stackMap != null)
            {
                foreach (Stack stackKey in this.stackMap.Keys)
                {
                    PortableModel.StackRow stackRow = stackMap[stackKey];
                    // A stack's system must be a key in storageSystemMap or the lookup throws.
                    stackRow.StorageSystemRow = (stackKey.StorageSystem != null) ? storageSystemMap[stackKey.StorageSystem] : null;

                    model.Stack.AddStackRow(stackRow);
                }
            }
        }

        private void WireShelfMap()
        {
            // key = Shelf 			
            // value = ShelfRow
            if (shelfMap != null)
            {
                foreach (Shelf shelfKey in this.shelfMap.Keys)
                {
                    PortableModel.ShelfRow shelfRow = shelfMap[shelfKey];
                    // The storage system is read through the ContainsDrives type, and the stack
                    // link is resolved only when the shelf belongs to a stack.
                    shelfRow.StorageSystemRow = (((ContainsDrives)shelfKey).StorageSystem != null) ? storageSystemMap[((ContainsDrives)shelfKey).StorageSystem] : null;
                    shelfRow.StackRow = (shelfKey.Stack != null) ? stackMap[shelfKey.Stack] : null;
                    model.Shelf.AddShelfRow(shelfRow);
                }
            }
        }

        private void WireCardMap()
        {
            // key = Svo.Card
            // value = CardRow
            if (cardMap != null)
            {

                foreach (Card cardKey in this.cardMap.Keys)
                {
                    PortableModel.CardRow cardRow = cardMap[cardKey];
                    // The card's Controller value is cast to Controller before lookup, so any
                    // other type throws InvalidCastException.
                    cardRow.ControllerRow = (cardKey.Controller != null) ? controllerMap[(Controller)cardKey.Controller] : null;

                    model.Card.AddCardRow(cardRow);
                }
            }
        }

        private void WireControllerMap()
        {
            // key = Controller
            // value = ControllerRow
            if (controllerMap != null)
            {
                foreach (Controller controllerKey in this.controllerMap.Keys)
                {
                    PortableModel.ControllerRow controllerRow = controllerMap[controllerKey];
                    // Controllers are wired first; later lookups only read controllerMap, so
                    // adding these rows early only fixes their order in the table.
                    controllerRow.StorageSystemRow = (controllerKey.StorageSystem != null) ? storageSystemMap[controllerKey.StorageSystem] : null;
                    model.Controller.AddControllerRow(controllerRow);
                }
            }
        }

        private void WireShelfModuleMap()
        {
            // key = ShelfModule 
            // value = ShelfModuleRow
            if (shelfModuleMap != null)
            {

                foreach (Card shelfModuleKey in this.shelfModuleMap.Keys)
                {
                    PortableModel.ShelfModuleRow shelfModuleRow = shelfModuleMap[shelfModuleKey];
                    // A shelf module's holder is read through its Controller property and cast to
                    // Shelf, then resolved in shelfMap.
                    shelfModuleRow.ShelfRow = (shelfModuleKey.Controller != null) ? shelfMap[(Shelf)shelfModuleKey.Controller] : null;

                    model.ShelfModule.AddShelfModuleRow(shelfModuleRow);
                }
            }
        }

        /// <summary>
        /// No null check on the map is needed because InitializeMaps always assigns it before this
        /// runs.
        /// </summary>
        private void WireIGroupMap()
        {
            // key = IGroup
            // value = IGroupRow
            foreach (IGroup iGroupKey in this.igroupMap.Keys)
            {
                PortableModel.IGroupRow iGroupRow = igroupMap[iGroupKey];
                iGroupRow.ControllerRow = (iGroupKey.Controller != null) ? controllerMap[iGroupKey.Controller] : null;
                model.IGroup.AddIGroupRow(iGroupRow);
            }
        }

        private void WireAggregateMap()
        {
            if (aggregateMap != null)
            {
                // key = Aggregate 
                // value = AggregateRow
                foreach (Aggregate aggregateKey in this.aggregateMap.Keys)
                {
                    PortableModel.AggregateRow aggregateRow = aggregateMap[aggregateKey];
                    aggregateRow.ControllerRow = (aggregateKey.Controller != null) ? controllerMap[aggregateKey.Controller] : null;

                    model.Aggregate.AddAggregateRow(aggregateRow);
                }
            }
        }

        private void WireVolumeMap()
        {
            if (volumeMap != null)
            {
                // key = Svo.Volume
                // value = VolumeRow
                foreach (Volume volumeKey in this.volumeMap.Keys)
                {
                    PortableModel.VolumeRow volumeRow = volumeMap[volumeKey];
                    // The controller link comes from the volume's aggregate, not from the
                    // controller whose Volumes list reached it, so a volume without an aggregate
                    // gets no controller link.
                    volumeRow.ControllerRow = (volumeKey.Aggregate != null && volumeKey.Aggregate.Controller != null) ? controllerMap[volumeKey.Aggregate.Controller] : null;
                    volumeRow.AggregateRow = (volumeKey.Aggregate != null) ? aggregateMap[volumeKey.Aggregate] : null;

                    model.Volume.AddVolumeRow(volumeRow);
                }
            }
        }

        private void WireRaidGroupMap()
        {
            if (raidGroupMap != null)
            {
                // key = RaidGroup 
                // value = RaidGroupRow
                foreach (RaidGroup raidGroupKey in raidGroupMap.Keys)
                {
                    PortableModel.RaidGroupRow raidGroupRow = raidGroupMap[raidGroupKey];
                    // Each raid group's aggregate must have been copied, or the aggregateMap
                    // lookup throws.
                    raidGroupRow.AggregateRow = (raidGroupKey.Aggregate != null) ? aggregateMap[raidGroupKey.Aggregate] : null;

                    model.RaidGroup.AddRaidGroupRow(raidGroupRow);
                }
            }
        }

        private void WireLunMap()
        {
            if (lunMap != null)
            {
                // key = Svo.Lun
                // value = LunRow
                foreach (Lun lunKey in this.lunMap.Keys)
                {
                    PortableModel.LunRow lunRow = lunMap[lunKey];
                    // The volume link must resolve, but the qtree link is checked with
                    // ContainsKey, so a LUN whose qtree was never copied gets a null QtreeRow
                    // instead of an exception.
                    lunRow.VolumeRow = (lunKey.Volume != null) ? volumeMap[lunKey.Volume] : null;
                    lunRow.QtreeRow = (lunKey.Qtree != null && qtreeMap.ContainsKey(lunKey.Qtree)) ? qtreeMap[lunKey.Qtree] : null;
                    model.Lun.AddLunRow(lunRow);
                }
            }
        }

        private void WireQTreeMap()
        {
            if (qtreeMap != null)
            {
                // key = Svo.Qtree
                // value = QtreeRow
                foreach (Qtree qtreeKey in qtreeMap.Keys)
                {
                    PortableModel.QtreeRow qtreeRow = qtreeMap[qtreeKey];
                    // A qtree's volume must already be in volumeMap; qtrees are reached only
                    // through CopyOneVolume.
                    qtreeRow.VolumeRow = (qtreeKey.Volume != null) ? volumeMap[qtreeKey.Volume] : null;
                    model.Qtree.AddQtreeRow(qtreeRow);
                }
            }
        }

        private void WireLunMappingMap()
        {
            if (lunMappingMap != null)
            {
                // key = LunMappping
                // value = LunMappingRow
                foreach (LunMapping lunMapKey in this.lunMappingMap.Keys)
                {
                    PortableModel.LunMappingRow lunMapRow = lunMappingMap[lunMapKey];
                    // The LUN link is always set, but the row is added to the table only when its
                    // igroup was copied. A mapping whose igroup is missing or was never reached
                    // stays out of the model.
                    lunMapRow.LunRow = (lunMapKey.Lun != null) ? lunMap[lunMapKey.Lun] : null;
                    lunMapRow.IGroupRow = (lunMapKey.IGroup != null && igroupMap.ContainsKey(lunMapKey.IGroup)) ? igroupMap[lunMapKey.IGroup] : null;
                    if (lunMapRow.IGroupRow != null)
                    {
                        model.LunMapping.AddLunMappingRow(lunMapRow);
                    }
                }
            }
        }
    }
}
