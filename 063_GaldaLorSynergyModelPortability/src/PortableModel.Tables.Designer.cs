#pragma warning disable 1591
// Typed tables and rows of PortableModel, in the form System.Data.Design.TypedDataSetGenerator gives
// beside the InitClass fragment in PortableModel.Designer.cs. Keys are auto-numbered; a null string
// column reads as null, a null value column throws StrongTypingException.
namespace GaldaLor.Synergy.Model.Portability {
    using System.Data;
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
    public partial class PortableModel {
        private StorageSystemDataTable tableStorageSystem;
        private ShelfDataTable tableShelf;
        private ControllerDataTable tableController;
        private DiskDriveDataTable tableDiskDrive;
        private AggregateDataTable tableAggregate;
        private RaidGroupDataTable tableRaidGroup;
        private DataManagerBasicsExtractDataTable tableDataManagerBasicsExtract;
        private ShelfModuleDataTable tableShelfModule;
        private QtreeDataTable tableQtree;
        private VolumeDataTable tableVolume;
        private LunDataTable tableLun;
        private IGroupDataTable tableIGroup;
        private LunMappingDataTable tableLunMapping;
        private CardDataTable tableCard;
        private StackDataTable tableStack;
        private SwitchDataTable tableSwitch;
        private BridgeDataTable tableBridge;
        private ShelfChannelMappingDataTable tableShelfChannelMapping;
        private DataRelation relationFK_StorageSystem_Shelf;
        private DataRelation relationFK_StorageSystem_Controller;
        private DataRelation relationFK_StorageSystem_DiskDrive;
        private DataRelation relationFK_Controller_DiskDrive;
        private DataRelation relationFK_RaidGroup_DiskDrive;
        private DataRelation relationFK_Shelf_DiskDrive;
        private DataRelation relationFK_Controller_Aggregate;
        private DataRelation relationFK_Aggregate_RaidGroup;
        private DataRelation relationFK_Shelf_ShelfModule;
        private DataRelation relationFK_Volume_Qtree;
        private DataRelation relationFK_Controller_Volume;
        private DataRelation relationFK_Aggregate_Volume;
        private DataRelation relationFK_Volume_Lun;
        private DataRelation relationFK_Qtree_Lun;
        private DataRelation relationFK_Controller_IGroup;
        private DataRelation relationFK_LunMapping_Lun;
        private DataRelation relationFK_IGroup_LunMapping;
        private DataRelation relationFK_Controller_Card;
        private DataRelation relationFK_StorageSystem_Stack;
        private DataRelation relationStack_Shelf;
        private DataRelation relationStorageSystem_Bridge;
        private DataRelation relationController_ShelfChannelMapping;
        private DataRelation relationController_Switch;
        public PortableModel() {
            this.BeginInit();
            this.InitClass();
            this.EndInit();
        }
        public StorageSystemDataTable StorageSystem { get { return this.tableStorageSystem; } }
        public ShelfDataTable Shelf { get { return this.tableShelf; } }
        public ControllerDataTable Controller { get { return this.tableController; } }
        public DiskDriveDataTable DiskDrive { get { return this.tableDiskDrive; } }
        public AggregateDataTable Aggregate { get { return this.tableAggregate; } }
        public RaidGroupDataTable RaidGroup { get { return this.tableRaidGroup; } }
        public DataManagerBasicsExtractDataTable DataManagerBasicsExtract { get { return this.tableDataManagerBasicsExtract; } }
        public ShelfModuleDataTable ShelfModule { get { return this.tableShelfModule; } }
        public QtreeDataTable Qtree { get { return this.tableQtree; } }
        public VolumeDataTable Volume { get { return this.tableVolume; } }
        public LunDataTable Lun { get { return this.tableLun; } }
        public IGroupDataTable IGroup { get { return this.tableIGroup; } }
        public LunMappingDataTable LunMapping { get { return this.tableLunMapping; } }
        public CardDataTable Card { get { return this.tableCard; } }
        public StackDataTable Stack { get { return this.tableStack; } }
        public SwitchDataTable Switch { get { return this.tableSwitch; } }
        public BridgeDataTable Bridge { get { return this.tableBridge; } }
        public ShelfChannelMappingDataTable ShelfChannelMapping { get { return this.tableShelfChannelMapping; } }
        public override DataSet Clone() {
            PortableModel cln = ((PortableModel)(base.Clone()));
            cln.InitVars();
            cln.SchemaSerializationMode = this.SchemaSerializationMode;
            return cln;
        }
        protected override bool ShouldSerializeTables() { return false; }
        protected override bool ShouldSerializeRelations() { return false; }
        internal void InitVars() { this.InitVars(true); }

        public partial class StorageSystemDataTable : TypedTableBase<StorageSystemRow> {
            private DataColumn columnStorageSystemId;
            private DataColumn columnDM_PlatformModelId;
            private DataColumn columnDM_OSId;
            private DataColumn columnImportedModel;
            private DataColumn columnImportedOperatingSystemVersion;
            private DataColumn columnImportedOSVersionType;
            private DataColumn columnIsImported;
            private DataColumn columnHasIOExpansionModule;
            private DataColumn columnIsFabricMetroCluster;
            private DataColumn columnIsStrechMetroCluster;
            public StorageSystemDataTable() {
                this.TableName = "StorageSystem";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            public DataColumn StorageSystemIdColumn { get { return this.columnStorageSystemId; } }
            public DataColumn DM_PlatformModelIdColumn { get { return this.columnDM_PlatformModelId; } }
            public DataColumn DM_OSIdColumn { get { return this.columnDM_OSId; } }
            public DataColumn ImportedModelColumn { get { return this.columnImportedModel; } }
            public DataColumn ImportedOperatingSystemVersionColumn { get { return this.columnImportedOperatingSystemVersion; } }
            public DataColumn ImportedOSVersionTypeColumn { get { return this.columnImportedOSVersionType; } }
            public DataColumn IsImportedColumn { get { return this.columnIsImported; } }
            public DataColumn HasIOExpansionModuleColumn { get { return this.columnHasIOExpansionModule; } }
            public DataColumn IsFabricMetroClusterColumn { get { return this.columnIsFabricMetroCluster; } }
            public DataColumn IsStrechMetroClusterColumn { get { return this.columnIsStrechMetroCluster; } }
            public int Count { get { return this.Rows.Count; } }
            public StorageSystemRow this[int index] { get { return ((StorageSystemRow)(this.Rows[index])); } }
            public void AddStorageSystemRow(StorageSystemRow row) { this.Rows.Add(row); }
            public StorageSystemRow FindByStorageSystemId(int StorageSystemId) { return ((StorageSystemRow)(this.Rows.Find(new object[] { StorageSystemId }))); }
            public override DataTable Clone() {
                StorageSystemDataTable cln = ((StorageSystemDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            protected override DataTable CreateInstance() { return new StorageSystemDataTable(); }
            internal void InitVars() {
                this.columnStorageSystemId = base.Columns["StorageSystemId"];
                this.columnDM_PlatformModelId = base.Columns["DM_PlatformModelId"];
                this.columnDM_OSId = base.Columns["DM_OSId"];
                this.columnImportedModel = base.Columns["ImportedModel"];
                this.columnImportedOperatingSystemVersion = base.Columns["ImportedOperatingSystemVersion"];
                this.columnImportedOSVersionType = base.Columns["ImportedOSVersionType"];
                this.columnIsImported = base.Columns["IsImported"];
                this.columnHasIOExpansionModule = base.Columns["HasIOExpansionModule"];
                this.columnIsFabricMetroCluster = base.Columns["IsFabricMetroCluster"];
                this.columnIsStrechMetroCluster = base.Columns["IsStrechMetroCluster"];
            }
            private void InitClass() {
                this.columnStorageSystemId = new DataColumn("StorageSystemId", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnStorageSystemId);
                this.columnDM_PlatformModelId = new DataColumn("DM_PlatformModelId", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnDM_PlatformModelId);
                this.columnDM_PlatformModelId.DefaultValue = ((int)(-1));
                this.columnDM_OSId = new DataColumn("DM_OSId", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnDM_OSId);
                this.columnDM_OSId.DefaultValue = ((int)(-1));
                this.columnImportedModel = new DataColumn("ImportedModel", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnImportedModel);
                this.columnImportedOperatingSystemVersion = new DataColumn("ImportedOperatingSystemVersion", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnImportedOperatingSystemVersion);
                this.columnImportedOSVersionType = new DataColumn("ImportedOSVersionType", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnImportedOSVersionType);
                this.columnIsImported = new DataColumn("IsImported", typeof(bool), null, MappingType.Element);
                base.Columns.Add(this.columnIsImported);
                this.columnIsImported.DefaultValue = ((bool)(false));
                this.columnHasIOExpansionModule = new DataColumn("HasIOExpansionModule", typeof(bool), null, MappingType.Element);
                base.Columns.Add(this.columnHasIOExpansionModule);
                this.columnHasIOExpansionModule.DefaultValue = ((bool)(false));
                this.columnIsFabricMetroCluster = new DataColumn("IsFabricMetroCluster", typeof(bool), null, MappingType.Element);
                base.Columns.Add(this.columnIsFabricMetroCluster);
                this.columnIsFabricMetroCluster.DefaultValue = ((bool)(false));
                this.columnIsStrechMetroCluster = new DataColumn("IsStrechMetroCluster", typeof(bool), null, MappingType.Element);
                base.Columns.Add(this.columnIsStrechMetroCluster);
                this.columnIsStrechMetroCluster.DefaultValue = ((bool)(false));
                this.Constraints.Add(new UniqueConstraint("Constraint1", new DataColumn[] {
                                this.columnStorageSystemId}, true));
                this.columnStorageSystemId.AutoIncrement = true;
                this.columnStorageSystemId.AutoIncrementSeed = 1;
                this.columnStorageSystemId.AllowDBNull = false;
                this.columnStorageSystemId.Unique = true;
            }
            public StorageSystemRow NewStorageSystemRow() { return ((StorageSystemRow)(this.NewRow())); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new StorageSystemRow(builder); }
            protected override global::System.Type GetRowType() { return typeof(StorageSystemRow); }
            public void RemoveStorageSystemRow(StorageSystemRow row) { this.Rows.Remove(row); }
        }

        public partial class ShelfDataTable : TypedTableBase<ShelfRow> {
            private DataColumn columnShelfId;
            private DataColumn columnStorageSystemId;
            private DataColumn columnStackId;
            private DataColumn columnDM_ShelfId;
            private DataColumn columnImportedModelIdentifier;
            private DataColumn columnImportedLocation;
            private DataColumn columnImportedModuleIdentifier;
            private DataColumn columnImportedSerialNumber;
            private DataColumn columnImportedFirmwareVersion;
            private DataColumn columnDriveSlotCount;
            private DataColumn columnImportedChannel;
            private DataColumn columnIsEmbedded;
            private DataColumn columnNumber;
            public ShelfDataTable() {
                this.TableName = "Shelf";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            public DataColumn ShelfIdColumn { get { return this.columnShelfId; } }
            public DataColumn StorageSystemIdColumn { get { return this.columnStorageSystemId; } }
            public DataColumn StackIdColumn { get { return this.columnStackId; } }
            public DataColumn DM_ShelfIdColumn { get { return this.columnDM_ShelfId; } }
            public DataColumn ImportedModelIdentifierColumn { get { return this.columnImportedModelIdentifier; } }
            public DataColumn ImportedLocationColumn { get { return this.columnImportedLocation; } }
            public DataColumn ImportedModuleIdentifierColumn { get { return this.columnImportedModuleIdentifier; } }
            public DataColumn ImportedSerialNumberColumn { get { return this.columnImportedSerialNumber; } }
            public DataColumn ImportedFirmwareVersionColumn { get { return this.columnImportedFirmwareVersion; } }
            public DataColumn DriveSlotCountColumn { get { return this.columnDriveSlotCount; } }
            public DataColumn ImportedChannelColumn { get { return this.columnImportedChannel; } }
            public DataColumn IsEmbeddedColumn { get { return this.columnIsEmbedded; } }
            public DataColumn NumberColumn { get { return this.columnNumber; } }
            public int Count { get { return this.Rows.Count; } }
            public ShelfRow this[int index] { get { return ((ShelfRow)(this.Rows[index])); } }
            public void AddShelfRow(ShelfRow row) { this.Rows.Add(row); }
            public ShelfRow FindByShelfId(int ShelfId) { return ((ShelfRow)(this.Rows.Find(new object[] { ShelfId }))); }
            public override DataTable Clone() {
                ShelfDataTable cln = ((ShelfDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            protected override DataTable CreateInstance() { return new ShelfDataTable(); }
            internal void InitVars() {
                this.columnShelfId = base.Columns["ShelfId"];
                this.columnStorageSystemId = base.Columns["StorageSystemId"];
                this.columnStackId = base.Columns["StackId"];
                this.columnDM_ShelfId = base.Columns["DM_ShelfId"];
                this.columnImportedModelIdentifier = base.Columns["ImportedModelIdentifier"];
                this.columnImportedLocation = base.Columns["ImportedLocation"];
                this.columnImportedModuleIdentifier = base.Columns["ImportedModuleIdentifier"];
                this.columnImportedSerialNumber = base.Columns["ImportedSerialNumber"];
                this.columnImportedFirmwareVersion = base.Columns["ImportedFirmwareVersion"];
                this.columnDriveSlotCount = base.Columns["DriveSlotCount"];
                this.columnImportedChannel = base.Columns["ImportedChannel"];
                this.columnIsEmbedded = base.Columns["IsEmbedded"];
                this.columnNumber = base.Columns["Number"];
            }
            private void InitClass() {
                this.columnShelfId = new DataColumn("ShelfId", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnShelfId);
                this.columnStorageSystemId = new DataColumn("StorageSystemId", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnStorageSystemId);
                this.columnStackId = new DataColumn("StackId", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnStackId);
                this.columnDM_ShelfId = new DataColumn("DM_ShelfId", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnDM_ShelfId);
                this.columnDM_ShelfId.DefaultValue = ((int)(-1));
                this.columnImportedModelIdentifier = new DataColumn("ImportedModelIdentifier", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnImportedModelIdentifier);
                this.columnImportedLocation = new DataColumn("ImportedLocation", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnImportedLocation);
                this.columnImportedModuleIdentifier = new DataColumn("ImportedModuleIdentifier", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnImportedModuleIdentifier);
                this.columnImportedSerialNumber = new DataColumn("ImportedSerialNumber", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnImportedSerialNumber);
                this.columnImportedFirmwareVersion = new DataColumn("ImportedFirmwareVersion", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnImportedFirmwareVersion);
                this.columnDriveSlotCount = new DataColumn("DriveSlotCount", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnDriveSlotCount);
                this.columnDriveSlotCount.DefaultValue = ((int)(0));
                this.columnImportedChannel = new DataColumn("ImportedChannel", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnImportedChannel);
                this.columnIsEmbedded = new DataColumn("IsEmbedded", typeof(bool), null, MappingType.Element);
                base.Columns.Add(this.columnIsEmbedded);
                this.columnIsEmbedded.DefaultValue = ((bool)(false));
                this.columnNumber = new DataColumn("Number", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnNumber);
                this.Constraints.Add(new UniqueConstraint("Constraint1", new DataColumn[] {
                                this.columnShelfId}, true));
                this.columnShelfId.AutoIncrement = true;
                this.columnShelfId.AutoIncrementSeed = 1;
                this.columnShelfId.AllowDBNull = false;
                this.columnShelfId.Unique = true;
            }
            public ShelfRow NewShelfRow() { return ((ShelfRow)(this.NewRow())); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new ShelfRow(builder); }
            protected override global::System.Type GetRowType() { return typeof(ShelfRow); }
            public void RemoveShelfRow(ShelfRow row) { this.Rows.Remove(row); }
        }

        public partial class ControllerDataTable : TypedTableBase<ControllerRow> {
            private DataColumn columnControllerId;
            private DataColumn columnStorageSystemId;
            private DataColumn columnName;
            private DataColumn columnImportedSerialNumber;
            private DataColumn columnImportedSystemID;
            private DataColumn columnCommaDelimitedLicenses;
            private DataColumn columnCommaDelimitedOptions;
            private DataColumn columnCommaDelimitedOnboardPortConfiguration;
            public ControllerDataTable() {
                this.TableName = "Controller";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            public DataColumn ControllerIdColumn { get { return this.columnControllerId; } }
            public DataColumn StorageSystemIdColumn { get { return this.columnStorageSystemId; } }
            public DataColumn NameColumn { get { return this.columnName; } }
            public DataColumn ImportedSerialNumberColumn { get { return this.columnImportedSerialNumber; } }
            public DataColumn ImportedSystemIDColumn { get { return this.columnImportedSystemID; } }
            public DataColumn CommaDelimitedLicensesColumn { get { return this.columnCommaDelimitedLicenses; } }
            public DataColumn CommaDelimitedOptionsColumn { get { return this.columnCommaDelimitedOptions; } }
            public DataColumn CommaDelimitedOnboardPortConfigurationColumn { get { return this.columnCommaDelimitedOnboardPortConfiguration; } }
            public int Count { get { return this.Rows.Count; } }
            public ControllerRow this[int index] { get { return ((ControllerRow)(this.Rows[index])); } }
            public void AddControllerRow(ControllerRow row) { this.Rows.Add(row); }
            public ControllerRow FindByControllerId(int ControllerId) { return ((ControllerRow)(this.Rows.Find(new object[] { ControllerId }))); }
            public override DataTable Clone() {
                ControllerDataTable cln = ((ControllerDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            protected override DataTable CreateInstance() { return new ControllerDataTable(); }
            internal void InitVars() {
                this.columnControllerId = base.Columns["ControllerId"];
                this.columnStorageSystemId = base.Columns["StorageSystemId"];
                this.columnName = base.Columns["Name"];
                this.columnImportedSerialNumber = base.Columns["ImportedSerialNumber"];
                this.columnImportedSystemID = base.Columns["ImportedSystemID"];
                this.columnCommaDelimitedLicenses = base.Columns["CommaDelimitedLicenses"];
                this.columnCommaDelimitedOptions = base.Columns["CommaDelimitedOptions"];
                this.columnCommaDelimitedOnboardPortConfiguration = base.Columns["CommaDelimitedOnboardPortConfiguration"];
            }
            private void InitClass() {
                this.columnControllerId = new DataColumn("ControllerId", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnControllerId);
                this.columnStorageSystemId = new DataColumn("StorageSystemId", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnStorageSystemId);
                this.columnName = new DataColumn("Name", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnName);
                this.columnImportedSerialNumber = new DataColumn("ImportedSerialNumber", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnImportedSerialNumber);
                this.columnImportedSystemID = new DataColumn("ImportedSystemID", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnImportedSystemID);
                this.columnCommaDelimitedLicenses = new DataColumn("CommaDelimitedLicenses", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnCommaDelimitedLicenses);
                this.columnCommaDelimitedOptions = new DataColumn("CommaDelimitedOptions", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnCommaDelimitedOptions);
                this.columnCommaDelimitedOnboardPortConfiguration = new DataColumn("CommaDelimitedOnboardPortConfiguration", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnCommaDelimitedOnboardPortConfiguration);
                this.Constraints.Add(new UniqueConstraint("Constraint1", new DataColumn[] {
                                this.columnControllerId}, true));
                this.columnControllerId.AutoIncrement = true;
                this.columnControllerId.AutoIncrementSeed = 1;
                this.columnControllerId.AllowDBNull = false;
                this.columnControllerId.Unique = true;
            }
            public ControllerRow NewControllerRow() { return ((ControllerRow)(this.NewRow())); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new ControllerRow(builder); }
            protected override global::System.Type GetRowType() { return typeof(ControllerRow); }
            public void RemoveControllerRow(ControllerRow row) { this.Rows.Remove(row); }
        }

        public partial class DiskDriveDataTable : TypedTableBase<DiskDriveRow> {
            private DataColumn columnDiskDriveId;
            private DataColumn columnStorageSystemId;
            private DataColumn columnOwningControllerId;
            private DataColumn columnRaidGroupId;
            private DataColumn columnShelfId;
            private DataColumn columnDM_DriveId;
            private DataColumn columnRole;
            private DataColumn columnImportedSerialNumber;
            private DataColumn columnImportedModelIdentifier;
            private DataColumn columnImportedDevice;
            private DataColumn columnShelfBay;
            private DataColumn columnImportedShelfNumber;
            private DataColumn columnImportedRightSizedCapacity_KiB;
            private DataColumn columnImportedPhysicalCapacity_KiB;
            private DataColumn columnImportedVendor;
            private DataColumn columnImportedDriveSpeed;
            private DataColumn columnPool;
            private DataColumn columnPositionInCarrier;
            public DiskDriveDataTable() {
                this.TableName = "DiskDrive";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            public DataColumn DiskDriveIdColumn { get { return this.columnDiskDriveId; } }
            public DataColumn StorageSystemIdColumn { get { return this.columnStorageSystemId; } }
            public DataColumn OwningControllerIdColumn { get { return this.columnOwningControllerId; } }
            public DataColumn RaidGroupIdColumn { get { return this.columnRaidGroupId; } }
            public DataColumn ShelfIdColumn { get { return this.columnShelfId; } }
            public DataColumn DM_DriveIdColumn { get { return this.columnDM_DriveId; } }
            public DataColumn RoleColumn { get { return this.columnRole; } }
            public DataColumn ImportedSerialNumberColumn { get { return this.columnImportedSerialNumber; } }
            public DataColumn ImportedModelIdentifierColumn { get { return this.columnImportedModelIdentifier; } }
            public DataColumn ImportedDeviceColumn { get { return this.columnImportedDevice; } }
            public DataColumn ShelfBayColumn { get { return this.columnShelfBay; } }
            public DataColumn ImportedShelfNumberColumn { get { return this.columnImportedShelfNumber; } }
            public DataColumn ImportedRightSizedCapacity_KiBColumn { get { return this.columnImportedRightSizedCapacity_KiB; } }
            public DataColumn ImportedPhysicalCapacity_KiBColumn { get { return this.columnImportedPhysicalCapacity_KiB; } }
            public DataColumn ImportedVendorColumn { get { return this.columnImportedVendor; } }
            public DataColumn ImportedDriveSpeedColumn { get { return this.columnImportedDriveSpeed; } }
            public DataColumn PoolColumn { get { return this.columnPool; } }
            public DataColumn PositionInCarrierColumn { get { return this.columnPositionInCarrier; } }
            public int Count { get { return this.Rows.Count; } }
            public DiskDriveRow this[int index] { get { return ((DiskDriveRow)(this.Rows[index])); } }
            public void AddDiskDriveRow(DiskDriveRow row) { this.Rows.Add(row); }
            public DiskDriveRow FindByDiskDriveId(int DiskDriveId) { return ((DiskDriveRow)(this.Rows.Find(new object[] { DiskDriveId }))); }
            public override DataTable Clone() {
                DiskDriveDataTable cln = ((DiskDriveDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            protected override DataTable CreateInstance() { return new DiskDriveDataTable(); }
            internal void InitVars() {
                this.columnDiskDriveId = base.Columns["DiskDriveId"];
                this.columnStorageSystemId = base.Columns["StorageSystemId"];
                this.columnOwningControllerId = base.Columns["OwningControllerId"];
                this.columnRaidGroupId = base.Columns["RaidGroupId"];
                this.columnShelfId = base.Columns["ShelfId"];
                this.columnDM_DriveId = base.Columns["DM_DriveId"];
                this.columnRole = base.Columns["Role"];
                this.columnImportedSerialNumber = base.Columns["ImportedSerialNumber"];
                this.columnImportedModelIdentifier = base.Columns["ImportedModelIdentifier"];
                this.columnImportedDevice = base.Columns["ImportedDevice"];
                this.columnShelfBay = base.Columns["ShelfBay"];
                this.columnImportedShelfNumber = base.Columns["ImportedShelfNumber"];
                this.columnImportedRightSizedCapacity_KiB = base.Columns["ImportedRightSizedCapacity_KiB"];
                this.columnImportedPhysicalCapacity_KiB = base.Columns["ImportedPhysicalCapacity_KiB"];
                this.columnImportedVendor = base.Columns["ImportedVendor"];
                this.columnImportedDriveSpeed = base.Columns["ImportedDriveSpeed"];
                this.columnPool = base.Columns["Pool"];
                this.columnPositionInCarrier = base.Columns["PositionInCarrier"];
            }
            private void InitClass() {
                this.columnDiskDriveId = new DataColumn("DiskDriveId", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnDiskDriveId);
                this.columnStorageSystemId = new DataColumn("StorageSystemId", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnStorageSystemId);
                this.columnOwningControllerId = new DataColumn("OwningControllerId", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnOwningControllerId);
                this.columnRaidGroupId = new DataColumn("RaidGroupId", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnRaidGroupId);
                this.columnShelfId = new DataColumn("ShelfId", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnShelfId);
                this.columnDM_DriveId = new DataColumn("DM_DriveId", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnDM_DriveId);
                this.columnDM_DriveId.DefaultValue = ((int)(-1));
                this.columnRole = new DataColumn("Role", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnRole);
                this.columnImportedSerialNumber = new DataColumn("ImportedSerialNumber", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnImportedSerialNumber);
                this.columnImportedModelIdentifier = new DataColumn("ImportedModelIdentifier", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnImportedModelIdentifier);
                this.columnImportedDevice = new DataColumn("ImportedDevice", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnImportedDevice);
                this.columnShelfBay = new DataColumn("ShelfBay", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnShelfBay);
                this.columnImportedShelfNumber = new DataColumn("ImportedShelfNumber", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnImportedShelfNumber);
                this.columnImportedRightSizedCapacity_KiB = new DataColumn("ImportedRightSizedCapacity_KiB", typeof(decimal), null, MappingType.Element);
                base.Columns.Add(this.columnImportedRightSizedCapacity_KiB);
                this.columnImportedRightSizedCapacity_KiB.DefaultValue = ((decimal)(0m));
                this.columnImportedPhysicalCapacity_KiB = new DataColumn("ImportedPhysicalCapacity_KiB", typeof(decimal), null, MappingType.Element);
                base.Columns.Add(this.columnImportedPhysicalCapacity_KiB);
                this.columnImportedPhysicalCapacity_KiB.DefaultValue = ((decimal)(0m));
                this.columnImportedVendor = new DataColumn("ImportedVendor", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnImportedVendor);
                this.columnImportedDriveSpeed = new DataColumn("ImportedDriveSpeed", typeof(decimal), null, MappingType.Element);
                base.Columns.Add(this.columnImportedDriveSpeed);
                this.columnImportedDriveSpeed.DefaultValue = ((decimal)(0m));
                this.columnPool = new DataColumn("Pool", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnPool);
                this.columnPositionInCarrier = new DataColumn("PositionInCarrier", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnPositionInCarrier);
                this.Constraints.Add(new UniqueConstraint("Constraint1", new DataColumn[] {
                                this.columnDiskDriveId}, true));
                this.columnDiskDriveId.AutoIncrement = true;
                this.columnDiskDriveId.AutoIncrementSeed = 1;
                this.columnDiskDriveId.AllowDBNull = false;
                this.columnDiskDriveId.Unique = true;
            }
            public DiskDriveRow NewDiskDriveRow() { return ((DiskDriveRow)(this.NewRow())); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new DiskDriveRow(builder); }
            protected override global::System.Type GetRowType() { return typeof(DiskDriveRow); }
            public void RemoveDiskDriveRow(DiskDriveRow row) { this.Rows.Remove(row); }
        }

        public partial class AggregateDataTable : TypedTableBase<AggregateRow> {
            private DataColumn columnAggregateId;
            private DataColumn columnControllerId;
            private DataColumn columnName;
            private DataColumn columnSnapReserve;
            private DataColumn columnCommaDelimitedOptions;
            private DataColumn columnCommaDelimitedStatus;
            private DataColumn columnSnapSched;
            private DataColumn columnAggregateType;
            private DataColumn columnIsTraditionalVolume;
            private DataColumn columnIsImported;
            private DataColumn columnEncodedConsumptionInformation;
            public AggregateDataTable() {
                this.TableName = "Aggregate";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            public DataColumn AggregateIdColumn { get { return this.columnAggregateId; } }
            public DataColumn ControllerIdColumn { get { return this.columnControllerId; } }
            public DataColumn NameColumn { get { return this.columnName; } }
            public DataColumn SnapReserveColumn { get { return this.columnSnapReserve; } }
            public DataColumn CommaDelimitedOptionsColumn { get { return this.columnCommaDelimitedOptions; } }
            public DataColumn CommaDelimitedStatusColumn { get { return this.columnCommaDelimitedStatus; } }
            public DataColumn SnapSchedColumn { get { return this.columnSnapSched; } }
            public DataColumn AggregateTypeColumn { get { return this.columnAggregateType; } }
            public DataColumn IsTraditionalVolumeColumn { get { return this.columnIsTraditionalVolume; } }
            public DataColumn IsImportedColumn { get { return this.columnIsImported; } }
            public DataColumn EncodedConsumptionInformationColumn { get { return this.columnEncodedConsumptionInformation; } }
            public int Count { get { return this.Rows.Count; } }
            public AggregateRow this[int index] { get { return ((AggregateRow)(this.Rows[index])); } }
            public void AddAggregateRow(AggregateRow row) { this.Rows.Add(row); }
            public AggregateRow FindByAggregateId(int AggregateId) { return ((AggregateRow)(this.Rows.Find(new object[] { AggregateId }))); }
            public override DataTable Clone() {
                AggregateDataTable cln = ((AggregateDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            protected override DataTable CreateInstance() { return new AggregateDataTable(); }
            internal void InitVars() {
                this.columnAggregateId = base.Columns["AggregateId"];
                this.columnControllerId = base.Columns["ControllerId"];
                this.columnName = base.Columns["Name"];
                this.columnSnapReserve = base.Columns["SnapReserve"];
                this.columnCommaDelimitedOptions = base.Columns["CommaDelimitedOptions"];
                this.columnCommaDelimitedStatus = base.Columns["CommaDelimitedStatus"];
                this.columnSnapSched = base.Columns["SnapSched"];
                this.columnAggregateType = base.Columns["AggregateType"];
                this.columnIsTraditionalVolume = base.Columns["IsTraditionalVolume"];
                this.columnIsImported = base.Columns["IsImported"];
                this.columnEncodedConsumptionInformation = base.Columns["EncodedConsumptionInformation"];
            }
            private void InitClass() {
                this.columnAggregateId = new DataColumn("AggregateId", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnAggregateId);
                this.columnControllerId = new DataColumn("ControllerId", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnControllerId);
                this.columnName = new DataColumn("Name", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnName);
                this.columnSnapReserve = new DataColumn("SnapReserve", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnSnapReserve);
                this.columnCommaDelimitedOptions = new DataColumn("CommaDelimitedOptions", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnCommaDelimitedOptions);
                this.columnCommaDelimitedStatus = new DataColumn("CommaDelimitedStatus", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnCommaDelimitedStatus);
                this.columnSnapSched = new DataColumn("SnapSched", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnSnapSched);
                this.columnAggregateType = new DataColumn("AggregateType", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnAggregateType);
                this.columnIsTraditionalVolume = new DataColumn("IsTraditionalVolume", typeof(bool), null, MappingType.Element);
                base.Columns.Add(this.columnIsTraditionalVolume);
                this.columnIsTraditionalVolume.DefaultValue = ((bool)(false));
                this.columnIsImported = new DataColumn("IsImported", typeof(bool), null, MappingType.Element);
                base.Columns.Add(this.columnIsImported);
                this.columnIsImported.DefaultValue = ((bool)(false));
                this.columnEncodedConsumptionInformation = new DataColumn("EncodedConsumptionInformation", typeof(ConsumptionInformation), null, MappingType.Element);
                base.Columns.Add(this.columnEncodedConsumptionInformation);
                this.Constraints.Add(new UniqueConstraint("Constraint1", new DataColumn[] {
                                this.columnAggregateId}, true));
                this.columnAggregateId.AutoIncrement = true;
                this.columnAggregateId.AutoIncrementSeed = 1;
                this.columnAggregateId.AllowDBNull = false;
                this.columnAggregateId.Unique = true;
            }
            public AggregateRow NewAggregateRow() { return ((AggregateRow)(this.NewRow())); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new AggregateRow(builder); }
            protected override global::System.Type GetRowType() { return typeof(AggregateRow); }
            public void RemoveAggregateRow(AggregateRow row) { this.Rows.Remove(row); }
        }

        public partial class RaidGroupDataTable : TypedTableBase<RaidGroupRow> {
            private DataColumn columnRaidGroupId;
            private DataColumn columnAggregateId;
            private DataColumn columnPlexNumber;
            private DataColumn columnRaidGroupNumber;
            public RaidGroupDataTable() {
                this.TableName = "RaidGroup";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            public DataColumn RaidGroupIdColumn { get { return this.columnRaidGroupId; } }
            public DataColumn AggregateIdColumn { get { return this.columnAggregateId; } }
            public DataColumn PlexNumberColumn { get { return this.columnPlexNumber; } }
            public DataColumn RaidGroupNumberColumn { get { return this.columnRaidGroupNumber; } }
            public int Count { get { return this.Rows.Count; } }
            public RaidGroupRow this[int index] { get { return ((RaidGroupRow)(this.Rows[index])); } }
            public void AddRaidGroupRow(RaidGroupRow row) { this.Rows.Add(row); }
            public RaidGroupRow FindByRaidGroupId(int RaidGroupId) { return ((RaidGroupRow)(this.Rows.Find(new object[] { RaidGroupId }))); }
            public override DataTable Clone() {
                RaidGroupDataTable cln = ((RaidGroupDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            protected override DataTable CreateInstance() { return new RaidGroupDataTable(); }
            internal void InitVars() {
                this.columnRaidGroupId = base.Columns["RaidGroupId"];
                this.columnAggregateId = base.Columns["AggregateId"];
                this.columnPlexNumber = base.Columns["PlexNumber"];
                this.columnRaidGroupNumber = base.Columns["RaidGroupNumber"];
            }
            private void InitClass() {
                this.columnRaidGroupId = new DataColumn("RaidGroupId", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnRaidGroupId);
                this.columnAggregateId = new DataColumn("AggregateId", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnAggregateId);
                this.columnPlexNumber = new DataColumn("PlexNumber", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnPlexNumber);
                this.columnRaidGroupNumber = new DataColumn("RaidGroupNumber", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnRaidGroupNumber);
                this.Constraints.Add(new UniqueConstraint("Constraint1", new DataColumn[] {
                                this.columnRaidGroupId}, true));
                this.columnRaidGroupId.AutoIncrement = true;
                this.columnRaidGroupId.AutoIncrementSeed = 1;
                this.columnRaidGroupId.AllowDBNull = false;
                this.columnRaidGroupId.Unique = true;
            }
            public RaidGroupRow NewRaidGroupRow() { return ((RaidGroupRow)(this.NewRow())); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new RaidGroupRow(builder); }
            protected override global::System.Type GetRowType() { return typeof(RaidGroupRow); }
            public void RemoveRaidGroupRow(RaidGroupRow row) { this.Rows.Remove(row); }
        }

        public partial class DataManagerBasicsExtractDataTable : TypedTableBase<DataManagerBasicsExtractRow> {
            private DataColumn columnDataManagerBasicsExtractId;
            public DataManagerBasicsExtractDataTable() {
                this.TableName = "DataManagerBasicsExtract";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            public DataColumn DataManagerBasicsExtractIdColumn { get { return this.columnDataManagerBasicsExtractId; } }
            public int Count { get { return this.Rows.Count; } }
            public DataManagerBasicsExtractRow this[int index] { get { return ((DataManagerBasicsExtractRow)(this.Rows[index])); } }
            public void AddDataManagerBasicsExtractRow(DataManagerBasicsExtractRow row) { this.Rows.Add(row); }
            public DataManagerBasicsExtractRow FindByDataManagerBasicsExtractId(int DataManagerBasicsExtractId) { return ((DataManagerBasicsExtractRow)(this.Rows.Find(new object[] { DataManagerBasicsExtractId }))); }
            public override DataTable Clone() {
                DataManagerBasicsExtractDataTable cln = ((DataManagerBasicsExtractDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            protected override DataTable CreateInstance() { return new DataManagerBasicsExtractDataTable(); }
            internal void InitVars() {
                this.columnDataManagerBasicsExtractId = base.Columns["DataManagerBasicsExtractId"];
            }
            private void InitClass() {
                this.columnDataManagerBasicsExtractId = new DataColumn("DataManagerBasicsExtractId", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnDataManagerBasicsExtractId);
                this.Constraints.Add(new UniqueConstraint("Constraint1", new DataColumn[] {
                                this.columnDataManagerBasicsExtractId}, true));
                this.columnDataManagerBasicsExtractId.AutoIncrement = true;
                this.columnDataManagerBasicsExtractId.AutoIncrementSeed = 1;
                this.columnDataManagerBasicsExtractId.AllowDBNull = false;
                this.columnDataManagerBasicsExtractId.Unique = true;
            }
            public DataManagerBasicsExtractRow NewDataManagerBasicsExtractRow() { return ((DataManagerBasicsExtractRow)(this.NewRow())); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new DataManagerBasicsExtractRow(builder); }
            protected override global::System.Type GetRowType() { return typeof(DataManagerBasicsExtractRow); }
            public void RemoveDataManagerBasicsExtractRow(DataManagerBasicsExtractRow row) { this.Rows.Remove(row); }
        }

        public partial class ShelfModuleDataTable : TypedTableBase<ShelfModuleRow> {
            private DataColumn columnShelfModuleId;
            private DataColumn columnShelfId;
            private DataColumn columnImportedSerialNumber;
            public ShelfModuleDataTable() {
                this.TableName = "ShelfModule";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            public DataColumn ShelfModuleIdColumn { get { return this.columnShelfModuleId; } }
            public DataColumn ShelfIdColumn { get { return this.columnShelfId; } }
            public DataColumn ImportedSerialNumberColumn { get { return this.columnImportedSerialNumber; } }
            public int Count { get { return this.Rows.Count; } }
            public ShelfModuleRow this[int index] { get { return ((ShelfModuleRow)(this.Rows[index])); } }
            public void AddShelfModuleRow(ShelfModuleRow row) { this.Rows.Add(row); }
            public ShelfModuleRow FindByShelfModuleId(int ShelfModuleId) { return ((ShelfModuleRow)(this.Rows.Find(new object[] { ShelfModuleId }))); }
            public override DataTable Clone() {
                ShelfModuleDataTable cln = ((ShelfModuleDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            protected override DataTable CreateInstance() { return new ShelfModuleDataTable(); }
            internal void InitVars() {
                this.columnShelfModuleId = base.Columns["ShelfModuleId"];
                this.columnShelfId = base.Columns["ShelfId"];
                this.columnImportedSerialNumber = base.Columns["ImportedSerialNumber"];
            }
            private void InitClass() {
                this.columnShelfModuleId = new DataColumn("ShelfModuleId", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnShelfModuleId);
                this.columnShelfId = new DataColumn("ShelfId", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnShelfId);
                this.columnImportedSerialNumber = new DataColumn("ImportedSerialNumber", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnImportedSerialNumber);
                this.Constraints.Add(new UniqueConstraint("Constraint1", new DataColumn[] {
                                this.columnShelfModuleId}, true));
                this.columnShelfModuleId.AutoIncrement = true;
                this.columnShelfModuleId.AutoIncrementSeed = 1;
                this.columnShelfModuleId.AllowDBNull = false;
                this.columnShelfModuleId.Unique = true;
            }
            public ShelfModuleRow NewShelfModuleRow() { return ((ShelfModuleRow)(this.NewRow())); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new ShelfModuleRow(builder); }
            protected override global::System.Type GetRowType() { return typeof(ShelfModuleRow); }
            public void RemoveShelfModuleRow(ShelfModuleRow row) { this.Rows.Remove(row); }
        }

        public partial class QtreeDataTable : TypedTableBase<QtreeRow> {
            private DataColumn columnQtreeId;
            private DataColumn columnVolumeId;
            private DataColumn columnName;
            private DataColumn columnSecurityStyle;
            public QtreeDataTable() {
                this.TableName = "Qtree";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            public DataColumn QtreeIdColumn { get { return this.columnQtreeId; } }
            public DataColumn VolumeIdColumn { get { return this.columnVolumeId; } }
            public DataColumn NameColumn { get { return this.columnName; } }
            public DataColumn SecurityStyleColumn { get { return this.columnSecurityStyle; } }
            public int Count { get { return this.Rows.Count; } }
            public QtreeRow this[int index] { get { return ((QtreeRow)(this.Rows[index])); } }
            public void AddQtreeRow(QtreeRow row) { this.Rows.Add(row); }
            public QtreeRow FindByQtreeId(int QtreeId) { return ((QtreeRow)(this.Rows.Find(new object[] { QtreeId }))); }
            public override DataTable Clone() {
                QtreeDataTable cln = ((QtreeDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            protected override DataTable CreateInstance() { return new QtreeDataTable(); }
            internal void InitVars() {
                this.columnQtreeId = base.Columns["QtreeId"];
                this.columnVolumeId = base.Columns["VolumeId"];
                this.columnName = base.Columns["Name"];
                this.columnSecurityStyle = base.Columns["SecurityStyle"];
            }
            private void InitClass() {
                this.columnQtreeId = new DataColumn("QtreeId", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnQtreeId);
                this.columnVolumeId = new DataColumn("VolumeId", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnVolumeId);
                this.columnName = new DataColumn("Name", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnName);
                this.columnSecurityStyle = new DataColumn("SecurityStyle", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnSecurityStyle);
                this.Constraints.Add(new UniqueConstraint("Constraint1", new DataColumn[] {
                                this.columnQtreeId}, true));
                this.columnQtreeId.AutoIncrement = true;
                this.columnQtreeId.AutoIncrementSeed = 1;
                this.columnQtreeId.AllowDBNull = false;
                this.columnQtreeId.Unique = true;
            }
            public QtreeRow NewQtreeRow() { return ((QtreeRow)(this.NewRow())); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new QtreeRow(builder); }
            protected override global::System.Type GetRowType() { return typeof(QtreeRow); }
            public void RemoveQtreeRow(QtreeRow row) { this.Rows.Remove(row); }
        }

        public partial class VolumeDataTable : TypedTableBase<VolumeRow> {
            private DataColumn columnVolumeId;
            private DataColumn columnControllerId;
            private DataColumn columnAggregateId;
            private DataColumn columnName;
            private DataColumn columnProvisionedSize_Bytes;
            private DataColumn columnSecurityStyle;
            private DataColumn columnCommaDelimitedOptions;
            private DataColumn columnCommaDelimitedStatus;
            private DataColumn columnCommaDelimitedVolAutoSizeSettings;
            private DataColumn columnCommaDelimitedSnapshotAutoDeleteSettings;
            private DataColumn columnSnapSched;
            private DataColumn columnSnapReserve_Pct;
            private DataColumn columnHasClone;
            private DataColumn columnEncodedConsumptionInformation;
            private DataColumn columnEncodedSnapShots;
            public VolumeDataTable() {
                this.TableName = "Volume";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            public DataColumn VolumeIdColumn { get { return this.columnVolumeId; } }
            public DataColumn ControllerIdColumn { get { return this.columnControllerId; } }
            public DataColumn AggregateIdColumn { get { return this.columnAggregateId; } }
            public DataColumn NameColumn { get { return this.columnName; } }
            public DataColumn ProvisionedSize_BytesColumn { get { return this.columnProvisionedSize_Bytes; } }
            public DataColumn SecurityStyleColumn { get { return this.columnSecurityStyle; } }
            public DataColumn CommaDelimitedOptionsColumn { get { return this.columnCommaDelimitedOptions; } }
            public DataColumn CommaDelimitedStatusColumn { get { return this.columnCommaDelimitedStatus; } }
            public DataColumn CommaDelimitedVolAutoSizeSettingsColumn { get { return this.columnCommaDelimitedVolAutoSizeSettings; } }
            public DataColumn CommaDelimitedSnapshotAutoDeleteSettingsColumn { get { return this.columnCommaDelimitedSnapshotAutoDeleteSettings; } }
            public DataColumn SnapSchedColumn { get { return this.columnSnapSched; } }
            public DataColumn SnapReserve_PctColumn { get { return this.columnSnapReserve_Pct; } }
            public DataColumn HasCloneColumn { get { return this.columnHasClone; } }
            public DataColumn EncodedConsumptionInformationColumn { get { return this.columnEncodedConsumptionInformation; } }
            public DataColumn EncodedSnapShotsColumn { get { return this.columnEncodedSnapShots; } }
            public int Count { get { return this.Rows.Count; } }
            public VolumeRow this[int index] { get { return ((VolumeRow)(this.Rows[index])); } }
            public void AddVolumeRow(VolumeRow row) { this.Rows.Add(row); }
            public VolumeRow FindByVolumeId(int VolumeId) { return ((VolumeRow)(this.Rows.Find(new object[] { VolumeId }))); }
            public override DataTable Clone() {
                VolumeDataTable cln = ((VolumeDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            protected override DataTable CreateInstance() { return new VolumeDataTable(); }
            internal void InitVars() {
                this.columnVolumeId = base.Columns["VolumeId"];
                this.columnControllerId = base.Columns["ControllerId"];
                this.columnAggregateId = base.Columns["AggregateId"];
                this.columnName = base.Columns["Name"];
                this.columnProvisionedSize_Bytes = base.Columns["ProvisionedSize_Bytes"];
                this.columnSecurityStyle = base.Columns["SecurityStyle"];
                this.columnCommaDelimitedOptions = base.Columns["CommaDelimitedOptions"];
                this.columnCommaDelimitedStatus = base.Columns["CommaDelimitedStatus"];
                this.columnCommaDelimitedVolAutoSizeSettings = base.Columns["CommaDelimitedVolAutoSizeSettings"];
                this.columnCommaDelimitedSnapshotAutoDeleteSettings = base.Columns["CommaDelimitedSnapshotAutoDeleteSettings"];
                this.columnSnapSched = base.Columns["SnapSched"];
                this.columnSnapReserve_Pct = base.Columns["SnapReserve_Pct"];
                this.columnHasClone = base.Columns["HasClone"];
                this.columnEncodedConsumptionInformation = base.Columns["EncodedConsumptionInformation"];
                this.columnEncodedSnapShots = base.Columns["EncodedSnapShots"];
            }
            private void InitClass() {
                this.columnVolumeId = new DataColumn("VolumeId", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnVolumeId);
                this.columnControllerId = new DataColumn("ControllerId", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnControllerId);
                this.columnAggregateId = new DataColumn("AggregateId", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnAggregateId);
                this.columnName = new DataColumn("Name", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnName);
                this.columnProvisionedSize_Bytes = new DataColumn("ProvisionedSize_Bytes", typeof(long), null, MappingType.Element);
                base.Columns.Add(this.columnProvisionedSize_Bytes);
                this.columnSecurityStyle = new DataColumn("SecurityStyle", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnSecurityStyle);
                this.columnCommaDelimitedOptions = new DataColumn("CommaDelimitedOptions", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnCommaDelimitedOptions);
                this.columnCommaDelimitedStatus = new DataColumn("CommaDelimitedStatus", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnCommaDelimitedStatus);
                this.columnCommaDelimitedVolAutoSizeSettings = new DataColumn("CommaDelimitedVolAutoSizeSettings", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnCommaDelimitedVolAutoSizeSettings);
                this.columnCommaDelimitedSnapshotAutoDeleteSettings = new DataColumn("CommaDelimitedSnapshotAutoDeleteSettings", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnCommaDelimitedSnapshotAutoDeleteSettings);
                this.columnSnapSched = new DataColumn("SnapSched", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnSnapSched);
                this.columnSnapReserve_Pct = new DataColumn("SnapReserve_Pct", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnSnapReserve_Pct);
                this.columnHasClone = new DataColumn("HasClone", typeof(bool), null, MappingType.Element);
                base.Columns.Add(this.columnHasClone);
                this.columnHasClone.DefaultValue = ((bool)(false));
                this.columnEncodedConsumptionInformation = new DataColumn("EncodedConsumptionInformation", typeof(ConsumptionInformation), null, MappingType.Element);
                base.Columns.Add(this.columnEncodedConsumptionInformation);
                this.columnEncodedSnapShots = new DataColumn("EncodedSnapShots", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnEncodedSnapShots);
                this.Constraints.Add(new UniqueConstraint("Constraint1", new DataColumn[] {
                                this.columnVolumeId}, true));
                this.columnVolumeId.AutoIncrement = true;
                this.columnVolumeId.AutoIncrementSeed = 1;
                this.columnVolumeId.AllowDBNull = false;
                this.columnVolumeId.Unique = true;
            }
            public VolumeRow NewVolumeRow() { return ((VolumeRow)(this.NewRow())); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new VolumeRow(builder); }
            protected override global::System.Type GetRowType() { return typeof(VolumeRow); }
            public void RemoveVolumeRow(VolumeRow row) { this.Rows.Remove(row); }
        }

        public partial class LunDataTable : TypedTableBase<LunRow> {
            private DataColumn columnLunId;
            private DataColumn columnVolumeId;
            private DataColumn columnQtreeId;
            private DataColumn columnFullPath;
            private DataColumn columnMultiProtocolType;
            private DataColumn columnSize_Bytes;
            private DataColumn columnSpaceReservationIsEnabled;
            public LunDataTable() {
                this.TableName = "Lun";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            public DataColumn LunIdColumn { get { return this.columnLunId; } }
            public DataColumn VolumeIdColumn { get { return this.columnVolumeId; } }
            public DataColumn QtreeIdColumn { get { return this.columnQtreeId; } }
            public DataColumn FullPathColumn { get { return this.columnFullPath; } }
            public DataColumn MultiProtocolTypeColumn { get { return this.columnMultiProtocolType; } }
            public DataColumn Size_BytesColumn { get { return this.columnSize_Bytes; } }
            public DataColumn SpaceReservationIsEnabledColumn { get { return this.columnSpaceReservationIsEnabled; } }
            public int Count { get { return this.Rows.Count; } }
            public LunRow this[int index] { get { return ((LunRow)(this.Rows[index])); } }
            public void AddLunRow(LunRow row) { this.Rows.Add(row); }
            public LunRow FindByLunId(int LunId) { return ((LunRow)(this.Rows.Find(new object[] { LunId }))); }
            public override DataTable Clone() {
                LunDataTable cln = ((LunDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            protected override DataTable CreateInstance() { return new LunDataTable(); }
            internal void InitVars() {
                this.columnLunId = base.Columns["LunId"];
                this.columnVolumeId = base.Columns["VolumeId"];
                this.columnQtreeId = base.Columns["QtreeId"];
                this.columnFullPath = base.Columns["FullPath"];
                this.columnMultiProtocolType = base.Columns["MultiProtocolType"];
                this.columnSize_Bytes = base.Columns["Size_Bytes"];
                this.columnSpaceReservationIsEnabled = base.Columns["SpaceReservationIsEnabled"];
            }
            private void InitClass() {
                this.columnLunId = new DataColumn("LunId", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnLunId);
                this.columnVolumeId = new DataColumn("VolumeId", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnVolumeId);
                this.columnQtreeId = new DataColumn("QtreeId", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnQtreeId);
                this.columnFullPath = new DataColumn("FullPath", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnFullPath);
                this.columnMultiProtocolType = new DataColumn("MultiProtocolType", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnMultiProtocolType);
                this.columnSize_Bytes = new DataColumn("Size_Bytes", typeof(long), null, MappingType.Element);
                base.Columns.Add(this.columnSize_Bytes);
                this.columnSpaceReservationIsEnabled = new DataColumn("SpaceReservationIsEnabled", typeof(bool), null, MappingType.Element);
                base.Columns.Add(this.columnSpaceReservationIsEnabled);
                this.columnSpaceReservationIsEnabled.DefaultValue = ((bool)(false));
                this.Constraints.Add(new UniqueConstraint("Constraint1", new DataColumn[] {
                                this.columnLunId}, true));
                this.columnLunId.AutoIncrement = true;
                this.columnLunId.AutoIncrementSeed = 1;
                this.columnLunId.AllowDBNull = false;
                this.columnLunId.Unique = true;
            }
            public LunRow NewLunRow() { return ((LunRow)(this.NewRow())); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new LunRow(builder); }
            protected override global::System.Type GetRowType() { return typeof(LunRow); }
            public void RemoveLunRow(LunRow row) { this.Rows.Remove(row); }
        }

        public partial class IGroupDataTable : TypedTableBase<IGroupRow> {
            private DataColumn columnIGroupId;
            private DataColumn columnControllerId;
            private DataColumn columnName;
            private DataColumn columnOSType;
            private DataColumn columnProtocol;
            private DataColumn columnSpaceDelimitedMemberList;
            public IGroupDataTable() {
                this.TableName = "IGroup";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            public DataColumn IGroupIdColumn { get { return this.columnIGroupId; } }
            public DataColumn ControllerIdColumn { get { return this.columnControllerId; } }
            public DataColumn NameColumn { get { return this.columnName; } }
            public DataColumn OSTypeColumn { get { return this.columnOSType; } }
            public DataColumn ProtocolColumn { get { return this.columnProtocol; } }
            public DataColumn SpaceDelimitedMemberListColumn { get { return this.columnSpaceDelimitedMemberList; } }
            public int Count { get { return this.Rows.Count; } }
            public IGroupRow this[int index] { get { return ((IGroupRow)(this.Rows[index])); } }
            public void AddIGroupRow(IGroupRow row) { this.Rows.Add(row); }
            public IGroupRow FindByIGroupId(int IGroupId) { return ((IGroupRow)(this.Rows.Find(new object[] { IGroupId }))); }
            public override DataTable Clone() {
                IGroupDataTable cln = ((IGroupDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            protected override DataTable CreateInstance() { return new IGroupDataTable(); }
            internal void InitVars() {
                this.columnIGroupId = base.Columns["IGroupId"];
                this.columnControllerId = base.Columns["ControllerId"];
                this.columnName = base.Columns["Name"];
                this.columnOSType = base.Columns["OSType"];
                this.columnProtocol = base.Columns["Protocol"];
                this.columnSpaceDelimitedMemberList = base.Columns["SpaceDelimitedMemberList"];
            }
            private void InitClass() {
                this.columnIGroupId = new DataColumn("IGroupId", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnIGroupId);
                this.columnControllerId = new DataColumn("ControllerId", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnControllerId);
                this.columnName = new DataColumn("Name", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnName);
                this.columnOSType = new DataColumn("OSType", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnOSType);
                this.columnProtocol = new DataColumn("Protocol", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnProtocol);
                this.columnSpaceDelimitedMemberList = new DataColumn("SpaceDelimitedMemberList", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnSpaceDelimitedMemberList);
                this.Constraints.Add(new UniqueConstraint("Constraint1", new DataColumn[] {
                                this.columnIGroupId}, true));
                this.columnIGroupId.AutoIncrement = true;
                this.columnIGroupId.AutoIncrementSeed = 1;
                this.columnIGroupId.AllowDBNull = false;
                this.columnIGroupId.Unique = true;
            }
            public IGroupRow NewIGroupRow() { return ((IGroupRow)(this.NewRow())); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new IGroupRow(builder); }
            protected override global::System.Type GetRowType() { return typeof(IGroupRow); }
            public void RemoveIGroupRow(IGroupRow row) { this.Rows.Remove(row); }
        }

        public partial class LunMappingDataTable : TypedTableBase<LunMappingRow> {
            private DataColumn columnLunMappingId;
            private DataColumn columnLunId;
            private DataColumn columnIGroupId;
            private DataColumn columnAddress;
            public LunMappingDataTable() {
                this.TableName = "LunMapping";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            public DataColumn LunMappingIdColumn { get { return this.columnLunMappingId; } }
            public DataColumn LunIdColumn { get { return this.columnLunId; } }
            public DataColumn IGroupIdColumn { get { return this.columnIGroupId; } }
            public DataColumn AddressColumn { get { return this.columnAddress; } }
            public int Count { get { return this.Rows.Count; } }
            public LunMappingRow this[int index] { get { return ((LunMappingRow)(this.Rows[index])); } }
            public void AddLunMappingRow(LunMappingRow row) { this.Rows.Add(row); }
            public LunMappingRow FindByLunMappingId(int LunMappingId) { return ((LunMappingRow)(this.Rows.Find(new object[] { LunMappingId }))); }
            public override DataTable Clone() {
                LunMappingDataTable cln = ((LunMappingDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            protected override DataTable CreateInstance() { return new LunMappingDataTable(); }
            internal void InitVars() {
                this.columnLunMappingId = base.Columns["LunMappingId"];
                this.columnLunId = base.Columns["LunId"];
                this.columnIGroupId = base.Columns["IGroupId"];
                this.columnAddress = base.Columns["Address"];
            }
            private void InitClass() {
                this.columnLunMappingId = new DataColumn("LunMappingId", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnLunMappingId);
                this.columnLunId = new DataColumn("LunId", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnLunId);
                this.columnIGroupId = new DataColumn("IGroupId", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnIGroupId);
                this.columnAddress = new DataColumn("Address", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnAddress);
                this.Constraints.Add(new UniqueConstraint("Constraint1", new DataColumn[] {
                                this.columnLunMappingId}, true));
                this.columnLunMappingId.AutoIncrement = true;
                this.columnLunMappingId.AutoIncrementSeed = 1;
                this.columnLunMappingId.AllowDBNull = false;
                this.columnLunMappingId.Unique = true;
            }
            public LunMappingRow NewLunMappingRow() { return ((LunMappingRow)(this.NewRow())); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new LunMappingRow(builder); }
            protected override global::System.Type GetRowType() { return typeof(LunMappingRow); }
            public void RemoveLunMappingRow(LunMappingRow row) { this.Rows.Remove(row); }
        }

        public partial class CardDataTable : TypedTableBase<CardRow> {
            private DataColumn columnCardId;
            private DataColumn columnControllerId;
            private DataColumn columnSlot;
            private DataColumn columnPartNumberMask;
            public CardDataTable() {
                this.TableName = "Card";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            public DataColumn CardIdColumn { get { return this.columnCardId; } }
            public DataColumn ControllerIdColumn { get { return this.columnControllerId; } }
            public DataColumn SlotColumn { get { return this.columnSlot; } }
            public DataColumn PartNumberMaskColumn { get { return this.columnPartNumberMask; } }
            public int Count { get { return this.Rows.Count; } }
            public CardRow this[int index] { get { return ((CardRow)(this.Rows[index])); } }
            public void AddCardRow(CardRow row) { this.Rows.Add(row); }
            public CardRow FindByCardId(int CardId) { return ((CardRow)(this.Rows.Find(new object[] { CardId }))); }
            public override DataTable Clone() {
                CardDataTable cln = ((CardDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            protected override DataTable CreateInstance() { return new CardDataTable(); }
            internal void InitVars() {
                this.columnCardId = base.Columns["CardId"];
                this.columnControllerId = base.Columns["ControllerId"];
                this.columnSlot = base.Columns["Slot"];
                this.columnPartNumberMask = base.Columns["PartNumberMask"];
            }
            private void InitClass() {
                this.columnCardId = new DataColumn("CardId", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnCardId);
                this.columnControllerId = new DataColumn("ControllerId", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnControllerId);
                this.columnSlot = new DataColumn("Slot", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnSlot);
                this.columnPartNumberMask = new DataColumn("PartNumberMask", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnPartNumberMask);
                this.Constraints.Add(new UniqueConstraint("Constraint1", new DataColumn[] {
                                this.columnCardId}, true));
                this.columnCardId.AutoIncrement = true;
                this.columnCardId.AutoIncrementSeed = 1;
                this.columnCardId.AllowDBNull = false;
                this.columnCardId.Unique = true;
            }
            public CardRow NewCardRow() { return ((CardRow)(this.NewRow())); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new CardRow(builder); }
            protected override global::System.Type GetRowType() { return typeof(CardRow); }
            public void RemoveCardRow(CardRow row) { this.Rows.Remove(row); }
        }

        public partial class StackDataTable : TypedTableBase<StackRow> {
            private DataColumn columnStackId;
            private DataColumn columnStorageSystemId;
            public StackDataTable() {
                this.TableName = "Stack";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            public DataColumn StackIdColumn { get { return this.columnStackId; } }
            public DataColumn StorageSystemIdColumn { get { return this.columnStorageSystemId; } }
            public int Count { get { return this.Rows.Count; } }
            public StackRow this[int index] { get { return ((StackRow)(this.Rows[index])); } }
            public void AddStackRow(StackRow row) { this.Rows.Add(row); }
            public StackRow FindByStackId(int StackId) { return ((StackRow)(this.Rows.Find(new object[] { StackId }))); }
            public override DataTable Clone() {
                StackDataTable cln = ((StackDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            protected override DataTable CreateInstance() { return new StackDataTable(); }
            internal void InitVars() {
                this.columnStackId = base.Columns["StackId"];
                this.columnStorageSystemId = base.Columns["StorageSystemId"];
            }
            private void InitClass() {
                this.columnStackId = new DataColumn("StackId", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnStackId);
                this.columnStorageSystemId = new DataColumn("StorageSystemId", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnStorageSystemId);
                this.Constraints.Add(new UniqueConstraint("Constraint1", new DataColumn[] {
                                this.columnStackId}, true));
                this.columnStackId.AutoIncrement = true;
                this.columnStackId.AutoIncrementSeed = 1;
                this.columnStackId.AllowDBNull = false;
                this.columnStackId.Unique = true;
            }
            public StackRow NewStackRow() { return ((StackRow)(this.NewRow())); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new StackRow(builder); }
            protected override global::System.Type GetRowType() { return typeof(StackRow); }
            public void RemoveStackRow(StackRow row) { this.Rows.Remove(row); }
        }

        public partial class SwitchDataTable : TypedTableBase<SwitchRow> {
            private DataColumn columnSwitchId;
            private DataColumn columnControllerId;
            private DataColumn columnName;
            private DataColumn columnPorts;
            public SwitchDataTable() {
                this.TableName = "Switch";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            public DataColumn SwitchIdColumn { get { return this.columnSwitchId; } }
            public DataColumn ControllerIdColumn { get { return this.columnControllerId; } }
            public DataColumn NameColumn { get { return this.columnName; } }
            public DataColumn PortsColumn { get { return this.columnPorts; } }
            public int Count { get { return this.Rows.Count; } }
            public SwitchRow this[int index] { get { return ((SwitchRow)(this.Rows[index])); } }
            public void AddSwitchRow(SwitchRow row) { this.Rows.Add(row); }
            public SwitchRow FindBySwitchId(int SwitchId) { return ((SwitchRow)(this.Rows.Find(new object[] { SwitchId }))); }
            public override DataTable Clone() {
                SwitchDataTable cln = ((SwitchDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            protected override DataTable CreateInstance() { return new SwitchDataTable(); }
            internal void InitVars() {
                this.columnSwitchId = base.Columns["SwitchId"];
                this.columnControllerId = base.Columns["ControllerId"];
                this.columnName = base.Columns["Name"];
                this.columnPorts = base.Columns["Ports"];
            }
            private void InitClass() {
                this.columnSwitchId = new DataColumn("SwitchId", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnSwitchId);
                this.columnControllerId = new DataColumn("ControllerId", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnControllerId);
                this.columnName = new DataColumn("Name", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnName);
                this.columnPorts = new DataColumn("Ports", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnPorts);
                this.Constraints.Add(new UniqueConstraint("Constraint1", new DataColumn[] {
                                this.columnSwitchId}, true));
                this.columnSwitchId.AutoIncrement = true;
                this.columnSwitchId.AutoIncrementSeed = 1;
                this.columnSwitchId.AllowDBNull = false;
                this.columnSwitchId.Unique = true;
            }
            public SwitchRow NewSwitchRow() { return ((SwitchRow)(this.NewRow())); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new SwitchRow(builder); }
            protected override global::System.Type GetRowType() { return typeof(SwitchRow); }
            public void RemoveSwitchRow(SwitchRow row) { this.Rows.Remove(row); }
        }

        public partial class BridgeDataTable : TypedTableBase<BridgeRow> {
            private DataColumn columnBridgeId;
            private DataColumn columnStorageSystemId;
            private DataColumn columnSerialNumber;
            private DataColumn columnConnectedToSwitch;
            private DataColumn columnSwitchPort;
            private DataColumn columnPorts;
            public BridgeDataTable() {
                this.TableName = "Bridge";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            public DataColumn BridgeIdColumn { get { return this.columnBridgeId; } }
            public DataColumn StorageSystemIdColumn { get { return this.columnStorageSystemId; } }
            public DataColumn SerialNumberColumn { get { return this.columnSerialNumber; } }
            public DataColumn ConnectedToSwitchColumn { get { return this.columnConnectedToSwitch; } }
            public DataColumn SwitchPortColumn { get { return this.columnSwitchPort; } }
            public DataColumn PortsColumn { get { return this.columnPorts; } }
            public int Count { get { return this.Rows.Count; } }
            public BridgeRow this[int index] { get { return ((BridgeRow)(this.Rows[index])); } }
            public void AddBridgeRow(BridgeRow row) { this.Rows.Add(row); }
            public BridgeRow FindByBridgeId(int BridgeId) { return ((BridgeRow)(this.Rows.Find(new object[] { BridgeId }))); }
            public override DataTable Clone() {
                BridgeDataTable cln = ((BridgeDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            protected override DataTable CreateInstance() { return new BridgeDataTable(); }
            internal void InitVars() {
                this.columnBridgeId = base.Columns["BridgeId"];
                this.columnStorageSystemId = base.Columns["StorageSystemId"];
                this.columnSerialNumber = base.Columns["SerialNumber"];
                this.columnConnectedToSwitch = base.Columns["ConnectedToSwitch"];
                this.columnSwitchPort = base.Columns["SwitchPort"];
                this.columnPorts = base.Columns["Ports"];
            }
            private void InitClass() {
                this.columnBridgeId = new DataColumn("BridgeId", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnBridgeId);
                this.columnStorageSystemId = new DataColumn("StorageSystemId", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnStorageSystemId);
                this.columnSerialNumber = new DataColumn("SerialNumber", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnSerialNumber);
                this.columnConnectedToSwitch = new DataColumn("ConnectedToSwitch", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnConnectedToSwitch);
                this.columnSwitchPort = new DataColumn("SwitchPort", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnSwitchPort);
                this.columnPorts = new DataColumn("Ports", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnPorts);
                this.Constraints.Add(new UniqueConstraint("Constraint1", new DataColumn[] {
                                this.columnBridgeId}, true));
                this.columnBridgeId.AutoIncrement = true;
                this.columnBridgeId.AutoIncrementSeed = 1;
                this.columnBridgeId.AllowDBNull = false;
                this.columnBridgeId.Unique = true;
            }
            public BridgeRow NewBridgeRow() { return ((BridgeRow)(this.NewRow())); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new BridgeRow(builder); }
            protected override global::System.Type GetRowType() { return typeof(BridgeRow); }
            public void RemoveBridgeRow(BridgeRow row) { this.Rows.Remove(row); }
        }

        public partial class ShelfChannelMappingDataTable : TypedTableBase<ShelfChannelMappingRow> {
            private DataColumn columnShelfChannelMappingId;
            private DataColumn columnControllerId;
            private DataColumn columnChannel;
            private DataColumn columnShelfNumber;
            private DataColumn columnImportedModule;
            public ShelfChannelMappingDataTable() {
                this.TableName = "ShelfChannelMapping";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            public DataColumn ShelfChannelMappingIdColumn { get { return this.columnShelfChannelMappingId; } }
            public DataColumn ControllerIdColumn { get { return this.columnControllerId; } }
            public DataColumn ChannelColumn { get { return this.columnChannel; } }
            public DataColumn ShelfNumberColumn { get { return this.columnShelfNumber; } }
            public DataColumn ImportedModuleColumn { get { return this.columnImportedModule; } }
            public int Count { get { return this.Rows.Count; } }
            public ShelfChannelMappingRow this[int index] { get { return ((ShelfChannelMappingRow)(this.Rows[index])); } }
            public void AddShelfChannelMappingRow(ShelfChannelMappingRow row) { this.Rows.Add(row); }
            public ShelfChannelMappingRow FindByShelfChannelMappingId(int ShelfChannelMappingId) { return ((ShelfChannelMappingRow)(this.Rows.Find(new object[] { ShelfChannelMappingId }))); }
            public override DataTable Clone() {
                ShelfChannelMappingDataTable cln = ((ShelfChannelMappingDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            protected override DataTable CreateInstance() { return new ShelfChannelMappingDataTable(); }
            internal void InitVars() {
                this.columnShelfChannelMappingId = base.Columns["ShelfChannelMappingId"];
                this.columnControllerId = base.Columns["ControllerId"];
                this.columnChannel = base.Columns["Channel"];
                this.columnShelfNumber = base.Columns["ShelfNumber"];
                this.columnImportedModule = base.Columns["ImportedModule"];
            }
            private void InitClass() {
                this.columnShelfChannelMappingId = new DataColumn("ShelfChannelMappingId", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnShelfChannelMappingId);
                this.columnControllerId = new DataColumn("ControllerId", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnControllerId);
                this.columnChannel = new DataColumn("Channel", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnChannel);
                this.columnShelfNumber = new DataColumn("ShelfNumber", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnShelfNumber);
                this.columnImportedModule = new DataColumn("ImportedModule", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnImportedModule);
                this.Constraints.Add(new UniqueConstraint("Constraint1", new DataColumn[] {
                                this.columnShelfChannelMappingId}, true));
                this.columnShelfChannelMappingId.AutoIncrement = true;
                this.columnShelfChannelMappingId.AutoIncrementSeed = 1;
                this.columnShelfChannelMappingId.AllowDBNull = false;
                this.columnShelfChannelMappingId.Unique = true;
            }
            public ShelfChannelMappingRow NewShelfChannelMappingRow() { return ((ShelfChannelMappingRow)(this.NewRow())); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new ShelfChannelMappingRow(builder); }
            protected override global::System.Type GetRowType() { return typeof(ShelfChannelMappingRow); }
            public void RemoveShelfChannelMappingRow(ShelfChannelMappingRow row) { this.Rows.Remove(row); }
        }

        public partial class StorageSystemRow : DataRow {
            private StorageSystemDataTable tableStorageSystem;
            internal StorageSystemRow(DataRowBuilder rb) : base(rb) { this.tableStorageSystem = ((StorageSystemDataTable)(this.Table)); }
            public int StorageSystemId {
                get { return ((int)(this[this.tableStorageSystem.StorageSystemIdColumn])); }
                set { this[this.tableStorageSystem.StorageSystemIdColumn] = value; }
            }
            public int DM_PlatformModelId {
                get { try { return ((int)(this[this.tableStorageSystem.DM_PlatformModelIdColumn])); } catch (global::System.InvalidCastException e) { throw new StrongTypingException("The value for column \'DM_PlatformModelId\' in table \'StorageSystem\' is DBNull.", e); } }
                set { this[this.tableStorageSystem.DM_PlatformModelIdColumn] = value; }
            }
            public int DM_OSId {
                get { try { return ((int)(this[this.tableStorageSystem.DM_OSIdColumn])); } catch (global::System.InvalidCastException e) { throw new StrongTypingException("The value for column \'DM_OSId\' in table \'StorageSystem\' is DBNull.", e); } }
                set { this[this.tableStorageSystem.DM_OSIdColumn] = value; }
            }
            public string ImportedModel {
                get { return this.IsImportedModelNull() ? null : ((string)(this[this.tableStorageSystem.ImportedModelColumn])); }
                set { this[this.tableStorageSystem.ImportedModelColumn] = value; }
            }
            public string ImportedOperatingSystemVersion {
                get { return this.IsImportedOperatingSystemVersionNull() ? null : ((string)(this[this.tableStorageSystem.ImportedOperatingSystemVersionColumn])); }
                set { this[this.tableStorageSystem.ImportedOperatingSystemVersionColumn] = value; }
            }
            public string ImportedOSVersionType {
                get { return this.IsImportedOSVersionTypeNull() ? null : ((string)(this[this.tableStorageSystem.ImportedOSVersionTypeColumn])); }
                set { this[this.tableStorageSystem.ImportedOSVersionTypeColumn] = value; }
            }
            public bool IsImported {
                get { try { return ((bool)(this[this.tableStorageSystem.IsImportedColumn])); } catch (global::System.InvalidCastException e) { throw new StrongTypingException("The value for column \'IsImported\' in table \'StorageSystem\' is DBNull.", e); } }
                set { this[this.tableStorageSystem.IsImportedColumn] = value; }
            }
            public bool HasIOExpansionModule {
                get { try { return ((bool)(this[this.tableStorageSystem.HasIOExpansionModuleColumn])); } catch (global::System.InvalidCastException e) { throw new StrongTypingException("The value for column \'HasIOExpansionModule\' in table \'StorageSystem\' is DBNull.", e); } }
                set { this[this.tableStorageSystem.HasIOExpansionModuleColumn] = value; }
            }
            public bool IsFabricMetroCluster {
                get { try { return ((bool)(this[this.tableStorageSystem.IsFabricMetroClusterColumn])); } catch (global::System.InvalidCastException e) { throw new StrongTypingException("The value for column \'IsFabricMetroCluster\' in table \'StorageSystem\' is DBNull.", e); } }
                set { this[this.tableStorageSystem.IsFabricMetroClusterColumn] = value; }
            }
            public bool IsStrechMetroCluster {
                get { try { return ((bool)(this[this.tableStorageSystem.IsStrechMetroClusterColumn])); } catch (global::System.InvalidCastException e) { throw new StrongTypingException("The value for column \'IsStrechMetroCluster\' in table \'StorageSystem\' is DBNull.", e); } }
                set { this[this.tableStorageSystem.IsStrechMetroClusterColumn] = value; }
            }
            public bool IsDM_PlatformModelIdNull() { return this.IsNull(this.tableStorageSystem.DM_PlatformModelIdColumn); }
            public void SetDM_PlatformModelIdNull() { this[this.tableStorageSystem.DM_PlatformModelIdColumn] = global::System.Convert.DBNull; }
            public bool IsDM_OSIdNull() { return this.IsNull(this.tableStorageSystem.DM_OSIdColumn); }
            public void SetDM_OSIdNull() { this[this.tableStorageSystem.DM_OSIdColumn] = global::System.Convert.DBNull; }
            public bool IsImportedModelNull() { return this.IsNull(this.tableStorageSystem.ImportedModelColumn); }
            public void SetImportedModelNull() { this[this.tableStorageSystem.ImportedModelColumn] = global::System.Convert.DBNull; }
            public bool IsImportedOperatingSystemVersionNull() { return this.IsNull(this.tableStorageSystem.ImportedOperatingSystemVersionColumn); }
            public void SetImportedOperatingSystemVersionNull() { this[this.tableStorageSystem.ImportedOperatingSystemVersionColumn] = global::System.Convert.DBNull; }
            public bool IsImportedOSVersionTypeNull() { return this.IsNull(this.tableStorageSystem.ImportedOSVersionTypeColumn); }
            public void SetImportedOSVersionTypeNull() { this[this.tableStorageSystem.ImportedOSVersionTypeColumn] = global::System.Convert.DBNull; }
            public bool IsIsImportedNull() { return this.IsNull(this.tableStorageSystem.IsImportedColumn); }
            public void SetIsImportedNull() { this[this.tableStorageSystem.IsImportedColumn] = global::System.Convert.DBNull; }
            public bool IsHasIOExpansionModuleNull() { return this.IsNull(this.tableStorageSystem.HasIOExpansionModuleColumn); }
            public void SetHasIOExpansionModuleNull() { this[this.tableStorageSystem.HasIOExpansionModuleColumn] = global::System.Convert.DBNull; }
            public bool IsIsFabricMetroClusterNull() { return this.IsNull(this.tableStorageSystem.IsFabricMetroClusterColumn); }
            public void SetIsFabricMetroClusterNull() { this[this.tableStorageSystem.IsFabricMetroClusterColumn] = global::System.Convert.DBNull; }
            public bool IsIsStrechMetroClusterNull() { return this.IsNull(this.tableStorageSystem.IsStrechMetroClusterColumn); }
            public void SetIsStrechMetroClusterNull() { this[this.tableStorageSystem.IsStrechMetroClusterColumn] = global::System.Convert.DBNull; }
            public ShelfRow[] GetShelfRows() {
                if ((this.Table.ChildRelations["FK_StorageSystem_Shelf"] == null)) { return new ShelfRow[0]; }
                return ((ShelfRow[])(base.GetChildRows(this.Table.ChildRelations["FK_StorageSystem_Shelf"])));
            }
            public ControllerRow[] GetControllerRows() {
                if ((this.Table.ChildRelations["FK_StorageSystem_Controller"] == null)) { return new ControllerRow[0]; }
                return ((ControllerRow[])(base.GetChildRows(this.Table.ChildRelations["FK_StorageSystem_Controller"])));
            }
            public DiskDriveRow[] GetDiskDriveRows() {
                if ((this.Table.ChildRelations["FK_StorageSystem_DiskDrive"] == null)) { return new DiskDriveRow[0]; }
                return ((DiskDriveRow[])(base.GetChildRows(this.Table.ChildRelations["FK_StorageSystem_DiskDrive"])));
            }
            public StackRow[] GetStackRows() {
                if ((this.Table.ChildRelations["FK_StorageSystem_Stack"] == null)) { return new StackRow[0]; }
                return ((StackRow[])(base.GetChildRows(this.Table.ChildRelations["FK_StorageSystem_Stack"])));
            }
            public BridgeRow[] GetBridgeRows() {
                if ((this.Table.ChildRelations["StorageSystem_Bridge"] == null)) { return new BridgeRow[0]; }
                return ((BridgeRow[])(base.GetChildRows(this.Table.ChildRelations["StorageSystem_Bridge"])));
            }
        }

        public partial class ShelfRow : DataRow {
            private ShelfDataTable tableShelf;
            internal ShelfRow(DataRowBuilder rb) : base(rb) { this.tableShelf = ((ShelfDataTable)(this.Table)); }
            public int ShelfId {
                get { return ((int)(this[this.tableShelf.ShelfIdColumn])); }
                set { this[this.tableShelf.ShelfIdColumn] = value; }
            }
            public int StorageSystemId {
                get { try { return ((int)(this[this.tableShelf.StorageSystemIdColumn])); } catch (global::System.InvalidCastException e) { throw new StrongTypingException("The value for column \'StorageSystemId\' in table \'Shelf\' is DBNull.", e); } }
                set { this[this.tableShelf.StorageSystemIdColumn] = value; }
            }
            public int StackId {
                get { try { return ((int)(this[this.tableShelf.StackIdColumn])); } catch (global::System.InvalidCastException e) { throw new StrongTypingException("The value for column \'StackId\' in table \'Shelf\' is DBNull.", e); } }
                set { this[this.tableShelf.StackIdColumn] = value; }
            }
            public int DM_ShelfId {
                get { try { return ((int)(this[this.tableShelf.DM_ShelfIdColumn])); } catch (global::System.InvalidCastException e) { throw new StrongTypingException("The value for column \'DM_ShelfId\' in table \'Shelf\' is DBNull.", e); } }
                set { this[this.tableShelf.DM_ShelfIdColumn] = value; }
            }
            public string ImportedModelIdentifier {
                get { return this.IsImportedModelIdentifierNull() ? null : ((string)(this[this.tableShelf.ImportedModelIdentifierColumn])); }
                set { this[this.tableShelf.ImportedModelIdentifierColumn] = value; }
            }
            public string ImportedLocation {
                get { return this.IsImportedLocationNull() ? null : ((string)(this[this.tableShelf.ImportedLocationColumn])); }
                set { this[this.tableShelf.ImportedLocationColumn] = value; }
            }
            public string ImportedModuleIdentifier {
                get { return this.IsImportedModuleIdentifierNull() ? null : ((string)(this[this.tableShelf.ImportedModuleIdentifierColumn])); }
                set { this[this.tableShelf.ImportedModuleIdentifierColumn] = value; }
            }
            public string ImportedSerialNumber {
                get { return this.IsImportedSerialNumberNull() ? null : ((string)(this[this.tableShelf.ImportedSerialNumberColumn])); }
                set { this[this.tableShelf.ImportedSerialNumberColumn] = value; }
            }
            public string ImportedFirmwareVersion {
                get { return this.IsImportedFirmwareVersionNull() ? null : ((string)(this[this.tableShelf.ImportedFirmwareVersionColumn])); }
                set { this[this.tableShelf.ImportedFirmwareVersionColumn] = value; }
            }
            public int DriveSlotCount {
                get { try { return ((int)(this[this.tableShelf.DriveSlotCountColumn])); } catch (global::System.InvalidCastException e) { throw new StrongTypingException("The value for column \'DriveSlotCount\' in table \'Shelf\' is DBNull.", e); } }
                set { this[this.tableShelf.DriveSlotCountColumn] = value; }
            }
            public string ImportedChannel {
                get { return this.IsImportedChannelNull() ? null : ((string)(this[this.tableShelf.ImportedChannelColumn])); }
                set { this[this.tableShelf.ImportedChannelColumn] = value; }
            }
            public bool IsEmbedded {
                get { try { return ((bool)(this[this.tableShelf.IsEmbeddedColumn])); } catch (global::System.InvalidCastException e) { throw new StrongTypingException("The value for column \'IsEmbedded\' in table \'Shelf\' is DBNull.", e); } }
                set { this[this.tableShelf.IsEmbeddedColumn] = value; }
            }
            public int Number {
                get { try { return ((int)(this[this.tableShelf.NumberColumn])); } catch (global::System.InvalidCastException e) { throw new StrongTypingException("The value for column \'Number\' in table \'Shelf\' is DBNull.", e); } }
                set { this[this.tableShelf.NumberColumn] = value; }
            }
            public StorageSystemRow StorageSystemRow {
                get { return ((StorageSystemRow)(this.GetParentRow(this.Table.ParentRelations["FK_StorageSystem_Shelf"]))); }
                set { this.SetParentRow(value, this.Table.ParentRelations["FK_StorageSystem_Shelf"]); }
            }
            public StackRow StackRow {
                get { return ((StackRow)(this.GetParentRow(this.Table.ParentRelations["Stack_Shelf"]))); }
                set { this.SetParentRow(value, this.Table.ParentRelations["Stack_Shelf"]); }
            }
            public bool IsStorageSystemIdNull() { return this.IsNull(this.tableShelf.StorageSystemIdColumn); }
            public void SetStorageSystemIdNull() { this[this.tableShelf.StorageSystemIdColumn] = global::System.Convert.DBNull; }
            public bool IsStackIdNull() { return this.IsNull(this.tableShelf.StackIdColumn); }
            public void SetStackIdNull() { this[this.tableShelf.StackIdColumn] = global::System.Convert.DBNull; }
            public bool IsDM_ShelfIdNull() { return this.IsNull(this.tableShelf.DM_ShelfIdColumn); }
            public void SetDM_ShelfIdNull() { this[this.tableShelf.DM_ShelfIdColumn] = global::System.Convert.DBNull; }
            public bool IsImportedModelIdentifierNull() { return this.IsNull(this.tableShelf.ImportedModelIdentifierColumn); }
            public void SetImportedModelIdentifierNull() { this[this.tableShelf.ImportedModelIdentifierColumn] = global::System.Convert.DBNull; }
            public bool IsImportedLocationNull() { return this.IsNull(this.tableShelf.ImportedLocationColumn); }
            public void SetImportedLocationNull() { this[this.tableShelf.ImportedLocationColumn] = global::System.Convert.DBNull; }
            public bool IsImportedModuleIdentifierNull() { return this.IsNull(this.tableShelf.ImportedModuleIdentifierColumn); }
            public void SetImportedModuleIdentifierNull() { this[this.tableShelf.ImportedModuleIdentifierColumn] = global::System.Convert.DBNull; }
            public bool IsImportedSerialNumberNull() { return this.IsNull(this.tableShelf.ImportedSerialNumberColumn); }
            public void SetImportedSerialNumberNull() { this[this.tableShelf.ImportedSerialNumberColumn] = global::System.Convert.DBNull; }
            public bool IsImportedFirmwareVersionNull() { return this.IsNull(this.tableShelf.ImportedFirmwareVersionColumn); }
            public void SetImportedFirmwareVersionNull() { this[this.tableShelf.ImportedFirmwareVersionColumn] = global::System.Convert.DBNull; }
            public bool IsDriveSlotCountNull() { return this.IsNull(this.tableShelf.DriveSlotCountColumn); }
            public void SetDriveSlotCountNull() { this[this.tableShelf.DriveSlotCountColumn] = global::System.Convert.DBNull; }
            public bool IsImportedChannelNull() { return this.IsNull(this.tableShelf.ImportedChannelColumn); }
            public void SetImportedChannelNull() { this[this.tableShelf.ImportedChannelColumn] = global::System.Convert.DBNull; }
            public bool IsIsEmbeddedNull() { return this.IsNull(this.tableShelf.IsEmbeddedColumn); }
            public void SetIsEmbeddedNull() { this[this.tableShelf.IsEmbeddedColumn] = global::System.Convert.DBNull; }
            public bool IsNumberNull() { return this.IsNull(this.tableShelf.NumberColumn); }
            public void SetNumberNull() { this[this.tableShelf.NumberColumn] = global::System.Convert.DBNull; }
            public DiskDriveRow[] GetDiskDriveRows() {
                if ((this.Table.ChildRelations["FK_Shelf_DiskDrive"] == null)) { return new DiskDriveRow[0]; }
                return ((DiskDriveRow[])(base.GetChildRows(this.Table.ChildRelations["FK_Shelf_DiskDrive"])));
            }
            public ShelfModuleRow[] GetShelfModuleRows() {
                if ((this.Table.ChildRelations["FK_Shelf_ShelfModule"] == null)) { return new ShelfModuleRow[0]; }
                return ((ShelfModuleRow[])(base.GetChildRows(this.Table.ChildRelations["FK_Shelf_ShelfModule"])));
            }
        }

        public partial class ControllerRow : DataRow {
            private ControllerDataTable tableController;
            internal ControllerRow(DataRowBuilder rb) : base(rb) { this.tableController = ((ControllerDataTable)(this.Table)); }
            public int ControllerId {
                get { return ((int)(this[this.tableController.ControllerIdColumn])); }
                set { this[this.tableController.ControllerIdColumn] = value; }
            }
            public int StorageSystemId {
                get { try { return ((int)(this[this.tableController.StorageSystemIdColumn])); } catch (global::System.InvalidCastException e) { throw new StrongTypingException("The value for column \'StorageSystemId\' in table \'Controller\' is DBNull.", e); } }
                set { this[this.tableController.StorageSystemIdColumn] = value; }
            }
            public string Name {
                get { return this.IsNameNull() ? null : ((string)(this[this.tableController.NameColumn])); }
                set { this[this.tableController.NameColumn] = value; }
            }
            public string ImportedSerialNumber {
                get { return this.IsImportedSerialNumberNull() ? null : ((string)(this[this.tableController.ImportedSerialNumberColumn])); }
                set { this[this.tableController.ImportedSerialNumberColumn] = value; }
            }
            public string ImportedSystemID {
                get { return this.IsImportedSystemIDNull() ? null : ((string)(this[this.tableController.ImportedSystemIDColumn])); }
                set { this[this.tableController.ImportedSystemIDColumn] = value; }
            }
            public string CommaDelimitedLicenses {
                get { return this.IsCommaDelimitedLicensesNull() ? null : ((string)(this[this.tableController.CommaDelimitedLicensesColumn])); }
                set { this[this.tableController.CommaDelimitedLicensesColumn] = value; }
            }
            public string CommaDelimitedOptions {
                get { return this.IsCommaDelimitedOptionsNull() ? null : ((string)(this[this.tableController.CommaDelimitedOptionsColumn])); }
                set { this[this.tableController.CommaDelimitedOptionsColumn] = value; }
            }
            public string CommaDelimitedOnboardPortConfiguration {
                get { return this.IsCommaDelimitedOnboardPortConfigurationNull() ? null : ((string)(this[this.tableController.CommaDelimitedOnboardPortConfigurationColumn])); }
                set { this[this.tableController.CommaDelimitedOnboardPortConfigurationColumn] = value; }
            }
            public StorageSystemRow StorageSystemRow {
                get { return ((StorageSystemRow)(this.GetParentRow(this.Table.ParentRelations["FK_StorageSystem_Controller"]))); }
                set { this.SetParentRow(value, this.Table.ParentRelations["FK_StorageSystem_Controller"]); }
            }
            public bool IsStorageSystemIdNull() { return this.IsNull(this.tableController.StorageSystemIdColumn); }
            public void SetStorageSystemIdNull() { this[this.tableController.StorageSystemIdColumn] = global::System.Convert.DBNull; }
            public bool IsNameNull() { return this.IsNull(this.tableController.NameColumn); }
            public void SetNameNull() { this[this.tableController.NameColumn] = global::System.Convert.DBNull; }
            public bool IsImportedSerialNumberNull() { return this.IsNull(this.tableController.ImportedSerialNumberColumn); }
            public void SetImportedSerialNumberNull() { this[this.tableController.ImportedSerialNumberColumn] = global::System.Convert.DBNull; }
            public bool IsImportedSystemIDNull() { return this.IsNull(this.tableController.ImportedSystemIDColumn); }
            public void SetImportedSystemIDNull() { this[this.tableController.ImportedSystemIDColumn] = global::System.Convert.DBNull; }
            public bool IsCommaDelimitedLicensesNull() { return this.IsNull(this.tableController.CommaDelimitedLicensesColumn); }
            public void SetCommaDelimitedLicensesNull() { this[this.tableController.CommaDelimitedLicensesColumn] = global::System.Convert.DBNull; }
            public bool IsCommaDelimitedOptionsNull() { return this.IsNull(this.tableController.CommaDelimitedOptionsColumn); }
            public void SetCommaDelimitedOptionsNull() { this[this.tableController.CommaDelimitedOptionsColumn] = global::System.Convert.DBNull; }
            public bool IsCommaDelimitedOnboardPortConfigurationNull() { return this.IsNull(this.tableController.CommaDelimitedOnboardPortConfigurationColumn); }
            public void SetCommaDelimitedOnboardPortConfigurationNull() { this[this.tableController.CommaDelimitedOnboardPortConfigurationColumn] = global::System.Convert.DBNull; }
            public DiskDriveRow[] GetDiskDriveRows() {
                if ((this.Table.ChildRelations["FK_Controller_DiskDrive"] == null)) { return new DiskDriveRow[0]; }
                return ((DiskDriveRow[])(base.GetChildRows(this.Table.ChildRelations["FK_Controller_DiskDrive"])));
            }
            public AggregateRow[] GetAggregateRows() {
                if ((this.Table.ChildRelations["FK_Controller_Aggregate"] == null)) { return new AggregateRow[0]; }
                return ((AggregateRow[])(base.GetChildRows(this.Table.ChildRelations["FK_Controller_Aggregate"])));
            }
            public VolumeRow[] GetVolumeRows() {
                if ((this.Table.ChildRelations["FK_Controller_Volume"] == null)) { return new VolumeRow[0]; }
                return ((VolumeRow[])(base.GetChildRows(this.Table.ChildRelations["FK_Controller_Volume"])));
            }
            public IGroupRow[] GetIGroupRows() {
                if ((this.Table.ChildRelations["FK_Controller_IGroup"] == null)) { return new IGroupRow[0]; }
                return ((IGroupRow[])(base.GetChildRows(this.Table.ChildRelations["FK_Controller_IGroup"])));
            }
            public CardRow[] GetCardRows() {
                if ((this.Table.ChildRelations["FK_Controller_Card"] == null)) { return new CardRow[0]; }
                return ((CardRow[])(base.GetChildRows(this.Table.ChildRelations["FK_Controller_Card"])));
            }
            public ShelfChannelMappingRow[] GetShelfChannelMappingRows() {
                if ((this.Table.ChildRelations["Controller_ShelfChannelMapping"] == null)) { return new ShelfChannelMappingRow[0]; }
                return ((ShelfChannelMappingRow[])(base.GetChildRows(this.Table.ChildRelations["Controller_ShelfChannelMapping"])));
            }
            public SwitchRow[] GetSwitchRows() {
                if ((this.Table.ChildRelations["Controller_Switch"] == null)) { return new SwitchRow[0]; }
                return ((SwitchRow[])(base.GetChildRows(this.Table.ChildRelations["Controller_Switch"])));
            }
        }

        public partial class DiskDriveRow : DataRow {
            private DiskDriveDataTable tableDiskDrive;
            internal DiskDriveRow(DataRowBuilder rb) : base(rb) { this.tableDiskDrive = ((DiskDriveDataTable)(this.Table)); }
            public int DiskDriveId {
                get { return ((int)(this[this.tableDiskDrive.DiskDriveIdColumn])); }
                set { this[this.tableDiskDrive.DiskDriveIdColumn] = value; }
            }
            public int StorageSystemId {
                get { try { return ((int)(this[this.tableDiskDrive.StorageSystemIdColumn])); } catch (global::System.InvalidCastException e) { throw new StrongTypingException("The value for column \'StorageSystemId\' in table \'DiskDrive\' is DBNull.", e); } }
                set { this[this.tableDiskDrive.StorageSystemIdColumn] = value; }
            }
            public int OwningControllerId {
                get { try { return ((int)(this[this.tableDiskDrive.OwningControllerIdColumn])); } catch (global::System.InvalidCastException e) { throw new StrongTypingException("The value for column \'OwningControllerId\' in table \'DiskDrive\' is DBNull.", e); } }
                set { this[this.tableDiskDrive.OwningControllerIdColumn] = value; }
            }
            public int RaidGroupId {
                get { try { return ((int)(this[this.tableDiskDrive.RaidGroupIdColumn])); } catch (global::System.InvalidCastException e) { throw new StrongTypingException("The value for column \'RaidGroupId\' in table \'DiskDrive\' is DBNull.", e); } }
                set { this[this.tableDiskDrive.RaidGroupIdColumn] = value; }
            }
            public int ShelfId {
                get { try { return ((int)(this[this.tableDiskDrive.ShelfIdColumn])); } catch (global::System.InvalidCastException e) { throw new StrongTypingException("The value for column \'ShelfId\' in table \'DiskDrive\' is DBNull.", e); } }
                set { this[this.tableDiskDrive.ShelfIdColumn] = value; }
            }
            public int DM_DriveId {
                get { try { return ((int)(this[this.tableDiskDrive.DM_DriveIdColumn])); } catch (global::System.InvalidCastException e) { throw new StrongTypingException("The value for column \'DM_DriveId\' in table \'DiskDrive\' is DBNull.", e); } }
                set { this[this.tableDiskDrive.DM_DriveIdColumn] = value; }
            }
            public string Role {
                get { return this.IsRoleNull() ? null : ((string)(this[this.tableDiskDrive.RoleColumn])); }
                set { this[this.tableDiskDrive.RoleColumn] = value; }
            }
            public string ImportedSerialNumber {
                get { return this.IsImportedSerialNumberNull() ? null : ((string)(this[this.tableDiskDrive.ImportedSerialNumberColumn])); }
                set { this[this.tableDiskDrive.ImportedSerialNumberColumn] = value; }
            }
            public string ImportedModelIdentifier {
                get { return this.IsImportedModelIdentifierNull() ? null : ((string)(this[this.tableDiskDrive.ImportedModelIdentifierColumn])); }
                set { this[this.tableDiskDrive.ImportedModelIdentifierColumn] = value; }
            }
            public string ImportedDevice {
                get { return this.IsImportedDeviceNull() ? null : ((string)(this[this.tableDiskDrive.ImportedDeviceColumn])); }
                set { this[this.tableDiskDrive.ImportedDeviceColumn] = value; }
            }
            public int ShelfBay {
                get { try { return ((int)(this[this.tableDiskDrive.ShelfBayColumn])); } catch (global::System.InvalidCastException e) { throw new StrongTypingException("The value for column \'ShelfBay\' in table \'DiskDrive\' is DBNull.", e); } }
                set { this[this.tableDiskDrive.ShelfBayColumn] = value; }
            }
            public int ImportedShelfNumber {
                get { try { return ((int)(this[this.tableDiskDrive.ImportedShelfNumberColumn])); } catch (global::System.InvalidCastException e) { throw new StrongTypingException("The value for column \'ImportedShelfNumber\' in table \'DiskDrive\' is DBNull.", e); } }
                set { this[this.tableDiskDrive.ImportedShelfNumberColumn] = value; }
            }
            public decimal ImportedRightSizedCapacity_KiB {
                get { try { return ((decimal)(this[this.tableDiskDrive.ImportedRightSizedCapacity_KiBColumn])); } catch (global::System.InvalidCastException e) { throw new StrongTypingException("The value for column \'ImportedRightSizedCapacity_KiB\' in table \'DiskDrive\' is DBNull.", e); } }
                set { this[this.tableDiskDrive.ImportedRightSizedCapacity_KiBColumn] = value; }
            }
            public decimal ImportedPhysicalCapacity_KiB {
                get { try { return ((decimal)(this[this.tableDiskDrive.ImportedPhysicalCapacity_KiBColumn])); } catch (global::System.InvalidCastException e) { throw new StrongTypingException("The value for column \'ImportedPhysicalCapacity_KiB\' in table \'DiskDrive\' is DBNull.", e); } }
                set { this[this.tableDiskDrive.ImportedPhysicalCapacity_KiBColumn] = value; }
            }
            public string ImportedVendor {
                get { return this.IsImportedVendorNull() ? null : ((string)(this[this.tableDiskDrive.ImportedVendorColumn])); }
                set { this[this.tableDiskDrive.ImportedVendorColumn] = value; }
            }
            public decimal ImportedDriveSpeed {
                get { try { return ((decimal)(this[this.tableDiskDrive.ImportedDriveSpeedColumn])); } catch (global::System.InvalidCastException e) { throw new StrongTypingException("The value for column \'ImportedDriveSpeed\' in table \'DiskDrive\' is DBNull.", e); } }
                set { this[this.tableDiskDrive.ImportedDriveSpeedColumn] = value; }
            }
            public int Pool {
                get { try { return ((int)(this[this.tableDiskDrive.PoolColumn])); } catch (global::System.InvalidCastException e) { throw new StrongTypingException("The value for column \'Pool\' in table \'DiskDrive\' is DBNull.", e); } }
                set { this[this.tableDiskDrive.PoolColumn] = value; }
            }
            public int PositionInCarrier {
                get { try { return ((int)(this[this.tableDiskDrive.PositionInCarrierColumn])); } catch (global::System.InvalidCastException e) { throw new StrongTypingException("The value for column \'PositionInCarrier\' in table \'DiskDrive\' is DBNull.", e); } }
                set { this[this.tableDiskDrive.PositionInCarrierColumn] = value; }
            }
            public StorageSystemRow StorageSystemRow {
                get { return ((StorageSystemRow)(this.GetParentRow(this.Table.ParentRelations["FK_StorageSystem_DiskDrive"]))); }
                set { this.SetParentRow(value, this.Table.ParentRelations["FK_StorageSystem_DiskDrive"]); }
            }
            public ControllerRow ControllerRow {
                get { return ((ControllerRow)(this.GetParentRow(this.Table.ParentRelations["FK_Controller_DiskDrive"]))); }
                set { this.SetParentRow(value, this.Table.ParentRelations["FK_Controller_DiskDrive"]); }
            }
            public RaidGroupRow RaidGroupRow {
                get { return ((RaidGroupRow)(this.GetParentRow(this.Table.ParentRelations["FK_RaidGroup_DiskDrive"]))); }
                set { this.SetParentRow(value, this.Table.ParentRelations["FK_RaidGroup_DiskDrive"]); }
            }
            public ShelfRow ShelfRow {
                get { return ((ShelfRow)(this.GetParentRow(this.Table.ParentRelations["FK_Shelf_DiskDrive"]))); }
                set { this.SetParentRow(value, this.Table.ParentRelations["FK_Shelf_DiskDrive"]); }
            }
            public bool IsStorageSystemIdNull() { return this.IsNull(this.tableDiskDrive.StorageSystemIdColumn); }
            public void SetStorageSystemIdNull() { this[this.tableDiskDrive.StorageSystemIdColumn] = global::System.Convert.DBNull; }
            public bool IsOwningControllerIdNull() { return this.IsNull(this.tableDiskDrive.OwningControllerIdColumn); }
            public void SetOwningControllerIdNull() { this[this.tableDiskDrive.OwningControllerIdColumn] = global::System.Convert.DBNull; }
            public bool IsRaidGroupIdNull() { return this.IsNull(this.tableDiskDrive.RaidGroupIdColumn); }
            public void SetRaidGroupIdNull() { this[this.tableDiskDrive.RaidGroupIdColumn] = global::System.Convert.DBNull; }
            public bool IsShelfIdNull() { return this.IsNull(this.tableDiskDrive.ShelfIdColumn); }
            public void SetShelfIdNull() { this[this.tableDiskDrive.ShelfIdColumn] = global::System.Convert.DBNull; }
            public bool IsDM_DriveIdNull() { return this.IsNull(this.tableDiskDrive.DM_DriveIdColumn); }
            public void SetDM_DriveIdNull() { this[this.tableDiskDrive.DM_DriveIdColumn] = global::System.Convert.DBNull; }
            public bool IsRoleNull() { return this.IsNull(this.tableDiskDrive.RoleColumn); }
            public void SetRoleNull() { this[this.tableDiskDrive.RoleColumn] = global::System.Convert.DBNull; }
            public bool IsImportedSerialNumberNull() { return this.IsNull(this.tableDiskDrive.ImportedSerialNumberColumn); }
            public void SetImportedSerialNumberNull() { this[this.tableDiskDrive.ImportedSerialNumberColumn] = global::System.Convert.DBNull; }
            public bool IsImportedModelIdentifierNull() { return this.IsNull(this.tableDiskDrive.ImportedModelIdentifierColumn); }
            public void SetImportedModelIdentifierNull() { this[this.tableDiskDrive.ImportedModelIdentifierColumn] = global::System.Convert.DBNull; }
            public bool IsImportedDeviceNull() { return this.IsNull(this.tableDiskDrive.ImportedDeviceColumn); }
            public void SetImportedDeviceNull() { this[this.tableDiskDrive.ImportedDeviceColumn] = global::System.Convert.DBNull; }
            public bool IsShelfBayNull() { return this.IsNull(this.tableDiskDrive.ShelfBayColumn); }
            public void SetShelfBayNull() { this[this.tableDiskDrive.ShelfBayColumn] = global::System.Convert.DBNull; }
            public bool IsImportedShelfNumberNull() { return this.IsNull(this.tableDiskDrive.ImportedShelfNumberColumn); }
            public void SetImportedShelfNumberNull() { this[this.tableDiskDrive.ImportedShelfNumberColumn] = global::System.Convert.DBNull; }
            public bool IsImportedRightSizedCapacity_KiBNull() { return this.IsNull(this.tableDiskDrive.ImportedRightSizedCapacity_KiBColumn); }
            public void SetImportedRightSizedCapacity_KiBNull() { this[this.tableDiskDrive.ImportedRightSizedCapacity_KiBColumn] = global::System.Convert.DBNull; }
            public bool IsImportedPhysicalCapacity_KiBNull() { return this.IsNull(this.tableDiskDrive.ImportedPhysicalCapacity_KiBColumn); }
            public void SetImportedPhysicalCapacity_KiBNull() { this[this.tableDiskDrive.ImportedPhysicalCapacity_KiBColumn] = global::System.Convert.DBNull; }
            public bool IsImportedVendorNull() { return this.IsNull(this.tableDiskDrive.ImportedVendorColumn); }
            public void SetImportedVendorNull() { this[this.tableDiskDrive.ImportedVendorColumn] = global::System.Convert.DBNull; }
            public bool IsImportedDriveSpeedNull() { return this.IsNull(this.tableDiskDrive.ImportedDriveSpeedColumn); }
            public void SetImportedDriveSpeedNull() { this[this.tableDiskDrive.ImportedDriveSpeedColumn] = global::System.Convert.DBNull; }
            public bool IsPoolNull() { return this.IsNull(this.tableDiskDrive.PoolColumn); }
            public void SetPoolNull() { this[this.tableDiskDrive.PoolColumn] = global::System.Convert.DBNull; }
            public bool IsPositionInCarrierNull() { return this.IsNull(this.tableDiskDrive.PositionInCarrierColumn); }
            public void SetPositionInCarrierNull() { this[this.tableDiskDrive.PositionInCarrierColumn] = global::System.Convert.DBNull; }
        }

        public partial class AggregateRow : DataRow {
            private AggregateDataTable tableAggregate;
            internal AggregateRow(DataRowBuilder rb) : base(rb) { this.tableAggregate = ((AggregateDataTable)(this.Table)); }
            public int AggregateId {
                get { return ((int)(this[this.tableAggregate.AggregateIdColumn])); }
                set { this[this.tableAggregate.AggregateIdColumn] = value; }
            }
            public int ControllerId {
                get { try { return ((int)(this[this.tableAggregate.ControllerIdColumn])); } catch (global::System.InvalidCastException e) { throw new StrongTypingException("The value for column \'ControllerId\' in table \'Aggregate\' is DBNull.", e); } }
                set { this[this.tableAggregate.ControllerIdColumn] = value; }
            }
            public string Name {
                get { return this.IsNameNull() ? null : ((string)(this[this.tableAggregate.NameColumn])); }
                set { this[this.tableAggregate.NameColumn] = value; }
            }
            public int SnapReserve {
                get { try { return ((int)(this[this.tableAggregate.SnapReserveColumn])); } catch (global::System.InvalidCastException e) { throw new StrongTypingException("The value for column \'SnapReserve\' in table \'Aggregate\' is DBNull.", e); } }
                set { this[this.tableAggregate.SnapReserveColumn] = value; }
            }
            public string CommaDelimitedOptions {
                get { return this.IsCommaDelimitedOptionsNull() ? null : ((string)(this[this.tableAggregate.CommaDelimitedOptionsColumn])); }
                set { this[this.tableAggregate.CommaDelimitedOptionsColumn] = value; }
            }
            public string CommaDelimitedStatus {
                get { return this.IsCommaDelimitedStatusNull() ? null : ((string)(this[this.tableAggregate.CommaDelimitedStatusColumn])); }
                set { this[this.tableAggregate.CommaDelimitedStatusColumn] = value; }
            }
            public string SnapSched {
                get { return this.IsSnapSchedNull() ? null : ((string)(this[this.tableAggregate.SnapSchedColumn])); }
                set { this[this.tableAggregate.SnapSchedColumn] = value; }
            }
            public string AggregateType {
                get { return this.IsAggregateTypeNull() ? null : ((string)(this[this.tableAggregate.AggregateTypeColumn])); }
                set { this[this.tableAggregate.AggregateTypeColumn] = value; }
            }
            public bool IsTraditionalVolume {
                get { try { return ((bool)(this[this.tableAggregate.IsTraditionalVolumeColumn])); } catch (global::System.InvalidCastException e) { throw new StrongTypingException("The value for column \'IsTraditionalVolume\' in table \'Aggregate\' is DBNull.", e); } }
                set { this[this.tableAggregate.IsTraditionalVolumeColumn] = value; }
            }
            public bool IsImported {
                get { try { return ((bool)(this[this.tableAggregate.IsImportedColumn])); } catch (global::System.InvalidCastException e) { throw new StrongTypingException("The value for column \'IsImported\' in table \'Aggregate\' is DBNull.", e); } }
                set { this[this.tableAggregate.IsImportedColumn] = value; }
            }
            public ConsumptionInformation EncodedConsumptionInformation {
                get { return this.IsEncodedConsumptionInformationNull() ? null : ((ConsumptionInformation)(this[this.tableAggregate.EncodedConsumptionInformationColumn])); }
                set { this[this.tableAggregate.EncodedConsumptionInformationColumn] = value; }
            }
            public ControllerRow ControllerRow {
                get { return ((ControllerRow)(this.GetParentRow(this.Table.ParentRelations["FK_Controller_Aggregate"]))); }
                set { this.SetParentRow(value, this.Table.ParentRelations["FK_Controller_Aggregate"]); }
            }
            public bool IsControllerIdNull() { return this.IsNull(this.tableAggregate.ControllerIdColumn); }
            public void SetControllerIdNull() { this[this.tableAggregate.ControllerIdColumn] = global::System.Convert.DBNull; }
            public bool IsNameNull() { return this.IsNull(this.tableAggregate.NameColumn); }
            public void SetNameNull() { this[this.tableAggregate.NameColumn] = global::System.Convert.DBNull; }
            public bool IsSnapReserveNull() { return this.IsNull(this.tableAggregate.SnapReserveColumn); }
            public void SetSnapReserveNull() { this[this.tableAggregate.SnapReserveColumn] = global::System.Convert.DBNull; }
            public bool IsCommaDelimitedOptionsNull() { return this.IsNull(this.tableAggregate.CommaDelimitedOptionsColumn); }
            public void SetCommaDelimitedOptionsNull() { this[this.tableAggregate.CommaDelimitedOptionsColumn] = global::System.Convert.DBNull; }
            public bool IsCommaDelimitedStatusNull() { return this.IsNull(this.tableAggregate.CommaDelimitedStatusColumn); }
            public void SetCommaDelimitedStatusNull() { this[this.tableAggregate.CommaDelimitedStatusColumn] = global::System.Convert.DBNull; }
            public bool IsSnapSchedNull() { return this.IsNull(this.tableAggregate.SnapSchedColumn); }
            public void SetSnapSchedNull() { this[this.tableAggregate.SnapSchedColumn] = global::System.Convert.DBNull; }
            public bool IsAggregateTypeNull() { return this.IsNull(this.tableAggregate.AggregateTypeColumn); }
            public void SetAggregateTypeNull() { this[this.tableAggregate.AggregateTypeColumn] = global::System.Convert.DBNull; }
            public bool IsIsTraditionalVolumeNull() { return this.IsNull(this.tableAggregate.IsTraditionalVolumeColumn); }
            public void SetIsTraditionalVolumeNull() { this[this.tableAggregate.IsTraditionalVolumeColumn] = global::System.Convert.DBNull; }
            public bool IsIsImportedNull() { return this.IsNull(this.tableAggregate.IsImportedColumn); }
            public void SetIsImportedNull() { this[this.tableAggregate.IsImportedColumn] = global::System.Convert.DBNull; }
            public bool IsEncodedConsumptionInformationNull() { return this.IsNull(this.tableAggregate.EncodedConsumptionInformationColumn); }
            public void SetEncodedConsumptionInformationNull() { this[this.tableAggregate.EncodedConsumptionInformationColumn] = global::System.Convert.DBNull; }
            public RaidGroupRow[] GetRaidGroupRows() {
                if ((this.Table.ChildRelations["FK_Aggregate_RaidGroup"] == null)) { return new RaidGroupRow[0]; }
                return ((RaidGroupRow[])(base.GetChildRows(this.Table.ChildRelations["FK_Aggregate_RaidGroup"])));
            }
            public VolumeRow[] GetVolumeRows() {
                if ((this.Table.ChildRelations["FK_Aggregate_Volume"] == null)) { return new VolumeRow[0]; }
                return ((VolumeRow[])(base.GetChildRows(this.Table.ChildRelations["FK_Aggregate_Volume"])));
            }
        }

        public partial class RaidGroupRow : DataRow {
            private RaidGroupDataTable tableRaidGroup;
            internal RaidGroupRow(DataRowBuilder rb) : base(rb) { this.tableRaidGroup = ((RaidGroupDataTable)(this.Table)); }
            public int RaidGroupId {
                get { return ((int)(this[this.tableRaidGroup.RaidGroupIdColumn])); }
                set { this[this.tableRaidGroup.RaidGroupIdColumn] = value; }
            }
            public int AggregateId {
                get { try { return ((int)(this[this.tableRaidGroup.AggregateIdColumn])); } catch (global::System.InvalidCastException e) { throw new StrongTypingException("The value for column \'AggregateId\' in table \'RaidGroup\' is DBNull.", e); } }
                set { this[this.tableRaidGroup.AggregateIdColumn] = value; }
            }
            public int PlexNumber {
                get { try { return ((int)(this[this.tableRaidGroup.PlexNumberColumn])); } catch (global::System.InvalidCastException e) { throw new StrongTypingException("The value for column \'PlexNumber\' in table \'RaidGroup\' is DBNull.", e); } }
                set { this[this.tableRaidGroup.PlexNumberColumn] = value; }
            }
            public int RaidGroupNumber {
                get { try { return ((int)(this[this.tableRaidGroup.RaidGroupNumberColumn])); } catch (global::System.InvalidCastException e) { throw new StrongTypingException("The value for column \'RaidGroupNumber\' in table \'RaidGroup\' is DBNull.", e); } }
                set { this[this.tableRaidGroup.RaidGroupNumberColumn] = value; }
            }
            public AggregateRow AggregateRow {
                get { return ((AggregateRow)(this.GetParentRow(this.Table.ParentRelations["FK_Aggregate_RaidGroup"]))); }
                set { this.SetParentRow(value, this.Table.ParentRelations["FK_Aggregate_RaidGroup"]); }
            }
            public bool IsAggregateIdNull() { return this.IsNull(this.tableRaidGroup.AggregateIdColumn); }
            public void SetAggregateIdNull() { this[this.tableRaidGroup.AggregateIdColumn] = global::System.Convert.DBNull; }
            public bool IsPlexNumberNull() { return this.IsNull(this.tableRaidGroup.PlexNumberColumn); }
            public void SetPlexNumberNull() { this[this.tableRaidGroup.PlexNumberColumn] = global::System.Convert.DBNull; }
            public bool IsRaidGroupNumberNull() { return this.IsNull(this.tableRaidGroup.RaidGroupNumberColumn); }
            public void SetRaidGroupNumberNull() { this[this.tableRaidGroup.RaidGroupNumberColumn] = global::System.Convert.DBNull; }
            public DiskDriveRow[] GetDiskDriveRows() {
                if ((this.Table.ChildRelations["FK_RaidGroup_DiskDrive"] == null)) { return new DiskDriveRow[0]; }
                return ((DiskDriveRow[])(base.GetChildRows(this.Table.ChildRelations["FK_RaidGroup_DiskDrive"])));
            }
        }

        public partial class DataManagerBasicsExtractRow : DataRow {
            private DataManagerBasicsExtractDataTable tableDataManagerBasicsExtract;
            internal DataManagerBasicsExtractRow(DataRowBuilder rb) : base(rb) { this.tableDataManagerBasicsExtract = ((DataManagerBasicsExtractDataTable)(this.Table)); }
            public int DataManagerBasicsExtractId {
                get { return ((int)(this[this.tableDataManagerBasicsExtract.DataManagerBasicsExtractIdColumn])); }
                set { this[this.tableDataManagerBasicsExtract.DataManagerBasicsExtractIdColumn] = value; }
            }
        }

        public partial class ShelfModuleRow : DataRow {
            private ShelfModuleDataTable tableShelfModule;
            internal ShelfModuleRow(DataRowBuilder rb) : base(rb) { this.tableShelfModule = ((ShelfModuleDataTable)(this.Table)); }
            public int ShelfModuleId {
                get { return ((int)(this[this.tableShelfModule.ShelfModuleIdColumn])); }
                set { this[this.tableShelfModule.ShelfModuleIdColumn] = value; }
            }
            public int ShelfId {
                get { try { return ((int)(this[this.tableShelfModule.ShelfIdColumn])); } catch (global::System.InvalidCastException e) { throw new StrongTypingException("The value for column \'ShelfId\' in table \'ShelfModule\' is DBNull.", e); } }
                set { this[this.tableShelfModule.ShelfIdColumn] = value; }
            }
            public string ImportedSerialNumber {
                get { return this.IsImportedSerialNumberNull() ? null : ((string)(this[this.tableShelfModule.ImportedSerialNumberColumn])); }
                set { this[this.tableShelfModule.ImportedSerialNumberColumn] = value; }
            }
            public ShelfRow ShelfRow {
                get { return ((ShelfRow)(this.GetParentRow(this.Table.ParentRelations["FK_Shelf_ShelfModule"]))); }
                set { this.SetParentRow(value, this.Table.ParentRelations["FK_Shelf_ShelfModule"]); }
            }
            public bool IsShelfIdNull() { return this.IsNull(this.tableShelfModule.ShelfIdColumn); }
            public void SetShelfIdNull() { this[this.tableShelfModule.ShelfIdColumn] = global::System.Convert.DBNull; }
            public bool IsImportedSerialNumberNull() { return this.IsNull(this.tableShelfModule.ImportedSerialNumberColumn); }
            public void SetImportedSerialNumberNull() { this[this.tableShelfModule.ImportedSerialNumberColumn] = global::System.Convert.DBNull; }
        }

        public partial class QtreeRow : DataRow {
            private QtreeDataTable tableQtree;
            internal QtreeRow(DataRowBuilder rb) : base(rb) { this.tableQtree = ((QtreeDataTable)(this.Table)); }
            public int QtreeId {
                get { return ((int)(this[this.tableQtree.QtreeIdColumn])); }
                set { this[this.tableQtree.QtreeIdColumn] = value; }
            }
            public int VolumeId {
                get { try { return ((int)(this[this.tableQtree.VolumeIdColumn])); } catch (global::System.InvalidCastException e) { throw new StrongTypingException("The value for column \'VolumeId\' in table \'Qtree\' is DBNull.", e); } }
                set { this[this.tableQtree.VolumeIdColumn] = value; }
            }
            public string Name {
                get { return this.IsNameNull() ? null : ((string)(this[this.tableQtree.NameColumn])); }
                set { this[this.tableQtree.NameColumn] = value; }
            }
            public string SecurityStyle {
                get { return this.IsSecurityStyleNull() ? null : ((string)(this[this.tableQtree.SecurityStyleColumn])); }
                set { this[this.tableQtree.SecurityStyleColumn] = value; }
            }
            public VolumeRow VolumeRow {
                get { return ((VolumeRow)(this.GetParentRow(this.Table.ParentRelations["FK_Volume_Qtree"]))); }
                set { this.SetParentRow(value, this.Table.ParentRelations["FK_Volume_Qtree"]); }
            }
            public bool IsVolumeIdNull() { return this.IsNull(this.tableQtree.VolumeIdColumn); }
            public void SetVolumeIdNull() { this[this.tableQtree.VolumeIdColumn] = global::System.Convert.DBNull; }
            public bool IsNameNull() { return this.IsNull(this.tableQtree.NameColumn); }
            public void SetNameNull() { this[this.tableQtree.NameColumn] = global::System.Convert.DBNull; }
            public bool IsSecurityStyleNull() { return this.IsNull(this.tableQtree.SecurityStyleColumn); }
            public void SetSecurityStyleNull() { this[this.tableQtree.SecurityStyleColumn] = global::System.Convert.DBNull; }
            public LunRow[] GetLunRows() {
                if ((this.Table.ChildRelations["FK_Qtree_Lun"] == null)) { return new LunRow[0]; }
                return ((LunRow[])(base.GetChildRows(this.Table.ChildRelations["FK_Qtree_Lun"])));
            }
        }

        public partial class VolumeRow : DataRow {
            private VolumeDataTable tableVolume;
            internal VolumeRow(DataRowBuilder rb) : base(rb) { this.tableVolume = ((VolumeDataTable)(this.Table)); }
            public int VolumeId {
                get { return ((int)(this[this.tableVolume.VolumeIdColumn])); }
                set { this[this.tableVolume.VolumeIdColumn] = value; }
            }
            public int ControllerId {
                get { try { return ((int)(this[this.tableVolume.ControllerIdColumn])); } catch (global::System.InvalidCastException e) { throw new StrongTypingException("The value for column \'ControllerId\' in table \'Volume\' is DBNull.", e); } }
                set { this[this.tableVolume.ControllerIdColumn] = value; }
            }
            public int AggregateId {
                get { try { return ((int)(this[this.tableVolume.AggregateIdColumn])); } catch (global::System.InvalidCastException e) { throw new StrongTypingException("The value for column \'AggregateId\' in table \'Volume\' is DBNull.", e); } }
                set { this[this.tableVolume.AggregateIdColumn] = value; }
            }
            public string Name {
                get { return this.IsNameNull() ? null : ((string)(this[this.tableVolume.NameColumn])); }
                set { this[this.tableVolume.NameColumn] = value; }
            }
            public long ProvisionedSize_Bytes {
                get { try { return ((long)(this[this.tableVolume.ProvisionedSize_BytesColumn])); } catch (global::System.InvalidCastException e) { throw new StrongTypingException("The value for column \'ProvisionedSize_Bytes\' in table \'Volume\' is DBNull.", e); } }
                set { this[this.tableVolume.ProvisionedSize_BytesColumn] = value; }
            }
            public string SecurityStyle {
                get { return this.IsSecurityStyleNull() ? null : ((string)(this[this.tableVolume.SecurityStyleColumn])); }
                set { this[this.tableVolume.SecurityStyleColumn] = value; }
            }
            public string CommaDelimitedOptions {
                get { return this.IsCommaDelimitedOptionsNull() ? null : ((string)(this[this.tableVolume.CommaDelimitedOptionsColumn])); }
                set { this[this.tableVolume.CommaDelimitedOptionsColumn] = value; }
            }
            public string CommaDelimitedStatus {
                get { return this.IsCommaDelimitedStatusNull() ? null : ((string)(this[this.tableVolume.CommaDelimitedStatusColumn])); }
                set { this[this.tableVolume.CommaDelimitedStatusColumn] = value; }
            }
            public string CommaDelimitedVolAutoSizeSettings {
                get { return this.IsCommaDelimitedVolAutoSizeSettingsNull() ? null : ((string)(this[this.tableVolume.CommaDelimitedVolAutoSizeSettingsColumn])); }
                set { this[this.tableVolume.CommaDelimitedVolAutoSizeSettingsColumn] = value; }
            }
            public string CommaDelimitedSnapshotAutoDeleteSettings {
                get { return this.IsCommaDelimitedSnapshotAutoDeleteSettingsNull() ? null : ((string)(this[this.tableVolume.CommaDelimitedSnapshotAutoDeleteSettingsColumn])); }
                set { this[this.tableVolume.CommaDelimitedSnapshotAutoDeleteSettingsColumn] = value; }
            }
            public string SnapSched {
                get { return this.IsSnapSchedNull() ? null : ((string)(this[this.tableVolume.SnapSchedColumn])); }
                set { this[this.tableVolume.SnapSchedColumn] = value; }
            }
            public int SnapReserve_Pct {
                get { try { return ((int)(this[this.tableVolume.SnapReserve_PctColumn])); } catch (global::System.InvalidCastException e) { throw new StrongTypingException("The value for column \'SnapReserve_Pct\' in table \'Volume\' is DBNull.", e); } }
                set { this[this.tableVolume.SnapReserve_PctColumn] = value; }
            }
            public bool HasClone {
                get { try { return ((bool)(this[this.tableVolume.HasCloneColumn])); } catch (global::System.InvalidCastException e) { throw new StrongTypingException("The value for column \'HasClone\' in table \'Volume\' is DBNull.", e); } }
                set { this[this.tableVolume.HasCloneColumn] = value; }
            }
            public ConsumptionInformation EncodedConsumptionInformation {
                get { return this.IsEncodedConsumptionInformationNull() ? null : ((ConsumptionInformation)(this[this.tableVolume.EncodedConsumptionInformationColumn])); }
                set { this[this.tableVolume.EncodedConsumptionInformationColumn] = value; }
            }
            public string EncodedSnapShots {
                get { return this.IsEncodedSnapShotsNull() ? null : ((string)(this[this.tableVolume.EncodedSnapShotsColumn])); }
                set { this[this.tableVolume.EncodedSnapShotsColumn] = value; }
            }
            public ControllerRow ControllerRow {
                get { return ((ControllerRow)(this.GetParentRow(this.Table.ParentRelations["FK_Controller_Volume"]))); }
                set { this.SetParentRow(value, this.Table.ParentRelations["FK_Controller_Volume"]); }
            }
            public AggregateRow AggregateRow {
                get { return ((AggregateRow)(this.GetParentRow(this.Table.ParentRelations["FK_Aggregate_Volume"]))); }
                set { this.SetParentRow(value, this.Table.ParentRelations["FK_Aggregate_Volume"]); }
            }
            public bool IsControllerIdNull() { return this.IsNull(this.tableVolume.ControllerIdColumn); }
            public void SetControllerIdNull() { this[this.tableVolume.ControllerIdColumn] = global::System.Convert.DBNull; }
            public bool IsAggregateIdNull() { return this.IsNull(this.tableVolume.AggregateIdColumn); }
            public void SetAggregateIdNull() { this[this.tableVolume.AggregateIdColumn] = global::System.Convert.DBNull; }
            public bool IsNameNull() { return this.IsNull(this.tableVolume.NameColumn); }
            public void SetNameNull() { this[this.tableVolume.NameColumn] = global::System.Convert.DBNull; }
            public bool IsProvisionedSize_BytesNull() { return this.IsNull(this.tableVolume.ProvisionedSize_BytesColumn); }
            public void SetProvisionedSize_BytesNull() { this[this.tableVolume.ProvisionedSize_BytesColumn] = global::System.Convert.DBNull; }
            public bool IsSecurityStyleNull() { return this.IsNull(this.tableVolume.SecurityStyleColumn); }
            public void SetSecurityStyleNull() { this[this.tableVolume.SecurityStyleColumn] = global::System.Convert.DBNull; }
            public bool IsCommaDelimitedOptionsNull() { return this.IsNull(this.tableVolume.CommaDelimitedOptionsColumn); }
            public void SetCommaDelimitedOptionsNull() { this[this.tableVolume.CommaDelimitedOptionsColumn] = global::System.Convert.DBNull; }
            public bool IsCommaDelimitedStatusNull() { return this.IsNull(this.tableVolume.CommaDelimitedStatusColumn); }
            public void SetCommaDelimitedStatusNull() { this[this.tableVolume.CommaDelimitedStatusColumn] = global::System.Convert.DBNull; }
            public bool IsCommaDelimitedVolAutoSizeSettingsNull() { return this.IsNull(this.tableVolume.CommaDelimitedVolAutoSizeSettingsColumn); }
            public void SetCommaDelimitedVolAutoSizeSettingsNull() { this[this.tableVolume.CommaDelimitedVolAutoSizeSettingsColumn] = global::System.Convert.DBNull; }
            public bool IsCommaDelimitedSnapshotAutoDeleteSettingsNull() { return this.IsNull(this.tableVolume.CommaDelimitedSnapshotAutoDeleteSettingsColumn); }
            public void SetCommaDelimitedSnapshotAutoDeleteSettingsNull() { this[this.tableVolume.CommaDelimitedSnapshotAutoDeleteSettingsColumn] = global::System.Convert.DBNull; }
            public bool IsSnapSchedNull() { return this.IsNull(this.tableVolume.SnapSchedColumn); }
            public void SetSnapSchedNull() { this[this.tableVolume.SnapSchedColumn] = global::System.Convert.DBNull; }
            public bool IsSnapReserve_PctNull() { return this.IsNull(this.tableVolume.SnapReserve_PctColumn); }
            public void SetSnapReserve_PctNull() { this[this.tableVolume.SnapReserve_PctColumn] = global::System.Convert.DBNull; }
            public bool IsHasCloneNull() { return this.IsNull(this.tableVolume.HasCloneColumn); }
            public void SetHasCloneNull() { this[this.tableVolume.HasCloneColumn] = global::System.Convert.DBNull; }
            public bool IsEncodedConsumptionInformationNull() { return this.IsNull(this.tableVolume.EncodedConsumptionInformationColumn); }
            public void SetEncodedConsumptionInformationNull() { this[this.tableVolume.EncodedConsumptionInformationColumn] = global::System.Convert.DBNull; }
            public bool IsEncodedSnapShotsNull() { return this.IsNull(this.tableVolume.EncodedSnapShotsColumn); }
            public void SetEncodedSnapShotsNull() { this[this.tableVolume.EncodedSnapShotsColumn] = global::System.Convert.DBNull; }
            public QtreeRow[] GetQtreeRows() {
                if ((this.Table.ChildRelations["FK_Volume_Qtree"] == null)) { return new QtreeRow[0]; }
                return ((QtreeRow[])(base.GetChildRows(this.Table.ChildRelations["FK_Volume_Qtree"])));
            }
            public LunRow[] GetLunRows() {
                if ((this.Table.ChildRelations["FK_Volume_Lun"] == null)) { return new LunRow[0]; }
                return ((LunRow[])(base.GetChildRows(this.Table.ChildRelations["FK_Volume_Lun"])));
            }
        }

        public partial class LunRow : DataRow {
            private LunDataTable tableLun;
            internal LunRow(DataRowBuilder rb) : base(rb) { this.tableLun = ((LunDataTable)(this.Table)); }
            public int LunId {
                get { return ((int)(this[this.tableLun.LunIdColumn])); }
                set { this[this.tableLun.LunIdColumn] = value; }
            }
            public int VolumeId {
                get { try { return ((int)(this[this.tableLun.VolumeIdColumn])); } catch (global::System.InvalidCastException e) { throw new StrongTypingException("The value for column \'VolumeId\' in table \'Lun\' is DBNull.", e); } }
                set { this[this.tableLun.VolumeIdColumn] = value; }
            }
            public int QtreeId {
                get { try { return ((int)(this[this.tableLun.QtreeIdColumn])); } catch (global::System.InvalidCastException e) { throw new StrongTypingException("The value for column \'QtreeId\' in table \'Lun\' is DBNull.", e); } }
                set { this[this.tableLun.QtreeIdColumn] = value; }
            }
            public string FullPath {
                get { return this.IsFullPathNull() ? null : ((string)(this[this.tableLun.FullPathColumn])); }
                set { this[this.tableLun.FullPathColumn] = value; }
            }
            public string MultiProtocolType {
                get { return this.IsMultiProtocolTypeNull() ? null : ((string)(this[this.tableLun.MultiProtocolTypeColumn])); }
                set { this[this.tableLun.MultiProtocolTypeColumn] = value; }
            }
            public long Size_Bytes {
                get { try { return ((long)(this[this.tableLun.Size_BytesColumn])); } catch (global::System.InvalidCastException e) { throw new StrongTypingException("The value for column \'Size_Bytes\' in table \'Lun\' is DBNull.", e); } }
                set { this[this.tableLun.Size_BytesColumn] = value; }
            }
            public bool SpaceReservationIsEnabled {
                get { try { return ((bool)(this[this.tableLun.SpaceReservationIsEnabledColumn])); } catch (global::System.InvalidCastException e) { throw new StrongTypingException("The value for column \'SpaceReservationIsEnabled\' in table \'Lun\' is DBNull.", e); } }
                set { this[this.tableLun.SpaceReservationIsEnabledColumn] = value; }
            }
            public VolumeRow VolumeRow {
                get { return ((VolumeRow)(this.GetParentRow(this.Table.ParentRelations["FK_Volume_Lun"]))); }
                set { this.SetParentRow(value, this.Table.ParentRelations["FK_Volume_Lun"]); }
            }
            public QtreeRow QtreeRow {
                get { return ((QtreeRow)(this.GetParentRow(this.Table.ParentRelations["FK_Qtree_Lun"]))); }
                set { this.SetParentRow(value, this.Table.ParentRelations["FK_Qtree_Lun"]); }
            }
            public bool IsVolumeIdNull() { return this.IsNull(this.tableLun.VolumeIdColumn); }
            public void SetVolumeIdNull() { this[this.tableLun.VolumeIdColumn] = global::System.Convert.DBNull; }
            public bool IsQtreeIdNull() { return this.IsNull(this.tableLun.QtreeIdColumn); }
            public void SetQtreeIdNull() { this[this.tableLun.QtreeIdColumn] = global::System.Convert.DBNull; }
            public bool IsFullPathNull() { return this.IsNull(this.tableLun.FullPathColumn); }
            public void SetFullPathNull() { this[this.tableLun.FullPathColumn] = global::System.Convert.DBNull; }
            public bool IsMultiProtocolTypeNull() { return this.IsNull(this.tableLun.MultiProtocolTypeColumn); }
            public void SetMultiProtocolTypeNull() { this[this.tableLun.MultiProtocolTypeColumn] = global::System.Convert.DBNull; }
            public bool IsSize_BytesNull() { return this.IsNull(this.tableLun.Size_BytesColumn); }
            public void SetSize_BytesNull() { this[this.tableLun.Size_BytesColumn] = global::System.Convert.DBNull; }
            public bool IsSpaceReservationIsEnabledNull() { return this.IsNull(this.tableLun.SpaceReservationIsEnabledColumn); }
            public void SetSpaceReservationIsEnabledNull() { this[this.tableLun.SpaceReservationIsEnabledColumn] = global::System.Convert.DBNull; }
            public LunMappingRow[] GetLunMappingRows() {
                if ((this.Table.ChildRelations["FK_LunMapping_Lun"] == null)) { return new LunMappingRow[0]; }
                return ((LunMappingRow[])(base.GetChildRows(this.Table.ChildRelations["FK_LunMapping_Lun"])));
            }
        }

        public partial class IGroupRow : DataRow {
            private IGroupDataTable tableIGroup;
            internal IGroupRow(DataRowBuilder rb) : base(rb) { this.tableIGroup = ((IGroupDataTable)(this.Table)); }
            public int IGroupId {
                get { return ((int)(this[this.tableIGroup.IGroupIdColumn])); }
                set { this[this.tableIGroup.IGroupIdColumn] = value; }
            }
            public int ControllerId {
                get { try { return ((int)(this[this.tableIGroup.ControllerIdColumn])); } catch (global::System.InvalidCastException e) { throw new StrongTypingException("The value for column \'ControllerId\' in table \'IGroup\' is DBNull.", e); } }
                set { this[this.tableIGroup.ControllerIdColumn] = value; }
            }
            public string Name {
                get { return this.IsNameNull() ? null : ((string)(this[this.tableIGroup.NameColumn])); }
                set { this[this.tableIGroup.NameColumn] = value; }
            }
            public string OSType {
                get { return this.IsOSTypeNull() ? null : ((string)(this[this.tableIGroup.OSTypeColumn])); }
                set { this[this.tableIGroup.OSTypeColumn] = value; }
            }
            public string Protocol {
                get { return this.IsProtocolNull() ? null : ((string)(this[this.tableIGroup.ProtocolColumn])); }
                set { this[this.tableIGroup.ProtocolColumn] = value; }
            }
            public string SpaceDelimitedMemberList {
                get { return this.IsSpaceDelimitedMemberListNull() ? null : ((string)(this[this.tableIGroup.SpaceDelimitedMemberListColumn])); }
                set { this[this.tableIGroup.SpaceDelimitedMemberListColumn] = value; }
            }
            public ControllerRow ControllerRow {
                get { return ((ControllerRow)(this.GetParentRow(this.Table.ParentRelations["FK_Controller_IGroup"]))); }
                set { this.SetParentRow(value, this.Table.ParentRelations["FK_Controller_IGroup"]); }
            }
            public bool IsControllerIdNull() { return this.IsNull(this.tableIGroup.ControllerIdColumn); }
            public void SetControllerIdNull() { this[this.tableIGroup.ControllerIdColumn] = global::System.Convert.DBNull; }
            public bool IsNameNull() { return this.IsNull(this.tableIGroup.NameColumn); }
            public void SetNameNull() { this[this.tableIGroup.NameColumn] = global::System.Convert.DBNull; }
            public bool IsOSTypeNull() { return this.IsNull(this.tableIGroup.OSTypeColumn); }
            public void SetOSTypeNull() { this[this.tableIGroup.OSTypeColumn] = global::System.Convert.DBNull; }
            public bool IsProtocolNull() { return this.IsNull(this.tableIGroup.ProtocolColumn); }
            public void SetProtocolNull() { this[this.tableIGroup.ProtocolColumn] = global::System.Convert.DBNull; }
            public bool IsSpaceDelimitedMemberListNull() { return this.IsNull(this.tableIGroup.SpaceDelimitedMemberListColumn); }
            public void SetSpaceDelimitedMemberListNull() { this[this.tableIGroup.SpaceDelimitedMemberListColumn] = global::System.Convert.DBNull; }
            public LunMappingRow[] GetLunMappingRows() {
                if ((this.Table.ChildRelations["FK_IGroup_LunMapping"] == null)) { return new LunMappingRow[0]; }
                return ((LunMappingRow[])(base.GetChildRows(this.Table.ChildRelations["FK_IGroup_LunMapping"])));
            }
        }

        public partial class LunMappingRow : DataRow {
            private LunMappingDataTable tableLunMapping;
            internal LunMappingRow(DataRowBuilder rb) : base(rb) { this.tableLunMapping = ((LunMappingDataTable)(this.Table)); }
            public int LunMappingId {
                get { return ((int)(this[this.tableLunMapping.LunMappingIdColumn])); }
                set { this[this.tableLunMapping.LunMappingIdColumn] = value; }
            }
            public int LunId {
                get { try { return ((int)(this[this.tableLunMapping.LunIdColumn])); } catch (global::System.InvalidCastException e) { throw new StrongTypingException("The value for column \'LunId\' in table \'LunMapping\' is DBNull.", e); } }
                set { this[this.tableLunMapping.LunIdColumn] = value; }
            }
            public int IGroupId {
                get { try { return ((int)(this[this.tableLunMapping.IGroupIdColumn])); } catch (global::System.InvalidCastException e) { throw new StrongTypingException("The value for column \'IGroupId\' in table \'LunMapping\' is DBNull.", e); } }
                set { this[this.tableLunMapping.IGroupIdColumn] = value; }
            }
            public int Address {
                get { try { return ((int)(this[this.tableLunMapping.AddressColumn])); } catch (global::System.InvalidCastException e) { throw new StrongTypingException("The value for column \'Address\' in table \'LunMapping\' is DBNull.", e); } }
                set { this[this.tableLunMapping.AddressColumn] = value; }
            }
            public LunRow LunRow {
                get { return ((LunRow)(this.GetParentRow(this.Table.ParentRelations["FK_LunMapping_Lun"]))); }
                set { this.SetParentRow(value, this.Table.ParentRelations["FK_LunMapping_Lun"]); }
            }
            public IGroupRow IGroupRow {
                get { return ((IGroupRow)(this.GetParentRow(this.Table.ParentRelations["FK_IGroup_LunMapping"]))); }
                set { this.SetParentRow(value, this.Table.ParentRelations["FK_IGroup_LunMapping"]); }
            }
            public bool IsLunIdNull() { return this.IsNull(this.tableLunMapping.LunIdColumn); }
            public void SetLunIdNull() { this[this.tableLunMapping.LunIdColumn] = global::System.Convert.DBNull; }
            public bool IsIGroupIdNull() { return this.IsNull(this.tableLunMapping.IGroupIdColumn); }
            public void SetIGroupIdNull() { this[this.tableLunMapping.IGroupIdColumn] = global::System.Convert.DBNull; }
            public bool IsAddressNull() { return this.IsNull(this.tableLunMapping.AddressColumn); }
            public void SetAddressNull() { this[this.tableLunMapping.AddressColumn] = global::System.Convert.DBNull; }
        }

        public partial class CardRow : DataRow {
            private CardDataTable tableCard;
            internal CardRow(DataRowBuilder rb) : base(rb) { this.tableCard = ((CardDataTable)(this.Table)); }
            public int CardId {
                get { return ((int)(this[this.tableCard.CardIdColumn])); }
                set { this[this.tableCard.CardIdColumn] = value; }
            }
            public int ControllerId {
                get { try { return ((int)(this[this.tableCard.ControllerIdColumn])); } catch (global::System.InvalidCastException e) { throw new StrongTypingException("The value for column \'ControllerId\' in table \'Card\' is DBNull.", e); } }
                set { this[this.tableCard.ControllerIdColumn] = value; }
            }
            public int Slot {
                get { try { return ((int)(this[this.tableCard.SlotColumn])); } catch (global::System.InvalidCastException e) { throw new StrongTypingException("The value for column \'Slot\' in table \'Card\' is DBNull.", e); } }
                set { this[this.tableCard.SlotColumn] = value; }
            }
            public string PartNumberMask {
                get { return this.IsPartNumberMaskNull() ? null : ((string)(this[this.tableCard.PartNumberMaskColumn])); }
                set { this[this.tableCard.PartNumberMaskColumn] = value; }
            }
            public ControllerRow ControllerRow {
                get { return ((ControllerRow)(this.GetParentRow(this.Table.ParentRelations["FK_Controller_Card"]))); }
                set { this.SetParentRow(value, this.Table.ParentRelations["FK_Controller_Card"]); }
            }
            public bool IsControllerIdNull() { return this.IsNull(this.tableCard.ControllerIdColumn); }
            public void SetControllerIdNull() { this[this.tableCard.ControllerIdColumn] = global::System.Convert.DBNull; }
            public bool IsSlotNull() { return this.IsNull(this.tableCard.SlotColumn); }
            public void SetSlotNull() { this[this.tableCard.SlotColumn] = global::System.Convert.DBNull; }
            public bool IsPartNumberMaskNull() { return this.IsNull(this.tableCard.PartNumberMaskColumn); }
            public void SetPartNumberMaskNull() { this[this.tableCard.PartNumberMaskColumn] = global::System.Convert.DBNull; }
        }

        public partial class StackRow : DataRow {
            private StackDataTable tableStack;
            internal StackRow(DataRowBuilder rb) : base(rb) { this.tableStack = ((StackDataTable)(this.Table)); }
            public int StackId {
                get { return ((int)(this[this.tableStack.StackIdColumn])); }
                set { this[this.tableStack.StackIdColumn] = value; }
            }
            public int StorageSystemId {
                get { try { return ((int)(this[this.tableStack.StorageSystemIdColumn])); } catch (global::System.InvalidCastException e) { throw new StrongTypingException("The value for column \'StorageSystemId\' in table \'Stack\' is DBNull.", e); } }
                set { this[this.tableStack.StorageSystemIdColumn] = value; }
            }
            public StorageSystemRow StorageSystemRow {
                get { return ((StorageSystemRow)(this.GetParentRow(this.Table.ParentRelations["FK_StorageSystem_Stack"]))); }
                set { this.SetParentRow(value, this.Table.ParentRelations["FK_StorageSystem_Stack"]); }
            }
            public bool IsStorageSystemIdNull() { return this.IsNull(this.tableStack.StorageSystemIdColumn); }
            public void SetStorageSystemIdNull() { this[this.tableStack.StorageSystemIdColumn] = global::System.Convert.DBNull; }
            public ShelfRow[] GetShelfRows() {
                if ((this.Table.ChildRelations["Stack_Shelf"] == null)) { return new ShelfRow[0]; }
                return ((ShelfRow[])(base.GetChildRows(this.Table.ChildRelations["Stack_Shelf"])));
            }
        }

        public partial class SwitchRow : DataRow {
            private SwitchDataTable tableSwitch;
            internal SwitchRow(DataRowBuilder rb) : base(rb) { this.tableSwitch = ((SwitchDataTable)(this.Table)); }
            public int SwitchId {
                get { return ((int)(this[this.tableSwitch.SwitchIdColumn])); }
                set { this[this.tableSwitch.SwitchIdColumn] = value; }
            }
            public int ControllerId {
                get { try { return ((int)(this[this.tableSwitch.ControllerIdColumn])); } catch (global::System.InvalidCastException e) { throw new StrongTypingException("The value for column \'ControllerId\' in table \'Switch\' is DBNull.", e); } }
                set { this[this.tableSwitch.ControllerIdColumn] = value; }
            }
            public string Name {
                get { return this.IsNameNull() ? null : ((string)(this[this.tableSwitch.NameColumn])); }
                set { this[this.tableSwitch.NameColumn] = value; }
            }
            public string Ports {
                get { return this.IsPortsNull() ? null : ((string)(this[this.tableSwitch.PortsColumn])); }
                set { this[this.tableSwitch.PortsColumn] = value; }
            }
            public ControllerRow ControllerRow {
                get { return ((ControllerRow)(this.GetParentRow(this.Table.ParentRelations["Controller_Switch"]))); }
                set { this.SetParentRow(value, this.Table.ParentRelations["Controller_Switch"]); }
            }
            public bool IsControllerIdNull() { return this.IsNull(this.tableSwitch.ControllerIdColumn); }
            public void SetControllerIdNull() { this[this.tableSwitch.ControllerIdColumn] = global::System.Convert.DBNull; }
            public bool IsNameNull() { return this.IsNull(this.tableSwitch.NameColumn); }
            public void SetNameNull() { this[this.tableSwitch.NameColumn] = global::System.Convert.DBNull; }
            public bool IsPortsNull() { return this.IsNull(this.tableSwitch.PortsColumn); }
            public void SetPortsNull() { this[this.tableSwitch.PortsColumn] = global::System.Convert.DBNull; }
        }

        public partial class BridgeRow : DataRow {
            private BridgeDataTable tableBridge;
            internal BridgeRow(DataRowBuilder rb) : base(rb) { this.tableBridge = ((BridgeDataTable)(this.Table)); }
            public int BridgeId {
                get { return ((int)(this[this.tableBridge.BridgeIdColumn])); }
                set { this[this.tableBridge.BridgeIdColumn] = value; }
            }
            public int StorageSystemId {
                get { try { return ((int)(this[this.tableBridge.StorageSystemIdColumn])); } catch (global::System.InvalidCastException e) { throw new StrongTypingException("The value for column \'StorageSystemId\' in table \'Bridge\' is DBNull.", e); } }
                set { this[this.tableBridge.StorageSystemIdColumn] = value; }
            }
            public string SerialNumber {
                get { return this.IsSerialNumberNull() ? null : ((string)(this[this.tableBridge.SerialNumberColumn])); }
                set { this[this.tableBridge.SerialNumberColumn] = value; }
            }
            public string ConnectedToSwitch {
                get { return this.IsConnectedToSwitchNull() ? null : ((string)(this[this.tableBridge.ConnectedToSwitchColumn])); }
                set { this[this.tableBridge.ConnectedToSwitchColumn] = value; }
            }
            public string SwitchPort {
                get { return this.IsSwitchPortNull() ? null : ((string)(this[this.tableBridge.SwitchPortColumn])); }
                set { this[this.tableBridge.SwitchPortColumn] = value; }
            }
            public string Ports {
                get { return this.IsPortsNull() ? null : ((string)(this[this.tableBridge.PortsColumn])); }
                set { this[this.tableBridge.PortsColumn] = value; }
            }
            public StorageSystemRow StorageSystemRow {
                get { return ((StorageSystemRow)(this.GetParentRow(this.Table.ParentRelations["StorageSystem_Bridge"]))); }
                set { this.SetParentRow(value, this.Table.ParentRelations["StorageSystem_Bridge"]); }
            }
            public bool IsStorageSystemIdNull() { return this.IsNull(this.tableBridge.StorageSystemIdColumn); }
            public void SetStorageSystemIdNull() { this[this.tableBridge.StorageSystemIdColumn] = global::System.Convert.DBNull; }
            public bool IsSerialNumberNull() { return this.IsNull(this.tableBridge.SerialNumberColumn); }
            public void SetSerialNumberNull() { this[this.tableBridge.SerialNumberColumn] = global::System.Convert.DBNull; }
            public bool IsConnectedToSwitchNull() { return this.IsNull(this.tableBridge.ConnectedToSwitchColumn); }
            public void SetConnectedToSwitchNull() { this[this.tableBridge.ConnectedToSwitchColumn] = global::System.Convert.DBNull; }
            public bool IsSwitchPortNull() { return this.IsNull(this.tableBridge.SwitchPortColumn); }
            public void SetSwitchPortNull() { this[this.tableBridge.SwitchPortColumn] = global::System.Convert.DBNull; }
            public bool IsPortsNull() { return this.IsNull(this.tableBridge.PortsColumn); }
            public void SetPortsNull() { this[this.tableBridge.PortsColumn] = global::System.Convert.DBNull; }
        }

        public partial class ShelfChannelMappingRow : DataRow {
            private ShelfChannelMappingDataTable tableShelfChannelMapping;
            internal ShelfChannelMappingRow(DataRowBuilder rb) : base(rb) { this.tableShelfChannelMapping = ((ShelfChannelMappingDataTable)(this.Table)); }
            public int ShelfChannelMappingId {
                get { return ((int)(this[this.tableShelfChannelMapping.ShelfChannelMappingIdColumn])); }
                set { this[this.tableShelfChannelMapping.ShelfChannelMappingIdColumn] = value; }
            }
            public int ControllerId {
                get { try { return ((int)(this[this.tableShelfChannelMapping.ControllerIdColumn])); } catch (global::System.InvalidCastException e) { throw new StrongTypingException("The value for column \'ControllerId\' in table \'ShelfChannelMapping\' is DBNull.", e); } }
                set { this[this.tableShelfChannelMapping.ControllerIdColumn] = value; }
            }
            public string Channel {
                get { return this.IsChannelNull() ? null : ((string)(this[this.tableShelfChannelMapping.ChannelColumn])); }
                set { this[this.tableShelfChannelMapping.ChannelColumn] = value; }
            }
            public int ShelfNumber {
                get { try { return ((int)(this[this.tableShelfChannelMapping.ShelfNumberColumn])); } catch (global::System.InvalidCastException e) { throw new StrongTypingException("The value for column \'ShelfNumber\' in table \'ShelfChannelMapping\' is DBNull.", e); } }
                set { this[this.tableShelfChannelMapping.ShelfNumberColumn] = value; }
            }
            public string ImportedModule {
                get { return this.IsImportedModuleNull() ? null : ((string)(this[this.tableShelfChannelMapping.ImportedModuleColumn])); }
                set { this[this.tableShelfChannelMapping.ImportedModuleColumn] = value; }
            }
            public ControllerRow ControllerRow {
                get { return ((ControllerRow)(this.GetParentRow(this.Table.ParentRelations["Controller_ShelfChannelMapping"]))); }
                set { this.SetParentRow(value, this.Table.ParentRelations["Controller_ShelfChannelMapping"]); }
            }
            public bool IsControllerIdNull() { return this.IsNull(this.tableShelfChannelMapping.ControllerIdColumn); }
            public void SetControllerIdNull() { this[this.tableShelfChannelMapping.ControllerIdColumn] = global::System.Convert.DBNull; }
            public bool IsChannelNull() { return this.IsNull(this.tableShelfChannelMapping.ChannelColumn); }
            public void SetChannelNull() { this[this.tableShelfChannelMapping.ChannelColumn] = global::System.Convert.DBNull; }
            public bool IsShelfNumberNull() { return this.IsNull(this.tableShelfChannelMapping.ShelfNumberColumn); }
            public void SetShelfNumberNull() { this[this.tableShelfChannelMapping.ShelfNumberColumn] = global::System.Convert.DBNull; }
            public bool IsImportedModuleNull() { return this.IsNull(this.tableShelfChannelMapping.ImportedModuleColumn); }
            public void SetImportedModuleNull() { this[this.tableShelfChannelMapping.ImportedModuleColumn] = global::System.Convert.DBNull; }
        }
    }
}
#pragma warning restore 1591
