// The rest of the SDS4 typed DataSet beside its InitClass (FilerDataSet.Designer.cs) and FlexVol table
// (FilerDataSet.FlexVolTable.Designer.cs): the tables, relation columns and rows
// that InitClass and TranslatesSDS4DataToSDS5 use, with the plumbing written once.
namespace GaldaLor.Synergy.Model.Translation.SDS4ToSDS5 {
    using System;
    using System.Data;
    using System.Linq;

    public partial class FilerDataSet {
        /// <summary>
        /// One field per table of the set. Of these, only the six accessors below expose tables
        /// publicly here. Other tables are reached through typed rows and their relation methods.
        /// </summary>
        private StorageSystemDataTable tableStorageSystem;
        private FilerDataTable tableFiler;
        private IPSpaceDataTable tableIPSpace;
        private MultiStoreDataTable tableMultiStore;
        private AggregateDataTable tableAggregate;
        private FlexVolDataTable tableFlexVol;
        private iGroupDataTable tableiGroup;
        private FilerPortDataTable tableFilerPort;
        private DiskAllocationDataTable tableDiskAllocation;
        private TradVolDataTable tableTradVol;
        private QtreeDataTable tableQtree;
        private VIFDataTable tableVIF;
        private NetworkInterfaceDataTable tableNetworkInterface;
        private CIFSShareDataTable tableCIFSShare;
        private NFSExportDataTable tableNFSExport;
        private SnapMirrorDataTable tableSnapMirror;
        private DiskLoopDataTable tableDiskLoop;
        private VolumeDataTable tableVolume;
        private ShelfModuleDataTable tableShelfModule;
        private LUNDataTable tableLUN;
        private HostDataTable tableHost;
        private HBADataTable tableHBA;
        private PCICardsDataTable tablePCICards;
        private RaidGroupDataTable tableRaidGroup;
        private ProjectDataTable tableProject;
        private ACLDataTable tableACL;
        private OptionsDataTable tableOptions;
        private iGroupMemberDataTable tableiGroupMember;
        private FCSwitchDataTable tableFCSwitch;
        private FCSwitchModuleDataTable tableFCSwitchModule;
        private FCSwitchPortDataTable tableFCSwitchPort;
        private ZoneSetDataTable tableZoneSet;
        private ZoneDataTable tableZone;
        private ZoneMemberDataTable tableZoneMember;
        private LicenseDataTable tableLicense;
        private RDS_QuestionaireDataTable tableRDS_Questionaire;
        private SnapVaultDataTable tableSnapVault;
        private OSSVDataTable tableOSSV;
        private SnapVaultSnapScheduleDataTable tableSnapVaultSnapSchedule;
        private ShelfStackDataTable tableShelfStack;
        private DiskShelfDataTable tableDiskShelf;
        private FMCLusterSwitchDataTable tableFMCLusterSwitch;
        private ApplicationDataTable tableApplication;
        private ApplicationStorageDataTable tableApplicationStorage;
        private VSeriesLUNDataTable tableVSeriesLUN;
        private RaidGroupDisksDataTable tableRaidGroupDisks;
        private IGroupMappedLUNDataTable tableIGroupMappedLUN;

        /// <summary>
        /// Relation fields. ChildRows, ParentRow and the Parent(...) expressions look relations up
        /// by their string names, so those names must match the names the relations carry.
        /// FK_Filer_SnapMirror and FK_Filer_SnapMirror1, and the similar SnapVault pairs, link the
        /// same two tables twice. A row reaches each parent only through the relation it names.
        /// </summary>
        private DataRelation relationFK_StorageSystem_Filer;
        private DataRelation relationFK_Filer_IPSpace;
        private DataRelation relationFK_Filer_MultiStore;
        private DataRelation relationFK_Filer_Aggregate;
        private DataRelation relationFK_Aggregate_FlexVol;
        private DataRelation relationFK_Filer_FlexVol;
        private DataRelation relationFK_Filer_iGroup;
        private DataRelation relationFK_Filer_FilerPort;
        private DataRelation relationFK_Filer_DiskAllocation;
        private DataRelation relationFK_Filer_TradVol;
        private DataRelation relationFK_Filer_Qtree;
        private DataRelation relationFK_FlexVol_Qtree;
        private DataRelation relationFK_Filer_VIF;
        private DataRelation relationFK_IPSpace_NetworkInterface;
        private DataRelation relationFK_Filer_NetworkInterface;
        private DataRelation relationFK_FlexVol_CIFSShare;
        private DataRelation relationFK_Filer_CIFSShare;
        private DataRelation relationFlexVol_NFSExport;
        private DataRelation relationFK_Filer_NFSExport;
        private DataRelation relationFK_FlexVol_SnapMirror1;
        private DataRelation relationFK_FlexVol_SnapMirror;
        private DataRelation relationFK_Filer_SnapMirror1;
        private DataRelation relationFK_Filer_SnapMirror;
        private DataRelation relationFK_Filer_Volume;
        private DataRelation relationFK_Filer_ShelfModule;
        private DataRelation relationFK_FilerPort_ShelfModule;
        private DataRelation relationFK_DiskShelf_ShelfModule;
        private DataRelation relationFK_FlexVol_LUN;
        private DataRelation relationFK_Filer_LUN;
        private DataRelation relationFK_Host_HBA;
        private DataRelation relationFK_Filer_PCICards;
        private DataRelation relationFK_Aggregate_RaidGroup;
        private DataRelation relationFK_CIFSShare_ACL;
        private DataRelation relationFK_Filer_Options;
        private DataRelation relationFK_iGroup_iGroupMember;
        private DataRelation relationFK_FCSwitch_FCSwitchModule;
        private DataRelation relationFK_FCSwitch_FCSwitchPort;
        private DataRelation relationFK_FCSwitch_ZoneSet;
        private DataRelation relationFK_FCSwitch_Zone;
        private DataRelation relationFK_Zone_ZoneMember;
        private DataRelation relationFK_Filer_License;
        private DataRelation relationFK_FlexVol_SnapVault;
        private DataRelation relationFK_FlexVol_SnapVault1;
        private DataRelation relationFK_Filer_SnapVault;
        private DataRelation relationFK_Filer_SnapVault1;
        private DataRelation relationFK_Host_OSSV;
        private DataRelation relationFK_FlexVol_OSSV;
        private DataRelation relationFK_Filer_OSSV;
        private DataRelation relationFK_FlexVol_SnapVaultSnapSchedule;
        private DataRelation relationFK_Filer_SnapVaultSnapSchedule;
        private DataRelation relationStorageSystem_ShelfStack;
        private DataRelation relationFK_StorageSystem_FilerFMCSwitch;
        private DataRelation relationFK_FCSwitch_FilerFMCSwitch;
        private DataRelation relationFK_Filer_ApplicationStorage;
        private DataRelation relationFK_Application_ApplicationStorage;
        private DataRelation relationFK_RaidGroup_RaidGroupDisks;
        private DataRelation relationFK_iGroup_iGroupMappedLUN;
        private DataRelation relationFK_LUN_iGroupMappedLUN;
        private DataRelation relationHBA_iGroupMember;
        private DataRelation relationFK_Qtree_SnapMirror;
        private DataRelation relationMultiStore_FlexVol;
        private DataRelation relationFlexVol_MultiStore;
        private DataRelation relationIPSpace_VIF;
        private DataRelation relationQtree_NFSExport;
        private DataRelation relationQtree_CIFSShare;
        private DataRelation relationFK_Qtree_LUN;
        private DataRelation relationFCSwitchModule_FCSwitchPort;
        private DataRelation relationFK_ZoneSet_Zone;
        private DataRelation relationVIF_NetworkInterface;
        private DataRelation relationStorageSystem_DiskShelf;
        private DataRelation relationShelfStack_DiskShelf;
        private DataRelation relationFK_Qtree_SnapVault;
        private DataRelation relationiGroup_LUN;
        private DataRelation relationHost_LUN;
        private DataRelation relationFK_MultiStore_MultiStore;
        private DataRelation relationIPSpace_MultiStore;
        private DataRelation relationStorageSystem_VSeriesLUN;

        /// <summary>
        /// Unlike FilerDataSetTable, this constructor calls InitExpressions after EndInit, outside
        /// the bracket. FlexVolDataTable built through its public constructor sets no expressions
        /// of its own, so this call is where they get set.
        /// </summary>
        public FilerDataSet() {
            this.BeginInit();
            this.InitClass();
            this.EndInit();
            this.InitExpressions();
        }

        /// <summary>
        /// Each accessor returns its field as it stands, with no lookup in Tables by name.
        /// </summary>
        public StorageSystemDataTable StorageSystem { get { return this.tableStorageSystem; } }
        public FilerDataTable Filer { get { return this.tableFiler; } }
        public HostDataTable Host { get { return this.tableHost; } }
        public SnapMirrorDataTable SnapMirror { get { return this.tableSnapMirror; } }
        public SnapVaultDataTable SnapVault { get { return this.tableSnapVault; } }
        public FCSwitchDataTable FCSwitch { get { return this.tableFCSwitch; } }

        /// <summary>
        /// Expression columns name relations, so they are set once InitClass has added those.
        /// </summary>
        private void InitExpressions() {
            // Each expression below reads Parent(relation).Name, the Name of the parent row
            // reached through that relation. It evaluates to DBNull when the child row has no
            // parent, for example a LUN with no qtree.
            this.tableFlexVol.InitRelationExpressions();
            // Columns[name] returns null for an unknown name, so a misspelt column name here fails
            // with NullReferenceException. Setting Expression also makes the column read-only, so
            // translation code can only read expFlexVol, never write it.
            this.tableLUN.Columns["expFlexVol"].Expression = "Parent(FK_FlexVol_LUN).Name";
            this.tableLUN.Columns["expQTree"].Expression = "Parent(FK_Qtree_LUN).Name";
            // Builds the LUN path from the two lookups above. With expFlexVol "vol1", expQTree
            // DBNull and Name "lun0", ISNULL gives '' and IIF adds nothing, so the path is
            // "/vol/vol1/lun0". With expQTree "q1" it is "/vol/vol1/q1/lun0".
            this.tableLUN.Columns["expFullPath"].Expression = "'/vol/' + expFlexVol + IIF(ISNULL(expQTree, '') = '', '', '/' + expQTree) + '/' + Name";
            // These relation names carry no FK_ prefix, matching the relationFlexVol_NFSExport and
            // relationQtree_NFSExport fields. The LUN expressions above use FK_ names.
            this.tableNFSExport.Columns["expVolume"].Expression = "Parent(FlexVol_NFSExport).Name";
            this.tableNFSExport.Columns["expQtree"].Expression = "Parent(Qtree_NFSExport).Name";
            // CIFSShare mixes FK_FlexVol_CIFSShare for the volume with Qtree_CIFSShare for the
            // qtree. Each name must match its relation exactly.
            this.tableCIFSShare.Columns["expVolume"].Expression = "Parent(FK_FlexVol_CIFSShare).Name";
            this.tableCIFSShare.Columns["expQtree"].Expression = "Parent(Qtree_CIFSShare).Name";
        }

        /// <summary>
        /// Shared base for every table type here. TypedTableBase&lt;TRow&gt; lets callers enumerate
        /// rows as TRow. The constructor calls the abstract InitClass from the base, so a derived
        /// InitClass runs before the derived constructor body. It must not depend on anything that
        /// body sets; the derived constructors here have empty bodies.
        /// </summary>
        public abstract class FilerDataSetTable<TRow> : TypedTableBase<TRow> where TRow : DataRow {
            protected FilerDataSetTable(string tableName) {
                this.TableName = tableName;
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }

            /// <summary>
            /// Each table adds its columns here and, where it has one, sets PrimaryKey.
            /// </summary>
            protected abstract void InitClass();

            /// <summary>
            /// Adds a plain element column with no expression. expVolume, expQtree and the LUN exp
            /// columns start this way and get their expressions later in the set's InitExpressions.
            /// Adding a second column with the same name throws DuplicateNameException.
            /// </summary>
            protected void AddColumn(string name, Type type) {
                this.Columns.Add(new DataColumn(name, type, null, MappingType.Element));
            }

            /// <summary>
            /// Creates a new table of the runtime type through Activator, which DataTable uses when
            /// cloning. This needs a public parameterless constructor, and every table type in this
            /// file has one.
            /// </summary>
            protected override DataTable CreateInstance() {
                return (DataTable)Activator.CreateInstance(this.GetType());
            }

            /// <summary>
            /// Returns the row type the table is declared for. Tables declared with DataRow do not
            /// override NewRowFromBuilder, so their rows are plain DataRow objects reached only
            /// through the indexer.
            /// </summary>
            protected override Type GetRowType() {
                return typeof(TRow);
            }
        }

        /// <summary>
        /// Shared base for typed rows. It reads columns by name with DBNull handling and follows
        /// relations by name, so each typed row type holds only one-line members.
        /// </summary>
        public abstract class FilerDataSetRow : DataRow {
            protected FilerDataSetRow(DataRowBuilder rb) : base(rb) {
            }

            /// <summary>
            /// A DBNull text reads as null; a DBNull value of any other type throws, as generated rows do.
            /// </summary>
            protected T Get<T>(string column) {
                // The DataRow indexer by name throws ArgumentException when the table has no such
                // column.
                object value = this[column];
                if (value is DBNull) {
                    // default(T) is null only for reference and Nullable types.
                    // Get<string>("Hostname") on DBNull returns null, while Get<int>("FilerID") on
                    // DBNull falls through to the throw. The message names the column and table.
                    if (default(T) == null) {
                        return default(T);
                    }
                    throw new StrongTypingException(string.Format("The value for column '{0}' in table '{1}' is DBNull.", column, this.Table.TableName), null);
                }
                // Unboxing needs the exact stored type. Get<long>("Size") on LUN works because
                // AddColumn made Size a long column. Get<int>("Size") would throw
                // InvalidCastException.
                return (T)value;
            }

            protected TChild[] ChildRows<TChild>(string relation) where TChild : DataRow {
                // Returns an empty array when there are no children. Cast throws
                // InvalidCastException if the child table produces rows of another type, so TChild
                // must match that table's NewRowFromBuilder.
                return this.GetChildRows(relation).Cast<TChild>().ToArray();
            }

            protected TParent ParentRow<TParent>(string relation) where TParent : DataRow {
                // GetParentRow gives null when no parent matches, and the cast lets null through.
                // Callers of the typed parent properties therefore get null, not an exception, for
                // an orphan row.
                return (TParent)this.GetParentRow(relation);
            }
        }

        public partial class StorageSystemDataTable : FilerDataSetTable<StorageSystemRow> {
            /// <summary>
            /// The base constructor names the table and runs InitClass inside BeginInit/EndInit.
            /// </summary>
            public StorageSystemDataTable() : base("StorageSystem") {
            }

            protected override void InitClass() {
                this.AddColumn("ClusterID", typeof(int));
                // Setting PrimaryKey makes ClusterID unique and disallows DBNull. A second row
                // with the same ClusterID, or one with none, is rejected when added.
                this.PrimaryKey = new DataColumn[] { this.Columns["ClusterID"] };
            }

            public DataColumn ClusterIDColumn { get { return this.Columns["ClusterID"]; } }

            /// <summary>
            /// Must return the row type GetRowType reports, or typed enumeration and ChildRows
            /// casts on StorageSystemRow fail.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) {
                return new StorageSystemRow(builder);
            }
        }

        public partial class StorageSystemRow : FilerDataSetRow {
            internal StorageSystemRow(DataRowBuilder rb) : base(rb) {
            }

            /// <summary>
            /// Filers through FK_StorageSystem_Filer and shelf stacks through
            /// StorageSystem_ShelfStack. Both return empty arrays when the system has none.
            /// </summary>
            public FilerRow[] GetFilerRows() { return this.ChildRows<FilerRow>("FK_StorageSystem_Filer"); }
            public ShelfStackRow[] GetShelfStackRows() { return this.ChildRows<ShelfStackRow>("StorageSystem_ShelfStack"); }
        }

        public partial class FilerDataTable : FilerDataSetTable<FilerRow> {
            public FilerDataTable() : base("Filer") {
            }

            /// <summary>
            /// FilerID is the key that most other tables carry as their FilerID column. ClusterID
            /// ties a filer to its storage system.
            /// </summary>
            protected override void InitClass() {
                this.AddColumn("FilerID", typeof(int));
                this.AddColumn("ClusterID", typeof(int));
                this.AddColumn("Hostname", typeof(string));
                this.AddColumn("SerialNumber", typeof(string));
                this.PrimaryKey = new DataColumn[] { this.Columns["FilerID"] };
            }

            public DataColumn ClusterIDColumn { get { return this.Columns["ClusterID"]; } }
            public DataColumn FilerIDColumn { get { return this.Columns["FilerID"]; } }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) {
                return new FilerRow(builder);
            }
        }

        public partial class FilerRow : FilerDataSetRow {
            internal FilerRow(DataRowBuilder rb) : base(rb) {
            }

            /// <summary>
            /// FilerID is the primary key and cannot be DBNull in an added row, so it has no null
            /// check. SerialNumber has none either, but as a string it reads as null.
            /// </summary>
            public int FilerID { get { return this.Get<int>("FilerID"); } }
            public string Hostname { get { return this.Get<string>("Hostname"); } }
            public string SerialNumber { get { return this.Get<string>("SerialNumber"); } }
            public bool IsHostnameNull() { return this.IsNull("Hostname"); }
            /// <summary>
            /// Each method follows one FK_Filer_ relation and casts to the matching typed row. An
            /// empty array means the filer has no rows of that kind.
            /// </summary>
            public AggregateRow[] GetAggregateRows() { return this.ChildRows<AggregateRow>("FK_Filer_Aggregate"); }
            public PCICardsRow[] GetPCICardsRows() { return this.ChildRows<PCICardsRow>("FK_Filer_PCICards"); }
            public FilerPortRow[] GetFilerPortRows() { return this.ChildRows<FilerPortRow>("FK_Filer_FilerPort"); }
            public MultiStoreRow[] GetMultiStoreRows() { return this.ChildRows<MultiStoreRow>("FK_Filer_MultiStore"); }
            public iGroupRow[] GetiGroupRows() { return this.ChildRows<iGroupRow>("FK_Filer_iGroup"); }
            public NFSExportRow[] GetNFSExportRows() { return this.ChildRows<NFSExportRow>("FK_Filer_NFSExport"); }
            public CIFSShareRow[] GetCIFSShareRows() { return this.ChildRows<CIFSShareRow>("FK_Filer_CIFSShare"); }
            public OptionsRow[] GetOptionsRows() { return this.ChildRows<OptionsRow>("FK_Filer_Options"); }
        }

        public partial class IPSpaceDataTable : FilerDataSetTable<IPSpaceRow> {
            public IPSpaceDataTable() : base("IPSpace") {
            }

            /// <summary>
            /// The flag is ignored; this constructor only chains to the public one. In
            /// FlexVolDataTable the same flag decides whether expressions are set.
            /// </summary>
            internal IPSpaceDataTable(bool initExpressions) : this() {
            }

            protected override void InitClass() {
                this.AddColumn("IPSpaceID", typeof(int));
                this.AddColumn("FilerID", typeof(int));
                this.AddColumn("Name", typeof(string));
                this.PrimaryKey = new DataColumn[] { this.Columns["IPSpaceID"] };
            }

            public DataColumn FilerIDColumn { get { return this.Columns["FilerID"]; } }
            public DataColumn IPSpaceIDColumn { get { return this.Columns["IPSpaceID"]; } }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) {
                return new IPSpaceRow(builder);
            }
        }

        public partial class IPSpaceRow : FilerDataSetRow {
            internal IPSpaceRow(DataRowBuilder rb) : base(rb) {
            }

            public string Name { get { return this.Get<string>("Name"); } }
            public bool IsNameNull() { return this.IsNull("Name"); }
        }

        public partial class MultiStoreDataTable : FilerDataSetTable<MultiStoreRow> {
            public MultiStoreDataTable() : base("MultiStore") {
            }

            /// <summary>
            /// vFilerID is the key. RootStorageUnitID, SourceVFilerID and IPSpaceID are plain int
            /// columns exposed for relations. The proto columns are nullable bool flags.
            /// </summary>
            protected override void InitClass() {
                this.AddColumn("vFilerID", typeof(int));
                this.AddColumn("FilerID", typeof(int));
                this.AddColumn("RootStorageUnitID", typeof(int));
                this.AddColumn("SourceVFilerID", typeof(int));
                this.AddColumn("IPSpaceID", typeof(int));
                this.AddColumn("Name", typeof(string));
                this.AddColumn("IPAddress", typeof(string));
                this.AddColumn("protoCIFS", typeof(bool));
                this.AddColumn("protoFTP", typeof(bool));
                this.AddColumn("protoHTTP", typeof(bool));
                this.AddColumn("protoiSCSI", typeof(bool));
                this.AddColumn("protoNFS", typeof(bool));
                this.AddColumn("protoRSH", typeof(bool));
                this.PrimaryKey = new DataColumn[] { this.Columns["vFilerID"] };
            }

            public DataColumn FilerIDColumn { get { return this.Columns["FilerID"]; } }
            public DataColumn vFilerIDColumn { get { return this.Columns["vFilerID"]; } }
            public DataColumn RootStorageUnitIDColumn { get { return this.Columns["RootStorageUnitID"]; } }
            public DataColumn SourceVFilerIDColumn { get { return this.Columns["SourceVFilerID"]; } }
            public DataColumn IPSpaceIDColumn { get { return this.Columns["IPSpaceID"]; } }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) {
                return new MultiStoreRow(builder);
            }
        }

        public partial class MultiStoreRow : FilerDataSetRow {
            internal MultiStoreRow(DataRowBuilder rb) : base(rb) {
            }

            public string Name { get { return this.Get<string>("Name"); } }
            public string IPAddress { get { return this.Get<string>("IPAddress"); } }
            /// <summary>
            /// The proto getters throw StrongTypingException on DBNull. Check the matching
            /// Isproto...Null method first.
            /// </summary>
            public bool protoCIFS { get { return this.Get<bool>("protoCIFS"); } }
            public bool protoFTP { get { return this.Get<bool>("protoFTP"); } }
            public bool protoHTTP { get { return this.Get<bool>("protoHTTP"); } }
            public bool protoiSCSI { get { return this.Get<bool>("protoiSCSI"); } }
            public bool protoNFS { get { return this.Get<bool>("protoNFS"); } }
            public bool protoRSH { get { return this.Get<bool>("protoRSH"); } }
            public bool IsNameNull() { return this.IsNull("Name"); }
            public bool IsIPAddressNull() { return this.IsNull("IPAddress"); }
            public bool IsprotoCIFSNull() { return this.IsNull("protoCIFS"); }
            public bool IsprotoFTPNull() { return this.IsNull("protoFTP"); }
            public bool IsprotoHTTPNull() { return this.IsNull("protoHTTP"); }
            public bool IsprotoiSCSINull() { return this.IsNull("protoiSCSI"); }
            public bool IsprotoNFSNull() { return this.IsNull("protoNFS"); }
            public bool IsprotoRSHNull() { return this.IsNull("protoRSH"); }
            /// <summary>
            /// Parent through IPSpace_MultiStore. It is null when the row has no matching IPSpace,
            /// for example when IPSpaceID is DBNull.
            /// </summary>
            public IPSpaceRow IPSpaceRow { get { return this.ParentRow<IPSpaceRow>("IPSpace_MultiStore"); } }
        }

        public partial class AggregateDataTable : FilerDataSetTable<AggregateRow> {
            public AggregateDataTable() : base("Aggregate") {
            }

            internal AggregateDataTable(bool initExpressions) : this() {
            }

            /// <summary>
            /// AggregateID is the key, and FilerID links each aggregate to its filer.
            /// </summary>
            protected override void InitClass() {
                this.AddColumn("AggregateID", typeof(int));
                this.AddColumn("FilerID", typeof(int));
                this.AddColumn("Name", typeof(string));
                this.PrimaryKey = new DataColumn[] { this.Columns["AggregateID"] };
            }

            public DataColumn FilerIDColumn { get { return this.Columns["FilerID"]; } }
            public DataColumn AggregateIDColumn { get { return this.Columns["AggregateID"]; } }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) {
                return new AggregateRow(builder);
            }
        }

        public partial class AggregateRow : FilerDataSetRow {
            internal AggregateRow(DataRowBuilder rb) : base(rb) {
            }

            public string Name { get { return this.Get<string>("Name"); } }
            public bool IsNameNull() { return this.IsNull("Name"); }
            /// <summary>
            /// FlexVols of this aggregate through FK_Aggregate_FlexVol. The cast needs the FlexVol
            /// table to build FlexVolRow objects.
            /// </summary>
            public FlexVolRow[] GetFlexVolRows() { return this.ChildRows<FlexVolRow>("FK_Aggregate_FlexVol"); }
        }

        public partial class iGroupDataTable : FilerDataSetTable<iGroupRow> {
            public iGroupDataTable() : base("iGroup") {
            }

            internal iGroupDataTable(bool initExpressions) : this() {
            }

            /// <summary>
            /// iGroupID is the key. ALUA is a nullable bool column.
            /// </summary>
            protected override void InitClass() {
                this.AddColumn("iGroupID", typeof(int));
                this.AddColumn("FilerID", typeof(int));
                this.AddColumn("Name", typeof(string));
                this.AddColumn("OSType", typeof(string));
                this.AddColumn("Type", typeof(string));
                this.AddColumn("ALUA", typeof(bool));
                this.PrimaryKey = new DataColumn[] { this.Columns["iGroupID"] };
            }

            public DataColumn FilerIDColumn { get { return this.Columns["FilerID"]; } }
            public DataColumn iGroupIDColumn { get { return this.Columns["iGroupID"]; } }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) {
                return new iGroupRow(builder);
            }
        }

        public partial class iGroupRow : FilerDataSetRow {
            internal iGroupRow(DataRowBuilder rb) : base(rb) {
            }

            public string Name { get { return this.Get<string>("Name"); } }
            public string OSType { get { return this.Get<string>("OSType"); } }
            public string Type { get { return this.Get<string>("Type"); } }
            /// <summary>
            /// ALUA throws on DBNull. Call IsALUANull first when the flag may be unset.
            /// </summary>
            public bool ALUA { get { return this.Get<bool>("ALUA"); } }
            public bool IsNameNull() { return this.IsNull("Name"); }
            public bool IsOSTypeNull() { return this.IsNull("OSType"); }
            public bool IsTypeNull() { return this.IsNull("Type"); }
            public bool IsALUANull() { return this.IsNull("ALUA"); }
            /// <summary>
            /// LUNs through iGroup_LUN, which is separate from the IGroupMappedLUN table and its
            /// relations.
            /// </summary>
            public LUNRow[] GetLUNRows() { return this.ChildRows<LUNRow>("iGroup_LUN"); }
        }

        public partial class FilerPortDataTable : FilerDataSetTable<FilerPortRow> {
            public FilerPortDataTable() : base("FilerPort") {
            }

            internal FilerPortDataTable(bool initExpressions) : this() {
            }

            protected override void InitClass() {
                this.AddColumn("PortID", typeof(int));
                this.AddColumn("FilerID", typeof(int));
                this.AddColumn("PortName", typeof(string));
                this.PrimaryKey = new DataColumn[] { this.Columns["PortID"] };
            }

            public DataColumn FilerIDColumn { get { return this.Columns["FilerID"]; } }
            public DataColumn PortIDColumn { get { return this.Columns["PortID"]; } }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) {
                return new FilerPortRow(builder);
            }
        }

        public partial class FilerPortRow : FilerDataSetRow {
            internal FilerPortRow(DataRowBuilder rb) : base(rb) {
            }

            /// <summary>
            /// PortID is the primary key, so it is never DBNull in an added row. PortName reads as
            /// null when unset.
            /// </summary>
            public int PortID { get { return this.Get<int>("PortID"); } }
            public string PortName { get { return this.Get<string>("PortName"); } }
        }

        public partial class DiskAllocationDataTable : FilerDataSetTable<DataRow> {
            public DiskAllocationDataTable() : base("DiskAllocation") {
            }

            internal DiskAllocationDataTable(bool initExpressions) : this() {
            }

            /// <summary>
            /// No primary key, so any number of rows may share a FilerID.
            /// </summary>
            protected override void InitClass() {
                this.AddColumn("FilerID", typeof(int));
            }

            public DataColumn FilerIDColumn { get { return this.Columns["FilerID"]; } }
        }

        public partial class TradVolDataTable : FilerDataSetTable<DataRow> {
            public TradVolDataTable() : base("TradVol") {
            }

            protected override void InitClass() {
                this.AddColumn("FilerID", typeof(int));
            }

            public DataColumn FilerIDColumn { get { return this.Columns["FilerID"]; } }
        }

        public partial class QtreeDataTable : FilerDataSetTable<QtreeRow> {
            /// <summary>
            /// QtreeID is the key. VolumeID and FilerID place the qtree under its volume and filer.
            /// </summary>
            public QtreeDataTable() : base("Qtree") {
            }

            internal QtreeDataTable(bool initExpressions) : this() {
            }

            protected override void InitClass() {
                this.AddColumn("QtreeID", typeof(int));
                this.AddColumn("FilerID", typeof(int));
                this.AddColumn("VolumeID", typeof(int));
                this.AddColumn("Name", typeof(string));
                this.PrimaryKey = new DataColumn[] { this.Columns["QtreeID"] };
            }

            public DataColumn FilerIDColumn { get { return this.Columns["FilerID"]; } }
            public DataColumn VolumeIDColumn { get { return this.Columns["VolumeID"]; } }
            public DataColumn QtreeIDColumn { get { return this.Columns["QtreeID"]; } }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) {
                return new QtreeRow(builder);
            }
        }

        public partial class QtreeRow : FilerDataSetRow {
            internal QtreeRow(DataRowBuilder rb) : base(rb) {
            }

            /// <summary>
            /// Name is what the expQtree and expQTree expressions in the LUN, NFSExport and
            /// CIFSShare tables read through their qtree relations.
            /// </summary>
            public string Name { get { return this.Get<string>("Name"); } }
            public bool IsNameNull() { return this.IsNull("Name"); }
        }

        public partial class VIFDataTable : FilerDataSetTable<DataRow> {
            public VIFDataTable() : base("VIF") {
            }

            internal VIFDataTable(bool initExpressions) : this() {
            }

            /// <summary>
            /// VIF_ID is the key, used by the VIF_NetworkInterface relation. Rows stay plain
            /// DataRow.
            /// </summary>
            protected override void InitClass() {
                this.AddColumn("VIF_ID", typeof(int));
                this.AddColumn("FilerID", typeof(int));
                this.AddColumn("IPSpaceID", typeof(int));
                this.PrimaryKey = new DataColumn[] { this.Columns["VIF_ID"] };
            }

            public DataColumn FilerIDColumn { get { return this.Columns["FilerID"]; } }
            public DataColumn IPSpaceIDColumn { get { return this.Columns["IPSpaceID"]; } }
            public DataColumn VIF_IDColumn { get { return this.Columns["VIF_ID"]; } }
        }

        public partial class NetworkInterfaceDataTable : FilerDataSetTable<DataRow> {
            public NetworkInterfaceDataTable() : base("NetworkInterface") {
            }

            internal NetworkInterfaceDataTable(bool initExpressions) : this() {
            }

            /// <summary>
            /// No primary key. IPSpaceID, FilerID and vifID are the columns its parent relations
            /// join on.
            /// </summary>
            protected override void InitClass() {
                this.AddColumn("IPSpaceID", typeof(int));
                this.AddColumn("FilerID", typeof(int));
                this.AddColumn("vifID", typeof(int));
            }

            public DataColumn IPSpaceIDColumn { get { return this.Columns["IPSpaceID"]; } }
            public DataColumn FilerIDColumn { get { return this.Columns["FilerID"]; } }
            public DataColumn vifIDColumn { get { return this.Columns["vifID"]; } }
        }

        public partial class CIFSShareDataTable : FilerDataSetTable<CIFSShareRow> {
            public CIFSShareDataTable() : base("CIFSShare") {
            }

            internal CIFSShareDataTable(bool initExpressions) : this() {
            }

            /// <summary>
            /// expVolume and expQtree are plain string columns at this point. The set's
            /// InitExpressions turns them into lookups of the parent FlexVol and Qtree names.
            /// </summary>
            protected override void InitClass() {
                this.AddColumn("CIFSShareID", typeof(int));
                this.AddColumn("VolumeID", typeof(int));
                this.AddColumn("FilerID", typeof(int));
                this.AddColumn("QtreeID", typeof(int));
                this.AddColumn("Name", typeof(string));
                this.AddColumn("Path", typeof(string));
                this.AddColumn("expVolume", typeof(string));
                this.AddColumn("expQtree", typeof(string));
                this.PrimaryKey = new DataColumn[] { this.Columns["CIFSShareID"] };
            }

            public DataColumn VolumeIDColumn { get { return this.Columns["VolumeID"]; } }
            public DataColumn FilerIDColumn { get { return this.Columns["FilerID"]; } }
            public DataColumn CIFSShareIDColumn { get { return this.Columns["CIFSShareID"]; } }
            public DataColumn QtreeIDColumn { get { return this.Columns["QtreeID"]; } }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) {
                return new CIFSShareRow(builder);
            }
        }

        public partial class CIFSShareRow : FilerDataSetRow {
            internal CIFSShareRow(DataRowBuilder rb) : base(rb) {
            }

            public string Name { get { return this.Get<string>("Name"); } }
            public string Path { get { return this.Get<string>("Path"); } }
            /// <summary>
            /// Both exp getters return null when the share has no parent on that relation, since
            /// the expression then yields DBNull.
            /// </summary>
            public string expVolume { get { return this.Get<string>("expVolume"); } }
            public string expQtree { get { return this.Get<string>("expQtree"); } }
            public bool IsNameNull() { return this.IsNull("Name"); }
            public bool IsPathNull() { return this.IsNull("Path"); }
            public bool IsexpVolumeNull() { return this.IsNull("expVolume"); }
            public bool IsexpQtreeNull() { return this.IsNull("expQtree"); }
            /// <summary>
            /// ACL entries through FK_CIFSShare_ACL, or an empty array when the share has none.
            /// </summary>
            public ACLRow[] GetACLRows() { return this.ChildRows<ACLRow>("FK_CIFSShare_ACL"); }
        }

        public partial class NFSExportDataTable : FilerDataSetTable<NFSExportRow> {
            public NFSExportDataTable() : base("NFSExport") {
            }

            internal NFSExportDataTable(bool initExpressions) : this() {
            }

            /// <summary>
            /// No primary key. expVolume and expQtree start as plain columns and get expressions
            /// later.
            /// </summary>
            protected override void InitClass() {
                this.AddColumn("VolumeID", typeof(int));
                this.AddColumn("FilerID", typeof(int));
                this.AddColumn("QtreeID", typeof(int));
                this.AddColumn("ExportString", typeof(string));
                this.AddColumn("Hostname", typeof(string));
                this.AddColumn("Path", typeof(string));
                this.AddColumn("expVolume", typeof(string));
                this.AddColumn("expQtree", typeof(string));
            }

            public DataColumn VolumeIDColumn { get { return this.Columns["VolumeID"]; } }
            public DataColumn FilerIDColumn { get { return this.Columns["FilerID"]; } }
            public DataColumn QtreeIDColumn { get { return this.Columns["QtreeID"]; } }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) {
                return new NFSExportRow(builder);
            }
        }

        public partial class NFSExportRow : FilerDataSetRow {
            internal NFSExportRow(DataRowBuilder rb) : base(rb) {
            }

            public string ExportString { get { return this.Get<string>("ExportString"); } }
            public string Hostname { get { return this.Get<string>("Hostname"); } }
            public string Path { get { return this.Get<string>("Path"); } }
            public string expVolume { get { return this.Get<string>("expVolume"); } }
            public string expQtree { get { return this.Get<string>("expQtree"); } }
            public bool IsExportStringNull() { return this.IsNull("ExportString"); }
            public bool IsHostnameNull() { return this.IsNull("Hostname"); }
            public bool IsPathNull() { return this.IsNull("Path"); }
            public bool IsexpVolumeNull() { return this.IsNull("expVolume"); }
            public bool IsexpQtreeNull() { return this.IsNull("expQtree"); }
        }

        public partial class SnapMirrorDataTable : FilerDataSetTable<SnapMirrorRow> {
            public SnapMirrorDataTable() : base("SnapMirror") {
            }

            internal SnapMirrorDataTable(bool initExpressions) : this() {
            }

            /// <summary>
            /// No primary key. The Src and Dest ID columns feed the paired Filer, FlexVol and Qtree
            /// relations, and the schedule fields are kept as strings.
            /// </summary>
            protected override void InitClass() {
                this.AddColumn("DestVolumeID", typeof(int));
                this.AddColumn("SrcVolumeID", typeof(int));
                this.AddColumn("DestFilerID", typeof(int));
                this.AddColumn("SrcFilerID", typeof(int));
                this.AddColumn("SrcQtreeID", typeof(int));
                this.AddColumn("DestQtree", typeof(string));
                this.AddColumn("Options", typeof(string));
                this.AddColumn("outstanding", typeof(string));
                this.AddColumn("SchedDOM", typeof(string));
                this.AddColumn("SchedDOW", typeof(string));
                this.AddColumn("SchedHours", typeof(string));
                this.AddColumn("SchedMinutes", typeof(string));
                this.AddColumn("Sync", typeof(bool));
                this.AddColumn("Throttle", typeof(int));
                this.AddColumn("wsize", typeof(string));
            }

            public DataColumn DestVolumeIDColumn { get { return this.Columns["DestVolumeID"]; } }
            public DataColumn SrcVolumeIDColumn { get { return this.Columns["SrcVolumeID"]; } }
            public DataColumn DestFilerIDColumn { get { return this.Columns["DestFilerID"]; } }
            public DataColumn SrcFilerIDColumn { get { return this.Columns["SrcFilerID"]; } }
            public DataColumn SrcQtreeIDColumn { get { return this.Columns["SrcQtreeID"]; } }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) {
                return new SnapMirrorRow(builder);
            }
        }

        public partial class SnapMirrorRow : FilerDataSetRow {
            internal SnapMirrorRow(DataRowBuilder rb) : base(rb) {
            }

            public string DestQtree { get { return this.Get<string>("DestQtree"); } }
            public string Options { get { return this.Get<string>("Options"); } }
            public string outstanding { get { return this.Get<string>("outstanding"); } }
            public string SchedDOM { get { return this.Get<string>("SchedDOM"); } }
            public string SchedDOW { get { return this.Get<string>("SchedDOW"); } }
            public string SchedHours { get { return this.Get<string>("SchedHours"); } }
            public string SchedMinutes { get { return this.Get<string>("SchedMinutes"); } }
            /// <summary>
            /// Sync and Throttle throw on DBNull. Check IsSyncNull and IsThrottleNull first.
            /// DestQtree has no null check but reads as null.
            /// </summary>
            public bool Sync { get { return this.Get<bool>("Sync"); } }
            public int Throttle { get { return this.Get<int>("Throttle"); } }
            public string wsize { get { return this.Get<string>("wsize"); } }
            public bool IsOptionsNull() { return this.IsNull("Options"); }
            public bool IsoutstandingNull() { return this.IsNull("outstanding"); }
            public bool IsSchedDOMNull() { return this.IsNull("SchedDOM"); }
            public bool IsSchedDOWNull() { return this.IsNull("SchedDOW"); }
            public bool IsSchedHoursNull() { return this.IsNull("SchedHours"); }
            public bool IsSchedMinutesNull() { return this.IsNull("SchedMinutes"); }
            public bool IsSyncNull() { return this.IsNull("Sync"); }
            public bool IsThrottleNull() { return this.IsNull("Throttle"); }
            public bool IswsizeNull() { return this.IsNull("wsize"); }
            /// <summary>
            /// Two Filer parents and two FlexVol parents, each reached only through its own
            /// relation name. Each is null when the matching ID has no row.
            /// </summary>
            public FilerRow FilerRowByFK_Filer_SnapMirror { get { return this.ParentRow<FilerRow>("FK_Filer_SnapMirror"); } }
            public FilerRow FilerRowByFK_Filer_SnapMirror1 { get { return this.ParentRow<FilerRow>("FK_Filer_SnapMirror1"); } }
            public FlexVolRow FlexVolRowByFK_FlexVol_SnapMirror { get { return this.ParentRow<FlexVolRow>("FK_FlexVol_SnapMirror"); } }
            public FlexVolRow FlexVolRowByFK_FlexVol_SnapMirror1 { get { return this.ParentRow<FlexVolRow>("FK_FlexVol_SnapMirror1"); } }
            /// <summary>
            /// The source qtree through FK_Qtree_SnapMirror. It is null for a mirror that does not
            /// start at a qtree.
            /// </summary>
            public QtreeRow QtreeRow { get { return this.ParentRow<QtreeRow>("FK_Qtree_SnapMirror"); } }
        }

        public partial class DiskLoopDataTable : FilerDataSetTable<DataRow> {
            public DiskLoopDataTable() : base("DiskLoop") {
            }

            /// <summary>
            /// InitClass adds nothing, so this table has no columns.
            /// </summary>
            protected override void InitClass() {
            }
        }

        public partial class VolumeDataTable : FilerDataSetTable<DataRow> {
            public VolumeDataTable() : base("Volume") {
            }

            /// <summary>
            /// Only FilerID, for the FK_Filer_Volume relation.
            /// </summary>
            protected override void InitClass() {
                this.AddColumn("FilerID", typeof(int));
            }

            public DataColumn FilerIDColumn { get { return this.Columns["FilerID"]; } }
        }

        public partial class ShelfModuleDataTable : FilerDataSetTable<DataRow> {
            public ShelfModuleDataTable() : base("ShelfModule") {
            }

            /// <summary>
            /// FilerID, PortID and DiskShelfID are the join columns for its three parent relations.
            /// There is no key.
            /// </summary>
            protected override void InitClass() {
                this.AddColumn("FilerID", typeof(int));
                this.AddColumn("PortID", typeof(int));
                this.AddColumn("DiskShelfID", typeof(int));
            }

            public DataColumn FilerIDColumn { get { return this.Columns["FilerID"]; } }
            public DataColumn PortIDColumn { get { return this.Columns["PortID"]; } }
            public DataColumn DiskShelfIDColumn { get { return this.Columns["DiskShelfID"]; } }
        }

        public partial class LUNDataTable : FilerDataSetTable<LUNRow> {
            public LUNDataTable() : base("LUN") {
            }

            internal LUNDataTable(bool initExpressions) : this() {
            }

            /// <summary>
            /// LUNID is the key. VolumeID, QtreeID, iGroupID and SnapDriveHostID join the LUN to
            /// its parents. The exp columns at the end start plain and become expressions later.
            /// </summary>
            protected override void InitClass() {
                this.AddColumn("LUNID", typeof(int));
                this.AddColumn("VolumeID", typeof(int));
                this.AddColumn("FilerID", typeof(int));
                this.AddColumn("QtreeID", typeof(int));
                this.AddColumn("iGroupID", typeof(int));
                this.AddColumn("SnapDriveHostID", typeof(int));
                this.AddColumn("Name", typeof(string));
                this.AddColumn("Size", typeof(long));
                this.AddColumn("Unit", typeof(string));
                this.AddColumn("Reserved", typeof(bool));
                this.AddColumn("PresetValue", typeof(string));
                this.AddColumn("BackupsToRetain", typeof(int));
                this.AddColumn("ChangeRatePerBackup", typeof(int));
                this.AddColumn("SnapForChanges", typeof(double));
                this.AddColumn("Type", typeof(string));
                this.AddColumn("ID", typeof(int));
                this.AddColumn("Comment", typeof(string));
                this.AddColumn("MountPoint", typeof(string));
                this.AddColumn("expFlexVol", typeof(string));
                this.AddColumn("expQTree", typeof(string));
                this.AddColumn("expFullPath", typeof(string));
                // Makes LUNID unique and disallows DBNull in it, so duplicate LUN IDs are rejected
                // when a row is added.
                this.PrimaryKey = new DataColumn[] { this.Columns["LUNID"] };
            }

            public DataColumn VolumeIDColumn { get { return this.Columns["VolumeID"]; } }
            public DataColumn FilerIDColumn { get { return this.Columns["FilerID"]; } }
            public DataColumn LUNIDColumn { get { return this.Columns["LUNID"]; } }
            public DataColumn QtreeIDColumn { get { return this.Columns["QtreeID"]; } }
            public DataColumn iGroupIDColumn { get { return this.Columns["iGroupID"]; } }
            public DataColumn SnapDriveHostIDColumn { get { return this.Columns["SnapDriveHostID"]; } }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) {
                return new LUNRow(builder);
            }
        }

        public partial class LUNRow : FilerDataSetRow {
            internal LUNRow(DataRowBuilder rb) : base(rb) {
            }

            public string Name { get { return this.Get<string>("Name"); } }
            /// <summary>
            /// Size, Unit, BackupsToRetain, ChangeRatePerBackup and SnapForChanges have no
            /// Is...Null companion. The numeric ones throw StrongTypingException on DBNull.
            /// </summary>
            public long Size { get { return this.Get<long>("Size"); } }
            public string Unit { get { return this.Get<string>("Unit"); } }
            public bool Reserved { get { return this.Get<bool>("Reserved"); } }
            public string PresetValue { get { return this.Get<string>("PresetValue"); } }
            public int BackupsToRetain { get { return this.Get<int>("BackupsToRetain"); } }
            public int ChangeRatePerBackup { get { return this.Get<int>("ChangeRatePerBackup"); } }
            public double SnapForChanges { get { return this.Get<double>("SnapForChanges"); } }
            public string Type { get { return this.Get<string>("Type"); } }
            public int ID { get { return this.Get<int>("ID"); } }
            public string Comment { get { return this.Get<string>("Comment"); } }
            public string MountPoint { get { return this.Get<string>("MountPoint"); } }
            /// <summary>
            /// expFullPath is built from the other two exp values. A LUN with no FlexVol parent has
            /// no volume name to put into the path.
            /// </summary>
            public string expFlexVol { get { return this.Get<string>("expFlexVol"); } }
            public string expQTree { get { return this.Get<string>("expQTree"); } }
            public string expFullPath { get { return this.Get<string>("expFullPath"); } }
            public bool IsNameNull() { return this.IsNull("Name"); }
            public bool IsReservedNull() { return this.IsNull("Reserved"); }
            public bool IsPresetValueNull() { return this.IsNull("PresetValue"); }
            public bool IsTypeNull() { return this.IsNull("Type"); }
            public bool IsIDNull() { return this.IsNull("ID"); }
            public bool IsCommentNull() { return this.IsNull("Comment"); }
            public bool IsMountPointNull() { return this.IsNull("MountPoint"); }
            /// <summary>
            /// Each parent property is null when the LUN has no row on that relation. QtreeRow is
            /// null for a LUN directly in a volume.
            /// </summary>
            public QtreeRow QtreeRow { get { return this.ParentRow<QtreeRow>("FK_Qtree_LUN"); } }
            public FlexVolRow FlexVolRow { get { return this.ParentRow<FlexVolRow>("FK_FlexVol_LUN"); } }
        }

        public partial class HostDataTable : FilerDataSetTable<HostRow> {
            public HostDataTable() : base("Host") {
            }

            /// <summary>
            /// HostID is the key. Hostname, OS and SnapDrive are strings and read as null when
            /// unset.
            /// </summary>
            protected override void InitClass() {
                this.AddColumn("HostID", typeof(int));
                this.AddColumn("Hostname", typeof(string));
                this.AddColumn("OS", typeof(string));
                this.AddColumn("SnapDrive", typeof(string));
                this.PrimaryKey = new DataColumn[] { this.Columns["HostID"] };
            }

            public DataColumn HostIDColumn { get { return this.Columns["HostID"]; } }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) {
                return new HostRow(builder);
            }
        }

        public partial class HostRow : FilerDataSetRow {
            internal HostRow(DataRowBuilder rb) : base(rb) {
            }

            public string Hostname { get { return this.Get<string>("Hostname"); } }
            public string OS { get { return this.Get<string>("OS"); } }
            public string SnapDrive { get { return this.Get<string>("SnapDrive"); } }
            public bool IsHostnameNull() { return this.IsNull("Hostname"); }
            public bool IsOSNull() { return this.IsNull("OS"); }
            public bool IsSnapDriveNull() { return this.IsNull("SnapDrive"); }
        }

        public partial class HBADataTable : FilerDataSetTable<DataRow> {
            public HBADataTable() : base("HBA") {
            }

            internal HBADataTable(bool initExpressions) : this() {
            }

            /// <summary>
            /// HBA_ID is the key that HBA_iGroupMember joins on. HostID ties the HBA to its host.
            /// </summary>
            protected override void InitClass() {
                this.AddColumn("HBA_ID", typeof(int));
                this.AddColumn("HostID", typeof(int));
                this.PrimaryKey = new DataColumn[] { this.Columns["HBA_ID"] };
            }

            public DataColumn HostIDColumn { get { return this.Columns["HostID"]; } }
            public DataColumn HBA_IDColumn { get { return this.Columns["HBA_ID"]; } }
        }

        public partial class PCICardsDataTable : FilerDataSetTable<PCICardsRow> {
            public PCICardsDataTable() : base("PCICards") {
            }

            /// <summary>
            /// No primary key, so a filer can list several cards, including several in one slot.
            /// </summary>
            protected override void InitClass() {
                this.AddColumn("FilerID", typeof(int));
                this.AddColumn("Slot", typeof(int));
                this.AddColumn("CardModel", typeof(string));
                this.AddColumn("CardDescription", typeof(string));
            }

            public DataColumn FilerIDColumn { get { return this.Columns["FilerID"]; } }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) {
                return new PCICardsRow(builder);
            }
        }

        public partial class PCICardsRow : FilerDataSetRow {
            internal PCICardsRow(DataRowBuilder rb) : base(rb) {
            }

            /// <summary>
            /// Slot throws on DBNull because it is an int with no null check. CardDescription reads
            /// as null.
            /// </summary>
            public int Slot { get { return this.Get<int>("Slot"); } }
            public string CardModel { get { return this.Get<string>("CardModel"); } }
            public string CardDescription { get { return this.Get<string>("CardDescription"); } }
            public bool IsCardModelNull() { return this.IsNull("CardModel"); }
        }

        public partial class RaidGroupDataTable : FilerDataSetTable<DataRow> {
            public RaidGroupDataTable() : base("RaidGroup") {
            }

            /// <summary>
            /// RAIDGroupID is the key that RaidGroupDisks refers to. AggregateID ties the group to
            /// its aggregate.
            /// </summary>
            protected override void InitClass() {
                this.AddColumn("RAIDGroupID", typeof(int));
                this.AddColumn("AggregateID", typeof(int));
                this.PrimaryKey = new DataColumn[] { this.Columns["RAIDGroupID"] };
            }

            public DataColumn AggregateIDColumn { get { return this.Columns["AggregateID"]; } }
            public DataColumn RAIDGroupIDColumn { get { return this.Columns["RAIDGroupID"]; } }
        }

        public partial class ProjectDataTable : FilerDataSetTable<DataRow> {
            public ProjectDataTable() : base("Project") {
            }

            /// <summary>
            /// No columns are added.
            /// </summary>
            protected override void InitClass() {
            }
        }

        public partial class ACLDataTable : FilerDataSetTable<ACLRow> {
            public ACLDataTable() : base("ACL") {
            }

            internal ACLDataTable(bool initExpressions) : this() {
            }

            /// <summary>
            /// No key. Several rights and user groups per share are allowed.
            /// </summary>
            protected override void InitClass() {
                this.AddColumn("CIFSShareID", typeof(int));
                this.AddColumn("ACLRight", typeof(string));
                this.AddColumn("ACLUserGroup", typeof(string));
            }

            public DataColumn CIFSShareIDColumn { get { return this.Columns["CIFSShareID"]; } }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) {
                return new ACLRow(builder);
            }
        }

        public partial class ACLRow : FilerDataSetRow {
            internal ACLRow(DataRowBuilder rb) : base(rb) {
            }

            public string ACLRight { get { return this.Get<string>("ACLRight"); } }
            public string ACLUserGroup { get { return this.Get<string>("ACLUserGroup"); } }
            public bool IsACLRightNull() { return this.IsNull("ACLRight"); }
            public bool IsACLUserGroupNull() { return this.IsNull("ACLUserGroup"); }
        }

        public partial class OptionsDataTable : FilerDataSetTable<OptionsRow> {
            public OptionsDataTable() : base("Options") {
            }

            /// <summary>
            /// Name and value pairs per filer, with no key, so a repeated option name is kept as
            /// separate rows.
            /// </summary>
            protected override void InitClass() {
                this.AddColumn("FilerID", typeof(int));
                this.AddColumn("Name", typeof(string));
                this.AddColumn("Value", typeof(string));
            }

            public DataColumn FilerIDColumn { get { return this.Columns["FilerID"]; } }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) {
                return new OptionsRow(builder);
            }
        }

        public partial class OptionsRow : FilerDataSetRow {
            internal OptionsRow(DataRowBuilder rb) : base(rb) {
            }

            public string Name { get { return this.Get<string>("Name"); } }
            public string Value { get { return this.Get<string>("Value"); } }
            public bool IsNameNull() { return this.IsNull("Name"); }
            public bool IsValueNull() { return this.IsNull("Value"); }
        }

        public partial class iGroupMemberDataTable : FilerDataSetTable<DataRow> {
            public iGroupMemberDataTable() : base("iGroupMember") {
            }

            internal iGroupMemberDataTable(bool initExpressions) : this() {
            }

            /// <summary>
            /// Join columns for iGroup and HBA. There is no key, so duplicate pairs are allowed.
            /// </summary>
            protected override void InitClass() {
                this.AddColumn("iGroupID", typeof(int));
                this.AddColumn("HBA_ID", typeof(int));
            }

            public DataColumn iGroupIDColumn { get { return this.Columns["iGroupID"]; } }
            public DataColumn HBA_IDColumn { get { return this.Columns["HBA_ID"]; } }
        }

        public partial class FCSwitchDataTable : FilerDataSetTable<FCSwitchRow> {
            public FCSwitchDataTable() : base("FCSwitch") {
            }

            internal FCSwitchDataTable(bool initExpressions) : this() {
            }

            /// <summary>
            /// SwitchID is the key that module, port, zone set, zone and FMCLusterSwitch rows refer
            /// to.
            /// </summary>
            protected override void InitClass() {
                this.AddColumn("SwitchID", typeof(int));
                this.AddColumn("Name", typeof(string));
                this.AddColumn("Manufacturer", typeof(string));
                this.AddColumn("Model", typeof(string));
                this.PrimaryKey = new DataColumn[] { this.Columns["SwitchID"] };
            }

            public DataColumn SwitchIDColumn { get { return this.Columns["SwitchID"]; } }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) {
                return new FCSwitchRow(builder);
            }
        }

        public partial class FCSwitchRow : FilerDataSetRow {
            internal FCSwitchRow(DataRowBuilder rb) : base(rb) {
            }

            public string Name { get { return this.Get<string>("Name"); } }
            public string Manufacturer { get { return this.Get<string>("Manufacturer"); } }
            public string Model { get { return this.Get<string>("Model"); } }
            public bool IsNameNull() { return this.IsNull("Name"); }
            public bool IsManufacturerNull() { return this.IsNull("Manufacturer"); }
            public bool IsModelNull() { return this.IsNull("Model"); }
            /// <summary>
            /// Ports and modules through their FK_FCSwitch relations. The casts need
            /// FCSwitchPortRow and FCSwitchModuleRow rows.
            /// </summary>
            public FCSwitchPortRow[] GetFCSwitchPortRows() { return this.ChildRows<FCSwitchPortRow>("FK_FCSwitch_FCSwitchPort"); }
            public FCSwitchModuleRow[] GetFCSwitchModuleRows() { return this.ChildRows<FCSwitchModuleRow>("FK_FCSwitch_FCSwitchModule"); }
        }

        public partial class FCSwitchModuleDataTable : FilerDataSetTable<FCSwitchModuleRow> {
            public FCSwitchModuleDataTable() : base("FCSwitchModule") {
            }

            /// <summary>
            /// ModuleID is the key. Slot is text here, unlike the int Slot of PCICards.
            /// </summary>
            protected override void InitClass() {
                this.AddColumn("ModuleID", typeof(int));
                this.AddColumn("SwitchID", typeof(int));
                this.AddColumn("Slot", typeof(string));
                this.AddColumn("Name", typeof(string));
                this.PrimaryKey = new DataColumn[] { this.Columns["ModuleID"] };
            }

            public DataColumn SwitchIDColumn { get { return this.Columns["SwitchID"]; } }
            public DataColumn ModuleIDColumn { get { return this.Columns["ModuleID"]; } }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) {
                return new FCSwitchModuleRow(builder);
            }
        }

        public partial class FCSwitchModuleRow : FilerDataSetRow {
            internal FCSwitchModuleRow(DataRowBuilder rb) : base(rb) {
            }

            /// <summary>
            /// Slot has no null check but reads as null. Name has IsNameNull.
            /// </summary>
            public string Slot { get { return this.Get<string>("Slot"); } }
            public string Name { get { return this.Get<string>("Name"); } }
            public bool IsNameNull() { return this.IsNull("Name"); }
        }

        public partial class FCSwitchPortDataTable : FilerDataSetTable<FCSwitchPortRow> {
            public FCSwitchPortDataTable() : base("FCSwitchPort") {
            }

            /// <summary>
            /// SwitchID and ModuleID join a port to its switch and module. There is no key.
            /// </summary>
            protected override void InitClass() {
                this.AddColumn("SwitchID", typeof(int));
                this.AddColumn("ModuleID", typeof(int));
            }

            public DataColumn SwitchIDColumn { get { return this.Columns["SwitchID"]; } }
            public DataColumn ModuleIDColumn { get { return this.Columns["ModuleID"]; } }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) {
                return new FCSwitchPortRow(builder);
            }
        }

        public partial class FCSwitchPortRow : FilerDataSetRow {
            /// <summary>
            /// The typed row has no column members. It exists so the table builds FCSwitchPortRow
            /// objects, which GetFCSwitchPortRows casts to.
            /// </summary>
            internal FCSwitchPortRow(DataRowBuilder rb) : base(rb) {
            }

        }

        public partial class ZoneSetDataTable : FilerDataSetTable<DataRow> {
            public ZoneSetDataTable() : base("ZoneSet") {
            }

            /// <summary>
            /// ZoneSetID is the key that Zone rows refer to through FK_ZoneSet_Zone.
            /// </summary>
            protected override void InitClass() {
                this.AddColumn("ZoneSetID", typeof(int));
                this.AddColumn("SwitchID", typeof(int));
                this.PrimaryKey = new DataColumn[] { this.Columns["ZoneSetID"] };
            }

            public DataColumn SwitchIDColumn { get { return this.Columns["SwitchID"]; } }
            public DataColumn ZoneSetIDColumn { get { return this.Columns["ZoneSetID"]; } }
        }

        public partial class ZoneDataTable : FilerDataSetTable<DataRow> {
            public ZoneDataTable() : base("Zone") {
            }

            internal ZoneDataTable(bool initExpressions) : this() {
            }

            /// <summary>
            /// ZoneID is the key for ZoneMember. SwitchID and ZoneSetID join to the switch and zone
            /// set.
            /// </summary>
            protected override void InitClass() {
                this.AddColumn("ZoneID", typeof(int));
                this.AddColumn("SwitchID", typeof(int));
                this.AddColumn("ZoneSetID", typeof(int));
                this.PrimaryKey = new DataColumn[] { this.Columns["ZoneID"] };
            }

            public DataColumn SwitchIDColumn { get { return this.Columns["SwitchID"]; } }
            public DataColumn ZoneIDColumn { get { return this.Columns["ZoneID"]; } }
            public DataColumn ZoneSetIDColumn { get { return this.Columns["ZoneSetID"]; } }
        }

        public partial class ZoneMemberDataTable : FilerDataSetTable<DataRow> {
            public ZoneMemberDataTable() : base("ZoneMember") {
            }

            /// <summary>
            /// Only ZoneID, for FK_Zone_ZoneMember.
            /// </summary>
            protected override void InitClass() {
                this.AddColumn("ZoneID", typeof(int));
            }

            public DataColumn ZoneIDColumn { get { return this.Columns["ZoneID"]; } }
        }

        public partial class LicenseDataTable : FilerDataSetTable<DataRow> {
            public LicenseDataTable() : base("License") {
            }

            /// <summary>
            /// Only FilerID, for FK_Filer_License.
            /// </summary>
            protected override void InitClass() {
                this.AddColumn("FilerID", typeof(int));
            }

            public DataColumn FilerIDColumn { get { return this.Columns["FilerID"]; } }
        }

        public partial class RDS_QuestionaireDataTable : FilerDataSetTable<DataRow> {
            public RDS_QuestionaireDataTable() : base("RDS_Questionaire") {
            }

            /// <summary>
            /// No columns are added.
            /// </summary>
            protected override void InitClass() {
            }
        }

        public partial class SnapVaultDataTable : FilerDataSetTable<SnapVaultRow> {
            public SnapVaultDataTable() : base("SnapVault") {
            }

            internal SnapVaultDataTable(bool initExpressions) : this() {
            }

            /// <summary>
            /// No primary key. The Src and Dest columns feed the paired Filer and FlexVol relations
            /// and the source Qtree relation.
            /// </summary>
            protected override void InitClass() {
                this.AddColumn("SrcVolumeID", typeof(int));
                this.AddColumn("DestVolumeID", typeof(int));
                this.AddColumn("SrcFilerID", typeof(int));
                this.AddColumn("DestFilerID", typeof(int));
                this.AddColumn("SrcQtreeID", typeof(int));
                this.AddColumn("DestQtree", typeof(string));
                this.AddColumn("ChangeRate", typeof(double));
            }

            public DataColumn SrcVolumeIDColumn { get { return this.Columns["SrcVolumeID"]; } }
            public DataColumn DestVolumeIDColumn { get { return this.Columns["DestVolumeID"]; } }
            public DataColumn SrcFilerIDColumn { get { return this.Columns["SrcFilerID"]; } }
            public DataColumn DestFilerIDColumn { get { return this.Columns["DestFilerID"]; } }
            public DataColumn SrcQtreeIDColumn { get { return this.Columns["SrcQtreeID"]; } }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) {
                return new SnapVaultRow(builder);
            }
        }

        public partial class SnapVaultRow : FilerDataSetRow {
            internal SnapVaultRow(DataRowBuilder rb) : base(rb) {
            }

            public string DestQtree { get { return this.Get<string>("DestQtree"); } }
            /// <summary>
            /// ChangeRate is a double and throws on DBNull. Check IsChangeRateNull first.
            /// </summary>
            public double ChangeRate { get { return this.Get<double>("ChangeRate"); } }
            public bool IsChangeRateNull() { return this.IsNull("ChangeRate"); }
            /// <summary>
            /// Two Filer parents and two FlexVol parents, told apart only by relation name. Each is
            /// null when the matching ID has no row.
            /// </summary>
            public FilerRow FilerRowByFK_Filer_SnapVault { get { return this.ParentRow<FilerRow>("FK_Filer_SnapVault"); } }
            public FilerRow FilerRowByFK_Filer_SnapVault1 { get { return this.ParentRow<FilerRow>("FK_Filer_SnapVault1"); } }
            public FlexVolRow FlexVolRowByFK_FlexVol_SnapVault { get { return this.ParentRow<FlexVolRow>("FK_FlexVol_SnapVault"); } }
            public FlexVolRow FlexVolRowByFK_FlexVol_SnapVault1 { get { return this.ParentRow<FlexVolRow>("FK_FlexVol_SnapVault1"); } }
            public QtreeRow QtreeRow { get { return this.ParentRow<QtreeRow>("FK_Qtree_SnapVault"); } }
        }

        public partial class OSSVDataTable : FilerDataSetTable<DataRow> {
            public OSSVDataTable() : base("OSSV") {
            }

            internal OSSVDataTable(bool initExpressions) : this() {
            }

            /// <summary>
            /// SrcHostID joins to Host through FK_Host_OSSV. DestVolumeID and DestFilerID join to
            /// FlexVol and Filer.
            /// </summary>
            protected override void InitClass() {
                this.AddColumn("SrcHostID", typeof(int));
                this.AddColumn("DestVolumeID", typeof(int));
                this.AddColumn("DestFilerID", typeof(int));
            }

            public DataColumn SrcHostIDColumn { get { return this.Columns["SrcHostID"]; } }
            public DataColumn DestVolumeIDColumn { get { return this.Columns["DestVolumeID"]; } }
            public DataColumn DestFilerIDColumn { get { return this.Columns["DestFilerID"]; } }
        }

        public partial class SnapVaultSnapScheduleDataTable : FilerDataSetTable<DataRow> {
            public SnapVaultSnapScheduleDataTable() : base("SnapVaultSnapSchedule") {
            }

            internal SnapVaultSnapScheduleDataTable(bool initExpressions) : this() {
            }

            /// <summary>
            /// VolumeID and FilerID join a schedule to its FlexVol and Filer. There is no key.
            /// </summary>
            protected override void InitClass() {
                this.AddColumn("VolumeID", typeof(int));
                this.AddColumn("FilerID", typeof(int));
            }

            public DataColumn VolumeIDColumn { get { return this.Columns["VolumeID"]; } }
            public DataColumn FilerIDColumn { get { return this.Columns["FilerID"]; } }
        }

        public partial class ShelfStackDataTable : FilerDataSetTable<ShelfStackRow> {
            public ShelfStackDataTable() : base("ShelfStack") {
            }

            /// <summary>
            /// StackID is the key, used by ShelfStack_DiskShelf. ClusterID joins the stack to its
            /// storage system. The In and Out columns hold filer and port IDs as plain ints.
            /// </summary>
            protected override void InitClass() {
                this.AddColumn("StackID", typeof(int));
                this.AddColumn("ClusterID", typeof(int));
                this.AddColumn("StackNumber", typeof(int));
                this.AddColumn("InAFilerID", typeof(int));
                this.AddColumn("InAFilerPortID", typeof(int));
                this.AddColumn("InBFilerID", typeof(int));
                this.AddColumn("InBFilerPortID", typeof(int));
                this.AddColumn("OutAFilerPortID", typeof(int));
                this.AddColumn("OutBFilerPortID", typeof(int));
                this.PrimaryKey = new DataColumn[] { this.Columns["StackID"] };
            }

            public DataColumn ClusterIDColumn { get { return this.Columns["ClusterID"]; } }
            public DataColumn StackIDColumn { get { return this.Columns["StackID"]; } }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) {
                return new ShelfStackRow(builder);
            }
        }

        public partial class ShelfStackRow : FilerDataSetRow {
            internal ShelfStackRow(DataRowBuilder rb) : base(rb) {
            }

            /// <summary>
            /// None of these int getters has a null check, so any unset stack number, filer ID or
            /// port ID throws StrongTypingException when read.
            /// </summary>
            public int StackNumber { get { return this.Get<int>("StackNumber"); } }
            public int InAFilerID { get { return this.Get<int>("InAFilerID"); } }
            public int InAFilerPortID { get { return this.Get<int>("InAFilerPortID"); } }
            public int InBFilerID { get { return this.Get<int>("InBFilerID"); } }
            public int InBFilerPortID { get { return this.Get<int>("InBFilerPortID"); } }
            public int OutAFilerPortID { get { return this.Get<int>("OutAFilerPortID"); } }
            public int OutBFilerPortID { get { return this.Get<int>("OutBFilerPortID"); } }
            /// <summary>
            /// Shelves of this stack through ShelfStack_DiskShelf, or an empty array when the stack
            /// has none.
            /// </summary>
            public DiskShelfRow[] GetDiskShelfRows() { return this.ChildRows<DiskShelfRow>("ShelfStack_DiskShelf"); }
        }

        public partial class DiskShelfDataTable : FilerDataSetTable<DiskShelfRow> {
            public DiskShelfDataTable() : base("DiskShelf") {
            }

            /// <summary>
            /// DiskShelfID is the key that ShelfModule joins on. ClusterID and StackID join the
            /// shelf to its system and stack.
            /// </summary>
            protected override void InitClass() {
                this.AddColumn("DiskShelfID", typeof(int));
                this.AddColumn("ClusterID", typeof(int));
                this.AddColumn("StackID", typeof(int));
                this.AddColumn("ShelfModel", typeof(string));
                this.PrimaryKey = new DataColumn[] { this.Columns["DiskShelfID"] };
            }

            public DataColumn DiskShelfIDColumn { get { return this.Columns["DiskShelfID"]; } }
            public DataColumn ClusterIDColumn { get { return this.Columns["ClusterID"]; } }
            public DataColumn StackIDColumn { get { return this.Columns["StackID"]; } }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) {
                return new DiskShelfRow(builder);
            }
        }

        public partial class DiskShelfRow : FilerDataSetRow {
            internal DiskShelfRow(DataRowBuilder rb) : base(rb) {
            }

            /// <summary>
            /// ShelfModel reads as null when unset, and there is no separate null check.
            /// </summary>
            public string ShelfModel { get { return this.Get<string>("ShelfModel"); } }
        }

        public partial class FMCLusterSwitchDataTable : FilerDataSetTable<DataRow> {
            public FMCLusterSwitchDataTable() : base("FMCLusterSwitch") {
            }

            /// <summary>
            /// ClusterID and SwitchID join a storage system to a switch. There is no key, so
            /// duplicate pairs are allowed.
            /// </summary>
            protected override void InitClass() {
                this.AddColumn("ClusterID", typeof(int));
                this.AddColumn("SwitchID", typeof(int));
            }

            public DataColumn ClusterIDColumn { get { return this.Columns["ClusterID"]; } }
            public DataColumn SwitchIDColumn { get { return this.Columns["SwitchID"]; } }
        }

        public partial class ApplicationDataTable : FilerDataSetTable<DataRow> {
            public ApplicationDataTable() : base("Application") {
            }

            /// <summary>
            /// AppID is the only column and the key, for FK_Application_ApplicationStorage.
            /// </summary>
            protected override void InitClass() {
                this.AddColumn("AppID", typeof(int));
                this.PrimaryKey = new DataColumn[] { this.Columns["AppID"] };
            }

            public DataColumn AppIDColumn { get { return this.Columns["AppID"]; } }
        }

        public partial class ApplicationStorageDataTable : FilerDataSetTable<DataRow> {
            public ApplicationStorageDataTable() : base("ApplicationStorage") {
            }

            /// <summary>
            /// FilerID and AppID join application storage to its filer and application.
            /// </summary>
            protected override void InitClass() {
                this.AddColumn("FilerID", typeof(int));
                this.AddColumn("AppID", typeof(int));
            }

            public DataColumn FilerIDColumn { get { return this.Columns["FilerID"]; } }
            public DataColumn AppIDColumn { get { return this.Columns["AppID"]; } }
        }

        public partial class VSeriesLUNDataTable : FilerDataSetTable<DataRow> {
            public VSeriesLUNDataTable() : base("VSeriesLUN") {
            }

            /// <summary>
            /// Only ClusterID, for StorageSystem_VSeriesLUN.
            /// </summary>
            protected override void InitClass() {
                this.AddColumn("ClusterID", typeof(int));
            }

            public DataColumn ClusterIDColumn { get { return this.Columns["ClusterID"]; } }
        }

        public partial class RaidGroupDisksDataTable : FilerDataSetTable<DataRow> {
            public RaidGroupDisksDataTable() : base("RaidGroupDisks") {
            }

            /// <summary>
            /// Only RAIDGroupID, for FK_RaidGroup_RaidGroupDisks.
            /// </summary>
            protected override void InitClass() {
                this.AddColumn("RAIDGroupID", typeof(int));
            }

            public DataColumn RAIDGroupIDColumn { get { return this.Columns["RAIDGroupID"]; } }
        }

        public partial class IGroupMappedLUNDataTable : FilerDataSetTable<DataRow> {
            public IGroupMappedLUNDataTable() : base("IGroupMappedLUN") {
            }

            /// <summary>
            /// Join columns for FK_iGroup_iGroupMappedLUN and FK_LUN_iGroupMappedLUN. There is no
            /// key, so the same mapping may appear twice.
            /// </summary>
            protected override void InitClass() {
                this.AddColumn("iGroupID", typeof(int));
                this.AddColumn("LUNID", typeof(int));
            }

            public DataColumn iGroupIDColumn { get { return this.Columns["iGroupID"]; } }
            public DataColumn LUNIDColumn { get { return this.Columns["LUNID"]; } }
        }
    }
}
