using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using GaldaLor.Synergy.Data;

namespace GaldaLor.Synergy.Model.Portability
{
    /// <summary>
    /// The members of PortableModel that its callers use beside the generated tables: the product
    /// catalogue its DM_* ids refer to, and the helpers that add systems, shelves and drives.
    /// </summary>
    public partial class PortableModel
    {
        private DM dataManagerBasics;

        /// <summary>
        /// The catalogue the DM_* ids of this model refer to; the shared one unless another was given.
        /// </summary>
        public DM DataManagerBasics
        {
            get { return this.dataManagerBasics ?? LazyDataManagerLoader.DataManager; }
            set { this.dataManagerBasics = value; }
        }

        /// <summary>
        /// Adds a system of the given platform with one controller of each name.
        /// </summary>
        public StorageSystemRow AddNewSystem(DM.PlatformModelRow platformModel, string[] controllerNames)
        {
            StorageSystemRow system = this.StorageSystem.NewStorageSystemRow();
            system.DM_PlatformModelId = platformModel.PlatformModelId;
            system.ImportedModel = platformModel.Name;
            system.HasIOExpansionModule = !platformModel.IsHasIOExpansionModuleNull() && platformModel.HasIOExpansionModule == "yes";
            system.IsFabricMetroCluster = platformModel.IsFabricMetroCluster == "yes";
            system.IsStrechMetroCluster = platformModel.IsStretchMetroCluster == "yes";
            this.StorageSystem.AddStorageSystemRow(system);
            foreach (string name in controllerNames)
            {
                this.AddController(system, name, null);
            }
            return system;
        }

        /// <summary>
        /// The controller of the given imported system id. An id seen before gives its controller;
        /// a new one gets a new imported system of the given model holding it.
        /// </summary>
        public ControllerRow AssertNewSystemFromImport(string model, string systemId)
        {
            ControllerRow controller = this.FindControllerBySystemId(systemId);
            return controller ?? this.AddController(this.AddImportedSystem(model), null, systemId);
        }

        /// <summary>
        /// As above for a controller of an HA pair: both controllers end up in one system, which is
        /// the one either of them is already in. A partner id of "-" means no partner.
        /// </summary>
        public ControllerRow AssertNewSystemFromImport(string model, string systemId, string partnerSystemId)
        {
            if (string.IsNullOrEmpty(partnerSystemId) || partnerSystemId == "-")
            {
                return this.AssertNewSystemFromImport(model, systemId);
            }
            ControllerRow controller = this.FindControllerBySystemId(systemId);
            ControllerRow partner = this.FindControllerBySystemId(partnerSystemId);
            if (controller != null && partner != null && controller.StorageSystemId != partner.StorageSystemId)
            {
                throw new PortableModelSanityCheckFailure("Controllers {0} and {1} are partners but stand in different systems", systemId, partnerSystemId);
            }
            StorageSystemRow system = controller != null ? controller.StorageSystemRow
                : partner != null ? partner.StorageSystemRow : this.AddImportedSystem(model);
            controller = controller ?? this.AddController(system, null, systemId);
            if (partner == null)
            {
                this.AddController(system, null, partnerSystemId);
            }
            return controller;
        }

        private ControllerRow FindControllerBySystemId(string systemId)
        {
            return this.Controller.FirstOrDefault(c => c.ImportedSystemID == systemId);
        }

        private StorageSystemRow AddImportedSystem(string model)
        {
            StorageSystemRow system = this.StorageSystem.NewStorageSystemRow();
            system.ImportedModel = model;
            system.IsImported = true;
            this.StorageSystem.AddStorageSystemRow(system);
            return system;
        }

        private ControllerRow AddController(StorageSystemRow system, string name, string systemId)
        {
            ControllerRow controller = this.Controller.NewControllerRow();
            controller.StorageSystemRow = system;
            controller.Name = name;
            controller.ImportedSystemID = systemId;
            this.Controller.AddControllerRow(controller);
            return controller;
        }

        public partial class StorageSystemRow
        {
            private DM DataManagerBasics
            {
                get { return ((PortableModel)this.Table.DataSet).DataManagerBasics; }
            }

            /// <summary>
            /// The catalogue's platform model of DM_PlatformModelId, or null.
            /// </summary>
            public DM.PlatformModelRow PlatformModel
            {
                get { return this.IsDM_PlatformModelIdNull() ? null : this.DataManagerBasics.PlatformModel.FindByPlatformModelId(this.DM_PlatformModelId); }
            }

            /// <summary>
            /// The drives of this system that no controller owns.
            /// </summary>
            public IEnumerable<DiskDriveRow> UnOwnedDiskDrives
            {
                get { return this.GetDiskDriveRows().Where(d => d.IsOwningControllerIdNull()); }
            }

            /// <summary>
            /// The imported version and version type joined by a space (e.g. "8.1.2 7-Mode"), the
            /// key of a platform's versioned selves; just the version when there is no type.
            /// </summary>
            public string ImportedOperatingSystemsVersionWithTypeIfExist
            {
                get { return this.JoinVersionAndType(this.ImportedOperatingSystemVersion); }
            }

            private string JoinVersionAndType(string version)
            {
                return (version + " " + this.ImportedOSVersionType).Trim();
            }

            /// <summary>
            /// The controller of this system with the given imported system id, or null.
            /// </summary>
            public ControllerRow GetControllerBySystemId(string systemId)
            {
                return this.GetControllerRows().FirstOrDefault(c => c.ImportedSystemID == systemId);
            }

            /// <summary>
            /// The catalogue's model of the imported platform name that fits this system: HA pair
            /// or not, I/O expansion module, fabric or stretch MetroCluster. Null if none.
            /// </summary>
            public DM.PlatformModelRow GetRespectivePlatformModeRow()
            {
                return this.DataManagerBasics.PlatformModel.FindModelConsideringWhetherSystemIsClustered(
                    this.ImportedModel, this.GetControllerRows().Length > 1,
                    this.HasIOExpansionModule, this.IsFabricMetroCluster, this.IsStrechMetroCluster);
            }

            /// <summary>
            /// The platform's binding to the given version (its suffix already removed) of this
            /// system's version type, or null.
            /// </summary>
            public DM.BoundPlatformOSRow GetBoundPlatformOSRowAfterRemovingVersionSuffix(DM.PlatformModelRow platformModel, string trimmedVersion)
            {
                DM.BoundPlatformOSRow bound;
                platformModel.VersionedSelves.TryGetValue(this.JoinVersionAndType(trimmedVersion), out bound);
                return bound;
            }

            /// <summary>
            /// Adds a shelf of the given catalogue shelf name (e.g. "DS4243") to this system, with
            /// the catalogue's shelf id and drive slot count when the name is known.
            /// </summary>
            public ShelfRow AddShelfByModelIdentifier(string modelIdentifier)
            {
                PortableModel model = (PortableModel)this.Table.DataSet;
                ShelfRow shelf = model.Shelf.NewShelfRow();
                shelf.StorageSystemRow = this;
                shelf.ImportedModelIdentifier = modelIdentifier;
                DM.ShelfRow catalogueShelf = this.DataManagerBasics.Shelf.FindByShelfName(modelIdentifier);
                if (catalogueShelf != null)
                {
                    shelf.DM_ShelfId = catalogueShelf.ShelfId;
                    shelf.DriveSlotCount = catalogueShelf.DriveSlotCount;
                }
                model.Shelf.AddShelfRow(shelf);
                return shelf;
            }
        }

        public partial class ShelfRow
        {
            /// <summary>
            /// The catalogue's shelf of DM_ShelfId, or null.
            /// </summary>
            public DM.ShelfRow ShelfModel
            {
                get { return this.IsDM_ShelfIdNull() ? null : ((PortableModel)this.Table.DataSet).DataManagerBasics.Shelf.FindByShelfId(this.DM_ShelfId); }
            }

            /// <summary>
            /// Puts a spare drive of the given part number (e.g. "X289A") into every empty bay
            /// (0 to DriveSlotCount - 1) of this shelf.
            /// </summary>
            public void FillWithDisks(string partNumber)
            {
                PortableModel model = (PortableModel)this.Table.DataSet;
                DM.DriveRow catalogueDrive = model.DataManagerBasics.Drive.FirstOrDefault(d => d.PartNumber == partNumber);
                HashSet<int> usedBays = new HashSet<int>(this.GetDiskDriveRows().Where(d => !d.IsShelfBayNull()).Select(d => d.ShelfBay));
                for (int bay = 0; bay < this.DriveSlotCount; bay++)
                {
                    if (usedBays.Contains(bay))
                    {
                        continue;
                    }
                    DiskDriveRow drive = model.DiskDrive.NewDiskDriveRow();
                    drive.StorageSystemRow = this.StorageSystemRow;
                    drive.ShelfRow = this;
                    drive.ShelfBay = bay;
                    drive.Role = "spare";
                    drive.ImportedModelIdentifier = partNumber;
                    if (catalogueDrive != null)
                    {
                        drive.DM_DriveId = catalogueDrive.DriveId;
                        drive.ImportedDriveSpeed = catalogueDrive.DriveSpeed;
                        drive.ImportedPhysicalCapacity_KiB = catalogueDrive.HighPhysCapacity_KiB;
                        drive.ImportedRightSizedCapacity_KiB = catalogueDrive.RightSizedCapacity_KiB;
                    }
                    model.DiskDrive.AddDiskDriveRow(drive);
                }
            }
        }

        public partial class DiskDriveRow
        {
            /// <summary>
            /// The catalogue's drive of DM_DriveId, or null.
            /// </summary>
            public DM.DriveRow DriveModel
            {
                get { return this.IsDM_DriveIdNull() ? null : ((PortableModel)this.Table.DataSet).DataManagerBasics.Drive.FindByDriveId(this.DM_DriveId); }
            }
        }

        public partial class AggregateRow
        {
            /// <summary>
            /// The stored space figures, or empty ones; assign EncodedConsumptionInformation to store changes.
            /// </summary>
            public ConsumptionInformation AggregateConsumptionInformation
            {
                get { return this.EncodedConsumptionInformation ?? new ConsumptionInformation(); }
            }
        }

        public partial class VolumeRow
        {
            private static readonly XmlSerializer SnapShotsSerializer = new XmlSerializer(typeof(List<SnapShotInfo>));

            /// <summary>
            /// The stored space figures, or empty ones; assign EncodedConsumptionInformation to store changes.
            /// </summary>
            public ConsumptionInformation VolumeConsumptionInformation
            {
                get { return this.EncodedConsumptionInformation ?? new ConsumptionInformation(); }
            }

            /// <summary>
            /// Stores the volume's snapshot list (from SNAP-LIST-N) as XML in EncodedSnapShots.
            /// </summary>
            public IEnumerable<SnapShotInfo> ImportedSnapShots
            {
                set
                {
                    StringWriter writer = new StringWriter();
                    SnapShotsSerializer.Serialize(writer, value.ToList());
                    this.EncodedSnapShots = writer.ToString();
                }
            }

            /// <summary>
            /// The stored snapshot list, or null when none was imported.
            /// </summary>
            public IEnumerable<SnapShotInfo> ImportedSnapShotsDetails
            {
                get
                {
                    return this.IsEncodedSnapShotsNull() ? null
                        : (List<SnapShotInfo>)SnapShotsSerializer.Deserialize(new StringReader(this.EncodedSnapShots));
                }
            }
        }
    }
}
