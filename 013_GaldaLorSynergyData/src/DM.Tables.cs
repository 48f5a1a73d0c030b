// Typed tables and rows of DM, in the shape System.Data.Design.TypedDataSetGenerator gives them:
// columns and keys as DM.Designer.cs's InitClass and the callers use them. The shared plumbing is in DM.TypedTable.cs.
#pragma warning disable 1591
namespace GaldaLor.Synergy.Data {
    using global::System.Data;

    public partial class DM {
        /// <summary>
        /// Each table field backs the public property of the same name. InitVars reads it from
        /// Tables by name, so a name with no table leaves the field null, and a table of another
        /// type makes the cast throw InvalidCastException.
        /// </summary>
        private VendorDataTable tableVendor;
        private OperatingSystemReleaseDataTable tableOperatingSystemRelease;
        private OperatingSystemFamilyDataTable tableOperatingSystemFamily;
        private PlatformGroupDataTable tablePlatformGroup;
        private PlatformFamilyDataTable tablePlatformFamily;
        /// <summary>
        /// The typed PlatformModel table is the one DM.Lookups extends with a name indexer and a
        /// ranked model search. Both scan its rows rather than using the key.
        /// </summary>
        private PlatformModelDataTable tablePlatformModel;
        private BoundPlatformOSDataTable tableBoundPlatformOS;
        private BoundPlatformOSShelfDataTable tableBoundPlatformOSShelf;
        private BoundPlatformOSDriveDataTable tableBoundPlatformOSDrive;
        private DriveDataTable tableDrive;
        private ShelfDataTable tableShelf;
        private BoundShelfDriveDataTable tableBoundShelfDrive;
        private SwitchDataTable tableSwitch;
        private SDSCardModelDataTable tableSDSCardModel;
        private SwitchModuleDataTable tableSwitchModule;
        private SysConfigCardDataTable tableSysConfigCard;
        private SysConfigCardSlotDataTable tableSysConfigCardSlot;
        private EnvProductTypeDataTable tableEnvProductType;
        private EnvCabinetConfigDataTable tableEnvCabinetConfig;
        private EnvProductConfigPowerSpecsDataTable tableEnvProductConfigPowerSpecs;
        private EnvProductConfigDataTable tableEnvProductConfig;
        private BoundPlatformOSCardDataTable tableBoundPlatformOSCard;
        private CardDataTable tableCard;
        private CardCategoryDataTable tableCardCategory;
        private BoundEnvEmbeddedPlatformDataTable tableBoundEnvEmbeddedPlatform;
        private BoundEnvPlatformConfigDataTable tableBoundEnvPlatformConfig;
        private BoundEnvShelfDriveDataTable tableBoundEnvShelfDrive;
        private BoundPlatformOSCardSlotPrefsDataTable tableBoundPlatformOSCardSlotPrefs;
        private PlatformPortsDataTable tablePlatformPorts;
        private MediaTypeDataTable tableMediaType;
        private BoundCardCardCategoryDataTable tableBoundCardCardCategory;
        private VSeriesThirdPartyStorageSupportDataTable tableVSeriesThirdPartyStorageSupport;
        private BoundPlatformOSShelfDriveIncompatibilityDataTable tableBoundPlatformOSShelfDriveIncompatibility;
        private CModeOSSwitchDataTable tableCModeOSSwitch;
        private BoundEnvSwitchDataTable tableBoundEnvSwitch;
        private BoundDriveDriveModelDataTable tableBoundDriveDriveModel;
        private BoundPlatformOsShelfDriveDataTable tableBoundPlatformOsShelfDrive;
        private BoundPlatformOSRAIDLimitsDataTable tableBoundPlatformOSRAIDLimits;
        private ShelfConfigDataTable tableShelfConfig;
        /// <summary>
        /// The relation fields hold the DataRelation objects under the same names the row accessors
        /// pass to ParentRelations and ChildRows. InitVars re-reads them from Relations by those
        /// names.
        /// </summary>
        private DataRelation relationFK_Drive_BoundShelfDrive;
        /// <summary>
        /// This relation and the next both lead into SysConfigCardSlot, one from PlatformModel and
        /// one from OperatingSystemRelease, as the two parent accessors of SysConfigCardSlotRow
        /// show.
        /// </summary>
        private DataRelation relationFK_PlatformModel_CardSlotPreferences;
        private DataRelation relationFK_OperatingSystemRelease_CardSlotPreferences;
        private DataRelation relationFK_Card_BoundPlatformOSCard;
        private DataRelation relationFK_CardCategory_BoundPlatformOSCard;
        private DataRelation relationFK_PlatformModel_BoundPlatformOSCard;
        private DataRelation relationFK_OperatingSystemRelease_BoundPlatformOSCard;
        private DataRelation relationPlatformModel_PlatformPorts;
        /// <summary>
        /// Despite the short name, the parent table is Switch and the child is CModeOSSwitch, going
        /// by SwitchRow.GetCModeOSSwitchRows and CModeOSSwitchRow.SwitchRow.
        /// </summary>
        private DataRelation relationFK_CModeOSSwitch;
        private DataRelation relationFK_OperatingSystemRelease_CModeOSSwitch;
        private DataRelation relationOperatingSystemFamily_OperatingSystemRelease;
        private DataRelation relationPlatformGroup_PlatformFamily;
        /// <summary>
        /// The child table is PlatformModel, not a table called Platform.
        /// PlatformFamilyRow.GetPlatformModelRows and PlatformModelRow.PlatformFamilyRow both use
        /// this name.
        /// </summary>
        private DataRelation relationPlatformFamily_Platform;
        /// <summary>
        /// The parent is OperatingSystemRelease and the child BoundPlatformOS.
        /// OperatingSystemReleaseRow.GetBoundPlatformOSRows goes through it, and DM.Lookups builds
        /// the Platforms dictionary from that getter.
        /// </summary>
        private DataRelation relationFK_BoundPlatformOS_OS;
        private DataRelation relationPlatformModel_BoundPlatformOS;
        /// <summary>
        /// The ShelfLimit and DriveLimit relations join BoundPlatformOS to BoundPlatformOSShelf and
        /// BoundPlatformOSDrive, and those two tables to Shelf and Drive. The accessors use these
        /// limit names, not the table names.
        /// </summary>
        private DataRelation relationFK_BoundPlatformShelfLimit_BoundPlatform;
        private DataRelation relationFK_BoundPlatformDriveLimit_BoundPlatform;
        private DataRelation relationFK_BoundPlatformDriveLimit_Drive;
        private DataRelation relationFK_BoundPlatformShelfLimit_Shelf;
        /// <summary>
        /// The parent is Shelf and the child BoundShelfDrive. FK_Drive_BoundShelfDrive above gives
        /// the same child rows their Drive parent.
        /// </summary>
        private DataRelation relationFK_BoundShelf_Shelf;
        private DataRelation relationFK_EnvProductType_EnvProductConfig;
        private DataRelation relationFK_EnvProductConfig_EnvProductConfigPowerSpecs;
        private DataRelation relationEnvProductConfig_BoundEnvPlatformConfig;
        private DataRelation relationPlatformModel_BoundEnvPlatformConfig;
        private DataRelation relationDrive_BoundEnvEmbeddedPlatform;
        private DataRelation relationEnvProductConfig_BoundEnvEmbeddedPlatform;
        private DataRelation relationPlatformModel_BoundEnvEmbeddedPlatform;
        private DataRelation relationEnvProductConfig_BoundEnvShelfDrive;
        private DataRelation relationDrive_BoundEnvShelfDrive;
        private DataRelation relationShelf_BoundEnvShelfDrive;
        private DataRelation relationFK_BoundPlatformOS_BoundPlatformOSCard;
        private DataRelation relationFK_BoundPlatformOSCard_BoundPlatformOSCardSlotPrefs;
        private DataRelation relationMediaType_Card;
        private DataRelation relationMediaType_PlatformPorts;
        private DataRelation relationCard_BoundCardCardCategory;
        private DataRelation relationCardCategory_BoundCardCardCategory;
        private DataRelation relationBoundPlatformOS_BoundPlatformOSShelfDriveIncompatibility;
        private DataRelation relationDrive_BoundPlatformOSShelfDriveIncompatibility;
        private DataRelation relationShelf_BoundPlatformOSShelfDriveIncompatibility;
        private DataRelation relationEnvProductConfig_BoundEnvSwitch;
        private DataRelation relationSwitch_BoundEnvSwitch;
        /// <summary>
        /// The one relation here where a Bound table is the parent. BoundDriveDriveModel owns Drive
        /// rows, so DriveRow has a parent accessor for it and BoundDriveDriveModelRow lists Drive
        /// rows.
        /// </summary>
        private DataRelation relationBoundDriveDriveModel_Drive;
        private DataRelation relationBoundPlatformOS_BoundPlatformOsShelfDrive;
        /// <summary>
        /// The parent is Shelf and the child PlatformModel. PlatformModelRow.ShelfRow reads through
        /// it, and ShelfRow.GetPlatformModelRows walks it the other way.
        /// </summary>
        private DataRelation relationFK_Shelf_PlatformModel;
        private DataRelation relationBoundShelfDrive_BoundPlatformOsShelfDrive;
        private DataRelation relationBoundPlatformOS_BoundPlatformOSRAIDLimits;
        private DataRelation relationShelf_ShelfConfig_ShelfId;
        /// <summary>
        /// Both this relation and the next run from BoundShelfDrive into ShelfConfig. That is why
        /// the accessors on both row types carry By... suffixes naming the relation they use.
        /// </summary>
        private DataRelation relationSecondaryConfiguredBoundShelfDrive;
        private DataRelation relationPrimaryConfiguredBoundShelfDrive;

        /// <summary>
        /// DM's InitClass runs between BeginInit and EndInit, following the ISupportInitialize
        /// protocol that DataSet implements, so any setup the DataSet defers during initialization
        /// is completed at EndInit.
        /// </summary>
        public DM() {
            this.BeginInit();
            this.InitClass();
            this.EndInit();
        }

        /// <summary>
        /// The table properties return the fields as they are, with no lookup per call. They have
        /// no setters, so callers can reach the tables but cannot replace them.
        /// </summary>
        public VendorDataTable Vendor { get { return this.tableVendor; } }
        /// <summary>
        /// DM.Lookups adds FindByFamilyAndVersion to the type this property returns. That method
        /// scans every release and compares version and family name as exact strings.
        /// </summary>
        public OperatingSystemReleaseDataTable OperatingSystemRelease { get { return this.tableOperatingSystemRelease; } }
        public OperatingSystemFamilyDataTable OperatingSystemFamily { get { return this.tableOperatingSystemFamily; } }
        public PlatformGroupDataTable PlatformGroup { get { return this.tablePlatformGroup; } }
        public PlatformFamilyDataTable PlatformFamily { get { return this.tablePlatformFamily; } }
        /// <summary>
        /// DM.Lookups adds a name indexer to this table's type. The indexer throws
        /// KeyNotFoundException for an unknown name, unlike the FindBy... methods, which return
        /// null.
        /// </summary>
        public PlatformModelDataTable PlatformModel { get { return this.tablePlatformModel; } }
        public BoundPlatformOSDataTable BoundPlatformOS { get { return this.tableBoundPlatformOS; } }
        public BoundPlatformOSShelfDataTable BoundPlatformOSShelf { get { return this.tableBoundPlatformOSShelf; } }
        public BoundPlatformOSDriveDataTable BoundPlatformOSDrive { get { return this.tableBoundPlatformOSDrive; } }
        public DriveDataTable Drive { get { return this.tableDrive; } }
        public ShelfDataTable Shelf { get { return this.tableShelf; } }
        public BoundShelfDriveDataTable BoundShelfDrive { get { return this.tableBoundShelfDrive; } }
        public SwitchDataTable Switch { get { return this.tableSwitch; } }
        public SDSCardModelDataTable SDSCardModel { get { return this.tableSDSCardModel; } }
        public SwitchModuleDataTable SwitchModule { get { return this.tableSwitchModule; } }
        public SysConfigCardDataTable SysConfigCard { get { return this.tableSysConfigCard; } }
        public SysConfigCardSlotDataTable SysConfigCardSlot { get { return this.tableSysConfigCardSlot; } }
        public EnvProductTypeDataTable EnvProductType { get { return this.tableEnvProductType; } }
        public EnvCabinetConfigDataTable EnvCabinetConfig { get { return this.tableEnvCabinetConfig; } }
        public EnvProductConfigPowerSpecsDataTable EnvProductConfigPowerSpecs { get { return this.tableEnvProductConfigPowerSpecs; } }
        public EnvProductConfigDataTable EnvProductConfig { get { return this.tableEnvProductConfig; } }
        public BoundPlatformOSCardDataTable BoundPlatformOSCard { get { return this.tableBoundPlatformOSCard; } }
        public CardDataTable Card { get { return this.tableCard; } }
        public CardCategoryDataTable CardCategory { get { return this.tableCardCategory; } }
        public BoundEnvEmbeddedPlatformDataTable BoundEnvEmbeddedPlatform { get { return this.tableBoundEnvEmbeddedPlatform; } }
        public BoundEnvPlatformConfigDataTable BoundEnvPlatformConfig { get { return this.tableBoundEnvPlatformConfig; } }
        public BoundEnvShelfDriveDataTable BoundEnvShelfDrive { get { return this.tableBoundEnvShelfDrive; } }
        public BoundPlatformOSCardSlotPrefsDataTable BoundPlatformOSCardSlotPrefs { get { return this.tableBoundPlatformOSCardSlotPrefs; } }
        public PlatformPortsDataTable PlatformPorts { get { return this.tablePlatformPorts; } }
        public MediaTypeDataTable MediaType { get { return this.tableMediaType; } }
        public BoundCardCardCategoryDataTable BoundCardCardCategory { get { return this.tableBoundCardCardCategory; } }
        public VSeriesThirdPartyStorageSupportDataTable VSeriesThirdPartyStorageSupport { get { return this.tableVSeriesThirdPartyStorageSupport; } }
        public BoundPlatformOSShelfDriveIncompatibilityDataTable BoundPlatformOSShelfDriveIncompatibility { get { return this.tableBoundPlatformOSShelfDriveIncompatibility; } }
        public CModeOSSwitchDataTable CModeOSSwitch { get { return this.tableCModeOSSwitch; } }
        public BoundEnvSwitchDataTable BoundEnvSwitch { get { return this.tableBoundEnvSwitch; } }
        public BoundDriveDriveModelDataTable BoundDriveDriveModel { get { return this.tableBoundDriveDriveModel; } }
        public BoundPlatformOsShelfDriveDataTable BoundPlatformOsShelfDrive { get { return this.tableBoundPlatformOsShelfDrive; } }
        public BoundPlatformOSRAIDLimitsDataTable BoundPlatformOSRAIDLimits { get { return this.tableBoundPlatformOSRAIDLimits; } }
        public ShelfConfigDataTable ShelfConfig { get { return this.tableShelfConfig; } }

        /// <summary>
        /// DataSet.Clone copies the schema without the rows. InitVars then points the clone's typed
        /// fields at the clone's own tables and relations, finding them by the same names.
        /// </summary>
        public override DataSet Clone() {
            DM cln = (DM)base.Clone();
            cln.InitVars();
            return cln;
        }

        /// <summary>
        /// Every table name here must equal the name its typed table passes to its base
        /// constructor, such as "Vendor", and every relation name must equal the one the row
        /// accessors use. A mismatch leaves a null field instead of failing at this point.
        /// </summary>
        internal void InitVars() {
            this.tableVendor = (VendorDataTable)base.Tables["Vendor"];
            this.tableOperatingSystemRelease = (OperatingSystemReleaseDataTable)base.Tables["OperatingSystemRelease"];
            this.tableOperatingSystemFamily = (OperatingSystemFamilyDataTable)base.Tables["OperatingSystemFamily"];
            this.tablePlatformGroup = (PlatformGroupDataTable)base.Tables["PlatformGroup"];
            this.tablePlatformFamily = (PlatformFamilyDataTable)base.Tables["PlatformFamily"];
            this.tablePlatformModel = (PlatformModelDataTable)base.Tables["PlatformModel"];
            this.tableBoundPlatformOS = (BoundPlatformOSDataTable)base.Tables["BoundPlatformOS"];
            this.tableBoundPlatformOSShelf = (BoundPlatformOSShelfDataTable)base.Tables["BoundPlatformOSShelf"];
            this.tableBoundPlatformOSDrive = (BoundPlatformOSDriveDataTable)base.Tables["BoundPlatformOSDrive"];
            this.tableDrive = (DriveDataTable)base.Tables["Drive"];
            this.tableShelf = (ShelfDataTable)base.Tables["Shelf"];
            this.tableBoundShelfDrive = (BoundShelfDriveDataTable)base.Tables["BoundShelfDrive"];
            this.tableSwitch = (SwitchDataTable)base.Tables["Switch"];
            this.tableSDSCardModel = (SDSCardModelDataTable)base.Tables["SDSCardModel"];
            this.tableSwitchModule = (SwitchModuleDataTable)base.Tables["SwitchModule"];
            this.tableSysConfigCard = (SysConfigCardDataTable)base.Tables["SysConfigCard"];
            this.tableSysConfigCardSlot = (SysConfigCardSlotDataTable)base.Tables["SysConfigCardSlot"];
            this.tableEnvProductType = (EnvProductTypeDataTable)base.Tables["EnvProductType"];
            this.tableEnvCabinetConfig = (EnvCabinetConfigDataTable)base.Tables["EnvCabinetConfig"];
            this.tableEnvProductConfigPowerSpecs = (EnvProductConfigPowerSpecsDataTable)base.Tables["EnvProductConfigPowerSpecs"];
            this.tableEnvProductConfig = (EnvProductConfigDataTable)base.Tables["EnvProductConfig"];
            this.tableBoundPlatformOSCard = (BoundPlatformOSCardDataTable)base.Tables["BoundPlatformOSCard"];
            this.tableCard = (CardDataTable)base.Tables["Card"];
            this.tableCardCategory = (CardCategoryDataTable)base.Tables["CardCategory"];
            this.tableBoundEnvEmbeddedPlatform = (BoundEnvEmbeddedPlatformDataTable)base.Tables["BoundEnvEmbeddedPlatform"];
            this.tableBoundEnvPlatformConfig = (BoundEnvPlatformConfigDataTable)base.Tables["BoundEnvPlatformConfig"];
            this.tableBoundEnvShelfDrive = (BoundEnvShelfDriveDataTable)base.Tables["BoundEnvShelfDrive"];
            this.tableBoundPlatformOSCardSlotPrefs = (BoundPlatformOSCardSlotPrefsDataTable)base.Tables["BoundPlatformOSCardSlotPrefs"];
            this.tablePlatformPorts = (PlatformPortsDataTable)base.Tables["PlatformPorts"];
            this.tableMediaType = (MediaTypeDataTable)base.Tables["MediaType"];
            this.tableBoundCardCardCategory = (BoundCardCardCategoryDataTable)base.Tables["BoundCardCardCategory"];
            this.tableVSeriesThirdPartyStorageSupport = (VSeriesThirdPartyStorageSupportDataTable)base.Tables["VSeriesThirdPartyStorageSupport"];
            this.tableBoundPlatformOSShelfDriveIncompatibility = (BoundPlatformOSShelfDriveIncompatibilityDataTable)base.Tables["BoundPlatformOSShelfDriveIncompatibility"];
            this.tableCModeOSSwitch = (CModeOSSwitchDataTable)base.Tables["CModeOSSwitch"];
            this.tableBoundEnvSwitch = (BoundEnvSwitchDataTable)base.Tables["BoundEnvSwitch"];
            this.tableBoundDriveDriveModel = (BoundDriveDriveModelDataTable)base.Tables["BoundDriveDriveModel"];
            this.tableBoundPlatformOsShelfDrive = (BoundPlatformOsShelfDriveDataTable)base.Tables["BoundPlatformOsShelfDrive"];
            this.tableBoundPlatformOSRAIDLimits = (BoundPlatformOSRAIDLimitsDataTable)base.Tables["BoundPlatformOSRAIDLimits"];
            this.tableShelfConfig = (ShelfConfigDataTable)base.Tables["ShelfConfig"];
            // Looking up a relation name that is not in the set returns null, as with the tables
            // above, so a missing relation shows up only where its field is used.
            this.relationFK_Drive_BoundShelfDrive = this.Relations["FK_Drive_BoundShelfDrive"];
            this.relationFK_PlatformModel_CardSlotPreferences = this.Relations["FK_PlatformModel_CardSlotPreferences"];
            this.relationFK_OperatingSystemRelease_CardSlotPreferences = this.Relations["FK_OperatingSystemRelease_CardSlotPreferences"];
            this.relationFK_Card_BoundPlatformOSCard = this.Relations["FK_Card_BoundPlatformOSCard"];
            this.relationFK_CardCategory_BoundPlatformOSCard = this.Relations["FK_CardCategory_BoundPlatformOSCard"];
            this.relationFK_PlatformModel_BoundPlatformOSCard = this.Relations["FK_PlatformModel_BoundPlatformOSCard"];
            this.relationFK_OperatingSystemRelease_BoundPlatformOSCard = this.Relations["FK_OperatingSystemRelease_BoundPlatformOSCard"];
            this.relationPlatformModel_PlatformPorts = this.Relations["PlatformModel_PlatformPorts"];
            this.relationFK_CModeOSSwitch = this.Relations["FK_CModeOSSwitch"];
            this.relationFK_OperatingSystemRelease_CModeOSSwitch = this.Relations["FK_OperatingSystemRelease_CModeOSSwitch"];
            this.relationOperatingSystemFamily_OperatingSystemRelease = this.Relations["OperatingSystemFamily_OperatingSystemRelease"];
            this.relationPlatformGroup_PlatformFamily = this.Relations["PlatformGroup_PlatformFamily"];
            this.relationPlatformFamily_Platform = this.Relations["PlatformFamily_Platform"];
            this.relationFK_BoundPlatformOS_OS = this.Relations["FK_BoundPlatformOS_OS"];
            this.relationPlatformModel_BoundPlatformOS = this.Relations["PlatformModel_BoundPlatformOS"];
            this.relationFK_BoundPlatformShelfLimit_BoundPlatform = this.Relations["FK_BoundPlatformShelfLimit_BoundPlatform"];
            this.relationFK_BoundPlatformDriveLimit_BoundPlatform = this.Relations["FK_BoundPlatformDriveLimit_BoundPlatform"];
            this.relationFK_BoundPlatformDriveLimit_Drive = this.Relations["FK_BoundPlatformDriveLimit_Drive"];
            this.relationFK_BoundPlatformShelfLimit_Shelf = this.Relations["FK_BoundPlatformShelfLimit_Shelf"];
            this.relationFK_BoundShelf_Shelf = this.Relations["FK_BoundShelf_Shelf"];
            this.relationFK_EnvProductType_EnvProductConfig = this.Relations["FK_EnvProductType_EnvProductConfig"];
            this.relationFK_EnvProductConfig_EnvProductConfigPowerSpecs = this.Relations["FK_EnvProductConfig_EnvProductConfigPowerSpecs"];
            this.relationEnvProductConfig_BoundEnvPlatformConfig = this.Relations["EnvProductConfig_BoundEnvPlatformConfig"];
            this.relationPlatformModel_BoundEnvPlatformConfig = this.Relations["PlatformModel_BoundEnvPlatformConfig"];
            this.relationDrive_BoundEnvEmbeddedPlatform = this.Relations["Drive_BoundEnvEmbeddedPlatform"];
            this.relationEnvProductConfig_BoundEnvEmbeddedPlatform = this.Relations["EnvProductConfig_BoundEnvEmbeddedPlatform"];
            this.relationPlatformModel_BoundEnvEmbeddedPlatform = this.Relations["PlatformModel_BoundEnvEmbeddedPlatform"];
            this.relationEnvProductConfig_BoundEnvShelfDrive = this.Relations["EnvProductConfig_BoundEnvShelfDrive"];
            this.relationDrive_BoundEnvShelfDrive = this.Relations["Drive_BoundEnvShelfDrive"];
            this.relationShelf_BoundEnvShelfDrive = this.Relations["Shelf_BoundEnvShelfDrive"];
            this.relationFK_BoundPlatformOS_BoundPlatformOSCard = this.Relations["FK_BoundPlatformOS_BoundPlatformOSCard"];
            this.relationFK_BoundPlatformOSCard_BoundPlatformOSCardSlotPrefs = this.Relations["FK_BoundPlatformOSCard_BoundPlatformOSCardSlotPrefs"];
            this.relationMediaType_Card = this.Relations["MediaType_Card"];
            this.relationMediaType_PlatformPorts = this.Relations["MediaType_PlatformPorts"];
            this.relationCard_BoundCardCardCategory = this.Relations["Card_BoundCardCardCategory"];
            this.relationCardCategory_BoundCardCardCategory = this.Relations["CardCategory_BoundCardCardCategory"];
            this.relationBoundPlatformOS_BoundPlatformOSShelfDriveIncompatibility = this.Relations["BoundPlatformOS_BoundPlatformOSShelfDriveIncompatibility"];
            this.relationDrive_BoundPlatformOSShelfDriveIncompatibility = this.Relations["Drive_BoundPlatformOSShelfDriveIncompatibility"];
            this.relationShelf_BoundPlatformOSShelfDriveIncompatibility = this.Relations["Shelf_BoundPlatformOSShelfDriveIncompatibility"];
            this.relationEnvProductConfig_BoundEnvSwitch = this.Relations["EnvProductConfig_BoundEnvSwitch"];
            this.relationSwitch_BoundEnvSwitch = this.Relations["Switch_BoundEnvSwitch"];
            this.relationBoundDriveDriveModel_Drive = this.Relations["BoundDriveDriveModel_Drive"];
            this.relationBoundPlatformOS_BoundPlatformOsShelfDrive = this.Relations["BoundPlatformOS_BoundPlatformOsShelfDrive"];
            this.relationFK_Shelf_PlatformModel = this.Relations["FK_Shelf_PlatformModel"];
            this.relationBoundShelfDrive_BoundPlatformOsShelfDrive = this.Relations["BoundShelfDrive_BoundPlatformOsShelfDrive"];
            this.relationBoundPlatformOS_BoundPlatformOSRAIDLimits = this.Relations["BoundPlatformOS_BoundPlatformOSRAIDLimits"];
            this.relationShelf_ShelfConfig_ShelfId = this.Relations["Shelf_ShelfConfig_ShelfId"];
            this.relationSecondaryConfiguredBoundShelfDrive = this.Relations["SecondaryConfiguredBoundShelfDrive"];
            this.relationPrimaryConfiguredBoundShelfDrive = this.Relations["PrimaryConfiguredBoundShelfDrive"];
        }

        public partial class VendorDataTable : TypedTable<VendorRow> {
            /// <summary>
            /// The name passed to the base is the one InitVars looks up in Tables, so it has to
            /// stay "Vendor". Every typed table below follows the same rule with its own name.
            /// </summary>
            public VendorDataTable() : base("Vendor") { }

            /// <summary>
            /// VendorId becomes the primary key, which also makes it unique and non-null. Rows.Find
            /// in FindByVendorId depends on this key, and a row without an id cannot be added.
            /// </summary>
            protected override void InitClass() {
                this.AddColumn("VendorId", typeof(int), false);
                this.AddColumn("Name", typeof(string), true);
                this.PrimaryKey = new DataColumn[] { this.Columns["VendorId"] };
            }


            /// <summary>
            /// NewRow builds the row through NewRowFromBuilder, so the cast to VendorRow holds. The
            /// row stays detached until AddVendorRow, and FindByVendorId cannot see it before then.
            /// </summary>
            public VendorRow NewVendorRow() { return (VendorRow)this.NewRow(); }
            /// <summary>
            /// Rows.Add throws ConstraintException for a VendorId already in the table, and
            /// ArgumentException for a row that already belongs to a table.
            /// </summary>
            public void AddVendorRow(VendorRow row) { this.Rows.Add(row); }
            /// <summary>
            /// Rows.Find on the primary key returns null for an unknown id, and the cast passes
            /// that null through, so callers must test the result.
            /// </summary>
            public VendorRow FindByVendorId(int VendorId) { return (VendorRow)this.Rows.Find(new object[] { VendorId }); }
            /// <summary>
            /// Overriding this makes every row the table creates a VendorRow, and the typed casts
            /// in the methods above rely on that.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new VendorRow(builder); }
        }

        public partial class VendorRow : TypedRow {
            internal VendorRow(DataRowBuilder rb) : base(rb) { }

            /// <summary>
            /// While constraints are enforced, writing an id that another row of the table already
            /// has throws, because VendorId is the primary key.
            /// </summary>
            public int VendorId { get { return this.Get<int>("VendorId"); } set { this["VendorId"] = value; } }
            public string Name { get { return this.Get<string>("Name"); } set { this["Name"] = value; } }
        }

        public partial class OperatingSystemReleaseDataTable : TypedTable<OperatingSystemReleaseRow> {
            public OperatingSystemReleaseDataTable() : base("OperatingSystemRelease") { }

            /// <summary>
            /// OSId is the key. FamilyId carries the same name as OperatingSystemFamily's key, and
            /// the family itself is reached through the OperatingSystemFamilyRow accessor below.
            /// </summary>
            protected override void InitClass() {
                this.AddColumn("OSId", typeof(int), false);
                this.AddColumn("FamilyId", typeof(int), true);
                this.AddColumn("Version", typeof(string), true);
                this.AddColumn("FullVersionName", typeof(string), true);
                this.AddColumn("OntapVersionNumber", typeof(string), true);
                // IsClustered is a bool column, unlike PlatformModel's yes/no string columns, so a
                // release's clustering is read without any string comparison.
                this.AddColumn("IsClustered", typeof(bool), true);
                this.AddColumn("ReleaseDate", typeof(global::System.DateTime), true);
                this.AddColumn("OSReleaseStatus", typeof(string), true);
                this.PrimaryKey = new DataColumn[] { this.Columns["OSId"] };
            }

            /// <summary>
            /// Each column property looks its column up by name on every call, so callers can reach
            /// the DataColumn without spelling out the name string.
            /// </summary>
            public DataColumn OSIdColumn { get { return this.Columns["OSId"]; } }
            public DataColumn FamilyIdColumn { get { return this.Columns["FamilyId"]; } }

            public OperatingSystemReleaseRow NewOperatingSystemReleaseRow() { return (OperatingSystemReleaseRow)this.NewRow(); }
            /// <summary>
            /// Adding a release whose OSId is unset throws NoNullAllowedException, because a
            /// primary key column refuses DBNull.
            /// </summary>
            public void AddOperatingSystemReleaseRow(OperatingSystemReleaseRow row) { this.Rows.Add(row); }
            /// <summary>
            /// Returns null for an OSId not in the table. A release is otherwise found by version
            /// through FindByFamilyAndVersion in DM.Lookups, which scans all rows.
            /// </summary>
            public OperatingSystemReleaseRow FindByOSId(int OSId) { return (OperatingSystemReleaseRow)this.Rows.Find(new object[] { OSId }); }
            /// <summary>
            /// Because rows are created here, every release row carries the Platforms dictionary
            /// that DM.Lookups adds to the partial row class.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new OperatingSystemReleaseRow(builder); }
        }

        public partial class OperatingSystemReleaseRow : TypedRow {
            internal OperatingSystemReleaseRow(DataRowBuilder rb) : base(rb) { }

            public int OSId { get { return this.Get<int>("OSId"); } set { this["OSId"] = value; } }
            public int FamilyId { get { return this.Get<int>("FamilyId"); } set { this["FamilyId"] = value; } }
            /// <summary>
            /// FindByFamilyAndVersion compares this value with == to the requested version, so the
            /// match is exact and case-sensitive: asking for "8.1" does not find a row holding
            /// "8.1.0".
            /// </summary>
            public string Version { get { return this.Get<string>("Version"); } set { this["Version"] = value; } }
            public string FullVersionName { get { return this.Get<string>("FullVersionName"); } set { this["FullVersionName"] = value; } }
            public string OntapVersionNumber { get { return this.Get<string>("OntapVersionNumber"); } set { this["OntapVersionNumber"] = value; } }
            public bool IsClustered { get { return this.Get<bool>("IsClustered"); } set { this["IsClustered"] = value; } }
            public global::System.DateTime ReleaseDate { get { return this.Get<global::System.DateTime>("ReleaseDate"); } set { this["ReleaseDate"] = value; } }
            public string OSReleaseStatus { get { return this.Get<string>("OSReleaseStatus"); } set { this["OSReleaseStatus"] = value; } }

            /// <summary>
            /// GetParentRow returns null when FamilyId matches no family row, which is why
            /// FindByFamilyAndVersion tests this accessor before reading Name. Setting it copies
            /// the family's key into this row, and a parent from another DataSet is refused.
            /// </summary>
            public OperatingSystemFamilyRow OperatingSystemFamilyRow { get { return (OperatingSystemFamilyRow)this.GetParentRow(this.Table.ParentRelations["OperatingSystemFamily_OperatingSystemRelease"]); } set { this.SetParentRow(value, this.Table.ParentRelations["OperatingSystemFamily_OperatingSystemRelease"]); } }

            /// <summary>
            /// OSReleaseStatus is the only column of this row with IsNull and SetNull helpers.
            /// SetOSReleaseStatusNull stores DBNull, which IsOSReleaseStatusNull then reports as
            /// true.
            /// </summary>
            public bool IsOSReleaseStatusNull() { return this.IsNull("OSReleaseStatus"); }
            public void SetOSReleaseStatusNull() { this["OSReleaseStatus"] = global::System.Convert.DBNull; }

            /// <summary>
            /// These four getters list the rows that point back at this release: card slot
            /// preferences, card bindings, cluster switch bindings and platform bindings. Each one
            /// follows the relation named for it in InitVars.
            /// </summary>
            public SysConfigCardSlotRow[] GetSysConfigCardSlotRows() { return this.ChildRows<SysConfigCardSlotRow>("FK_OperatingSystemRelease_CardSlotPreferences"); }
            public BoundPlatformOSCardRow[] GetBoundPlatformOSCardRows() { return this.ChildRows<BoundPlatformOSCardRow>("FK_OperatingSystemRelease_BoundPlatformOSCard"); }
            public CModeOSSwitchRow[] GetCModeOSSwitchRows() { return this.ChildRows<CModeOSSwitchRow>("FK_OperatingSystemRelease_CModeOSSwitch"); }
            /// <summary>
            /// DM.Lookups builds Platforms from these rows, keyed by each one's model name. Two
            /// bindings of this release to models with the same name make ToDictionary throw
            /// ArgumentException, and a binding with no model parent throws NullReferenceException.
            /// </summary>
            public BoundPlatformOSRow[] GetBoundPlatformOSRows() { return this.ChildRows<BoundPlatformOSRow>("FK_BoundPlatformOS_OS"); }
        }

        public partial class OperatingSystemFamilyDataTable : TypedTable<OperatingSystemFamilyRow> {
            public OperatingSystemFamilyDataTable() : base("OperatingSystemFamily") { }

            /// <summary>
            /// FamilyId is the key that releases refer to. Name is what FindByFamilyAndVersion
            /// compares, exactly and case-sensitively, with the requested family name.
            /// </summary>
            protected override void InitClass() {
                this.AddColumn("FamilyId", typeof(int), false);
                this.AddColumn("Name", typeof(string), true);
                this.AddColumn("OSTypeName", typeof(string), true);
                this.PrimaryKey = new DataColumn[] { this.Columns["FamilyId"] };
            }

            public DataColumn FamilyIdColumn { get { return this.Columns["FamilyId"]; } }

            /// <summary>
            /// The new row is detached; no release finds it as its family until it has been added
            /// with AddOperatingSystemFamilyRow.
            /// </summary>
            public OperatingSystemFamilyRow NewOperatingSystemFamilyRow() { return (OperatingSystemFamilyRow)this.NewRow(); }
            public void AddOperatingSystemFamilyRow(OperatingSystemFamilyRow row) { this.Rows.Add(row); }
            /// <summary>
            /// Returns null for an id not in the table.
            /// </summary>
            public OperatingSystemFamilyRow FindByFamilyId(int FamilyId) { return (OperatingSystemFamilyRow)this.Rows.Find(new object[] { FamilyId }); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new OperatingSystemFamilyRow(builder); }
        }

        public partial class OperatingSystemFamilyRow : TypedRow {
            internal OperatingSystemFamilyRow(DataRowBuilder rb) : base(rb) { }

            public int FamilyId { get { return this.Get<int>("FamilyId"); } set { this["FamilyId"] = value; } }
            public string Name { get { return this.Get<string>("Name"); } set { this["Name"] = value; } }
            public string OSTypeName { get { return this.Get<string>("OSTypeName"); } set { this["OSTypeName"] = value; } }

            /// <summary>
            /// Lists the release rows whose family link points at this family, through the same
            /// relation that OperatingSystemReleaseRow.OperatingSystemFamilyRow uses.
            /// </summary>
            public OperatingSystemReleaseRow[] GetOperatingSystemReleaseRows() { return this.ChildRows<OperatingSystemReleaseRow>("OperatingSystemFamily_OperatingSystemRelease"); }
        }

        public partial class PlatformGroupDataTable : TypedTable<PlatformGroupRow> {
            public PlatformGroupDataTable() : base("PlatformGroup") { }

            /// <summary>
            /// The top of the platform hierarchy: groups hold families through
            /// PlatformGroup_PlatformFamily, and families hold models through
            /// PlatformFamily_Platform.
            /// </summary>
            protected override void InitClass() {
                this.AddColumn("PlatformGroupId", typeof(int), false);
                this.AddColumn("Name", typeof(string), true);
                this.PrimaryKey = new DataColumn[] { this.Columns["PlatformGroupId"] };
            }

            public DataColumn PlatformGroupIdColumn { get { return this.Columns["PlatformGroupId"]; } }

            public PlatformGroupRow NewPlatformGroupRow() { return (PlatformGroupRow)this.NewRow(); }
            public void AddPlatformGroupRow(PlatformGroupRow row) { this.Rows.Add(row); }
            /// <summary>
            /// Returns null for an id not in the table.
            /// </summary>
            public PlatformGroupRow FindByPlatformGroupId(int PlatformGroupId) { return (PlatformGroupRow)this.Rows.Find(new object[] { PlatformGroupId }); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new PlatformGroupRow(builder); }
        }

        public partial class PlatformGroupRow : TypedRow {
            internal PlatformGroupRow(DataRowBuilder rb) : base(rb) { }

            public int PlatformGroupId { get { return this.Get<int>("PlatformGroupId"); } set { this["PlatformGroupId"] = value; } }
            public string Name { get { return this.Get<string>("Name"); } set { this["Name"] = value; } }

            /// <summary>
            /// Lists the families of this group; the PlatformGroupRow accessor of each one leads
            /// back here.
            /// </summary>
            public PlatformFamilyRow[] GetPlatformFamilyRows() { return this.ChildRows<PlatformFamilyRow>("PlatformGroup_PlatformFamily"); }
        }

        public partial class PlatformFamilyDataTable : TypedTable<PlatformFamilyRow> {
            public PlatformFamilyDataTable() : base("PlatformFamily") { }

            /// <summary>
            /// PlatformGroupId has the same name as the group table's key, and
            /// PlatformGroupIdColumn exposes it beside the family's own key column.
            /// </summary>
            protected override void InitClass() {
                this.AddColumn("PlatformFamilyId", typeof(int), false);
                this.AddColumn("PlatformGroupId", typeof(int), true);
                this.AddColumn("Name", typeof(string), true);
                this.PrimaryKey = new DataColumn[] { this.Columns["PlatformFamilyId"] };
            }

            public DataColumn PlatformFamilyIdColumn { get { return this.Columns["PlatformFamilyId"]; } }
            public DataColumn PlatformGroupIdColumn { get { return this.Columns["PlatformGroupId"]; } }

            public PlatformFamilyRow NewPlatformFamilyRow() { return (PlatformFamilyRow)this.NewRow(); }
            public void AddPlatformFamilyRow(PlatformFamilyRow row) { this.Rows.Add(row); }
            /// <summary>
            /// A keyed lookup that returns null for an unknown family id.
            /// </summary>
            public PlatformFamilyRow FindByPlatformFamilyId(int PlatformFamilyId) { return (PlatformFamilyRow)this.Rows.Find(new object[] { PlatformFamilyId }); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new PlatformFamilyRow(builder); }
        }

        public partial class PlatformFamilyRow : TypedRow {
            internal PlatformFamilyRow(DataRowBuilder rb) : base(rb) { }

            public int PlatformFamilyId { get { return this.Get<int>("PlatformFamilyId"); } set { this["PlatformFamilyId"] = value; } }
            public int PlatformGroupId { get { return this.Get<int>("PlatformGroupId"); } set { this["PlatformGroupId"] = value; } }
            public string Name { get { return this.Get<string>("Name"); } set { this["Name"] = value; } }

            /// <summary>
            /// Null when the family's group link matches no group row. Assigning a group copies its
            /// key into this row.
            /// </summary>
            public PlatformGroupRow PlatformGroupRow { get { return (PlatformGroupRow)this.GetParentRow(this.Table.ParentRelations["PlatformGroup_PlatformFamily"]); } set { this.SetParentRow(value, this.Table.ParentRelations["PlatformGroup_PlatformFamily"]); } }

            /// <summary>
            /// Lists the models of this family. The relation is named PlatformFamily_Platform
            /// although its child table is PlatformModel.
            /// </summary>
            public PlatformModelRow[] GetPlatformModelRows() { return this.ChildRows<PlatformModelRow>("PlatformFamily_Platform"); }
        }

        public partial class PlatformModelDataTable : TypedTable<PlatformModelRow> {
            /// <summary>
            /// This partial class also receives DM.Lookups' name indexer and
            /// FindModelConsideringWhetherSystemIsClustered. Both scan the rows this table holds.
            /// </summary>
            public PlatformModelDataTable() : base("PlatformModel") { }

            /// <summary>
            /// PlatformModelId is the key for Rows.Find, but DM.Lookups finds models by Name or
            /// PlatformName by scanning rows, and the table does not keep those two columns unique.
            /// </summary>
            protected override void InitClass() {
                this.AddColumn("PlatformModelId", typeof(int), false);
                this.AddColumn("PlatformFamilyId", typeof(int), true);
                this.AddColumn("EmbeddedShelfId", typeof(int), true);
                // Name is what the DM.Lookups indexer matches exactly. With duplicate names the
                // indexer returns the first row in table order, and with no match it throws
                // KeyNotFoundException.
                this.AddColumn("Name", typeof(string), true);
                // FindModelConsideringWhetherSystemIsClustered accepts a model when either
                // PlatformName or Name equals the name it is given, then ranks the candidates by
                // configuration.
                this.AddColumn("PlatformName", typeof(string), true);
                this.AddColumn("ConfigTypeName", typeof(string), true);
                this.AddColumn("RackUnits", typeof(int), true);
                this.AddColumn("ControllerCountPerChassis", typeof(int), true);
                this.AddColumn("PCISlotCount", typeof(int), true);
                this.AddColumn("FCPortCount", typeof(int), true);
                this.AddColumn("SASPortCount", typeof(int), true);
                this.AddColumn("EthernetPortCount", typeof(int), true);
                // The yes/no flags are stored as strings, and DM.Lookups treats only the exact
                // string "yes" as true, so "Yes" or "Y" count as false.
                this.AddColumn("HasIOExpansionModule", typeof(string), true);
                this.AddColumn("MaxEmbeddedDriveCount", typeof(int), true);
                this.AddColumn("IsHighAvailability", typeof(string), true);
                // IsFabricMetroCluster and IsStretchMetroCluster have no IsNull helpers on the
                // row. DM.Lookups compares both with "yes" without checking for DBNull first.
                this.AddColumn("IsFabricMetroCluster", typeof(string), true);
                this.AddColumn("IsStretchMetroCluster", typeof(string), true);
                this.AddColumn("EndOfAvailability", typeof(global::System.DateTime), true);
                this.PrimaryKey = new DataColumn[] { this.Columns["PlatformModelId"] };
            }

            /// <summary>
            /// These properties expose the key and the two link columns so callers can use them
            /// without repeating the column names.
            /// </summary>
            public DataColumn PlatformModelIdColumn { get { return this.Columns["PlatformModelId"]; } }
            public DataColumn PlatformFamilyIdColumn { get { return this.Columns["PlatformFamilyId"]; } }
            public DataColumn EmbeddedShelfIdColumn { get { return this.Columns["EmbeddedShelfId"]; } }

            public PlatformModelRow NewPlatformModelRow() { return (PlatformModelRow)this.NewRow(); }
            /// <summary>
            /// Rows.Add rejects a second row with the same PlatformModelId but accepts a second row
            /// with the same Name; the name indexer then returns whichever of the two comes first.
            /// </summary>
            public void AddPlatformModelRow(PlatformModelRow row) { this.Rows.Add(row); }
            /// <summary>
            /// Rows.Find by PlatformModelId is a keyed lookup, unlike the Name indexer in
            /// DM.Lookups, which scans every row on each call.
            /// </summary>
            public PlatformModelRow FindByPlatformModelId(int PlatformModelId) { return (PlatformModelRow)this.Rows.Find(new object[] { PlatformModelId }); }
            /// <summary>
            /// Because rows are created here, every PlatformModelRow carries the members DM.Lookups
            /// adds to the partial row class, such as VersionedSelves.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new PlatformModelRow(builder); }
        }

        public partial class PlatformModelRow : TypedRow {
            internal PlatformModelRow(DataRowBuilder rb) : base(rb) { }

            public int PlatformModelId { get { return this.Get<int>("PlatformModelId"); } set { this["PlatformModelId"] = value; } }
            public int PlatformFamilyId { get { return this.Get<int>("PlatformFamilyId"); } set { this["PlatformFamilyId"] = value; } }
            /// <summary>
            /// A model may have no embedded shelf. The column then holds DBNull, which
            /// IsEmbeddedShelfIdNull reports and SetEmbeddedShelfIdNull writes.
            /// </summary>
            public int EmbeddedShelfId { get { return this.Get<int>("EmbeddedShelfId"); } set { this["EmbeddedShelfId"] = value; } }
            public string Name { get { return this.Get<string>("Name"); } set { this["Name"] = value; } }
            public string PlatformName { get { return this.Get<string>("PlatformName"); } set { this["PlatformName"] = value; } }
            public string ConfigTypeName { get { return this.Get<string>("ConfigTypeName"); } set { this["ConfigTypeName"] = value; } }
            /// <summary>
            /// This column may hold DBNull, which IsRackUnitsNull reports. PlatformImages' generic
            /// fallback takes a rack-unit count and builds its key from it, so 2 gives "Generic2U".
            /// </summary>
            public int RackUnits { get { return this.Get<int>("RackUnits"); } set { this["RackUnits"] = value; } }
            public int ControllerCountPerChassis { get { return this.Get<int>("ControllerCountPerChassis"); } set { this["ControllerCountPerChassis"] = value; } }
            public int PCISlotCount { get { return this.Get<int>("PCISlotCount"); } set { this["PCISlotCount"] = value; } }
            public int FCPortCount { get { return this.Get<int>("FCPortCount"); } set { this["FCPortCount"] = value; } }
            public int SASPortCount { get { return this.Get<int>("SASPortCount"); } set { this["SASPortCount"] = value; } }
            public int EthernetPortCount { get { return this.Get<int>("EthernetPortCount"); } set { this["EthernetPortCount"] = value; } }
            /// <summary>
            /// DM.Lookups reads this only after IsHasIOExpansionModuleNull returns false, so a null
            /// value ranks the same as any value other than "yes".
            /// </summary>
            public string HasIOExpansionModule { get { return this.Get<string>("HasIOExpansionModule"); } set { this["HasIOExpansionModule"] = value; } }
            public int MaxEmbeddedDriveCount { get { return this.Get<int>("MaxEmbeddedDriveCount"); } set { this["MaxEmbeddedDriveCount"] = value; } }
            public string IsHighAvailability { get { return this.Get<string>("IsHighAvailability"); } set { this["IsHighAvailability"] = value; } }
            /// <summary>
            /// Ranking example from DM.Lookups: a clustering match scores 8, a fabric MetroCluster
            /// match 4, stretch 2 and I/O module 1. A model matching clustering and fabric but not
            /// the other two scores 12 and beats every model with the wrong clustering, which can
            /// reach at most 7. Ties keep table order, because OrderByDescending is stable.
            /// </summary>
            public string IsFabricMetroCluster { get { return this.Get<string>("IsFabricMetroCluster"); } set { this["IsFabricMetroCluster"] = value; } }
            public string IsStretchMetroCluster { get { return this.Get<string>("IsStretchMetroCluster"); } set { this["IsStretchMetroCluster"] = value; } }
            public global::System.DateTime EndOfAvailability { get { return this.Get<global::System.DateTime>("EndOfAvailability"); } set { this["EndOfAvailability"] = value; } }

            /// <summary>
            /// The parent family through PlatformFamily_Platform. It is null when the model's
            /// family link matches no family row.
            /// </summary>
            public PlatformFamilyRow PlatformFamilyRow { get { return (PlatformFamilyRow)this.GetParentRow(this.Table.ParentRelations["PlatformFamily_Platform"]); } set { this.SetParentRow(value, this.Table.ParentRelations["PlatformFamily_Platform"]); } }
            /// <summary>
            /// The shelf parent through FK_Shelf_PlatformModel. It is null when no shelf row
            /// matches, for example when the model has no shelf link.
            /// </summary>
            public ShelfRow ShelfRow { get { return (ShelfRow)this.GetParentRow(this.Table.ParentRelations["FK_Shelf_PlatformModel"]); } set { this.SetParentRow(value, this.Table.ParentRelations["FK_Shelf_PlatformModel"]); } }

            /// <summary>
            /// Only six columns of this row have IsNull and SetNull helpers: EmbeddedShelfId,
            /// RackUnits, FCPortCount, SASPortCount, HasIOExpansionModule and EndOfAvailability.
            /// Each Set... stores DBNull, and the matching Is... then returns true.
            /// </summary>
            public bool IsEmbeddedShelfIdNull() { return this.IsNull("EmbeddedShelfId"); }
            public void SetEmbeddedShelfIdNull() { this["EmbeddedShelfId"] = global::System.Convert.DBNull; }
            public bool IsRackUnitsNull() { return this.IsNull("RackUnits"); }
            public void SetRackUnitsNull() { this["RackUnits"] = global::System.Convert.DBNull; }
            public bool IsFCPortCountNull() { return this.IsNull("FCPortCount"); }
            public void SetFCPortCountNull() { this["FCPortCount"] = global::System.Convert.DBNull; }
            public bool IsSASPortCountNull() { return this.IsNull("SASPortCount"); }
            public void SetSASPortCountNull() { this["SASPortCount"] = global::System.Convert.DBNull; }
            public bool IsHasIOExpansionModuleNull() { return this.IsNull("HasIOExpansionModule"); }
            public void SetHasIOExpansionModuleNull() { this["HasIOExpansionModule"] = global::System.Convert.DBNull; }
            public bool IsEndOfAvailabilityNull() { return this.IsNull("EndOfAvailability"); }
            public void SetEndOfAvailabilityNull() { this["EndOfAvailability"] = global::System.Convert.DBNull; }

            /// <summary>
            /// The child lists of this model: card slot preferences, card bindings, ports,
            /// operating-system bindings and the two Env binding tables. Each follows the relation
            /// named for it in InitVars.
            /// </summary>
            public SysConfigCardSlotRow[] GetSysConfigCardSlotRows() { return this.ChildRows<SysConfigCardSlotRow>("FK_PlatformModel_CardSlotPreferences"); }
            public BoundPlatformOSCardRow[] GetBoundPlatformOSCardRows() { return this.ChildRows<BoundPlatformOSCardRow>("FK_PlatformModel_BoundPlatformOSCard"); }
            public PlatformPortsRow[] GetPlatformPortsRows() { return this.ChildRows<PlatformPortsRow>("PlatformModel_PlatformPorts"); }
            /// <summary>
            /// DM.Lookups keys VersionedSelves by each binding's Version. Two bindings of this
            /// model with the same Version make ToDictionary throw ArgumentException, and a null
            /// Version throws as well.
            /// </summary>
            public BoundPlatformOSRow[] GetBoundPlatformOSRows() { return this.ChildRows<BoundPlatformOSRow>("PlatformModel_BoundPlatformOS"); }
            public BoundEnvPlatformConfigRow[] GetBoundEnvPlatformConfigRows() { return this.ChildRows<BoundEnvPlatformConfigRow>("PlatformModel_BoundEnvPlatformConfig"); }
            public BoundEnvEmbeddedPlatformRow[] GetBoundEnvEmbeddedPlatformRows() { return this.ChildRows<BoundEnvEmbeddedPlatformRow>("PlatformModel_BoundEnvEmbeddedPlatform"); }
        }

        public partial class BoundPlatformOSDataTable : TypedTable<BoundPlatformOSRow> {
            public BoundPlatformOSDataTable() : base("BoundPlatformOS") { }

            /// <summary>
            /// Each row binds a platform model to an operating system release and carries the
            /// limits for that pairing. It keeps a PlatformModel name column beside the
            /// PlatformModelId column.
            /// </summary>
            protected override void InitClass() {
                this.AddColumn("BoundPlatformOSId", typeof(int), false);
                this.AddColumn("PlatformModelId", typeof(int), true);
                this.AddColumn("OSId", typeof(int), true);
                // PlatformModel is a plain string column and is separate from the PlatformModelRow
                // accessor, which follows the PlatformModel_BoundPlatformOS relation instead.
                this.AddColumn("PlatformModel", typeof(string), true);
                this.AddColumn("MaxDriveCount", typeof(int), true);
                // The capacity columns carry their unit in the name. MaxRawCapacity_GB is an int,
                // the aggregate and constituent sizes are decimals in TB, and MinRootVolume_GiB is
                // a decimal in GiB.
                this.AddColumn("MaxRawCapacity_GB", typeof(int), true);
                this.AddColumn("MaxAggrSize32bit_TB", typeof(decimal), true);
                this.AddColumn("MaxAggrSize64bit_TB", typeof(decimal), true);
                // Version is the key DM.Lookups uses for PlatformModelRow.VersionedSelves; its
                // comment gives "8.1.2 7-Mode" as an example. For that dictionary to build, each
                // binding of one model needs a different Version.
                this.AddColumn("Version", typeof(string), true);
                this.AddColumn("InfiniteVolumeDataConstituentSize_TB", typeof(decimal), true);
                this.AddColumn("MaxSSDDriveCount", typeof(int), true);
                this.AddColumn("MaxSATADriveCount", typeof(int), true);
                this.AddColumn("MaxSASDriveCount", typeof(int), true);
                this.AddColumn("MaxFCDriveCount", typeof(int), true);
                this.AddColumn("MinRootVolume_GiB", typeof(decimal), true);
                this.AddColumn("MaxNodesPerCluster_NAS", typeof(int), true);
                this.AddColumn("MaxNodesPerCluster_SAN", typeof(int), true);
                this.AddColumn("SupportsFlashPool", typeof(string), true);
                this.AddColumn("SupportsArrayLUNs", typeof(string), true);
                this.AddColumn("MinFlashPoolDriveCountPerAggr", typeof(int), true);
                this.AddColumn("MaxCache_with_Pool_no_Flash_TB", typeof(decimal), true);
                this.PrimaryKey = new DataColumn[] { this.Columns["BoundPlatformOSId"] };
            }

            /// <summary>
            /// The key column and the two link columns are exposed by name for callers that work at
            /// the DataColumn level.
            /// </summary>
            public DataColumn BoundPlatformOSIdColumn { get { return this.Columns["BoundPlatformOSId"]; } }
            public DataColumn PlatformModelIdColumn { get { return this.Columns["PlatformModelId"]; } }
            public DataColumn OSIdColumn { get { return this.Columns["OSId"]; } }

            public BoundPlatformOSRow NewBoundPlatformOSRow() { return (BoundPlatformOSRow)this.NewRow(); }
            /// <summary>
            /// Rows.Add refuses a second row with the same BoundPlatformOSId. It does not stop two
            /// rows from binding the same model to the same release.
            /// </summary>
            public void AddBoundPlatformOSRow(BoundPlatformOSRow row) { this.Rows.Add(row); }
            /// <summary>
            /// Rows.Find looks up by BoundPlatformOSId only. Finding a binding by model and release
            /// means walking a parent's GetBoundPlatformOSRows or using the dictionaries in
            /// DM.Lookups.
            /// </summary>
            public BoundPlatformOSRow FindByBoundPlatformOSId(int BoundPlatformOSId) { return (BoundPlatformOSRow)this.Rows.Find(new object[] { BoundPlatformOSId }); }
            /// <summary>
            /// Because rows are created here, each BoundPlatformOSRow carries the cached release
            /// field that DM.Lookups adds, so each row caches its own release.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new BoundPlatformOSRow(builder); }
        }

        public partial class BoundPlatformOSRow : TypedRow {
            internal BoundPlatformOSRow(DataRowBuilder rb) : base(rb) { }

            public int BoundPlatformOSId { get { return this.Get<int>("BoundPlatformOSId"); } set { this["BoundPlatformOSId"] = value; } }
            public int PlatformModelId { get { return this.Get<int>("PlatformModelId"); } set { this["PlatformModelId"] = value; } }
            public int OSId { get { return this.Get<int>("OSId"); } set { this["OSId"] = value; } }
            public string PlatformModel { get { return this.Get<string>("PlatformModel"); } set { this["PlatformModel"] = value; } }
            public int MaxDriveCount { get { return this.Get<int>("MaxDriveCount"); } set { this["MaxDriveCount"] = value; } }
            public int MaxRawCapacity_GB { get { return this.Get<int>("MaxRawCapacity_GB"); } set { this["MaxRawCapacity_GB"] = value; } }
            public decimal MaxAggrSize32bit_TB { get { return this.Get<decimal>("MaxAggrSize32bit_TB"); } set { this["MaxAggrSize32bit_TB"] = value; } }
            public decimal MaxAggrSize64bit_TB { get { return this.Get<decimal>("MaxAggrSize64bit_TB"); } set { this["MaxAggrSize64bit_TB"] = value; } }
            public string Version { get { return this.Get<string>("Version"); } set { this["Version"] = value; } }
            public decimal InfiniteVolumeDataConstituentSize_TB { get { return this.Get<decimal>("InfiniteVolumeDataConstituentSize_TB"); } set { this["InfiniteVolumeDataConstituentSize_TB"] = value; } }
            public int MaxSSDDriveCount { get { return this.Get<int>("MaxSSDDriveCount"); } set { this["MaxSSDDriveCount"] = value; } }
            public int MaxSATADriveCount { get { return this.Get<int>("MaxSATADriveCount"); } set { this["MaxSATADriveCount"] = value; } }
            public int MaxSASDriveCount { get { return this.Get<int>("MaxSASDriveCount"); } set { this["MaxSASDriveCount"] = value; } }
            public int MaxFCDriveCount { get { return this.Get<int>("MaxFCDriveCount"); } set { this["MaxFCDriveCount"] = value; } }
            public decimal MinRootVolume_GiB { get { return this.Get<decimal>("MinRootVolume_GiB"); } set { this["MinRootVolume_GiB"] = value; } }
            public int MaxNodesPerCluster_NAS { get { return this.Get<int>("MaxNodesPerCluster_NAS"); } set { this["MaxNodesPerCluster_NAS"] = value; } }
            /// <summary>
            /// The one getter that tests for DBNull itself: a binding with no SAN node limit reads
            /// as 0. MaxNodesPerCluster_NAS has no such default.
            /// </summary>
            public int MaxNodesPerCluster_SAN { get { return this.IsNull("MaxNodesPerCluster_SAN") ? 0 : this.Get<int>("MaxNodesPerCluster_SAN"); } set { this["MaxNodesPerCluster_SAN"] = value; } }
            public string SupportsFlashPool { get { return this.Get<string>("SupportsFlashPool"); } set { this["SupportsFlashPool"] = value; } }
            public string SupportsArrayLUNs { get { return this.Get<string>("SupportsArrayLUNs"); } set { this["SupportsArrayLUNs"] = value; } }
            public int MinFlashPoolDriveCountPerAggr { get { return this.Get<int>("MinFlashPoolDriveCountPerAggr"); } set { this["MinFlashPoolDriveCountPerAggr"] = value; } }
            public decimal MaxCache_with_Pool_no_Flash_TB { get { return this.Get<decimal>("MaxCache_with_Pool_no_Flash_TB"); } set { this["MaxCache_with_Pool_no_Flash_TB"] = value; } }

            /// <summary>
            /// The release parent through FK_BoundPlatformOS_OS, looked up on every read.
            /// CachedOperatingSystemRelease in DM.Lookups keeps the first non-null result, so a
            /// change made later through this setter does not reach it, while a null result is
            /// looked up again next time.
            /// </summary>
            public OperatingSystemReleaseRow OperatingSystemReleaseRow { get { return (OperatingSystemReleaseRow)this.GetParentRow(this.Table.ParentRelations["FK_BoundPlatformOS_OS"]); } set { this.SetParentRow(value, this.Table.ParentRelations["FK_BoundPlatformOS_OS"]); } }
            /// <summary>
            /// Null when the model link matches no model. OperatingSystemReleaseRow.Platforms in
            /// DM.Lookups reads this accessor's Name for each binding, so a binding without a model
            /// makes that dictionary fail with NullReferenceException.
            /// </summary>
            public PlatformModelRow PlatformModelRow { get { return (PlatformModelRow)this.GetParentRow(this.Table.ParentRelations["PlatformModel_BoundPlatformOS"]); } set { this.SetParentRow(value, this.Table.ParentRelations["PlatformModel_BoundPlatformOS"]); } }

            /// <summary>
            /// MaxDriveCount and the two aggregate sizes are the only columns here with null
            /// helpers. A missing 32-bit size, for instance, is reported by
            /// IsMaxAggrSize32bit_TBNull and written by SetMaxAggrSize32bit_TBNull.
            /// </summary>
            public bool IsMaxDriveCountNull() { return this.IsNull("MaxDriveCount"); }
            public void SetMaxDriveCountNull() { this["MaxDriveCount"] = global::System.Convert.DBNull; }
            public bool IsMaxAggrSize32bit_TBNull() { return this.IsNull("MaxAggrSize32bit_TB"); }
            public void SetMaxAggrSize32bit_TBNull() { this["MaxAggrSize32bit_TB"] = global::System.Convert.DBNull; }
            public bool IsMaxAggrSize64bit_TBNull() { return this.IsNull("MaxAggrSize64bit_TB"); }
            public void SetMaxAggrSize64bit_TBNull() { this["MaxAggrSize64bit_TB"] = global::System.Convert.DBNull; }

            /// <summary>
            /// The first two lists are the shelf and drive limit rows, reached through relations
            /// named for limits. The rest are card bindings, shelf/drive incompatibilities,
            /// shelf-drive bindings and RAID limits, all tied to this binding.
            /// </summary>
            public BoundPlatformOSShelfRow[] GetBoundPlatformOSShelfRows() { return this.ChildRows<BoundPlatformOSShelfRow>("FK_BoundPlatformShelfLimit_BoundPlatform"); }
            public BoundPlatformOSDriveRow[] GetBoundPlatformOSDriveRows() { return this.ChildRows<BoundPlatformOSDriveRow>("FK_BoundPlatformDriveLimit_BoundPlatform"); }
            public BoundPlatformOSCardRow[] GetBoundPlatformOSCardRows() { return this.ChildRows<BoundPlatformOSCardRow>("FK_BoundPlatformOS_BoundPlatformOSCard"); }
            public BoundPlatformOSShelfDriveIncompatibilityRow[] GetBoundPlatformOSShelfDriveIncompatibilityRows() { return this.ChildRows<BoundPlatformOSShelfDriveIncompatibilityRow>("BoundPlatformOS_BoundPlatformOSShelfDriveIncompatibility"); }
            public BoundPlatformOsShelfDriveRow[] GetBoundPlatformOsShelfDriveRows() { return this.ChildRows<BoundPlatformOsShelfDriveRow>("BoundPlatformOS_BoundPlatformOsShelfDrive"); }
            public BoundPlatformOSRAIDLimitsRow[] GetBoundPlatformOSRAIDLimitsRows() { return this.ChildRows<BoundPlatformOSRAIDLimitsRow>("BoundPlatformOS_BoundPlatformOSRAIDLimits"); }
        }

        public partial class BoundPlatformOSShelfDataTable : TypedTable<BoundPlatformOSShelfRow> {
            public BoundPlatformOSShelfDataTable() : base("BoundPlatformOSShelf") { }

            /// <summary>
            /// A limit row: MaxShelfCount of one shelf model under one platform binding.
            /// BoundPlatformOSId and ShelfId carry the names of those two tables' keys.
            /// </summary>
            protected override void InitClass() {
                this.AddColumn("BoundPlatformOSShelfId", typeof(int), false);
                this.AddColumn("BoundPlatformOSId", typeof(int), true);
                this.AddColumn("ShelfId", typeof(int), true);
                this.AddColumn("MaxShelfCount", typeof(int), true);
                this.PrimaryKey = new DataColumn[] { this.Columns["BoundPlatformOSShelfId"] };
            }

            public DataColumn BoundPlatformOSIdColumn { get { return this.Columns["BoundPlatformOSId"]; } }
            public DataColumn ShelfIdColumn { get { return this.Columns["ShelfId"]; } }

            public BoundPlatformOSShelfRow NewBoundPlatformOSShelfRow() { return (BoundPlatformOSShelfRow)this.NewRow(); }
            public void AddBoundPlatformOSShelfRow(BoundPlatformOSShelfRow row) { this.Rows.Add(row); }
            /// <summary>
            /// Returns null for an id not in the table. Limits are usually reached from a binding's
            /// GetBoundPlatformOSShelfRows instead.
            /// </summary>
            public BoundPlatformOSShelfRow FindByBoundPlatformOSShelfId(int BoundPlatformOSShelfId) { return (BoundPlatformOSShelfRow)this.Rows.Find(new object[] { BoundPlatformOSShelfId }); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new BoundPlatformOSShelfRow(builder); }
        }

        public partial class BoundPlatformOSShelfRow : TypedRow {
            internal BoundPlatformOSShelfRow(DataRowBuilder rb) : base(rb) { }

            public int BoundPlatformOSShelfId { get { return this.Get<int>("BoundPlatformOSShelfId"); } set { this["BoundPlatformOSShelfId"] = value; } }
            public int BoundPlatformOSId { get { return this.Get<int>("BoundPlatformOSId"); } set { this["BoundPlatformOSId"] = value; } }
            public int ShelfId { get { return this.Get<int>("ShelfId"); } set { this["ShelfId"] = value; } }
            public int MaxShelfCount { get { return this.Get<int>("MaxShelfCount"); } set { this["MaxShelfCount"] = value; } }

            /// <summary>
            /// The binding this limit belongs to, through FK_BoundPlatformShelfLimit_BoundPlatform.
            /// It is null when the binding id matches no row.
            /// </summary>
            public BoundPlatformOSRow BoundPlatformOSRow { get { return (BoundPlatformOSRow)this.GetParentRow(this.Table.ParentRelations["FK_BoundPlatformShelfLimit_BoundPlatform"]); } set { this.SetParentRow(value, this.Table.ParentRelations["FK_BoundPlatformShelfLimit_BoundPlatform"]); } }
            /// <summary>
            /// The shelf this limit counts, through FK_BoundPlatformShelfLimit_Shelf. It is null
            /// when ShelfId matches no shelf.
            /// </summary>
            public ShelfRow ShelfRow { get { return (ShelfRow)this.GetParentRow(this.Table.ParentRelations["FK_BoundPlatformShelfLimit_Shelf"]); } set { this.SetParentRow(value, this.Table.ParentRelations["FK_BoundPlatformShelfLimit_Shelf"]); } }
        }

        public partial class BoundPlatformOSDriveDataTable : TypedTable<BoundPlatformOSDriveRow> {
            public BoundPlatformOSDriveDataTable() : base("BoundPlatformOSDrive") { }

            /// <summary>
            /// The drive counterpart of BoundPlatformOSShelf: MaxDrives of one drive under one
            /// platform binding.
            /// </summary>
            protected override void InitClass() {
                this.AddColumn("BoundPlatformOSDriveId", typeof(int), false);
                this.AddColumn("BoundPlatformOSId", typeof(int), true);
                this.AddColumn("DriveId", typeof(int), true);
                this.AddColumn("MaxDrives", typeof(int), true);
                this.PrimaryKey = new DataColumn[] { this.Columns["BoundPlatformOSDriveId"] };
            }

            public DataColumn BoundPlatformOSIdColumn { get { return this.Columns["BoundPlatformOSId"]; } }
            public DataColumn DriveIdColumn { get { return this.Columns["DriveId"]; } }

            public BoundPlatformOSDriveRow NewBoundPlatformOSDriveRow() { return (BoundPlatformOSDriveRow)this.NewRow(); }
            public void AddBoundPlatformOSDriveRow(BoundPlatformOSDriveRow row) { this.Rows.Add(row); }
            public BoundPlatformOSDriveRow FindByBoundPlatformOSDriveId(int BoundPlatformOSDriveId) { return (BoundPlatformOSDriveRow)this.Rows.Find(new object[] { BoundPlatformOSDriveId }); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new BoundPlatformOSDriveRow(builder); }
        }

        public partial class BoundPlatformOSDriveRow : TypedRow {
            internal BoundPlatformOSDriveRow(DataRowBuilder rb) : base(rb) { }

            public int BoundPlatformOSDriveId { get { return this.Get<int>("BoundPlatformOSDriveId"); } set { this["BoundPlatformOSDriveId"] = value; } }
            public int BoundPlatformOSId { get { return this.Get<int>("BoundPlatformOSId"); } set { this["BoundPlatformOSId"] = value; } }
            public int DriveId { get { return this.Get<int>("DriveId"); } set { this["DriveId"] = value; } }
            public int MaxDrives { get { return this.Get<int>("MaxDrives"); } set { this["MaxDrives"] = value; } }

            /// <summary>
            /// The parent binding, through the DriveLimit relation to BoundPlatformOS.
            /// </summary>
            public BoundPlatformOSRow BoundPlatformOSRow { get { return (BoundPlatformOSRow)this.GetParentRow(this.Table.ParentRelations["FK_BoundPlatformDriveLimit_BoundPlatform"]); } set { this.SetParentRow(value, this.Table.ParentRelations["FK_BoundPlatformDriveLimit_BoundPlatform"]); } }
            /// <summary>
            /// The parent drive through FK_BoundPlatformDriveLimit_Drive. It is null when DriveId
            /// matches no drive.
            /// </summary>
            public DriveRow DriveRow { get { return (DriveRow)this.GetParentRow(this.Table.ParentRelations["FK_BoundPlatformDriveLimit_Drive"]); } set { this.SetParentRow(value, this.Table.ParentRelations["FK_BoundPlatformDriveLimit_Drive"]); } }
        }

        public partial class DriveDataTable : TypedTable<DriveRow> {
            public DriveDataTable() : base("Drive") { }

            /// <summary>
            /// DriveId is the key. Drive rows are also children of BoundDriveDriveModel, which is
            /// why the row below has a parent accessor for that table.
            /// </summary>
            protected override void InitClass() {
                this.AddColumn("DriveId", typeof(int), false);
                this.AddColumn("DriveType", typeof(string), true);
                this.AddColumn("DriveSpeed", typeof(decimal), true);
                // Capacities come in three forms: MarketingCapacity_GB and SDS_ONTAPSize_GB are
                // decimals, and the right-sized and high physical capacities are long KiB counts.
                this.AddColumn("MarketingCapacity_GB", typeof(decimal), true);
                // A long, because KiB counts of large drives pass int.MaxValue: 4,000,000,000 KiB
                // is about 3.7 TiB and already too big for an int.
                this.AddColumn("RightSizedCapacity_KiB", typeof(long), true);
                this.AddColumn("HighPhysCapacity_KiB", typeof(long), true);
                this.AddColumn("PartNumber", typeof(string), true);
                this.AddColumn("PartDescription", typeof(string), true);
                this.AddColumn("SDS_DriveName", typeof(string), true);
                this.AddColumn("IsEncrypted", typeof(string), true);
                this.AddColumn("SDS_ONTAPSize_GB", typeof(decimal), true);
                this.AddColumn("EndOfAvailability", typeof(global::System.DateTime), true);
                this.PrimaryKey = new DataColumn[] { this.Columns["DriveId"] };
            }

            public DataColumn DriveIdColumn { get { return this.Columns["DriveId"]; } }

            public DriveRow NewDriveRow() { return (DriveRow)this.NewRow(); }
            public void AddDriveRow(DriveRow row) { this.Rows.Add(row); }
            /// <summary>
            /// Returns null for an id not in the table.
            /// </summary>
            public DriveRow FindByDriveId(int DriveId) { return (DriveRow)this.Rows.Find(new object[] { DriveId }); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new DriveRow(builder); }
        }

        public partial class DriveRow : TypedRow {
            internal DriveRow(DataRowBuilder rb) : base(rb) { }

            public int DriveId { get { return this.Get<int>("DriveId"); } set { this["DriveId"] = value; } }
            public string DriveType { get { return this.Get<string>("DriveType"); } set { this["DriveType"] = value; } }
            public decimal DriveSpeed { get { return this.Get<decimal>("DriveSpeed"); } set { this["DriveSpeed"] = value; } }
            public decimal MarketingCapacity_GB { get { return this.Get<decimal>("MarketingCapacity_GB"); } set { this["MarketingCapacity_GB"] = value; } }
            public long RightSizedCapacity_KiB { get { return this.Get<long>("RightSizedCapacity_KiB"); } set { this["RightSizedCapacity_KiB"] = value; } }
            public long HighPhysCapacity_KiB { get { return this.Get<long>("HighPhysCapacity_KiB"); } set { this["HighPhysCapacity_KiB"] = value; } }
            public string PartNumber { get { return this.Get<string>("PartNumber"); } set { this["PartNumber"] = value; } }
            public string PartDescription { get { return this.Get<string>("PartDescription"); } set { this["PartDescription"] = value; } }
            public string SDS_DriveName { get { return this.Get<string>("SDS_DriveName"); } set { this["SDS_DriveName"] = value; } }
            public string IsEncrypted { get { return this.Get<string>("IsEncrypted"); } set { this["IsEncrypted"] = value; } }
            public decimal SDS_ONTAPSize_GB { get { return this.Get<decimal>("SDS_ONTAPSize_GB"); } set { this["SDS_ONTAPSize_GB"] = value; } }
            public global::System.DateTime EndOfAvailability { get { return this.Get<global::System.DateTime>("EndOfAvailability"); } set { this["EndOfAvailability"] = value; } }

            /// <summary>
            /// Drive is the child in BoundDriveDriveModel_Drive, so this returns the single
            /// drive-model row a drive points to, or null when it points to none.
            /// </summary>
            public BoundDriveDriveModelRow BoundDriveDriveModelRow { get { return (BoundDriveDriveModelRow)this.GetParentRow(this.Table.ParentRelations["BoundDriveDriveModel_Drive"]); } set { this.SetParentRow(value, this.Table.ParentRelations["BoundDriveDriveModel_Drive"]); } }

            /// <summary>
            /// Null helpers exist for DriveType, SDS_DriveName, IsEncrypted and EndOfAvailability
            /// only. IsEncrypted is a string flag, not a bool.
            /// </summary>
            public bool IsDriveTypeNull() { return this.IsNull("DriveType"); }
            public void SetDriveTypeNull() { this["DriveType"] = global::System.Convert.DBNull; }
            public bool IsSDS_DriveNameNull() { return this.IsNull("SDS_DriveName"); }
            public void SetSDS_DriveNameNull() { this["SDS_DriveName"] = global::System.Convert.DBNull; }
            public bool IsIsEncryptedNull() { return this.IsNull("IsEncrypted"); }
            public void SetIsEncryptedNull() { this["IsEncrypted"] = global::System.Convert.DBNull; }
            public bool IsEndOfAvailabilityNull() { return this.IsNull("EndOfAvailability"); }
            public void SetEndOfAvailabilityNull() { this["EndOfAvailability"] = global::System.Convert.DBNull; }

            /// <summary>
            /// Drive rows are the parent side of five relations: shelf bindings, platform drive
            /// limits, the two Env bindings and shelf/drive incompatibilities.
            /// </summary>
            public BoundShelfDriveRow[] GetBoundShelfDriveRows() { return this.ChildRows<BoundShelfDriveRow>("FK_Drive_BoundShelfDrive"); }
            public BoundPlatformOSDriveRow[] GetBoundPlatformOSDriveRows() { return this.ChildRows<BoundPlatformOSDriveRow>("FK_BoundPlatformDriveLimit_Drive"); }
            public BoundEnvEmbeddedPlatformRow[] GetBoundEnvEmbeddedPlatformRows() { return this.ChildRows<BoundEnvEmbeddedPlatformRow>("Drive_BoundEnvEmbeddedPlatform"); }
            public BoundEnvShelfDriveRow[] GetBoundEnvShelfDriveRows() { return this.ChildRows<BoundEnvShelfDriveRow>("Drive_BoundEnvShelfDrive"); }
            public BoundPlatformOSShelfDriveIncompatibilityRow[] GetBoundPlatformOSShelfDriveIncompatibilityRows() { return this.ChildRows<BoundPlatformOSShelfDriveIncompatibilityRow>("Drive_BoundPlatformOSShelfDriveIncompatibility"); }
        }

        public partial class ShelfDataTable : TypedTable<ShelfRow> {
            public ShelfDataTable() : base("Shelf") { }

            /// <summary>
            /// ShelfId is the key referred to by platform shelf limits, shelf-drive bindings, Env
            /// bindings, incompatibilities, embedding platform models and shelf configurations. A
            /// shelf name given to ShelfImages must match its image key exactly, case included.
            /// </summary>
            protected override void InitClass() {
                this.AddColumn("ShelfId", typeof(int), false);
                this.AddColumn("ShelfName", typeof(string), true);
                // The row holds four count columns: TotalDriveCount, DriveSlotCount,
                // CarrierSlotCount and DrivesPerCarrier. None of them is computed from the others
                // here.
                this.AddColumn("TotalDriveCount", typeof(int), true);
                this.AddColumn("DriveSlotCount", typeof(int), true);
                this.AddColumn("CarrierSlotCount", typeof(int), true);
                this.AddColumn("DrivesPerCarrier", typeof(int), true);
                this.AddColumn("RackUnits", typeof(int), true);
                this.PrimaryKey = new DataColumn[] { this.Columns["ShelfId"] };
            }

            public DataColumn ShelfIdColumn { get { return this.Columns["ShelfId"]; } }

            public ShelfRow NewShelfRow() { return (ShelfRow)this.NewRow(); }
            public void AddShelfRow(ShelfRow row) { this.Rows.Add(row); }
            /// <summary>
            /// Returns null for an id not in the table.
            /// </summary>
            public ShelfRow FindByShelfId(int ShelfId) { return (ShelfRow)this.Rows.Find(new object[] { ShelfId }); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new ShelfRow(builder); }
        }

        public partial class ShelfRow : TypedRow {
            internal ShelfRow(DataRowBuilder rb) : base(rb) { }

            public int ShelfId { get { return this.Get<int>("ShelfId"); } set { this["ShelfId"] = value; } }
            public string ShelfName { get { return this.Get<string>("ShelfName"); } set { this["ShelfName"] = value; } }
            public int TotalDriveCount { get { return this.Get<int>("TotalDriveCount"); } set { this["TotalDriveCount"] = value; } }
            public int DriveSlotCount { get { return this.Get<int>("DriveSlotCount"); } set { this["DriveSlotCount"] = value; } }
            public int CarrierSlotCount { get { return this.Get<int>("CarrierSlotCount"); } set { this["CarrierSlotCount"] = value; } }
            public int DrivesPerCarrier { get { return this.Get<int>("DrivesPerCarrier"); } set { this["DrivesPerCarrier"] = value; } }
            public int RackUnits { get { return this.Get<int>("RackUnits"); } set { this["RackUnits"] = value; } }

            public BoundPlatformOSShelfRow[] GetBoundPlatformOSShelfRows() { return this.ChildRows<BoundPlatformOSShelfRow>("FK_BoundPlatformShelfLimit_Shelf"); }
            public BoundShelfDriveRow[] GetBoundShelfDriveRows() { return this.ChildRows<BoundShelfDriveRow>("FK_BoundShelf_Shelf"); }
            public BoundEnvShelfDriveRow[] GetBoundEnvShelfDriveRows() { return this.ChildRows<BoundEnvShelfDriveRow>("Shelf_BoundEnvShelfDrive"); }
            public BoundPlatformOSShelfDriveIncompatibilityRow[] GetBoundPlatformOSShelfDriveIncompatibilityRows() { return this.ChildRows<BoundPlatformOSShelfDriveIncompatibilityRow>("Shelf_BoundPlatformOSShelfDriveIncompatibility"); }
            /// <summary>
            /// The platform models that point at this shelf through FK_Shelf_PlatformModel; it is
            /// the reverse of PlatformModelRow.ShelfRow.
            /// </summary>
            public PlatformModelRow[] GetPlatformModelRows() { return this.ChildRows<PlatformModelRow>("FK_Shelf_PlatformModel"); }
            /// <summary>
            /// The shelf configurations of this shelf, through Shelf_ShelfConfig_ShelfId. Their
            /// drive choices come from BoundShelfDrive rows, not from this shelf.
            /// </summary>
            public ShelfConfigRow[] GetShelfConfigRows() { return this.ChildRows<ShelfConfigRow>("Shelf_ShelfConfig_ShelfId"); }
        }

        public partial class BoundShelfDriveDataTable : TypedTable<BoundShelfDriveRow> {
            public BoundShelfDriveDataTable() : base("BoundShelfDrive") { }

            /// <summary>
            /// Binds a drive to a shelf with MaxDrives. BoundShelfDriveId is the key that platform
            /// shelf-drive rows and both sides of a shelf configuration refer to.
            /// </summary>
            protected override void InitClass() {
                this.AddColumn("BoundShelfDriveId", typeof(int), false);
                this.AddColumn("ShelfId", typeof(int), true);
                this.AddColumn("DriveId", typeof(int), true);
                this.AddColumn("MaxDrives", typeof(int), true);
                this.PrimaryKey = new DataColumn[] { this.Columns["BoundShelfDriveId"] };
            }

            public DataColumn BoundShelfDriveIdColumn { get { return this.Columns["BoundShelfDriveId"]; } }
            public DataColumn ShelfIdColumn { get { return this.Columns["ShelfId"]; } }
            public DataColumn DriveIdColumn { get { return this.Columns["DriveId"]; } }

            public BoundShelfDriveRow NewBoundShelfDriveRow() { return (BoundShelfDriveRow)this.NewRow(); }
            public void AddBoundShelfDriveRow(BoundShelfDriveRow row) { this.Rows.Add(row); }
            /// <summary>
            /// Returns null for an id not in the table.
            /// </summary>
            public BoundShelfDriveRow FindByBoundShelfDriveId(int BoundShelfDriveId) { return (BoundShelfDriveRow)this.Rows.Find(new object[] { BoundShelfDriveId }); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new BoundShelfDriveRow(builder); }
        }

        public partial class BoundShelfDriveRow : TypedRow {
            internal BoundShelfDriveRow(DataRowBuilder rb) : base(rb) { }

            public int BoundShelfDriveId { get { return this.Get<int>("BoundShelfDriveId"); } set { this["BoundShelfDriveId"] = value; } }
            public int ShelfId { get { return this.Get<int>("ShelfId"); } set { this["ShelfId"] = value; } }
            public int DriveId { get { return this.Get<int>("DriveId"); } set { this["DriveId"] = value; } }
            public int MaxDrives { get { return this.Get<int>("MaxDrives"); } set { this["MaxDrives"] = value; } }

            /// <summary>
            /// The drive parent, through FK_Drive_BoundShelfDrive.
            /// </summary>
            public DriveRow DriveRow { get { return (DriveRow)this.GetParentRow(this.Table.ParentRelations["FK_Drive_BoundShelfDrive"]); } set { this.SetParentRow(value, this.Table.ParentRelations["FK_Drive_BoundShelfDrive"]); } }
            /// <summary>
            /// The shelf parent, through FK_BoundShelf_Shelf.
            /// </summary>
            public ShelfRow ShelfRow { get { return (ShelfRow)this.GetParentRow(this.Table.ParentRelations["FK_BoundShelf_Shelf"]); } set { this.SetParentRow(value, this.Table.ParentRelations["FK_BoundShelf_Shelf"]); } }

            /// <summary>
            /// Lists the platform bindings that use this shelf-drive pairing, through
            /// BoundShelfDrive_BoundPlatformOsShelfDrive.
            /// </summary>
            public BoundPlatformOsShelfDriveRow[] GetBoundPlatformOsShelfDriveRows() { return this.ChildRows<BoundPlatformOsShelfDriveRow>("BoundShelfDrive_BoundPlatformOsShelfDrive"); }
            /// <summary>
            /// Two relations lead from this row into ShelfConfig, so the getter names carry By...
            /// to pick one. This getter returns configurations that use this row as their secondary
            /// drive choice, and the next one returns those that use it as their primary choice.
            /// </summary>
            public ShelfConfigRow[] GetShelfConfigRowsBySecondaryConfiguredBoundShelfDrive() { return this.ChildRows<ShelfConfigRow>("SecondaryConfiguredBoundShelfDrive"); }
            public ShelfConfigRow[] GetShelfConfigRowsByPrimaryConfiguredBoundShelfDrive() { return this.ChildRows<ShelfConfigRow>("PrimaryConfiguredBoundShelfDrive"); }
        }

        public partial class SwitchDataTable : TypedTable<SwitchRow> {
            public SwitchDataTable() : base("Switch") { }

            /// <summary>
            /// SwitchId is the key. FCPortCount, EthPortCount and ModularSlotCount are plain int
            /// counts, and SupportFMC is a string flag.
            /// </summary>
            protected override void InitClass() {
                this.AddColumn("SwitchId", typeof(int), false);
                this.AddColumn("Name", typeof(string), true);
                this.AddColumn("Manufacturer", typeof(string), true);
                this.AddColumn("SDS_ModelName", typeof(string), true);
                this.AddColumn("SwitchType", typeof(string), true);
                // PartNumberMask is a string here, as it is in SysConfigCard, SysConfigCardSlot
                // and Card. This file does no matching against it.
                this.AddColumn("PartNumberMask", typeof(string), true);
                this.AddColumn("PartDescription", typeof(string), true);
                this.AddColumn("FCPortCount", typeof(int), true);
                this.AddColumn("EthPortCount", typeof(int), true);
                this.AddColumn("SupportFMC", typeof(string), true);
                this.AddColumn("ModularSlotCount", typeof(int), true);
                this.AddColumn("RackUnits", typeof(int), true);
                this.PrimaryKey = new DataColumn[] { this.Columns["SwitchId"] };
            }

            public DataColumn SwitchIdColumn { get { return this.Columns["SwitchId"]; } }

            public SwitchRow NewSwitchRow() { return (SwitchRow)this.NewRow(); }
            public void AddSwitchRow(SwitchRow row) { this.Rows.Add(row); }
            /// <summary>
            /// Returns null for an id not in the table.
            /// </summary>
            public SwitchRow FindBySwitchId(int SwitchId) { return (SwitchRow)this.Rows.Find(new object[] { SwitchId }); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new SwitchRow(builder); }
        }

        public partial class SwitchRow : TypedRow {
            internal SwitchRow(DataRowBuilder rb) : base(rb) { }

            public int SwitchId { get { return this.Get<int>("SwitchId"); } set { this["SwitchId"] = value; } }
            public string Name { get { return this.Get<string>("Name"); } set { this["Name"] = value; } }
            public string Manufacturer { get { return this.Get<string>("Manufacturer"); } set { this["Manufacturer"] = value; } }
            public string SDS_ModelName { get { return this.Get<string>("SDS_ModelName"); } set { this["SDS_ModelName"] = value; } }
            public string SwitchType { get { return this.Get<string>("SwitchType"); } set { this["SwitchType"] = value; } }
            public string PartNumberMask { get { return this.Get<string>("PartNumberMask"); } set { this["PartNumberMask"] = value; } }
            public string PartDescription { get { return this.Get<string>("PartDescription"); } set { this["PartDescription"] = value; } }
            public int FCPortCount { get { return this.Get<int>("FCPortCount"); } set { this["FCPortCount"] = value; } }
            public int EthPortCount { get { return this.Get<int>("EthPortCount"); } set { this["EthPortCount"] = value; } }
            public string SupportFMC { get { return this.Get<string>("SupportFMC"); } set { this["SupportFMC"] = value; } }
            public int ModularSlotCount { get { return this.Get<int>("ModularSlotCount"); } set { this["ModularSlotCount"] = value; } }
            public int RackUnits { get { return this.Get<int>("RackUnits"); } set { this["RackUnits"] = value; } }

            /// <summary>
            /// Null helpers exist for SDS_ModelName and SupportFMC only.
            /// </summary>
            public bool IsSDS_ModelNameNull() { return this.IsNull("SDS_ModelName"); }
            public void SetSDS_ModelNameNull() { this["SDS_ModelName"] = global::System.Convert.DBNull; }
            public bool IsSupportFMCNull() { return this.IsNull("SupportFMC"); }
            public void SetSupportFMCNull() { this["SupportFMC"] = global::System.Convert.DBNull; }

            /// <summary>
            /// CModeOSSwitch rows list the releases this switch goes with, through
            /// FK_CModeOSSwitch. BoundEnvSwitch rows tie it to Env product configurations.
            /// </summary>
            public CModeOSSwitchRow[] GetCModeOSSwitchRows() { return this.ChildRows<CModeOSSwitchRow>("FK_CModeOSSwitch"); }
            public BoundEnvSwitchRow[] GetBoundEnvSwitchRows() { return this.ChildRows<BoundEnvSwitchRow>("Switch_BoundEnvSwitch"); }
        }

        public partial class SDSCardModelDataTable : TypedTable<SDSCardModelRow> {
            public SDSCardModelDataTable() : base("SDSCardModel") { }

            /// <summary>
            /// A key and one string column. The row type has no parent or child accessors and the
            /// table exposes no column properties.
            /// </summary>
            protected override void InitClass() {
                this.AddColumn("SDSCardModelId", typeof(int), false);
                this.AddColumn("SDSCardModel", typeof(string), true);
                this.PrimaryKey = new DataColumn[] { this.Columns["SDSCardModelId"] };
            }


            public SDSCardModelRow NewSDSCardModelRow() { return (SDSCardModelRow)this.NewRow(); }
            public void AddSDSCardModelRow(SDSCardModelRow row) { this.Rows.Add(row); }
            /// <summary>
            /// Returns null for an id not in the table.
            /// </summary>
            public SDSCardModelRow FindBySDSCardModelId(int SDSCardModelId) { return (SDSCardModelRow)this.Rows.Find(new object[] { SDSCardModelId }); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new SDSCardModelRow(builder); }
        }

        public partial class SDSCardModelRow : TypedRow {
            internal SDSCardModelRow(DataRowBuilder rb) : base(rb) { }

            public int SDSCardModelId { get { return this.Get<int>("SDSCardModelId"); } set { this["SDSCardModelId"] = value; } }
            public string SDSCardModel { get { return this.Get<string>("SDSCardModel"); } set { this["SDSCardModel"] = value; } }
        }

        public partial class SwitchModuleDataTable : TypedTable<SwitchModuleRow> {
            public SwitchModuleDataTable() : base("SwitchModule") { }

            /// <summary>
            /// SDS_ModelName with FC and Ethernet port counts, keyed by SwitchModuleId. The row
            /// type has no relation accessors.
            /// </summary>
            protected override void InitClass() {
                this.AddColumn("SwitchModuleId", typeof(int), false);
                this.AddColumn("SDS_ModelName", typeof(string), true);
                this.AddColumn("FCPortCount", typeof(int), true);
                this.AddColumn("EthPortCount", typeof(int), true);
                this.PrimaryKey = new DataColumn[] { this.Columns["SwitchModuleId"] };
            }


            public SwitchModuleRow NewSwitchModuleRow() { return (SwitchModuleRow)this.NewRow(); }
            public void AddSwitchModuleRow(SwitchModuleRow row) { this.Rows.Add(row); }
            public SwitchModuleRow FindBySwitchModuleId(int SwitchModuleId) { return (SwitchModuleRow)this.Rows.Find(new object[] { SwitchModuleId }); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new SwitchModuleRow(builder); }
        }

        public partial class SwitchModuleRow : TypedRow {
            internal SwitchModuleRow(DataRowBuilder rb) : base(rb) { }

            public int SwitchModuleId { get { return this.Get<int>("SwitchModuleId"); } set { this["SwitchModuleId"] = value; } }
            public string SDS_ModelName { get { return this.Get<string>("SDS_ModelName"); } set { this["SDS_ModelName"] = value; } }
            public int FCPortCount { get { return this.Get<int>("FCPortCount"); } set { this["FCPortCount"] = value; } }
            public int EthPortCount { get { return this.Get<int>("EthPortCount"); } set { this["EthPortCount"] = value; } }

            /// <summary>
            /// SDS_ModelName may hold DBNull here, as it may on Switch.
            /// </summary>
            public bool IsSDS_ModelNameNull() { return this.IsNull("SDS_ModelName"); }
            public void SetSDS_ModelNameNull() { this["SDS_ModelName"] = global::System.Convert.DBNull; }
        }

        public partial class SysConfigCardDataTable : TypedTable<SysConfigCardRow> {
            public SysConfigCardDataTable() : base("SysConfigCard") { }

            /// <summary>
            /// Card descriptions keyed by SysConfigCardId. VendorNum, DeviceNum and SubNum are
            /// strings, so their text is kept exactly as stored, leading zeros included. The row
            /// type has no relation accessors.
            /// </summary>
            protected override void InitClass() {
                this.AddColumn("SysConfigCardId", typeof(int), false);
                this.AddColumn("SDS_CardType", typeof(string), true);
                this.AddColumn("Name", typeof(string), true);
                this.AddColumn("PartNumberMask", typeof(string), true);
                // CardPriority is an int here and on BoundPlatformOSCard. Nothing in this file
                // orders rows by it.
                this.AddColumn("CardPriority", typeof(int), true);
                this.AddColumn("VendorNum", typeof(string), true);
                this.AddColumn("DeviceNum", typeof(string), true);
                this.AddColumn("SubNum", typeof(string), true);
                this.AddColumn("Description", typeof(string), true);
                this.PrimaryKey = new DataColumn[] { this.Columns["SysConfigCardId"] };
            }


            public SysConfigCardRow NewSysConfigCardRow() { return (SysConfigCardRow)this.NewRow(); }
            public void AddSysConfigCardRow(SysConfigCardRow row) { this.Rows.Add(row); }
            public SysConfigCardRow FindBySysConfigCardId(int SysConfigCardId) { return (SysConfigCardRow)this.Rows.Find(new object[] { SysConfigCardId }); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new SysConfigCardRow(builder); }
        }

        public partial class SysConfigCardRow : TypedRow {
            internal SysConfigCardRow(DataRowBuilder rb) : base(rb) { }

            public int SysConfigCardId { get { return this.Get<int>("SysConfigCardId"); } set { this["SysConfigCardId"] = value; } }
            public string SDS_CardType { get { return this.Get<string>("SDS_CardType"); } set { this["SDS_CardType"] = value; } }
            public string Name { get { return this.Get<string>("Name"); } set { this["Name"] = value; } }
            public string PartNumberMask { get { return this.Get<string>("PartNumberMask"); } set { this["PartNumberMask"] = value; } }
            public int CardPriority { get { return this.Get<int>("CardPriority"); } set { this["CardPriority"] = value; } }
            public string VendorNum { get { return this.Get<string>("VendorNum"); } set { this["VendorNum"] = value; } }
            public string DeviceNum { get { return this.Get<string>("DeviceNum"); } set { this["DeviceNum"] = value; } }
            public string SubNum { get { return this.Get<string>("SubNum"); } set { this["SubNum"] = value; } }
            public string Description { get { return this.Get<string>("Description"); } set { this["Description"] = value; } }

            /// <summary>
            /// SDS_CardType is the only column with null helpers.
            /// </summary>
            public bool IsSDS_CardTypeNull() { return this.IsNull("SDS_CardType"); }
            public void SetSDS_CardTypeNull() { this["SDS_CardType"] = global::System.Convert.DBNull; }
        }

        public partial class SysConfigCardSlotDataTable : TypedTable<SysConfigCardSlotRow> {
            public SysConfigCardSlotDataTable() : base("SysConfigCardSlot") { }

            /// <summary>
            /// Each row names a platform model, a release and a part-number mask.
            /// OrderedSlotPreferences is kept as a single string and is not split into slots here.
            /// </summary>
            protected override void InitClass() {
                this.AddColumn("SysConfigCardSlotId", typeof(int), false);
                this.AddColumn("PlatformModelId", typeof(int), true);
                this.AddColumn("OSId", typeof(int), true);
                this.AddColumn("PartNumberMask", typeof(string), true);
                this.AddColumn("OrderedSlotPreferences", typeof(string), true);
                this.PrimaryKey = new DataColumn[] { this.Columns["SysConfigCardSlotId"] };
            }

            public DataColumn PlatformModelIdColumn { get { return this.Columns["PlatformModelId"]; } }
            public DataColumn OSIdColumn { get { return this.Columns["OSId"]; } }

            public SysConfigCardSlotRow NewSysConfigCardSlotRow() { return (SysConfigCardSlotRow)this.NewRow(); }
            public void AddSysConfigCardSlotRow(SysConfigCardSlotRow row) { this.Rows.Add(row); }
            public SysConfigCardSlotRow FindBySysConfigCardSlotId(int SysConfigCardSlotId) { return (SysConfigCardSlotRow)this.Rows.Find(new object[] { SysConfigCardSlotId }); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new SysConfigCardSlotRow(builder); }
        }

        public partial class SysConfigCardSlotRow : TypedRow {
            internal SysConfigCardSlotRow(DataRowBuilder rb) : base(rb) { }

            public int SysConfigCardSlotId { get { return this.Get<int>("SysConfigCardSlotId"); } set { this["SysConfigCardSlotId"] = value; } }
            public int PlatformModelId { get { return this.Get<int>("PlatformModelId"); } set { this["PlatformModelId"] = value; } }
            public int OSId { get { return this.Get<int>("OSId"); } set { this["OSId"] = value; } }
            public string PartNumberMask { get { return this.Get<string>("PartNumberMask"); } set { this["PartNumberMask"] = value; } }
            public string OrderedSlotPreferences { get { return this.Get<string>("OrderedSlotPreferences"); } set { this["OrderedSlotPreferences"] = value; } }

            /// <summary>
            /// The model parent, through FK_PlatformModel_CardSlotPreferences.
            /// </summary>
            public PlatformModelRow PlatformModelRow { get { return (PlatformModelRow)this.GetParentRow(this.Table.ParentRelations["FK_PlatformModel_CardSlotPreferences"]); } set { this.SetParentRow(value, this.Table.ParentRelations["FK_PlatformModel_CardSlotPreferences"]); } }
            /// <summary>
            /// The release parent, through FK_OperatingSystemRelease_CardSlotPreferences. Either
            /// accessor is null when its id matches no row.
            /// </summary>
            public OperatingSystemReleaseRow OperatingSystemReleaseRow { get { return (OperatingSystemReleaseRow)this.GetParentRow(this.Table.ParentRelations["FK_OperatingSystemRelease_CardSlotPreferences"]); } set { this.SetParentRow(value, this.Table.ParentRelations["FK_OperatingSystemRelease_CardSlotPreferences"]); } }
        }

        public partial class EnvProductTypeDataTable : TypedTable<EnvProductTypeRow> {
            public EnvProductTypeDataTable() : base("EnvProductType") { }

            protected override void InitClass() {
                // The top of the Env tables: a product type groups EnvProductConfig rows through
                // FK_EnvProductType_EnvProductConfig.
                this.AddColumn("EnvProductTypeId", typeof(int), false);
                this.AddColumn("Name", typeof(string), true);
                this.PrimaryKey = new DataColumn[] { this.Columns["EnvProductTypeId"] };
            }

            public DataColumn EnvProductTypeIdColumn { get { return this.Columns["EnvProductTypeId"]; } }

            public EnvProductTypeRow NewEnvProductTypeRow() { return (EnvProductTypeRow)this.NewRow(); }
            public void AddEnvProductTypeRow(EnvProductTypeRow row) { this.Rows.Add(row); }
            public EnvProductTypeRow FindByEnvProductTypeId(int EnvProductTypeId) { return (EnvProductTypeRow)this.Rows.Find(new object[] { EnvProductTypeId }); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new EnvProductTypeRow(builder); }
        }

        public partial class EnvProductTypeRow : TypedRow {
            internal EnvProductTypeRow(DataRowBuilder rb) : base(rb) { }

            public int EnvProductTypeId { get { return this.Get<int>("EnvProductTypeId"); } set { this["EnvProductTypeId"] = value; } }
            public string Name { get { return this.Get<string>("Name"); } set { this["Name"] = value; } }

            /// <summary>
            /// Lists the configurations of this product type.
            /// </summary>
            public EnvProductConfigRow[] GetEnvProductConfigRows() { return this.ChildRows<EnvProductConfigRow>("FK_EnvProductType_EnvProductConfig"); }
        }

        public partial class EnvCabinetConfigDataTable : TypedTable<EnvCabinetConfigRow> {
            public EnvCabinetConfigDataTable() : base("EnvCabinetConfig") { }

            /// <summary>
            /// Cabinet data keyed by EnvCabinetConfigId: weights, PDU amps and line voltage are
            /// decimals, while outlets, rack units, Head and Tail are ints. The row type has no
            /// relation accessors.
            /// </summary>
            protected override void InitClass() {
                this.AddColumn("EnvCabinetConfigId", typeof(int), false);
                this.AddColumn("CabinetName", typeof(string), true);
                this.AddColumn("CabinetModel", typeof(string), true);
                this.AddColumn("CabinetWeightEmpty", typeof(decimal), true);
                this.AddColumn("CabinetWeightMax", typeof(decimal), true);
                this.AddColumn("PDUOutlets", typeof(int), true);
                this.AddColumn("PDUMaxAmps", typeof(decimal), true);
                this.AddColumn("PDULineVoltageDisplay", typeof(decimal), true);
                this.AddColumn("RackUnits", typeof(int), true);
                this.AddColumn("Head", typeof(int), true);
                this.AddColumn("Tail", typeof(int), true);
                this.PrimaryKey = new DataColumn[] { this.Columns["EnvCabinetConfigId"] };
            }


            public EnvCabinetConfigRow NewEnvCabinetConfigRow() { return (EnvCabinetConfigRow)this.NewRow(); }
            public void AddEnvCabinetConfigRow(EnvCabinetConfigRow row) { this.Rows.Add(row); }
            /// <summary>
            /// Returns null for an id not in the table.
            /// </summary>
            public EnvCabinetConfigRow FindByEnvCabinetConfigId(int EnvCabinetConfigId) { return (EnvCabinetConfigRow)this.Rows.Find(new object[] { EnvCabinetConfigId }); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new EnvCabinetConfigRow(builder); }
        }

        public partial class EnvCabinetConfigRow : TypedRow {
            internal EnvCabinetConfigRow(DataRowBuilder rb) : base(rb) { }

            public int EnvCabinetConfigId { get { return this.Get<int>("EnvCabinetConfigId"); } set { this["EnvCabinetConfigId"] = value; } }
            public string CabinetName { get { return this.Get<string>("CabinetName"); } set { this["CabinetName"] = value; } }
            public string CabinetModel { get { return this.Get<string>("CabinetModel"); } set { this["CabinetModel"] = value; } }
            public decimal CabinetWeightEmpty { get { return this.Get<decimal>("CabinetWeightEmpty"); } set { this["CabinetWeightEmpty"] = value; } }
            public decimal CabinetWeightMax { get { return this.Get<decimal>("CabinetWeightMax"); } set { this["CabinetWeightMax"] = value; } }
            public int PDUOutlets { get { return this.Get<int>("PDUOutlets"); } set { this["PDUOutlets"] = value; } }
            public decimal PDUMaxAmps { get { return this.Get<decimal>("PDUMaxAmps"); } set { this["PDUMaxAmps"] = value; } }
            public decimal PDULineVoltageDisplay { get { return this.Get<decimal>("PDULineVoltageDisplay"); } set { this["PDULineVoltageDisplay"] = value; } }
            public int RackUnits { get { return this.Get<int>("RackUnits"); } set { this["RackUnits"] = value; } }
            public int Head { get { return this.Get<int>("Head"); } set { this["Head"] = value; } }
            public int Tail { get { return this.Get<int>("Tail"); } set { this["Tail"] = value; } }
        }

        public partial class EnvProductConfigPowerSpecsDataTable : TypedTable<EnvProductConfigPowerSpecsRow> {
            public EnvProductConfigPowerSpecsDataTable() : base("EnvProductConfigPowerSpecs") { }

            /// <summary>
            /// Power data for one Env product configuration at one LineVoltage. The measured values
            /// are doubles and the voltages are ints.
            /// </summary>
            protected override void InitClass() {
                this.AddColumn("EnvProductConfigPowerSpecsId", typeof(int), false);
                this.AddColumn("EnvProductConfigId", typeof(int), true);
                this.AddColumn("LineVoltage", typeof(int), true);
                // Typical and worst-case figures come in pairs for amps, watts and BTU per hour.
                this.AddColumn("AmpsTypical", typeof(double), true);
                this.AddColumn("AmpsWorst", typeof(double), true);
                this.AddColumn("WattsTypical", typeof(double), true);
                this.AddColumn("WattsWorst", typeof(double), true);
                this.AddColumn("BtusPerHourTypical", typeof(double), true);
                this.AddColumn("BtusPerHourWorst", typeof(double), true);
                this.AddColumn("InrushPeakAmps", typeof(double), true);
                this.AddColumn("LineVoltageActual", typeof(int), true);
                this.AddColumn("LineVoltageMin", typeof(int), true);
                this.AddColumn("LineVoltageMax", typeof(int), true);
                this.PrimaryKey = new DataColumn[] { this.Columns["EnvProductConfigPowerSpecsId"] };
            }

            public DataColumn EnvProductConfigIdColumn { get { return this.Columns["EnvProductConfigId"]; } }

            public EnvProductConfigPowerSpecsRow NewEnvProductConfigPowerSpecsRow() { return (EnvProductConfigPowerSpecsRow)this.NewRow(); }
            public void AddEnvProductConfigPowerSpecsRow(EnvProductConfigPowerSpecsRow row) { this.Rows.Add(row); }
            public EnvProductConfigPowerSpecsRow FindByEnvProductConfigPowerSpecsId(int EnvProductConfigPowerSpecsId) { return (EnvProductConfigPowerSpecsRow)this.Rows.Find(new object[] { EnvProductConfigPowerSpecsId }); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new EnvProductConfigPowerSpecsRow(builder); }
        }

        public partial class EnvProductConfigPowerSpecsRow : TypedRow {
            internal EnvProductConfigPowerSpecsRow(DataRowBuilder rb) : base(rb) { }

            public int EnvProductConfigPowerSpecsId { get { return this.Get<int>("EnvProductConfigPowerSpecsId"); } set { this["EnvProductConfigPowerSpecsId"] = value; } }
            /// <summary>
            /// Holds the key of the EnvProductConfig row this belongs to, which the
            /// EnvProductConfigRow accessor below reaches.
            /// </summary>
            public int EnvProductConfigId { get { return this.Get<int>("EnvProductConfigId"); } set { this["EnvProductConfigId"] = value; } }
            public int LineVoltage { get { return this.Get<int>("LineVoltage"); } set { this["LineVoltage"] = value; } }
            public double AmpsTypical { get { return this.Get<double>("AmpsTypical"); } set { this["AmpsTypical"] = value; } }
            public double AmpsWorst { get { return this.Get<double>("AmpsWorst"); } set { this["AmpsWorst"] = value; } }
            public double WattsTypical { get { return this.Get<double>("WattsTypical"); } set { this["WattsTypical"] = value; } }
            public double WattsWorst { get { return this.Get<double>("WattsWorst"); } set { this["WattsWorst"] = value; } }
            public double BtusPerHourTypical { get { return this.Get<double>("BtusPerHourTypical"); } set { this["BtusPerHourTypical"] = value; } }
            public double BtusPerHourWorst { get { return this.Get<double>("BtusPerHourWorst"); } set { this["BtusPerHourWorst"] = value; } }
            public double InrushPeakAmps { get { return this.Get<double>("InrushPeakAmps"); } set { this["InrushPeakAmps"] = value; } }
            public int LineVoltageActual { get { return this.Get<int>("LineVoltageActual"); } set { this["LineVoltageActual"] = value; } }
            public int LineVoltageMin { get { return this.Get<int>("LineVoltageMin"); } set { this["LineVoltageMin"] = value; } }
            public int LineVoltageMax { get { return this.Get<int>("LineVoltageMax"); } set { this["LineVoltageMax"] = value; } }

            /// <summary>
            /// Null when EnvProductConfigId matches no configuration.
            /// </summary>
            public EnvProductConfigRow EnvProductConfigRow { get { return (EnvProductConfigRow)this.GetParentRow(this.Table.ParentRelations["FK_EnvProductConfig_EnvProductConfigPowerSpecs"]); } set { this.SetParentRow(value, this.Table.ParentRelations["FK_EnvProductConfig_EnvProductConfigPowerSpecs"]); } }

            /// <summary>
            /// The six typical/worst values have null helpers; InrushPeakAmps and the voltage
            /// columns do not.
            /// </summary>
            public bool IsAmpsTypicalNull() { return this.IsNull("AmpsTypical"); }
            public void SetAmpsTypicalNull() { this["AmpsTypical"] = global::System.Convert.DBNull; }
            public bool IsAmpsWorstNull() { return this.IsNull("AmpsWorst"); }
            public void SetAmpsWorstNull() { this["AmpsWorst"] = global::System.Convert.DBNull; }
            public bool IsWattsTypicalNull() { return this.IsNull("WattsTypical"); }
            public void SetWattsTypicalNull() { this["WattsTypical"] = global::System.Convert.DBNull; }
            public bool IsWattsWorstNull() { return this.IsNull("WattsWorst"); }
            public void SetWattsWorstNull() { this["WattsWorst"] = global::System.Convert.DBNull; }
            public bool IsBtusPerHourTypicalNull() { return this.IsNull("BtusPerHourTypical"); }
            public void SetBtusPerHourTypicalNull() { this["BtusPerHourTypical"] = global::System.Convert.DBNull; }
            public bool IsBtusPerHourWorstNull() { return this.IsNull("BtusPerHourWorst"); }
            public void SetBtusPerHourWorstNull() { this["BtusPerHourWorst"] = global::System.Convert.DBNull; }
        }

        public partial class EnvProductConfigDataTable : TypedTable<EnvProductConfigRow> {
            public EnvProductConfigDataTable() : base("EnvProductConfig") { }

            /// <summary>
            /// A configuration of an Env product type. PSUCount is an int and Weight a decimal.
            /// </summary>
            protected override void InitClass() {
                this.AddColumn("EnvProductConfigId", typeof(int), false);
                this.AddColumn("EnvProductTypeId", typeof(int), true);
                this.AddColumn("ConfigName", typeof(string), true);
                this.AddColumn("PSUCount", typeof(int), true);
                this.AddColumn("Weight", typeof(decimal), true);
                this.PrimaryKey = new DataColumn[] { this.Columns["EnvProductConfigId"] };
            }

            public DataColumn EnvProductConfigIdColumn { get { return this.Columns["EnvProductConfigId"]; } }
            public DataColumn EnvProductTypeIdColumn { get { return this.Columns["EnvProductTypeId"]; } }

            public EnvProductConfigRow NewEnvProductConfigRow() { return (EnvProductConfigRow)this.NewRow(); }
            public void AddEnvProductConfigRow(EnvProductConfigRow row) { this.Rows.Add(row); }
            public EnvProductConfigRow FindByEnvProductConfigId(int EnvProductConfigId) { return (EnvProductConfigRow)this.Rows.Find(new object[] { EnvProductConfigId }); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new EnvProductConfigRow(builder); }
        }

        public partial class EnvProductConfigRow : TypedRow {
            internal EnvProductConfigRow(DataRowBuilder rb) : base(rb) { }

            public int EnvProductConfigId { get { return this.Get<int>("EnvProductConfigId"); } set { this["EnvProductConfigId"] = value; } }
            public int EnvProductTypeId { get { return this.Get<int>("EnvProductTypeId"); } set { this["EnvProductTypeId"] = value; } }
            public string ConfigName { get { return this.Get<string>("ConfigName"); } set { this["ConfigName"] = value; } }
            public int PSUCount { get { return this.Get<int>("PSUCount"); } set { this["PSUCount"] = value; } }
            public decimal Weight { get { return this.Get<decimal>("Weight"); } set { this["Weight"] = value; } }

            /// <summary>
            /// The product type parent. It is null when EnvProductTypeId matches no type.
            /// </summary>
            public EnvProductTypeRow EnvProductTypeRow { get { return (EnvProductTypeRow)this.GetParentRow(this.Table.ParentRelations["FK_EnvProductType_EnvProductConfig"]); } set { this.SetParentRow(value, this.Table.ParentRelations["FK_EnvProductType_EnvProductConfig"]); } }

            /// <summary>
            /// A configuration is the parent of five tables: power specs, platform bindings,
            /// embedded-platform bindings, shelf-drive bindings and switch bindings.
            /// </summary>
            public EnvProductConfigPowerSpecsRow[] GetEnvProductConfigPowerSpecsRows() { return this.ChildRows<EnvProductConfigPowerSpecsRow>("FK_EnvProductConfig_EnvProductConfigPowerSpecs"); }
            public BoundEnvPlatformConfigRow[] GetBoundEnvPlatformConfigRows() { return this.ChildRows<BoundEnvPlatformConfigRow>("EnvProductConfig_BoundEnvPlatformConfig"); }
            public BoundEnvEmbeddedPlatformRow[] GetBoundEnvEmbeddedPlatformRows() { return this.ChildRows<BoundEnvEmbeddedPlatformRow>("EnvProductConfig_BoundEnvEmbeddedPlatform"); }
            public BoundEnvShelfDriveRow[] GetBoundEnvShelfDriveRows() { return this.ChildRows<BoundEnvShelfDriveRow>("EnvProductConfig_BoundEnvShelfDrive"); }
            public BoundEnvSwitchRow[] GetBoundEnvSwitchRows() { return this.ChildRows<BoundEnvSwitchRow>("EnvProductConfig_BoundEnvSwitch"); }
        }

        public partial class BoundPlatformOSCardDataTable : TypedTable<BoundPlatformOSCardRow> {
            public BoundPlatformOSCardDataTable() : base("BoundPlatformOSCard") { }

            /// <summary>
            /// A card binding carries BoundPlatformOSId and also separate PlatformModelId and OSId
            /// columns, each with its own relation, plus CardId and CardCategoryId.
            /// </summary>
            protected override void InitClass() {
                this.AddColumn("BoundPlatformOSCardId", typeof(int), false);
                this.AddColumn("BoundPlatformOSId", typeof(int), true);
                this.AddColumn("PlatformModelId", typeof(int), true);
                this.AddColumn("OSId", typeof(int), true);
                this.AddColumn("CardId", typeof(int), true);
                this.AddColumn("CardCategoryId", typeof(int), true);
                // SlotAssignments is a string that may hold DBNull. It is not parsed here.
                this.AddColumn("SlotAssignments", typeof(string), true);
                this.AddColumn("CardPriority", typeof(int), true);
                this.AddColumn("MaxCards", typeof(int), true);
                this.PrimaryKey = new DataColumn[] { this.Columns["BoundPlatformOSCardId"] };
            }

            public DataColumn BoundPlatformOSCardIdColumn { get { return this.Columns["BoundPlatformOSCardId"]; } }
            public DataColumn BoundPlatformOSIdColumn { get { return this.Columns["BoundPlatformOSId"]; } }
            public DataColumn PlatformModelIdColumn { get { return this.Columns["PlatformModelId"]; } }
            public DataColumn OSIdColumn { get { return this.Columns["OSId"]; } }
            public DataColumn CardIdColumn { get { return this.Columns["CardId"]; } }
            public DataColumn CardCategoryIdColumn { get { return this.Columns["CardCategoryId"]; } }

            public BoundPlatformOSCardRow NewBoundPlatformOSCardRow() { return (BoundPlatformOSCardRow)this.NewRow(); }
            public void AddBoundPlatformOSCardRow(BoundPlatformOSCardRow row) { this.Rows.Add(row); }
            /// <summary>
            /// Returns null for an id not in the table.
            /// </summary>
            public BoundPlatformOSCardRow FindByBoundPlatformOSCardId(int BoundPlatformOSCardId) { return (BoundPlatformOSCardRow)this.Rows.Find(new object[] { BoundPlatformOSCardId }); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new BoundPlatformOSCardRow(builder); }
        }

        public partial class BoundPlatformOSCardRow : TypedRow {
            internal BoundPlatformOSCardRow(DataRowBuilder rb) : base(rb) { }

            public int BoundPlatformOSCardId { get { return this.Get<int>("BoundPlatformOSCardId"); } set { this["BoundPlatformOSCardId"] = value; } }
            public int BoundPlatformOSId { get { return this.Get<int>("BoundPlatformOSId"); } set { this["BoundPlatformOSId"] = value; } }
            public int PlatformModelId { get { return this.Get<int>("PlatformModelId"); } set { this["PlatformModelId"] = value; } }
            public int OSId { get { return this.Get<int>("OSId"); } set { this["OSId"] = value; } }
            public int CardId { get { return this.Get<int>("CardId"); } set { this["CardId"] = value; } }
            public int CardCategoryId { get { return this.Get<int>("CardCategoryId"); } set { this["CardCategoryId"] = value; } }
            public string SlotAssignments { get { return this.Get<string>("SlotAssignments"); } set { this["SlotAssignments"] = value; } }
            public int CardPriority { get { return this.Get<int>("CardPriority"); } set { this["CardPriority"] = value; } }
            public int MaxCards { get { return this.Get<int>("MaxCards"); } set { this["MaxCards"] = value; } }

            /// <summary>
            /// Five parent accessors follow: card, card category, model, release and binding. Each
            /// is null when its id matches no row.
            /// </summary>
            public CardRow CardRow { get { return (CardRow)this.GetParentRow(this.Table.ParentRelations["FK_Card_BoundPlatformOSCard"]); } set { this.SetParentRow(value, this.Table.ParentRelations["FK_Card_BoundPlatformOSCard"]); } }
            public CardCategoryRow CardCategoryRow { get { return (CardCategoryRow)this.GetParentRow(this.Table.ParentRelations["FK_CardCategory_BoundPlatformOSCard"]); } set { this.SetParentRow(value, this.Table.ParentRelations["FK_CardCategory_BoundPlatformOSCard"]); } }
            public PlatformModelRow PlatformModelRow { get { return (PlatformModelRow)this.GetParentRow(this.Table.ParentRelations["FK_PlatformModel_BoundPlatformOSCard"]); } set { this.SetParentRow(value, this.Table.ParentRelations["FK_PlatformModel_BoundPlatformOSCard"]); } }
            public OperatingSystemReleaseRow OperatingSystemReleaseRow { get { return (OperatingSystemReleaseRow)this.GetParentRow(this.Table.ParentRelations["FK_OperatingSystemRelease_BoundPlatformOSCard"]); } set { this.SetParentRow(value, this.Table.ParentRelations["FK_OperatingSystemRelease_BoundPlatformOSCard"]); } }
            /// <summary>
            /// The binding parent, through FK_BoundPlatformOS_BoundPlatformOSCard. The model and
            /// release accessors above reach their rows through their own relations, not through
            /// this binding.
            /// </summary>
            public BoundPlatformOSRow BoundPlatformOSRow { get { return (BoundPlatformOSRow)this.GetParentRow(this.Table.ParentRelations["FK_BoundPlatformOS_BoundPlatformOSCard"]); } set { this.SetParentRow(value, this.Table.ParentRelations["FK_BoundPlatformOS_BoundPlatformOSCard"]); } }

            public bool IsSlotAssignmentsNull() { return this.IsNull("SlotAssignments"); }
            public void SetSlotAssignmentsNull() { this["SlotAssignments"] = global::System.Convert.DBNull; }

            /// <summary>
            /// Lists the slot preference rows of this card binding, each holding one SlotNumber.
            /// </summary>
            public BoundPlatformOSCardSlotPrefsRow[] GetBoundPlatformOSCardSlotPrefsRows() { return this.ChildRows<BoundPlatformOSCardSlotPrefsRow>("FK_BoundPlatformOSCard_BoundPlatformOSCardSlotPrefs"); }
        }

        public partial class CardDataTable : TypedTable<CardRow> {
            public CardDataTable() : base("Card") { }

            /// <summary>
            /// Cards keyed by CardId. MediaTypeId carries the name of MediaType's key, and the
            /// MediaTypeRow accessor below follows MediaType_Card.
            /// </summary>
            protected override void InitClass() {
                this.AddColumn("CardId", typeof(int), false);
                this.AddColumn("MediaTypeId", typeof(int), true);
                this.AddColumn("PartNumber", typeof(string), true);
                this.AddColumn("PartNumberMask", typeof(string), true);
                this.AddColumn("PartDescription", typeof(string), true);
                this.AddColumn("PortCount", typeof(int), true);
                // IsTarget is a bool column that may hold DBNull, which IsIsTargetNull reports.
                this.AddColumn("IsTarget", typeof(bool), true);
                this.PrimaryKey = new DataColumn[] { this.Columns["CardId"] };
            }

            public DataColumn CardIdColumn { get { return this.Columns["CardId"]; } }
            public DataColumn MediaTypeIdColumn { get { return this.Columns["MediaTypeId"]; } }

            public CardRow NewCardRow() { return (CardRow)this.NewRow(); }
            public void AddCardRow(CardRow row) { this.Rows.Add(row); }
            public CardRow FindByCardId(int CardId) { return (CardRow)this.Rows.Find(new object[] { CardId }); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new CardRow(builder); }
        }

        public partial class CardRow : TypedRow {
            internal CardRow(DataRowBuilder rb) : base(rb) { }

            public int CardId { get { return this.Get<int>("CardId"); } set { this["CardId"] = value; } }
            public int MediaTypeId { get { return this.Get<int>("MediaTypeId"); } set { this["MediaTypeId"] = value; } }
            public string PartNumber { get { return this.Get<string>("PartNumber"); } set { this["PartNumber"] = value; } }
            public string PartNumberMask { get { return this.Get<string>("PartNumberMask"); } set { this["PartNumberMask"] = value; } }
            public string PartDescription { get { return this.Get<string>("PartDescription"); } set { this["PartDescription"] = value; } }
            public int PortCount { get { return this.Get<int>("PortCount"); } set { this["PortCount"] = value; } }
            public bool IsTarget { get { return this.Get<bool>("IsTarget"); } set { this["IsTarget"] = value; } }

            /// <summary>
            /// Null when the card's media type link matches no row.
            /// </summary>
            public MediaTypeRow MediaTypeRow { get { return (MediaTypeRow)this.GetParentRow(this.Table.ParentRelations["MediaType_Card"]); } set { this.SetParentRow(value, this.Table.ParentRelations["MediaType_Card"]); } }

            public bool IsIsTargetNull() { return this.IsNull("IsTarget"); }
            public void SetIsTargetNull() { this["IsTarget"] = global::System.Convert.DBNull; }

            /// <summary>
            /// Cards are parents of BoundPlatformOSCard rows and of BoundCardCardCategory rows; the
            /// latter let one card sit in several categories.
            /// </summary>
            public BoundPlatformOSCardRow[] GetBoundPlatformOSCardRows() { return this.ChildRows<BoundPlatformOSCardRow>("FK_Card_BoundPlatformOSCard"); }
            public BoundCardCardCategoryRow[] GetBoundCardCardCategoryRows() { return this.ChildRows<BoundCardCardCategoryRow>("Card_BoundCardCardCategory"); }
        }

        public partial class CardCategoryDataTable : TypedTable<CardCategoryRow> {
            public CardCategoryDataTable() : base("CardCategory") { }

            /// <summary>
            /// Categories keyed by CardCategoryId. The category text is in a column also named
            /// CardCategory, which the row exposes under that name.
            /// </summary>
            protected override void InitClass() {
                this.AddColumn("CardCategoryId", typeof(int), false);
                this.AddColumn("CardCategory", typeof(string), true);
                this.PrimaryKey = new DataColumn[] { this.Columns["CardCategoryId"] };
            }

            public DataColumn CardCategoryIdColumn { get { return this.Columns["CardCategoryId"]; } }

            public CardCategoryRow NewCardCategoryRow() { return (CardCategoryRow)this.NewRow(); }
            public void AddCardCategoryRow(CardCategoryRow row) { this.Rows.Add(row); }
            public CardCategoryRow FindByCardCategoryId(int CardCategoryId) { return (CardCategoryRow)this.Rows.Find(new object[] { CardCategoryId }); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new CardCategoryRow(builder); }
        }

        public partial class CardCategoryRow : TypedRow {
            internal CardCategoryRow(DataRowBuilder rb) : base(rb) { }

            public int CardCategoryId { get { return this.Get<int>("CardCategoryId"); } set { this["CardCategoryId"] = value; } }
            public string CardCategory { get { return this.Get<string>("CardCategory"); } set { this["CardCategory"] = value; } }

            /// <summary>
            /// Lists the card bindings in this category and the card-category join rows.
            /// </summary>
            public BoundPlatformOSCardRow[] GetBoundPlatformOSCardRows() { return this.ChildRows<BoundPlatformOSCardRow>("FK_CardCategory_BoundPlatformOSCard"); }
            public BoundCardCardCategoryRow[] GetBoundCardCardCategoryRows() { return this.ChildRows<BoundCardCardCategoryRow>("CardCategory_BoundCardCardCategory"); }
        }

        public partial class BoundEnvEmbeddedPlatformDataTable : TypedTable<BoundEnvEmbeddedPlatformRow> {
            public BoundEnvEmbeddedPlatformDataTable() : base("BoundEnvEmbeddedPlatform") { }

            /// <summary>
            /// Each row holds three ids, for a platform model, an Env configuration and a drive,
            /// and each has a parent accessor below.
            /// </summary>
            protected override void InitClass() {
                this.AddColumn("BoundEnvEmbeddedPlatformId", typeof(int), false);
                this.AddColumn("PlatformModelId", typeof(int), true);
                this.AddColumn("EnvProductConfigId", typeof(int), true);
                this.AddColumn("DriveId", typeof(int), true);
                this.PrimaryKey = new DataColumn[] { this.Columns["BoundEnvEmbeddedPlatformId"] };
            }

            public DataColumn PlatformModelIdColumn { get { return this.Columns["PlatformModelId"]; } }
            public DataColumn EnvProductConfigIdColumn { get { return this.Columns["EnvProductConfigId"]; } }
            public DataColumn DriveIdColumn { get { return this.Columns["DriveId"]; } }

            public BoundEnvEmbeddedPlatformRow NewBoundEnvEmbeddedPlatformRow() { return (BoundEnvEmbeddedPlatformRow)this.NewRow(); }
            public void AddBoundEnvEmbeddedPlatformRow(BoundEnvEmbeddedPlatformRow row) { this.Rows.Add(row); }
            public BoundEnvEmbeddedPlatformRow FindByBoundEnvEmbeddedPlatformId(int BoundEnvEmbeddedPlatformId) { return (BoundEnvEmbeddedPlatformRow)this.Rows.Find(new object[] { BoundEnvEmbeddedPlatformId }); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new BoundEnvEmbeddedPlatformRow(builder); }
        }

        public partial class BoundEnvEmbeddedPlatformRow : TypedRow {
            internal BoundEnvEmbeddedPlatformRow(DataRowBuilder rb) : base(rb) { }

            public int BoundEnvEmbeddedPlatformId { get { return this.Get<int>("BoundEnvEmbeddedPlatformId"); } set { this["BoundEnvEmbeddedPlatformId"] = value; } }
            public int PlatformModelId { get { return this.Get<int>("PlatformModelId"); } set { this["PlatformModelId"] = value; } }
            public int EnvProductConfigId { get { return this.Get<int>("EnvProductConfigId"); } set { this["EnvProductConfigId"] = value; } }
            public int DriveId { get { return this.Get<int>("DriveId"); } set { this["DriveId"] = value; } }

            /// <summary>
            /// Each accessor follows its own relation and is null when its id matches no row.
            /// </summary>
            public DriveRow DriveRow { get { return (DriveRow)this.GetParentRow(this.Table.ParentRelations["Drive_BoundEnvEmbeddedPlatform"]); } set { this.SetParentRow(value, this.Table.ParentRelations["Drive_BoundEnvEmbeddedPlatform"]); } }
            public EnvProductConfigRow EnvProductConfigRow { get { return (EnvProductConfigRow)this.GetParentRow(this.Table.ParentRelations["EnvProductConfig_BoundEnvEmbeddedPlatform"]); } set { this.SetParentRow(value, this.Table.ParentRelations["EnvProductConfig_BoundEnvEmbeddedPlatform"]); } }
            public PlatformModelRow PlatformModelRow { get { return (PlatformModelRow)this.GetParentRow(this.Table.ParentRelations["PlatformModel_BoundEnvEmbeddedPlatform"]); } set { this.SetParentRow(value, this.Table.ParentRelations["PlatformModel_BoundEnvEmbeddedPlatform"]); } }
        }

        public partial class BoundEnvPlatformConfigDataTable : TypedTable<BoundEnvPlatformConfigRow> {
            public BoundEnvPlatformConfigDataTable() : base("BoundEnvPlatformConfig") { }

            /// <summary>
            /// Joins platform models to Env product configurations, without the drive column that
            /// BoundEnvEmbeddedPlatform has.
            /// </summary>
            protected override void InitClass() {
                this.AddColumn("BoundEnvPlatformConfigId", typeof(int), false);
                this.AddColumn("PlatformModelId", typeof(int), true);
                this.AddColumn("EnvProductConfigId", typeof(int), true);
                this.PrimaryKey = new DataColumn[] { this.Columns["BoundEnvPlatformConfigId"] };
            }

            public DataColumn PlatformModelIdColumn { get { return this.Columns["PlatformModelId"]; } }
            public DataColumn EnvProductConfigIdColumn { get { return this.Columns["EnvProductConfigId"]; } }

            public BoundEnvPlatformConfigRow NewBoundEnvPlatformConfigRow() { return (BoundEnvPlatformConfigRow)this.NewRow(); }
            public void AddBoundEnvPlatformConfigRow(BoundEnvPlatformConfigRow row) { this.Rows.Add(row); }
            public BoundEnvPlatformConfigRow FindByBoundEnvPlatformConfigId(int BoundEnvPlatformConfigId) { return (BoundEnvPlatformConfigRow)this.Rows.Find(new object[] { BoundEnvPlatformConfigId }); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new BoundEnvPlatformConfigRow(builder); }
        }

        public partial class BoundEnvPlatformConfigRow : TypedRow {
            internal BoundEnvPlatformConfigRow(DataRowBuilder rb) : base(rb) { }

            public int BoundEnvPlatformConfigId { get { return this.Get<int>("BoundEnvPlatformConfigId"); } set { this["BoundEnvPlatformConfigId"] = value; } }
            public int PlatformModelId { get { return this.Get<int>("PlatformModelId"); } set { this["PlatformModelId"] = value; } }
            public int EnvProductConfigId { get { return this.Get<int>("EnvProductConfigId"); } set { this["EnvProductConfigId"] = value; } }

            /// <summary>
            /// The configuration parent, through EnvProductConfig_BoundEnvPlatformConfig. It is
            /// null when the id matches no row.
            /// </summary>
            public EnvProductConfigRow EnvProductConfigRow { get { return (EnvProductConfigRow)this.GetParentRow(this.Table.ParentRelations["EnvProductConfig_BoundEnvPlatformConfig"]); } set { this.SetParentRow(value, this.Table.ParentRelations["EnvProductConfig_BoundEnvPlatformConfig"]); } }
            public PlatformModelRow PlatformModelRow { get { return (PlatformModelRow)this.GetParentRow(this.Table.ParentRelations["PlatformModel_BoundEnvPlatformConfig"]); } set { this.SetParentRow(value, this.Table.ParentRelations["PlatformModel_BoundEnvPlatformConfig"]); } }
        }

        public partial class BoundEnvShelfDriveDataTable : TypedTable<BoundEnvShelfDriveRow> {
            public BoundEnvShelfDriveDataTable() : base("BoundEnvShelfDrive") { }

            /// <summary>
            /// Joins a shelf, a drive and an Env configuration, each reachable through its own
            /// parent accessor.
            /// </summary>
            protected override void InitClass() {
                this.AddColumn("BoundEnvShelfDriveId", typeof(int), false);
                this.AddColumn("ShelfId", typeof(int), true);
                this.AddColumn("DriveId", typeof(int), true);
                this.AddColumn("EnvProductConfigId", typeof(int), true);
                this.PrimaryKey = new DataColumn[] { this.Columns["BoundEnvShelfDriveId"] };
            }

            public DataColumn ShelfIdColumn { get { return this.Columns["ShelfId"]; } }
            public DataColumn DriveIdColumn { get { return this.Columns["DriveId"]; } }
            public DataColumn EnvProductConfigIdColumn { get { return this.Columns["EnvProductConfigId"]; } }

            public BoundEnvShelfDriveRow NewBoundEnvShelfDriveRow() { return (BoundEnvShelfDriveRow)this.NewRow(); }
            public void AddBoundEnvShelfDriveRow(BoundEnvShelfDriveRow row) { this.Rows.Add(row); }
            public BoundEnvShelfDriveRow FindByBoundEnvShelfDriveId(int BoundEnvShelfDriveId) { return (BoundEnvShelfDriveRow)this.Rows.Find(new object[] { BoundEnvShelfDriveId }); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new BoundEnvShelfDriveRow(builder); }
        }

        public partial class BoundEnvShelfDriveRow : TypedRow {
            internal BoundEnvShelfDriveRow(DataRowBuilder rb) : base(rb) { }

            public int BoundEnvShelfDriveId { get { return this.Get<int>("BoundEnvShelfDriveId"); } set { this["BoundEnvShelfDriveId"] = value; } }
            public int ShelfId { get { return this.Get<int>("ShelfId"); } set { this["ShelfId"] = value; } }
            public int DriveId { get { return this.Get<int>("DriveId"); } set { this["DriveId"] = value; } }
            public int EnvProductConfigId { get { return this.Get<int>("EnvProductConfigId"); } set { this["EnvProductConfigId"] = value; } }

            /// <summary>
            /// The three accessors use three separate relations, so any one of them can be null
            /// while the others resolve.
            /// </summary>
            public EnvProductConfigRow EnvProductConfigRow { get { return (EnvProductConfigRow)this.GetParentRow(this.Table.ParentRelations["EnvProductConfig_BoundEnvShelfDrive"]); } set { this.SetParentRow(value, this.Table.ParentRelations["EnvProductConfig_BoundEnvShelfDrive"]); } }
            public DriveRow DriveRow { get { return (DriveRow)this.GetParentRow(this.Table.ParentRelations["Drive_BoundEnvShelfDrive"]); } set { this.SetParentRow(value, this.Table.ParentRelations["Drive_BoundEnvShelfDrive"]); } }
            public ShelfRow ShelfRow { get { return (ShelfRow)this.GetParentRow(this.Table.ParentRelations["Shelf_BoundEnvShelfDrive"]); } set { this.SetParentRow(value, this.Table.ParentRelations["Shelf_BoundEnvShelfDrive"]); } }
        }

        public partial class BoundPlatformOSCardSlotPrefsDataTable : TypedTable<BoundPlatformOSCardSlotPrefsRow> {
            public BoundPlatformOSCardSlotPrefsDataTable() : base("BoundPlatformOSCardSlotPrefs") { }

            /// <summary>
            /// One SlotNumber per row under a card binding, so a binding with several preferred
            /// slots has several rows.
            /// </summary>
            protected override void InitClass() {
                this.AddColumn("BoundPlatformOSCardSlotPrefsId", typeof(int), false);
                this.AddColumn("BoundPlatformOSCardId", typeof(int), true);
                this.AddColumn("SlotNumber", typeof(int), true);
                this.PrimaryKey = new DataColumn[] { this.Columns["BoundPlatformOSCardSlotPrefsId"] };
            }

            public DataColumn BoundPlatformOSCardIdColumn { get { return this.Columns["BoundPlatformOSCardId"]; } }

            public BoundPlatformOSCardSlotPrefsRow NewBoundPlatformOSCardSlotPrefsRow() { return (BoundPlatformOSCardSlotPrefsRow)this.NewRow(); }
            public void AddBoundPlatformOSCardSlotPrefsRow(BoundPlatformOSCardSlotPrefsRow row) { this.Rows.Add(row); }
            public BoundPlatformOSCardSlotPrefsRow FindByBoundPlatformOSCardSlotPrefsId(int BoundPlatformOSCardSlotPrefsId) { return (BoundPlatformOSCardSlotPrefsRow)this.Rows.Find(new object[] { BoundPlatformOSCardSlotPrefsId }); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new BoundPlatformOSCardSlotPrefsRow(builder); }
        }

        public partial class BoundPlatformOSCardSlotPrefsRow : TypedRow {
            internal BoundPlatformOSCardSlotPrefsRow(DataRowBuilder rb) : base(rb) { }

            public int BoundPlatformOSCardSlotPrefsId { get { return this.Get<int>("BoundPlatformOSCardSlotPrefsId"); } set { this["BoundPlatformOSCardSlotPrefsId"] = value; } }
            public int BoundPlatformOSCardId { get { return this.Get<int>("BoundPlatformOSCardId"); } set { this["BoundPlatformOSCardId"] = value; } }
            public int SlotNumber { get { return this.Get<int>("SlotNumber"); } set { this["SlotNumber"] = value; } }

            /// <summary>
            /// The card binding this slot preference belongs to.
            /// </summary>
            public BoundPlatformOSCardRow BoundPlatformOSCardRow { get { return (BoundPlatformOSCardRow)this.GetParentRow(this.Table.ParentRelations["FK_BoundPlatformOSCard_BoundPlatformOSCardSlotPrefs"]); } set { this.SetParentRow(value, this.Table.ParentRelations["FK_BoundPlatformOSCard_BoundPlatformOSCardSlotPrefs"]); } }
        }

        public partial class PlatformPortsDataTable : TypedTable<PlatformPortsRow> {
            public PlatformPortsDataTable() : base("PlatformPorts") { }

            /// <summary>
            /// Ports of a platform model by media type, with an ONTAP port label and an ASICPair
            /// number that may hold DBNull.
            /// </summary>
            protected override void InitClass() {
                this.AddColumn("PlatformPortsId", typeof(int), false);
                this.AddColumn("PlatformModelId", typeof(int), true);
                this.AddColumn("MediaTypeId", typeof(int), true);
                this.AddColumn("PlatformOntapPortLabelName", typeof(string), true);
                this.AddColumn("ASICPair", typeof(int), true);
                this.PrimaryKey = new DataColumn[] { this.Columns["PlatformPortsId"] };
            }

            public DataColumn PlatformModelIdColumn { get { return this.Columns["PlatformModelId"]; } }
            public DataColumn MediaTypeIdColumn { get { return this.Columns["MediaTypeId"]; } }

            public PlatformPortsRow NewPlatformPortsRow() { return (PlatformPortsRow)this.NewRow(); }
            public void AddPlatformPortsRow(PlatformPortsRow row) { this.Rows.Add(row); }
            public PlatformPortsRow FindByPlatformPortsId(int PlatformPortsId) { return (PlatformPortsRow)this.Rows.Find(new object[] { PlatformPortsId }); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new PlatformPortsRow(builder); }
        }

        public partial class PlatformPortsRow : TypedRow {
            internal PlatformPortsRow(DataRowBuilder rb) : base(rb) { }

            public int PlatformPortsId { get { return this.Get<int>("PlatformPortsId"); } set { this["PlatformPortsId"] = value; } }
            public int PlatformModelId { get { return this.Get<int>("PlatformModelId"); } set { this["PlatformModelId"] = value; } }
            public int MediaTypeId { get { return this.Get<int>("MediaTypeId"); } set { this["MediaTypeId"] = value; } }
            public string PlatformOntapPortLabelName { get { return this.Get<string>("PlatformOntapPortLabelName"); } set { this["PlatformOntapPortLabelName"] = value; } }
            public int ASICPair { get { return this.Get<int>("ASICPair"); } set { this["ASICPair"] = value; } }

            /// <summary>
            /// The model and media type parents, each through its own relation and null when
            /// unmatched.
            /// </summary>
            public PlatformModelRow PlatformModelRow { get { return (PlatformModelRow)this.GetParentRow(this.Table.ParentRelations["PlatformModel_PlatformPorts"]); } set { this.SetParentRow(value, this.Table.ParentRelations["PlatformModel_PlatformPorts"]); } }
            public MediaTypeRow MediaTypeRow { get { return (MediaTypeRow)this.GetParentRow(this.Table.ParentRelations["MediaType_PlatformPorts"]); } set { this.SetParentRow(value, this.Table.ParentRelations["MediaType_PlatformPorts"]); } }

            /// <summary>
            /// ASICPair is the only column here with null helpers.
            /// </summary>
            public bool IsASICPairNull() { return this.IsNull("ASICPair"); }
            public void SetASICPairNull() { this["ASICPair"] = global::System.Convert.DBNull; }
        }

        public partial class MediaTypeDataTable : TypedTable<MediaTypeRow> {
            public MediaTypeDataTable() : base("MediaType") { }

            protected override void InitClass() {
                // Media types keyed by MediaTypeId; they are parents of both Card and
                // PlatformPorts rows.
                this.AddColumn("MediaTypeId", typeof(int), false);
                this.AddColumn("Name", typeof(string), true);
                this.PrimaryKey = new DataColumn[] { this.Columns["MediaTypeId"] };
            }

            public DataColumn MediaTypeIdColumn { get { return this.Columns["MediaTypeId"]; } }

            public MediaTypeRow NewMediaTypeRow() { return (MediaTypeRow)this.NewRow(); }
            public void AddMediaTypeRow(MediaTypeRow row) { this.Rows.Add(row); }
            public MediaTypeRow FindByMediaTypeId(int MediaTypeId) { return (MediaTypeRow)this.Rows.Find(new object[] { MediaTypeId }); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new MediaTypeRow(builder); }
        }

        public partial class MediaTypeRow : TypedRow {
            internal MediaTypeRow(DataRowBuilder rb) : base(rb) { }

            public int MediaTypeId { get { return this.Get<int>("MediaTypeId"); } set { this["MediaTypeId"] = value; } }
            public string Name { get { return this.Get<string>("Name"); } set { this["Name"] = value; } }

            /// <summary>
            /// Lists the cards and the platform ports of this media type.
            /// </summary>
            public CardRow[] GetCardRows() { return this.ChildRows<CardRow>("MediaType_Card"); }
            public PlatformPortsRow[] GetPlatformPortsRows() { return this.ChildRows<PlatformPortsRow>("MediaType_PlatformPorts"); }
        }

        public partial class BoundCardCardCategoryDataTable : TypedTable<BoundCardCardCategoryRow> {
            public BoundCardCardCategoryDataTable() : base("BoundCardCardCategory") { }

            protected override void InitClass() {
                // A join table between Card and CardCategory. The key is the row's own id, so
                // nothing here stops the same card and category pair from appearing twice.
                this.AddColumn("BoundCardCardCategoryId", typeof(int), false);
                this.AddColumn("CardId", typeof(int), true);
                this.AddColumn("CardCategoryId", typeof(int), true);
                this.PrimaryKey = new DataColumn[] { this.Columns["BoundCardCardCategoryId"] };
            }

            public DataColumn CardIdColumn { get { return this.Columns["CardId"]; } }
            public DataColumn CardCategoryIdColumn { get { return this.Columns["CardCategoryId"]; } }

            public BoundCardCardCategoryRow NewBoundCardCardCategoryRow() { return (BoundCardCardCategoryRow)this.NewRow(); }
            public void AddBoundCardCardCategoryRow(BoundCardCardCategoryRow row) { this.Rows.Add(row); }
            public BoundCardCardCategoryRow FindByBoundCardCardCategoryId(int BoundCardCardCategoryId) { return (BoundCardCardCategoryRow)this.Rows.Find(new object[] { BoundCardCardCategoryId }); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new BoundCardCardCategoryRow(builder); }
        }

        public partial class BoundCardCardCategoryRow : TypedRow {
            internal BoundCardCardCategoryRow(DataRowBuilder rb) : base(rb) { }

            public int BoundCardCardCategoryId { get { return this.Get<int>("BoundCardCardCategoryId"); } set { this["BoundCardCardCategoryId"] = value; } }
            public int CardId { get { return this.Get<int>("CardId"); } set { this["CardId"] = value; } }
            public int CardCategoryId { get { return this.Get<int>("CardCategoryId"); } set { this["CardCategoryId"] = value; } }

            /// <summary>
            /// The card and category ends of the join, each null when its id matches no row.
            /// </summary>
            public CardRow CardRow { get { return (CardRow)this.GetParentRow(this.Table.ParentRelations["Card_BoundCardCardCategory"]); } set { this.SetParentRow(value, this.Table.ParentRelations["Card_BoundCardCardCategory"]); } }
            public CardCategoryRow CardCategoryRow { get { return (CardCategoryRow)this.GetParentRow(this.Table.ParentRelations["CardCategory_BoundCardCardCategory"]); } set { this.SetParentRow(value, this.Table.ParentRelations["CardCategory_BoundCardCardCategory"]); } }
        }

        public partial class VSeriesThirdPartyStorageSupportDataTable : TypedTable<VSeriesThirdPartyStorageSupportRow> {
            public VSeriesThirdPartyStorageSupportDataTable() : base("VSeriesThirdPartyStorageSupport") { }

            protected override void InitClass() {
                // Vendor and model names with a conversion factor. The row type has no relation
                // accessors.
                this.AddColumn("VSeriesThirdPartyStorageSupportId", typeof(int), false);
                this.AddColumn("VendorName", typeof(string), true);
                this.AddColumn("ModelName", typeof(string), true);
                // Held as a long, so a product with a GB count, when computed in long arithmetic,
                // can hold values such as 3,000 × 1,000,000,000 that would overflow an int.
                this.AddColumn("GBtoByteConversionFactor", typeof(long), true);
                this.PrimaryKey = new DataColumn[] { this.Columns["VSeriesThirdPartyStorageSupportId"] };
            }


            public VSeriesThirdPartyStorageSupportRow NewVSeriesThirdPartyStorageSupportRow() { return (VSeriesThirdPartyStorageSupportRow)this.NewRow(); }
            public void AddVSeriesThirdPartyStorageSupportRow(VSeriesThirdPartyStorageSupportRow row) { this.Rows.Add(row); }
            public VSeriesThirdPartyStorageSupportRow FindByVSeriesThirdPartyStorageSupportId(int VSeriesThirdPartyStorageSupportId) { return (VSeriesThirdPartyStorageSupportRow)this.Rows.Find(new object[] { VSeriesThirdPartyStorageSupportId }); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new VSeriesThirdPartyStorageSupportRow(builder); }
        }

        public partial class VSeriesThirdPartyStorageSupportRow : TypedRow {
            internal VSeriesThirdPartyStorageSupportRow(DataRowBuilder rb) : base(rb) { }

            public int VSeriesThirdPartyStorageSupportId { get { return this.Get<int>("VSeriesThirdPartyStorageSupportId"); } set { this["VSeriesThirdPartyStorageSupportId"] = value; } }
            public string VendorName { get { return this.Get<string>("VendorName"); } set { this["VendorName"] = value; } }
            public string ModelName { get { return this.Get<string>("ModelName"); } set { this["ModelName"] = value; } }
            public long GBtoByteConversionFactor { get { return this.Get<long>("GBtoByteConversionFactor"); } set { this["GBtoByteConversionFactor"] = value; } }
        }

        public partial class BoundPlatformOSShelfDriveIncompatibilityDataTable : TypedTable<BoundPlatformOSShelfDriveIncompatibilityRow> {
            public BoundPlatformOSShelfDriveIncompatibilityDataTable() : base("BoundPlatformOSShelfDriveIncompatibility") { }

            protected override void InitClass() {
                // Marks a shelf and drive pair under one platform binding. The two flags,
                // IsExpansionDriveIncompatible and IsEmbeddableDriveIncompatible, are strings.
                this.AddColumn("BoundPlatformOSShelfDriveIncompatibilityId", typeof(int), false);
                this.AddColumn("BoundPlatformOSId", typeof(int), true);
                this.AddColumn("ShelfId", typeof(int), true);
                this.AddColumn("DriveId", typeof(int), true);
                this.AddColumn("IsExpansionDriveIncompatible", typeof(string), true);
                this.AddColumn("IsEmbeddableDriveIncompatible", typeof(string), true);
                this.PrimaryKey = new DataColumn[] { this.Columns["BoundPlatformOSShelfDriveIncompatibilityId"] };
            }

            public DataColumn BoundPlatformOSIdColumn { get { return this.Columns["BoundPlatformOSId"]; } }
            public DataColumn ShelfIdColumn { get { return this.Columns["ShelfId"]; } }
            public DataColumn DriveIdColumn { get { return this.Columns["DriveId"]; } }

            public BoundPlatformOSShelfDriveIncompatibilityRow NewBoundPlatformOSShelfDriveIncompatibilityRow() { return (BoundPlatformOSShelfDriveIncompatibilityRow)this.NewRow(); }
            public void AddBoundPlatformOSShelfDriveIncompatibilityRow(BoundPlatformOSShelfDriveIncompatibilityRow row) { this.Rows.Add(row); }
            public BoundPlatformOSShelfDriveIncompatibilityRow FindByBoundPlatformOSShelfDriveIncompatibilityId(int BoundPlatformOSShelfDriveIncompatibilityId) { return (BoundPlatformOSShelfDriveIncompatibilityRow)this.Rows.Find(new object[] { BoundPlatformOSShelfDriveIncompatibilityId }); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new BoundPlatformOSShelfDriveIncompatibilityRow(builder); }
        }

        public partial class BoundPlatformOSShelfDriveIncompatibilityRow : TypedRow {
            internal BoundPlatformOSShelfDriveIncompatibilityRow(DataRowBuilder rb) : base(rb) { }

            public int BoundPlatformOSShelfDriveIncompatibilityId { get { return this.Get<int>("BoundPlatformOSShelfDriveIncompatibilityId"); } set { this["BoundPlatformOSShelfDriveIncompatibilityId"] = value; } }
            public int BoundPlatformOSId { get { return this.Get<int>("BoundPlatformOSId"); } set { this["BoundPlatformOSId"] = value; } }
            public int ShelfId { get { return this.Get<int>("ShelfId"); } set { this["ShelfId"] = value; } }
            public int DriveId { get { return this.Get<int>("DriveId"); } set { this["DriveId"] = value; } }
            public string IsExpansionDriveIncompatible { get { return this.Get<string>("IsExpansionDriveIncompatible"); } set { this["IsExpansionDriveIncompatible"] = value; } }
            public string IsEmbeddableDriveIncompatible { get { return this.Get<string>("IsEmbeddableDriveIncompatible"); } set { this["IsEmbeddableDriveIncompatible"] = value; } }

            /// <summary>
            /// The binding, drive and shelf parents, each through its own relation and null when
            /// unmatched.
            /// </summary>
            public BoundPlatformOSRow BoundPlatformOSRow { get { return (BoundPlatformOSRow)this.GetParentRow(this.Table.ParentRelations["BoundPlatformOS_BoundPlatformOSShelfDriveIncompatibility"]); } set { this.SetParentRow(value, this.Table.ParentRelations["BoundPlatformOS_BoundPlatformOSShelfDriveIncompatibility"]); } }
            public DriveRow DriveRow { get { return (DriveRow)this.GetParentRow(this.Table.ParentRelations["Drive_BoundPlatformOSShelfDriveIncompatibility"]); } set { this.SetParentRow(value, this.Table.ParentRelations["Drive_BoundPlatformOSShelfDriveIncompatibility"]); } }
            public ShelfRow ShelfRow { get { return (ShelfRow)this.GetParentRow(this.Table.ParentRelations["Shelf_BoundPlatformOSShelfDriveIncompatibility"]); } set { this.SetParentRow(value, this.Table.ParentRelations["Shelf_BoundPlatformOSShelfDriveIncompatibility"]); } }
        }

        public partial class CModeOSSwitchDataTable : TypedTable<CModeOSSwitchRow> {
            public CModeOSSwitchDataTable() : base("CModeOSSwitch") { }

            protected override void InitClass() {
                // A join of Switch and OperatingSystemRelease rows, keyed by its own id.
                this.AddColumn("CModeOSSwitchId", typeof(int), false);
                this.AddColumn("SwitchId", typeof(int), true);
                this.AddColumn("OSId", typeof(int), true);
                this.PrimaryKey = new DataColumn[] { this.Columns["CModeOSSwitchId"] };
            }

            public DataColumn SwitchIdColumn { get { return this.Columns["SwitchId"]; } }
            public DataColumn OSIdColumn { get { return this.Columns["OSId"]; } }

            public CModeOSSwitchRow NewCModeOSSwitchRow() { return (CModeOSSwitchRow)this.NewRow(); }
            public void AddCModeOSSwitchRow(CModeOSSwitchRow row) { this.Rows.Add(row); }
            public CModeOSSwitchRow FindByCModeOSSwitchId(int CModeOSSwitchId) { return (CModeOSSwitchRow)this.Rows.Find(new object[] { CModeOSSwitchId }); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new CModeOSSwitchRow(builder); }
        }

        public partial class CModeOSSwitchRow : TypedRow {
            internal CModeOSSwitchRow(DataRowBuilder rb) : base(rb) { }

            public int CModeOSSwitchId { get { return this.Get<int>("CModeOSSwitchId"); } set { this["CModeOSSwitchId"] = value; } }
            public int SwitchId { get { return this.Get<int>("SwitchId"); } set { this["SwitchId"] = value; } }
            public int OSId { get { return this.Get<int>("OSId"); } set { this["OSId"] = value; } }

            /// <summary>
            /// The switch parent, through FK_CModeOSSwitch.
            /// </summary>
            public SwitchRow SwitchRow { get { return (SwitchRow)this.GetParentRow(this.Table.ParentRelations["FK_CModeOSSwitch"]); } set { this.SetParentRow(value, this.Table.ParentRelations["FK_CModeOSSwitch"]); } }
            public OperatingSystemReleaseRow OperatingSystemReleaseRow { get { return (OperatingSystemReleaseRow)this.GetParentRow(this.Table.ParentRelations["FK_OperatingSystemRelease_CModeOSSwitch"]); } set { this.SetParentRow(value, this.Table.ParentRelations["FK_OperatingSystemRelease_CModeOSSwitch"]); } }
        }

        public partial class BoundEnvSwitchDataTable : TypedTable<BoundEnvSwitchRow> {
            public BoundEnvSwitchDataTable() : base("BoundEnvSwitch") { }

            protected override void InitClass() {
                // A join of Switch and EnvProductConfig rows, keyed by its own id.
                this.AddColumn("BoundEnvSwitchId", typeof(int), false);
                this.AddColumn("SwitchId", typeof(int), true);
                this.AddColumn("EnvProductConfigId", typeof(int), true);
                this.PrimaryKey = new DataColumn[] { this.Columns["BoundEnvSwitchId"] };
            }

            public DataColumn SwitchIdColumn { get { return this.Columns["SwitchId"]; } }
            public DataColumn EnvProductConfigIdColumn { get { return this.Columns["EnvProductConfigId"]; } }

            public BoundEnvSwitchRow NewBoundEnvSwitchRow() { return (BoundEnvSwitchRow)this.NewRow(); }
            public void AddBoundEnvSwitchRow(BoundEnvSwitchRow row) { this.Rows.Add(row); }
            public BoundEnvSwitchRow FindByBoundEnvSwitchId(int BoundEnvSwitchId) { return (BoundEnvSwitchRow)this.Rows.Find(new object[] { BoundEnvSwitchId }); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new BoundEnvSwitchRow(builder); }
        }

        public partial class BoundEnvSwitchRow : TypedRow {
            internal BoundEnvSwitchRow(DataRowBuilder rb) : base(rb) { }

            public int BoundEnvSwitchId { get { return this.Get<int>("BoundEnvSwitchId"); } set { this["BoundEnvSwitchId"] = value; } }
            public int SwitchId { get { return this.Get<int>("SwitchId"); } set { this["SwitchId"] = value; } }
            public int EnvProductConfigId { get { return this.Get<int>("EnvProductConfigId"); } set { this["EnvProductConfigId"] = value; } }

            public EnvProductConfigRow EnvProductConfigRow { get { return (EnvProductConfigRow)this.GetParentRow(this.Table.ParentRelations["EnvProductConfig_BoundEnvSwitch"]); } set { this.SetParentRow(value, this.Table.ParentRelations["EnvProductConfig_BoundEnvSwitch"]); } }
            public SwitchRow SwitchRow { get { return (SwitchRow)this.GetParentRow(this.Table.ParentRelations["Switch_BoundEnvSwitch"]); } set { this.SetParentRow(value, this.Table.ParentRelations["Switch_BoundEnvSwitch"]); } }
        }

        public partial class BoundDriveDriveModelDataTable : TypedTable<BoundDriveDriveModelRow> {
            public BoundDriveDriveModelDataTable() : base("BoundDriveDriveModel") { }

            protected override void InitClass() {
                // The id column is spelled DriveID, with a capital D at the end, and DriveIDColumn
                // and the row's DriveID property use the same spelling.
                this.AddColumn("BoundDriveDriveModelId", typeof(int), false);
                this.AddColumn("DriveID", typeof(int), true);
                this.AddColumn("DriveModel", typeof(string), true);
                this.PrimaryKey = new DataColumn[] { this.Columns["BoundDriveDriveModelId"] };
            }

            public DataColumn DriveIDColumn { get { return this.Columns["DriveID"]; } }

            public BoundDriveDriveModelRow NewBoundDriveDriveModelRow() { return (BoundDriveDriveModelRow)this.NewRow(); }
            public void AddBoundDriveDriveModelRow(BoundDriveDriveModelRow row) { this.Rows.Add(row); }
            public BoundDriveDriveModelRow FindByBoundDriveDriveModelId(int BoundDriveDriveModelId) { return (BoundDriveDriveModelRow)this.Rows.Find(new object[] { BoundDriveDriveModelId }); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new BoundDriveDriveModelRow(builder); }
        }

        public partial class BoundDriveDriveModelRow : TypedRow {
            internal BoundDriveDriveModelRow(DataRowBuilder rb) : base(rb) { }

            public int BoundDriveDriveModelId { get { return this.Get<int>("BoundDriveDriveModelId"); } set { this["BoundDriveDriveModelId"] = value; } }
            public int DriveID { get { return this.Get<int>("DriveID"); } set { this["DriveID"] = value; } }
            public string DriveModel { get { return this.Get<string>("DriveModel"); } set { this["DriveModel"] = value; } }

            /// <summary>
            /// Drive rows are the children here, so one drive-model row can list several drives,
            /// and each of them has this row as its BoundDriveDriveModelRow.
            /// </summary>
            public DriveRow[] GetDriveRows() { return this.ChildRows<DriveRow>("BoundDriveDriveModel_Drive"); }
        }

        public partial class BoundPlatformOsShelfDriveDataTable : TypedTable<BoundPlatformOsShelfDriveRow> {
            /// <summary>
            /// The table name writes Os in mixed case, unlike BoundPlatformOS. InitVars and the
            /// relation names use this same spelling.
            /// </summary>
            public BoundPlatformOsShelfDriveDataTable() : base("BoundPlatformOsShelfDrive") { }

            protected override void InitClass() {
                // Ties a platform binding to a shelf-drive binding, with embedded and expansion
                // drive limits and a SupportsFlashPool string. BoundPlatformOS also has a
                // SupportsFlashPool column at the binding level.
                this.AddColumn("BoundPlatformOsShelfDriveId", typeof(int), false);
                this.AddColumn("BoundPlatformOSId", typeof(int), true);
                this.AddColumn("BoundShelfDriveId", typeof(int), true);
                this.AddColumn("MaxEmbeddedDriveCount", typeof(int), true);
                this.AddColumn("MaxExpansionDriveCount", typeof(int), true);
                this.AddColumn("SupportsFlashPool", typeof(string), true);
                this.PrimaryKey = new DataColumn[] { this.Columns["BoundPlatformOsShelfDriveId"] };
            }

            public DataColumn BoundPlatformOSIdColumn { get { return this.Columns["BoundPlatformOSId"]; } }
            public DataColumn BoundShelfDriveIdColumn { get { return this.Columns["BoundShelfDriveId"]; } }

            public BoundPlatformOsShelfDriveRow NewBoundPlatformOsShelfDriveRow() { return (BoundPlatformOsShelfDriveRow)this.NewRow(); }
            public void AddBoundPlatformOsShelfDriveRow(BoundPlatformOsShelfDriveRow row) { this.Rows.Add(row); }
            public BoundPlatformOsShelfDriveRow FindByBoundPlatformOsShelfDriveId(int BoundPlatformOsShelfDriveId) { return (BoundPlatformOsShelfDriveRow)this.Rows.Find(new object[] { BoundPlatformOsShelfDriveId }); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new BoundPlatformOsShelfDriveRow(builder); }
        }

        public partial class BoundPlatformOsShelfDriveRow : TypedRow {
            internal BoundPlatformOsShelfDriveRow(DataRowBuilder rb) : base(rb) { }

            public int BoundPlatformOsShelfDriveId { get { return this.Get<int>("BoundPlatformOsShelfDriveId"); } set { this["BoundPlatformOsShelfDriveId"] = value; } }
            public int BoundPlatformOSId { get { return this.Get<int>("BoundPlatformOSId"); } set { this["BoundPlatformOSId"] = value; } }
            public int BoundShelfDriveId { get { return this.Get<int>("BoundShelfDriveId"); } set { this["BoundShelfDriveId"] = value; } }
            public int MaxEmbeddedDriveCount { get { return this.Get<int>("MaxEmbeddedDriveCount"); } set { this["MaxEmbeddedDriveCount"] = value; } }
            public int MaxExpansionDriveCount { get { return this.Get<int>("MaxExpansionDriveCount"); } set { this["MaxExpansionDriveCount"] = value; } }
            public string SupportsFlashPool { get { return this.Get<string>("SupportsFlashPool"); } set { this["SupportsFlashPool"] = value; } }

            /// <summary>
            /// The platform binding parent, through BoundPlatformOS_BoundPlatformOsShelfDrive.
            /// </summary>
            public BoundPlatformOSRow BoundPlatformOSRow { get { return (BoundPlatformOSRow)this.GetParentRow(this.Table.ParentRelations["BoundPlatformOS_BoundPlatformOsShelfDrive"]); } set { this.SetParentRow(value, this.Table.ParentRelations["BoundPlatformOS_BoundPlatformOsShelfDrive"]); } }
            /// <summary>
            /// The shelf-drive binding parent. Through it, the shelf and drive of this row are
            /// reached as BoundShelfDriveRow.ShelfRow and DriveRow.
            /// </summary>
            public BoundShelfDriveRow BoundShelfDriveRow { get { return (BoundShelfDriveRow)this.GetParentRow(this.Table.ParentRelations["BoundShelfDrive_BoundPlatformOsShelfDrive"]); } set { this.SetParentRow(value, this.Table.ParentRelations["BoundShelfDrive_BoundPlatformOsShelfDrive"]); } }
        }

        public partial class BoundPlatformOSRAIDLimitsDataTable : TypedTable<BoundPlatformOSRAIDLimitsRow> {
            public BoundPlatformOSRAIDLimitsDataTable() : base("BoundPlatformOSRAIDLimits") { }

            protected override void InitClass() {
                // RAIDType strings per platform binding; RAIDType may hold DBNull.
                this.AddColumn("BoundPlatformOSRAIDLimitsId", typeof(int), false);
                this.AddColumn("BoundPlatformOSId", typeof(int), true);
                this.AddColumn("RAIDType", typeof(string), true);
                this.PrimaryKey = new DataColumn[] { this.Columns["BoundPlatformOSRAIDLimitsId"] };
            }

            public DataColumn BoundPlatformOSIdColumn { get { return this.Columns["BoundPlatformOSId"]; } }

            public BoundPlatformOSRAIDLimitsRow NewBoundPlatformOSRAIDLimitsRow() { return (BoundPlatformOSRAIDLimitsRow)this.NewRow(); }
            public void AddBoundPlatformOSRAIDLimitsRow(BoundPlatformOSRAIDLimitsRow row) { this.Rows.Add(row); }
            public BoundPlatformOSRAIDLimitsRow FindByBoundPlatformOSRAIDLimitsId(int BoundPlatformOSRAIDLimitsId) { return (BoundPlatformOSRAIDLimitsRow)this.Rows.Find(new object[] { BoundPlatformOSRAIDLimitsId }); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new BoundPlatformOSRAIDLimitsRow(builder); }
        }

        public partial class BoundPlatformOSRAIDLimitsRow : TypedRow {
            internal BoundPlatformOSRAIDLimitsRow(DataRowBuilder rb) : base(rb) { }

            public int BoundPlatformOSRAIDLimitsId { get { return this.Get<int>("BoundPlatformOSRAIDLimitsId"); } set { this["BoundPlatformOSRAIDLimitsId"] = value; } }
            public int BoundPlatformOSId { get { return this.Get<int>("BoundPlatformOSId"); } set { this["BoundPlatformOSId"] = value; } }
            public string RAIDType { get { return this.Get<string>("RAIDType"); } set { this["RAIDType"] = value; } }

            /// <summary>
            /// The binding these RAID limits belong to.
            /// </summary>
            public BoundPlatformOSRow BoundPlatformOSRow { get { return (BoundPlatformOSRow)this.GetParentRow(this.Table.ParentRelations["BoundPlatformOS_BoundPlatformOSRAIDLimits"]); } set { this.SetParentRow(value, this.Table.ParentRelations["BoundPlatformOS_BoundPlatformOSRAIDLimits"]); } }

            public bool IsRAIDTypeNull() { return this.IsNull("RAIDType"); }
            public void SetRAIDTypeNull() { this["RAIDType"] = global::System.Convert.DBNull; }
        }

        public partial class ShelfConfigDataTable : TypedTable<ShelfConfigRow> {
            public ShelfConfigDataTable() : base("ShelfConfig") { }

            /// <summary>
            /// A shelf configuration names a shelf and a primary shelf-drive binding with its
            /// quantity, and may also name a secondary binding and quantity, both of which may hold
            /// DBNull.
            /// </summary>
            protected override void InitClass() {
                this.AddColumn("ShelfConfigId", typeof(int), false);
                this.AddColumn("ShelfId", typeof(int), true);
                this.AddColumn("PrimaryConfiguredBoundShelfDriveId", typeof(int), true);
                this.AddColumn("PrimaryConfiguredDriveQty", typeof(int), true);
                this.AddColumn("SecondaryConfiguredBoundShelfDriveId", typeof(int), true);
                this.AddColumn("SecondaryConfiguredDriveQty", typeof(int), true);
                this.PrimaryKey = new DataColumn[] { this.Columns["ShelfConfigId"] };
            }

            public DataColumn ShelfIdColumn { get { return this.Columns["ShelfId"]; } }
            public DataColumn PrimaryConfiguredBoundShelfDriveIdColumn { get { return this.Columns["PrimaryConfiguredBoundShelfDriveId"]; } }
            public DataColumn SecondaryConfiguredBoundShelfDriveIdColumn { get { return this.Columns["SecondaryConfiguredBoundShelfDriveId"]; } }

            public ShelfConfigRow NewShelfConfigRow() { return (ShelfConfigRow)this.NewRow(); }
            public void AddShelfConfigRow(ShelfConfigRow row) { this.Rows.Add(row); }
            public ShelfConfigRow FindByShelfConfigId(int ShelfConfigId) { return (ShelfConfigRow)this.Rows.Find(new object[] { ShelfConfigId }); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new ShelfConfigRow(builder); }
        }

        public partial class ShelfConfigRow : TypedRow {
            internal ShelfConfigRow(DataRowBuilder rb) : base(rb) { }

            public int ShelfConfigId { get { return this.Get<int>("ShelfConfigId"); } set { this["ShelfConfigId"] = value; } }
            public int ShelfId { get { return this.Get<int>("ShelfId"); } set { this["ShelfId"] = value; } }
            /// <summary>
            /// The primary side has no null helpers, unlike the secondary side below.
            /// </summary>
            public int PrimaryConfiguredBoundShelfDriveId { get { return this.Get<int>("PrimaryConfiguredBoundShelfDriveId"); } set { this["PrimaryConfiguredBoundShelfDriveId"] = value; } }
            public int PrimaryConfiguredDriveQty { get { return this.Get<int>("PrimaryConfiguredDriveQty"); } set { this["PrimaryConfiguredDriveQty"] = value; } }
            public int SecondaryConfiguredBoundShelfDriveId { get { return this.Get<int>("SecondaryConfiguredBoundShelfDriveId"); } set { this["SecondaryConfiguredBoundShelfDriveId"] = value; } }
            public int SecondaryConfiguredDriveQty { get { return this.Get<int>("SecondaryConfiguredDriveQty"); } set { this["SecondaryConfiguredDriveQty"] = value; } }

            /// <summary>
            /// The shelf parent, through Shelf_ShelfConfig_ShelfId.
            /// </summary>
            public ShelfRow ShelfRow { get { return (ShelfRow)this.GetParentRow(this.Table.ParentRelations["Shelf_ShelfConfig_ShelfId"]); } set { this.SetParentRow(value, this.Table.ParentRelations["Shelf_ShelfConfig_ShelfId"]); } }
            /// <summary>
            /// The secondary shelf-drive binding. It is null when
            /// SecondaryConfiguredBoundShelfDriveId is DBNull or matches no row.
            /// </summary>
            public BoundShelfDriveRow BoundShelfDriveRowBySecondaryConfiguredBoundShelfDrive { get { return (BoundShelfDriveRow)this.GetParentRow(this.Table.ParentRelations["SecondaryConfiguredBoundShelfDrive"]); } set { this.SetParentRow(value, this.Table.ParentRelations["SecondaryConfiguredBoundShelfDrive"]); } }
            /// <summary>
            /// The primary shelf-drive binding, through PrimaryConfiguredBoundShelfDrive.
            /// </summary>
            public BoundShelfDriveRow BoundShelfDriveRowByPrimaryConfiguredBoundShelfDrive { get { return (BoundShelfDriveRow)this.GetParentRow(this.Table.ParentRelations["PrimaryConfiguredBoundShelfDrive"]); } set { this.SetParentRow(value, this.Table.ParentRelations["PrimaryConfiguredBoundShelfDrive"]); } }

            /// <summary>
            /// The secondary id and quantity each have their own null pair, so clearing one leaves
            /// the other as it was.
            /// </summary>
            public bool IsSecondaryConfiguredBoundShelfDriveIdNull() { return this.IsNull("SecondaryConfiguredBoundShelfDriveId"); }
            public void SetSecondaryConfiguredBoundShelfDriveIdNull() { this["SecondaryConfiguredBoundShelfDriveId"] = global::System.Convert.DBNull; }
            public bool IsSecondaryConfiguredDriveQtyNull() { return this.IsNull("SecondaryConfiguredDriveQty"); }
            public void SetSecondaryConfiguredDriveQtyNull() { this["SecondaryConfiguredDriveQty"] = global::System.Convert.DBNull; }
        }
    }
}
#pragma warning restore 1591
