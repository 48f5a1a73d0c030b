#pragma warning disable 1591
// Typed DataSet of ASUP search results, in the form System.Data.Design.TypedDataSetGenerator gives:
// the queries typed, the systems each found (with the importer's result and source for each), the
// ASUPs of each system and the sections of each ASUP. A null string column reads as null; a null date or flag throws StrongTypingException.
namespace GaldaLor.Synergy.Asup.Wrangler {
    using System;
    using System.Data;

    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
    public partial class AsupSearchResults : DataSet {
        private SearchQueryDataTable tableSearchQuery;
        private FoundSystemDataTable tableFoundSystem;
        private FoundAsupDataTable tableFoundAsup;
        private AsupSectionDataTable tableAsupSection;
        private DataRelation relationSearchQuery_FoundSystem;
        private DataRelation relationFoundSystem_FoundAsup;
        private DataRelation relationFoundAsup_AsupSection;

        public AsupSearchResults() {
            this.BeginInit();
            this.InitClass();
            this.EndInit();
        }

        public SearchQueryDataTable SearchQuery { get { return this.tableSearchQuery; } }
        public FoundSystemDataTable FoundSystem { get { return this.tableFoundSystem; } }
        public FoundAsupDataTable FoundAsup { get { return this.tableFoundAsup; } }
        public AsupSectionDataTable AsupSection { get { return this.tableAsupSection; } }

        public override DataSet Clone() {
            AsupSearchResults cln = ((AsupSearchResults)(base.Clone()));
            cln.InitVars();
            return cln;
        }

        internal void InitVars() {
            this.tableSearchQuery = ((SearchQueryDataTable)(base.Tables["SearchQuery"]));
            if (this.tableSearchQuery != null) this.tableSearchQuery.InitVars();
            this.tableFoundSystem = ((FoundSystemDataTable)(base.Tables["FoundSystem"]));
            if (this.tableFoundSystem != null) this.tableFoundSystem.InitVars();
            this.tableFoundAsup = ((FoundAsupDataTable)(base.Tables["FoundAsup"]));
            if (this.tableFoundAsup != null) this.tableFoundAsup.InitVars();
            this.tableAsupSection = ((AsupSectionDataTable)(base.Tables["AsupSection"]));
            if (this.tableAsupSection != null) this.tableAsupSection.InitVars();
            this.relationSearchQuery_FoundSystem = this.Relations["SearchQuery_FoundSystem"];
            this.relationFoundSystem_FoundAsup = this.Relations["FoundSystem_FoundAsup"];
            this.relationFoundAsup_AsupSection = this.Relations["FoundAsup_AsupSection"];
        }

        private void InitClass() {
            this.DataSetName = "AsupSearchResults";
            this.EnforceConstraints = true;
            this.tableSearchQuery = new SearchQueryDataTable();
            base.Tables.Add(this.tableSearchQuery);
            this.tableFoundSystem = new FoundSystemDataTable();
            base.Tables.Add(this.tableFoundSystem);
            this.tableFoundAsup = new FoundAsupDataTable();
            base.Tables.Add(this.tableFoundAsup);
            this.tableAsupSection = new AsupSectionDataTable();
            base.Tables.Add(this.tableAsupSection);
            this.relationSearchQuery_FoundSystem = new DataRelation("SearchQuery_FoundSystem",
                this.tableSearchQuery.QueryStringColumn, this.tableFoundSystem.QueryStringColumn, false);
            this.Relations.Add(this.relationSearchQuery_FoundSystem);
            this.relationFoundSystem_FoundAsup = new DataRelation("FoundSystem_FoundAsup",
                this.tableFoundSystem.SYS_IDColumn, this.tableFoundAsup.SYS_IDColumn, false);
            this.Relations.Add(this.relationFoundSystem_FoundAsup);
            this.relationFoundAsup_AsupSection = new DataRelation("FoundAsup_AsupSection",
                this.tableFoundAsup.AsupIdentifierColumn, this.tableAsupSection.AsupIdentifierColumn, false);
            this.Relations.Add(this.relationFoundAsup_AsupSection);
        }

        public partial class SearchQueryDataTable : TypedTableBase<SearchQueryRow> {
            private DataColumn columnQueryString;
            public SearchQueryDataTable() {
                this.TableName = "SearchQuery";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            public DataColumn QueryStringColumn { get { return this.columnQueryString; } }
            public int Count { get { return this.Rows.Count; } }
            public SearchQueryRow this[int index] { get { return ((SearchQueryRow)(this.Rows[index])); } }
            public void AddSearchQueryRow(SearchQueryRow row) { this.Rows.Add(row); }
            public SearchQueryRow FindByQueryString(string QueryString) { return ((SearchQueryRow)(this.Rows.Find(new object[] { QueryString }))); }
            public override DataTable Clone() {
                SearchQueryDataTable cln = ((SearchQueryDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            protected override DataTable CreateInstance() { return new SearchQueryDataTable(); }
            internal void InitVars() {
                this.columnQueryString = base.Columns["QueryString"];
            }
            private void InitClass() {
                this.columnQueryString = new DataColumn("QueryString", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnQueryString);
                this.Constraints.Add(new UniqueConstraint("SearchQueryKey", new DataColumn[] { this.columnQueryString }, true));
                this.columnQueryString.AllowDBNull = false;
                this.columnQueryString.Unique = true;
            }
            public SearchQueryRow NewSearchQueryRow() { return ((SearchQueryRow)(this.NewRow())); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new SearchQueryRow(builder); }
            protected override Type GetRowType() { return typeof(SearchQueryRow); }
        }

        public partial class FoundSystemDataTable : TypedTableBase<FoundSystemRow> {
            private DataColumn columnSYS_ID;
            private DataColumn columnQueryString;
            private DataColumn columnHostName;
            private DataColumn columnSerialNumber;
            private DataColumn columnDomain;
            private DataColumn columnTopDomain;
            private DataColumn columnSYSTEM_ID;
            private DataColumn columnModel;
            private DataColumn columnOS;
            private DataColumn columnClient;
            private DataColumn columnPartner;
            private DataColumn columnSelected;
            private DataColumn columnLastSeen;
            private DataColumn columnImportResult;
            private DataColumn columnSource;
            public FoundSystemDataTable() {
                this.TableName = "FoundSystem";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            public DataColumn SYS_IDColumn { get { return this.columnSYS_ID; } }
            public DataColumn QueryStringColumn { get { return this.columnQueryString; } }
            public DataColumn HostNameColumn { get { return this.columnHostName; } }
            public DataColumn SerialNumberColumn { get { return this.columnSerialNumber; } }
            public DataColumn DomainColumn { get { return this.columnDomain; } }
            public DataColumn TopDomainColumn { get { return this.columnTopDomain; } }
            public DataColumn SYSTEM_IDColumn { get { return this.columnSYSTEM_ID; } }
            public DataColumn ModelColumn { get { return this.columnModel; } }
            public DataColumn OSColumn { get { return this.columnOS; } }
            public DataColumn ClientColumn { get { return this.columnClient; } }
            public DataColumn PartnerColumn { get { return this.columnPartner; } }
            public DataColumn SelectedColumn { get { return this.columnSelected; } }
            public DataColumn LastSeenColumn { get { return this.columnLastSeen; } }
            public DataColumn ImportResultColumn { get { return this.columnImportResult; } }
            public DataColumn SourceColumn { get { return this.columnSource; } }
            public int Count { get { return this.Rows.Count; } }
            public FoundSystemRow this[int index] { get { return ((FoundSystemRow)(this.Rows[index])); } }
            public void AddFoundSystemRow(FoundSystemRow row) { this.Rows.Add(row); }
            public FoundSystemRow FindBySYS_ID(string SYS_ID) { return ((FoundSystemRow)(this.Rows.Find(new object[] { SYS_ID }))); }
            public override DataTable Clone() {
                FoundSystemDataTable cln = ((FoundSystemDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            protected override DataTable CreateInstance() { return new FoundSystemDataTable(); }
            internal void InitVars() {
                this.columnSYS_ID = base.Columns["SYS_ID"];
                this.columnQueryString = base.Columns["QueryString"];
                this.columnHostName = base.Columns["HostName"];
                this.columnSerialNumber = base.Columns["SerialNumber"];
                this.columnDomain = base.Columns["Domain"];
                this.columnTopDomain = base.Columns["TopDomain"];
                this.columnSYSTEM_ID = base.Columns["SYSTEM_ID"];
                this.columnModel = base.Columns["Model"];
                this.columnOS = base.Columns["OS"];
                this.columnClient = base.Columns["Client"];
                this.columnPartner = base.Columns["Partner"];
                this.columnSelected = base.Columns["Selected"];
                this.columnLastSeen = base.Columns["LastSeen"];
                this.columnImportResult = base.Columns["ImportResult"];
                this.columnSource = base.Columns["Source"];
            }
            private void InitClass() {
                this.columnSYS_ID = Add("SYS_ID", typeof(string));
                this.columnQueryString = Add("QueryString", typeof(string));
                this.columnHostName = Add("HostName", typeof(string));
                this.columnSerialNumber = Add("SerialNumber", typeof(string));
                this.columnDomain = Add("Domain", typeof(string));
                this.columnTopDomain = Add("TopDomain", typeof(string));
                this.columnSYSTEM_ID = Add("SYSTEM_ID", typeof(string));
                this.columnModel = Add("Model", typeof(string));
                this.columnOS = Add("OS", typeof(string));
                this.columnClient = Add("Client", typeof(string));
                this.columnPartner = Add("Partner", typeof(bool));
                this.columnSelected = Add("Selected", typeof(bool));
                this.columnSelected.DefaultValue = false;
                this.columnLastSeen = Add("LastSeen", typeof(DateTime));
                this.columnImportResult = Add("ImportResult", typeof(string));
                this.columnSource = Add("Source", typeof(string));
                this.Constraints.Add(new UniqueConstraint("FoundSystemKey", new DataColumn[] { this.columnSYS_ID }, true));
                this.columnSYS_ID.AllowDBNull = false;
                this.columnSYS_ID.Unique = true;
            }
            private DataColumn Add(string name, Type type) {
                var column = new DataColumn(name, type, null, MappingType.Element);
                base.Columns.Add(column);
                return column;
            }
            public FoundSystemRow NewFoundSystemRow() { return ((FoundSystemRow)(this.NewRow())); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new FoundSystemRow(builder); }
            protected override Type GetRowType() { return typeof(FoundSystemRow); }
        }

        public partial class FoundAsupDataTable : TypedTableBase<FoundAsupRow> {
            private DataColumn columnAsupIdentifier;
            private DataColumn columnSYS_ID;
            private DataColumn columnDate;
            private DataColumn columnSubject;
            private DataColumn columnAsupBrowseUrl;
            private DataColumn columnAsupFetchUrl;
            private DataColumn columnMatchingPartnerAsupIdentifier;
            public FoundAsupDataTable() {
                this.TableName = "FoundAsup";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            public DataColumn AsupIdentifierColumn { get { return this.columnAsupIdentifier; } }
            public DataColumn SYS_IDColumn { get { return this.columnSYS_ID; } }
            public DataColumn DateColumn { get { return this.columnDate; } }
            public DataColumn SubjectColumn { get { return this.columnSubject; } }
            public DataColumn AsupBrowseUrlColumn { get { return this.columnAsupBrowseUrl; } }
            public DataColumn AsupFetchUrlColumn { get { return this.columnAsupFetchUrl; } }
            public DataColumn MatchingPartnerAsupIdentifierColumn { get { return this.columnMatchingPartnerAsupIdentifier; } }
            public int Count { get { return this.Rows.Count; } }
            public FoundAsupRow this[int index] { get { return ((FoundAsupRow)(this.Rows[index])); } }
            public void AddFoundAsupRow(FoundAsupRow row) { this.Rows.Add(row); }
            public FoundAsupRow FindByAsupIdentifier(string AsupIdentifier) { return ((FoundAsupRow)(this.Rows.Find(new object[] { AsupIdentifier }))); }
            public override DataTable Clone() {
                FoundAsupDataTable cln = ((FoundAsupDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            protected override DataTable CreateInstance() { return new FoundAsupDataTable(); }
            internal void InitVars() {
                this.columnAsupIdentifier = base.Columns["AsupIdentifier"];
                this.columnSYS_ID = base.Columns["SYS_ID"];
                this.columnDate = base.Columns["Date"];
                this.columnSubject = base.Columns["Subject"];
                this.columnAsupBrowseUrl = base.Columns["AsupBrowseUrl"];
                this.columnAsupFetchUrl = base.Columns["AsupFetchUrl"];
                this.columnMatchingPartnerAsupIdentifier = base.Columns["MatchingPartnerAsupIdentifier"];
            }
            private void InitClass() {
                this.columnAsupIdentifier = Add("AsupIdentifier", typeof(string));
                this.columnSYS_ID = Add("SYS_ID", typeof(string));
                this.columnDate = Add("Date", typeof(DateTime));
                this.columnSubject = Add("Subject", typeof(string));
                this.columnAsupBrowseUrl = Add("AsupBrowseUrl", typeof(string));
                this.columnAsupFetchUrl = Add("AsupFetchUrl", typeof(string));
                this.columnMatchingPartnerAsupIdentifier = Add("MatchingPartnerAsupIdentifier", typeof(string));
                this.Constraints.Add(new UniqueConstraint("FoundAsupKey", new DataColumn[] { this.columnAsupIdentifier }, true));
                this.columnAsupIdentifier.AllowDBNull = false;
                this.columnAsupIdentifier.Unique = true;
            }
            private DataColumn Add(string name, Type type) {
                var column = new DataColumn(name, type, null, MappingType.Element);
                base.Columns.Add(column);
                return column;
            }
            public FoundAsupRow NewFoundAsupRow() { return ((FoundAsupRow)(this.NewRow())); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new FoundAsupRow(builder); }
            protected override Type GetRowType() { return typeof(FoundAsupRow); }
        }

        public partial class AsupSectionDataTable : TypedTableBase<AsupSectionRow> {
            private DataColumn columnSectionIdentifier;
            private DataColumn columnAsupIdentifier;
            private DataColumn columnSection;
            private DataColumn columnContents;
            public AsupSectionDataTable() {
                this.TableName = "AsupSection";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            public DataColumn SectionIdentifierColumn { get { return this.columnSectionIdentifier; } }
            public DataColumn AsupIdentifierColumn { get { return this.columnAsupIdentifier; } }
            public DataColumn SectionColumn { get { return this.columnSection; } }
            public DataColumn ContentsColumn { get { return this.columnContents; } }
            public int Count { get { return this.Rows.Count; } }
            public AsupSectionRow this[int index] { get { return ((AsupSectionRow)(this.Rows[index])); } }
            public void AddAsupSectionRow(AsupSectionRow row) { this.Rows.Add(row); }
            public AsupSectionRow FindBySectionIdentifier(string SectionIdentifier) { return ((AsupSectionRow)(this.Rows.Find(new object[] { SectionIdentifier }))); }
            public override DataTable Clone() {
                AsupSectionDataTable cln = ((AsupSectionDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            protected override DataTable CreateInstance() { return new AsupSectionDataTable(); }
            internal void InitVars() {
                this.columnSectionIdentifier = base.Columns["SectionIdentifier"];
                this.columnAsupIdentifier = base.Columns["AsupIdentifier"];
                this.columnSection = base.Columns["Section"];
                this.columnContents = base.Columns["Contents"];
            }
            private void InitClass() {
                this.columnSectionIdentifier = new DataColumn("SectionIdentifier", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnSectionIdentifier);
                this.columnAsupIdentifier = new DataColumn("AsupIdentifier", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnAsupIdentifier);
                this.columnSection = new DataColumn("Section", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnSection);
                this.columnContents = new DataColumn("Contents", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnContents);
                this.Constraints.Add(new UniqueConstraint("AsupSectionKey", new DataColumn[] { this.columnSectionIdentifier }, true));
                this.columnSectionIdentifier.AllowDBNull = false;
                this.columnSectionIdentifier.Unique = true;
            }
            public AsupSectionRow NewAsupSectionRow() { return ((AsupSectionRow)(this.NewRow())); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new AsupSectionRow(builder); }
            protected override Type GetRowType() { return typeof(AsupSectionRow); }
        }

        public partial class SearchQueryRow : DataRow {
            private SearchQueryDataTable tableSearchQuery;
            internal SearchQueryRow(DataRowBuilder rb) : base(rb) { this.tableSearchQuery = ((SearchQueryDataTable)(this.Table)); }
            public string QueryString {
                get { return ((string)(this[this.tableSearchQuery.QueryStringColumn])); }
                set { this[this.tableSearchQuery.QueryStringColumn] = value; }
            }
            public FoundSystemRow[] GetFoundSystemRows() {
                return ((FoundSystemRow[])(base.GetChildRows(this.Table.ChildRelations["SearchQuery_FoundSystem"])));
            }
        }

        public partial class FoundSystemRow : DataRow {
            private FoundSystemDataTable tableFoundSystem;
            internal FoundSystemRow(DataRowBuilder rb) : base(rb) { this.tableFoundSystem = ((FoundSystemDataTable)(this.Table)); }
            private string GetString(DataColumn column) { return this.IsNull(column) ? null : ((string)(this[column])); }
            private void SetString(DataColumn column, string value) { this[column] = (object)value ?? DBNull.Value; }
            public string SYS_ID { get { return GetString(tableFoundSystem.SYS_IDColumn); } set { SetString(tableFoundSystem.SYS_IDColumn, value); } }
            public string QueryString { get { return GetString(tableFoundSystem.QueryStringColumn); } set { SetString(tableFoundSystem.QueryStringColumn, value); } }
            public string HostName { get { return GetString(tableFoundSystem.HostNameColumn); } set { SetString(tableFoundSystem.HostNameColumn, value); } }
            public string SerialNumber { get { return GetString(tableFoundSystem.SerialNumberColumn); } set { SetString(tableFoundSystem.SerialNumberColumn, value); } }
            public string Domain { get { return GetString(tableFoundSystem.DomainColumn); } set { SetString(tableFoundSystem.DomainColumn, value); } }
            public string TopDomain { get { return GetString(tableFoundSystem.TopDomainColumn); } set { SetString(tableFoundSystem.TopDomainColumn, value); } }
            public string SYSTEM_ID { get { return GetString(tableFoundSystem.SYSTEM_IDColumn); } set { SetString(tableFoundSystem.SYSTEM_IDColumn, value); } }
            public string Model { get { return GetString(tableFoundSystem.ModelColumn); } set { SetString(tableFoundSystem.ModelColumn, value); } }
            public string OS { get { return GetString(tableFoundSystem.OSColumn); } set { SetString(tableFoundSystem.OSColumn, value); } }
            public string Client { get { return GetString(tableFoundSystem.ClientColumn); } set { SetString(tableFoundSystem.ClientColumn, value); } }
            public string ImportResult { get { return GetString(tableFoundSystem.ImportResultColumn); } set { SetString(tableFoundSystem.ImportResultColumn, value); } }
            public string Source { get { return GetString(tableFoundSystem.SourceColumn); } set { SetString(tableFoundSystem.SourceColumn, value); } }
            public bool Selected {
                get { return ((bool)(this[this.tableFoundSystem.SelectedColumn])); }
                set { this[this.tableFoundSystem.SelectedColumn] = value; }
            }
            public bool Partner {
                get {
                    if (this.IsNull(tableFoundSystem.PartnerColumn)) throw new StrongTypingException("The value for column 'Partner' in table 'FoundSystem' is DBNull.", null);
                    return ((bool)(this[this.tableFoundSystem.PartnerColumn]));
                }
                set { this[this.tableFoundSystem.PartnerColumn] = value; }
            }
            public DateTime LastSeen {
                get {
                    if (this.IsNull(tableFoundSystem.LastSeenColumn)) throw new StrongTypingException("The value for column 'LastSeen' in table 'FoundSystem' is DBNull.", null);
                    return ((DateTime)(this[this.tableFoundSystem.LastSeenColumn]));
                }
                set { this[this.tableFoundSystem.LastSeenColumn] = value; }
            }
            public bool IsLastSeenNull() { return this.IsNull(this.tableFoundSystem.LastSeenColumn); }
            public bool IsPartnerNull() { return this.IsNull(this.tableFoundSystem.PartnerColumn); }
            public SearchQueryRow QueryRow {
                get { return ((SearchQueryRow)(this.GetParentRow(this.Table.ParentRelations["SearchQuery_FoundSystem"]))); }
                set { this.SetParentRow(value, this.Table.ParentRelations["SearchQuery_FoundSystem"]); }
            }
            public FoundAsupRow[] GetFoundAsupRows() {
                return ((FoundAsupRow[])(base.GetChildRows(this.Table.ChildRelations["FoundSystem_FoundAsup"])));
            }
        }

        public partial class FoundAsupRow : DataRow {
            private FoundAsupDataTable tableFoundAsup;
            internal FoundAsupRow(DataRowBuilder rb) : base(rb) { this.tableFoundAsup = ((FoundAsupDataTable)(this.Table)); }
            private string GetString(DataColumn column) { return this.IsNull(column) ? null : ((string)(this[column])); }
            private void SetString(DataColumn column, string value) { this[column] = (object)value ?? DBNull.Value; }
            public string AsupIdentifier { get { return GetString(tableFoundAsup.AsupIdentifierColumn); } set { SetString(tableFoundAsup.AsupIdentifierColumn, value); } }
            public string SYS_ID { get { return GetString(tableFoundAsup.SYS_IDColumn); } set { SetString(tableFoundAsup.SYS_IDColumn, value); } }
            public string Subject { get { return GetString(tableFoundAsup.SubjectColumn); } set { SetString(tableFoundAsup.SubjectColumn, value); } }
            public string AsupBrowseUrl { get { return GetString(tableFoundAsup.AsupBrowseUrlColumn); } set { SetString(tableFoundAsup.AsupBrowseUrlColumn, value); } }
            public string AsupFetchUrl { get { return GetString(tableFoundAsup.AsupFetchUrlColumn); } set { SetString(tableFoundAsup.AsupFetchUrlColumn, value); } }
            public string MatchingPartnerAsupIdentifier { get { return GetString(tableFoundAsup.MatchingPartnerAsupIdentifierColumn); } set { SetString(tableFoundAsup.MatchingPartnerAsupIdentifierColumn, value); } }
            public DateTime Date {
                get {
                    if (this.IsNull(tableFoundAsup.DateColumn)) throw new StrongTypingException("The value for column 'Date' in table 'FoundAsup' is DBNull.", null);
                    return ((DateTime)(this[this.tableFoundAsup.DateColumn]));
                }
                set { this[this.tableFoundAsup.DateColumn] = value; }
            }
            public bool IsDateNull() { return this.IsNull(this.tableFoundAsup.DateColumn); }
            public FoundSystemRow FoundSystemRow {
                get { return ((FoundSystemRow)(this.GetParentRow(this.Table.ParentRelations["FoundSystem_FoundAsup"]))); }
                set { this.SetParentRow(value, this.Table.ParentRelations["FoundSystem_FoundAsup"]); }
            }
            public AsupSectionRow[] GetAsupSectionRows() {
                return ((AsupSectionRow[])(base.GetChildRows(this.Table.ChildRelations["FoundAsup_AsupSection"])));
            }
        }

        public partial class AsupSectionRow : DataRow {
            private AsupSectionDataTable tableAsupSection;
            internal AsupSectionRow(DataRowBuilder rb) : base(rb) { this.tableAsupSection = ((AsupSectionDataTable)(this.Table)); }
            private string GetString(DataColumn column) { return this.IsNull(column) ? null : ((string)(this[column])); }
            private void SetString(DataColumn column, string value) { this[column] = (object)value ?? DBNull.Value; }
            public string SectionIdentifier { get { return GetString(tableAsupSection.SectionIdentifierColumn); } set { SetString(tableAsupSection.SectionIdentifierColumn, value); } }
            public string AsupIdentifier { get { return GetString(tableAsupSection.AsupIdentifierColumn); } set { SetString(tableAsupSection.AsupIdentifierColumn, value); } }
            public string Section { get { return GetString(tableAsupSection.SectionColumn); } set { SetString(tableAsupSection.SectionColumn, value); } }
            public string Contents { get { return GetString(tableAsupSection.ContentsColumn); } set { SetString(tableAsupSection.ContentsColumn, value); } }
            public bool IsContentsNull() { return this.IsNull(this.tableAsupSection.ContentsColumn); }
            public FoundAsupRow FoundAsupRow {
                get { return ((FoundAsupRow)(this.GetParentRow(this.Table.ParentRelations["FoundAsup_AsupSection"]))); }
                set { this.SetParentRow(value, this.Table.ParentRelations["FoundAsup_AsupSection"]); }
            }
        }
    }
}
