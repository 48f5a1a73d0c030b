#pragma warning disable 1591

namespace GaldaLor.Synergy.Model.Translation.SDS4ToSDS5 {
    
    
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    [global::System.Serializable()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.ComponentModel.ToolboxItem(true)]
    [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedDataSetSchema")]
    [global::System.Xml.Serialization.XmlRootAttribute("FilerDataSet")]
    [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.DataSet")]
    public partial class FilerDataSet : global::System.Data.DataSet
    {
    	/// <summary>
        ///Represents the strongly named DataTable class.
        ///</summary>
    	[global::System.Serializable()]
        [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
        public partial class FlexVolDataTable : global::System.Data.TypedTableBase<FlexVolRow>
        {
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public event FlexVolRowChangeEventHandler FlexVolRowDeleted;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public void AddFlexVolRow(FlexVolRow row) {
                this.Rows.Add(row);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public FlexVolRow AddFlexVolRow(FilerRow parentFilerRowByFK_Filer_FlexVol, string VolumeID, string Name, AggregateRow parentAggregateRowByFK_Aggregate_FlexVol, long Size, string Unit, double SnapReserve, bool AutoSize, System.UInt64 UsableSpace, string VolumePreset, string SecurityStyle, string CIFSShare, MultiStoreRow parentMultiStoreRowByMultiStore_FlexVol, bool SIS, string SIS_Schedule, System.UInt64 SpaceAllocated, System.UInt16 WeeklySnapshots, System.UInt16 NightlySnapshots, System.UInt16 HourlySnapshots, string HourlySchedule, double FractionalReserve, bool SnapshotAutoDelete, bool VolumeAutoGrow, string TryFirst, string VolumeAutoGrowIncrement, string VolumeAutoGrowIncrementUnit, string VolumeAutoGrowMax, string VolumeAutoGrowMaxUnit, bool RootVolume, bool ExistingObject, bool VSMDestination, long SizeOfContents, string expController, string expAggregate, string expSize, string expUsableSize, int expSnapReserve, bool NoATimeUpdate, short TargetFreeSpace, string DeleteOrder, string Commitment, string Trigger, string Guarantee, bool NoSnap, bool NoSnapDir, bool CreateUcode, bool ConvertUcode, bool NVFail, string DeferDelete, string Prefix, string DestroyList) {
                FlexVolRow rowFlexVolRow = ((FlexVolRow)(this.NewRow()));
                object[] columnValuesArray = new object[] {
                        null,
                        null,
                        VolumeID,
                        Name,
                        null,
                        Size,
                        Unit,
                        SnapReserve,
                        AutoSize,
                        UsableSpace,
                        VolumePreset,
                        SecurityStyle,
                        CIFSShare,
                        null,
                        SIS,
                        SIS_Schedule,
                        SpaceAllocated,
                        WeeklySnapshots,
                        NightlySnapshots,
                        HourlySnapshots,
                        HourlySchedule,
                        FractionalReserve,
                        SnapshotAutoDelete,
                        VolumeAutoGrow,
                        TryFirst,
                        VolumeAutoGrowIncrement,
                        VolumeAutoGrowIncrementUnit,
                        VolumeAutoGrowMax,
                        VolumeAutoGrowMaxUnit,
                        RootVolume,
                        ExistingObject,
                        VSMDestination,
                        SizeOfContents,
                        expController,
                        expAggregate,
                        expSize,
                        expUsableSize,
                        expSnapReserve,
                        NoATimeUpdate,
                        TargetFreeSpace,
                        DeleteOrder,
                        Commitment,
                        Trigger,
                        Guarantee,
                        NoSnap,
                        NoSnapDir,
                        CreateUcode,
                        ConvertUcode,
                        NVFail,
                        DeferDelete,
                        Prefix,
                        DestroyList};
                if ((parentFilerRowByFK_Filer_FlexVol
                            != null)) {
                    columnValuesArray[1] = parentFilerRowByFK_Filer_FlexVol[0];
                }
                if ((parentAggregateRowByFK_Aggregate_FlexVol
                            != null)) {
                    columnValuesArray[4] = parentAggregateRowByFK_Aggregate_FlexVol[0];
                }
                if ((parentMultiStoreRowByMultiStore_FlexVol
                            != null)) {
                    columnValuesArray[13] = parentMultiStoreRowByMultiStore_FlexVol[0];
                }
                rowFlexVolRow.ItemArray = columnValuesArray;
                this.Rows.Add(rowFlexVolRow);
                return rowFlexVolRow;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public FlexVolRow AddFlexVolRow(FilerRow parentFilerRowByFK_Filer_FlexVol, string VolumeID, string Name, AggregateRow parentAggregateRowByFK_Aggregate_FlexVol, long Size, string Unit, double SnapReserve, bool AutoSize, System.UInt64 UsableSpace, string VolumePreset, string SecurityStyle, string CIFSShare, MultiStoreRow parentMultiStoreRowByMultiStore_FlexVol, bool SIS, string SIS_Schedule, System.UInt64 SpaceAllocated, System.UInt16 WeeklySnapshots, System.UInt16 NightlySnapshots, System.UInt16 HourlySnapshots, string HourlySchedule, double FractionalReserve, bool SnapshotAutoDelete, bool VolumeAutoGrow, string TryFirst, string VolumeAutoGrowIncrement, string VolumeAutoGrowIncrementUnit, string VolumeAutoGrowMax, string VolumeAutoGrowMaxUnit, bool RootVolume, bool ExistingObject, bool VSMDestination, long SizeOfContents, bool NoATimeUpdate, short TargetFreeSpace, string DeleteOrder, string Commitment, string Trigger, string Guarantee, bool NoSnap, bool NoSnapDir, bool CreateUcode, bool ConvertUcode, bool NVFail, string DeferDelete, string Prefix, string DestroyList) {
                FlexVolRow rowFlexVolRow = ((FlexVolRow)(this.NewRow()));
                object[] columnValuesArray = new object[] {
                        null,
                        null,
                        VolumeID,
                        Name,
                        null,
                        Size,
                        Unit,
                        SnapReserve,
                        AutoSize,
                        UsableSpace,
                        VolumePreset,
                        SecurityStyle,
                        CIFSShare,
                        null,
                        SIS,
                        SIS_Schedule,
                        SpaceAllocated,
                        WeeklySnapshots,
                        NightlySnapshots,
                        HourlySnapshots,
                        HourlySchedule,
                        FractionalReserve,
                        SnapshotAutoDelete,
                        VolumeAutoGrow,
                        TryFirst,
                        VolumeAutoGrowIncrement,
                        VolumeAutoGrowIncrementUnit,
                        VolumeAutoGrowMax,
                        VolumeAutoGrowMaxUnit,
                        RootVolume,
                        ExistingObject,
                        VSMDestination,
                        SizeOfContents,
                        null,
                        null,
                        null,
                        null,
                        null,
                        NoATimeUpdate,
                        TargetFreeSpace,
                        DeleteOrder,
                        Commitment,
                        Trigger,
                        Guarantee,
                        NoSnap,
                        NoSnapDir,
                        CreateUcode,
                        ConvertUcode,
                        NVFail,
                        DeferDelete,
                        Prefix,
                        DestroyList};
                if ((parentFilerRowByFK_Filer_FlexVol
                            != null)) {
                    columnValuesArray[1] = parentFilerRowByFK_Filer_FlexVol[0];
                }
                if ((parentAggregateRowByFK_Aggregate_FlexVol
                            != null)) {
                    columnValuesArray[4] = parentAggregateRowByFK_Aggregate_FlexVol[0];
                }
                if ((parentMultiStoreRowByMultiStore_FlexVol
                            != null)) {
                    columnValuesArray[13] = parentMultiStoreRowByMultiStore_FlexVol[0];
                }
                rowFlexVolRow.ItemArray = columnValuesArray;
                this.Rows.Add(rowFlexVolRow);
                return rowFlexVolRow;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public FlexVolRow FindByFlexVolID(int FlexVolID) {
                return ((FlexVolRow)(this.Rows.Find(new object[] {
                            FlexVolID})));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public override global::System.Data.DataTable Clone() {
                FlexVolDataTable cln = ((FlexVolDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            protected override global::System.Data.DataTable CreateInstance() {
                return new FlexVolDataTable();
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            internal void InitVars() {
                this.columnFlexVolID = base.Columns["FlexVolID"];
                this.columnFilerID = base.Columns["FilerID"];
                this.columnVolumeID = base.Columns["VolumeID"];
                this.columnName = base.Columns["Name"];
                this.columnAggregateID = base.Columns["AggregateID"];
                this.columnSize = base.Columns["Size"];
                this.columnUnit = base.Columns["Unit"];
                this.columnSnapReserve = base.Columns["SnapReserve"];
                this.columnAutoSize = base.Columns["AutoSize"];
                this.columnUsableSpace = base.Columns["UsableSpace"];
                this.columnVolumePreset = base.Columns["VolumePreset"];
                this.columnSecurityStyle = base.Columns["SecurityStyle"];
                this.columnCIFSShare = base.Columns["CIFSShare"];
                this.columnvFilerID = base.Columns["vFilerID"];
                this.columnSIS = base.Columns["SIS"];
                this.columnSIS_Schedule = base.Columns["SIS_Schedule"];
                this.columnSpaceAllocated = base.Columns["SpaceAllocated"];
                this.columnWeeklySnapshots = base.Columns["WeeklySnapshots"];
                this.columnNightlySnapshots = base.Columns["NightlySnapshots"];
                this.columnHourlySnapshots = base.Columns["HourlySnapshots"];
                this.columnHourlySchedule = base.Columns["HourlySchedule"];
                this.columnFractionalReserve = base.Columns["FractionalReserve"];
                this.columnSnapshotAutoDelete = base.Columns["SnapshotAutoDelete"];
                this.columnVolumeAutoGrow = base.Columns["VolumeAutoGrow"];
                this.columnTryFirst = base.Columns["TryFirst"];
                this.columnVolumeAutoGrowIncrement = base.Columns["VolumeAutoGrowIncrement"];
                this.columnVolumeAutoGrowIncrementUnit = base.Columns["VolumeAutoGrowIncrementUnit"];
                this.columnVolumeAutoGrowMax = base.Columns["VolumeAutoGrowMax"];
                this.columnVolumeAutoGrowMaxUnit = base.Columns["VolumeAutoGrowMaxUnit"];
                this.columnRootVolume = base.Columns["RootVolume"];
                this.columnExistingObject = base.Columns["ExistingObject"];
                this.columnVSMDestination = base.Columns["VSMDestination"];
                this.columnSizeOfContents = base.Columns["SizeOfContents"];
                this.columnexpController = base.Columns["expController"];
                this.columnexpAggregate = base.Columns["expAggregate"];
                this.columnexpSize = base.Columns["expSize"];
                this.columnexpUsableSize = base.Columns["expUsableSize"];
                this.columnexpSnapReserve = base.Columns["expSnapReserve"];
                this.columnNoATimeUpdate = base.Columns["NoATimeUpdate"];
                this.columnTargetFreeSpace = base.Columns["TargetFreeSpace"];
                this.columnDeleteOrder = base.Columns["DeleteOrder"];
                this.columnCommitment = base.Columns["Commitment"];
                this.columnTrigger = base.Columns["Trigger"];
                this.columnGuarantee = base.Columns["Guarantee"];
                this.columnNoSnap = base.Columns["NoSnap"];
                this.columnNoSnapDir = base.Columns["NoSnapDir"];
                this.columnCreateUcode = base.Columns["CreateUcode"];
                this.columnConvertUcode = base.Columns["ConvertUcode"];
                this.columnNVFail = base.Columns["NVFail"];
                this.columnDeferDelete = base.Columns["DeferDelete"];
                this.columnPrefix = base.Columns["Prefix"];
                this.columnDestroyList = base.Columns["DestroyList"];
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            private void InitClass() {
                this.columnFlexVolID = new global::System.Data.DataColumn("FlexVolID", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnFlexVolID);
                this.columnFilerID = new global::System.Data.DataColumn("FilerID", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnFilerID);
                this.columnVolumeID = new global::System.Data.DataColumn("VolumeID", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnVolumeID);
                this.columnName = new global::System.Data.DataColumn("Name", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnName);
                this.columnAggregateID = new global::System.Data.DataColumn("AggregateID", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAggregateID);
                this.columnSize = new global::System.Data.DataColumn("Size", typeof(long), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSize);
                this.columnUnit = new global::System.Data.DataColumn("Unit", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnUnit);
                this.columnSnapReserve = new global::System.Data.DataColumn("SnapReserve", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSnapReserve);
                this.columnAutoSize = new global::System.Data.DataColumn("AutoSize", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAutoSize);
                this.columnUsableSpace = new global::System.Data.DataColumn("UsableSpace", typeof(ulong), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnUsableSpace);
                this.columnVolumePreset = new global::System.Data.DataColumn("VolumePreset", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnVolumePreset);
                this.columnSecurityStyle = new global::System.Data.DataColumn("SecurityStyle", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSecurityStyle);
                this.columnCIFSShare = new global::System.Data.DataColumn("CIFSShare", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCIFSShare);
                this.columnvFilerID = new global::System.Data.DataColumn("vFilerID", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnvFilerID);
                this.columnSIS = new global::System.Data.DataColumn("SIS", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSIS);
                this.columnSIS_Schedule = new global::System.Data.DataColumn("SIS_Schedule", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSIS_Schedule);
                this.columnSpaceAllocated = new global::System.Data.DataColumn("SpaceAllocated", typeof(ulong), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSpaceAllocated);
                this.columnWeeklySnapshots = new global::System.Data.DataColumn("WeeklySnapshots", typeof(ushort), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnWeeklySnapshots);
                this.columnNightlySnapshots = new global::System.Data.DataColumn("NightlySnapshots", typeof(ushort), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnNightlySnapshots);
                this.columnHourlySnapshots = new global::System.Data.DataColumn("HourlySnapshots", typeof(ushort), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnHourlySnapshots);
                this.columnHourlySchedule = new global::System.Data.DataColumn("HourlySchedule", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnHourlySchedule);
                this.columnFractionalReserve = new global::System.Data.DataColumn("FractionalReserve", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnFractionalReserve);
                this.columnSnapshotAutoDelete = new global::System.Data.DataColumn("SnapshotAutoDelete", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSnapshotAutoDelete);
                this.columnVolumeAutoGrow = new global::System.Data.DataColumn("VolumeAutoGrow", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnVolumeAutoGrow);
                this.columnTryFirst = new global::System.Data.DataColumn("TryFirst", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTryFirst);
                this.columnVolumeAutoGrowIncrement = new global::System.Data.DataColumn("VolumeAutoGrowIncrement", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnVolumeAutoGrowIncrement);
                this.columnVolumeAutoGrowIncrementUnit = new global::System.Data.DataColumn("VolumeAutoGrowIncrementUnit", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnVolumeAutoGrowIncrementUnit);
                this.columnVolumeAutoGrowMax = new global::System.Data.DataColumn("VolumeAutoGrowMax", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnVolumeAutoGrowMax);
                this.columnVolumeAutoGrowMaxUnit = new global::System.Data.DataColumn("VolumeAutoGrowMaxUnit", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnVolumeAutoGrowMaxUnit);
                this.columnRootVolume = new global::System.Data.DataColumn("RootVolume", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRootVolume);
                this.columnExistingObject = new global::System.Data.DataColumn("ExistingObject", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnExistingObject);
                this.columnVSMDestination = new global::System.Data.DataColumn("VSMDestination", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnVSMDestination);
                this.columnSizeOfContents = new global::System.Data.DataColumn("SizeOfContents", typeof(long), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSizeOfContents);
                this.columnexpController = new global::System.Data.DataColumn("expController", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnexpController);
                this.columnexpAggregate = new global::System.Data.DataColumn("expAggregate", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnexpAggregate);
                this.columnexpSize = new global::System.Data.DataColumn("expSize", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnexpSize);
                this.columnexpUsableSize = new global::System.Data.DataColumn("expUsableSize", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnexpUsableSize);
                this.columnexpSnapReserve = new global::System.Data.DataColumn("expSnapReserve", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnexpSnapReserve);
                this.columnNoATimeUpdate = new global::System.Data.DataColumn("NoATimeUpdate", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnNoATimeUpdate);
                this.columnTargetFreeSpace = new global::System.Data.DataColumn("TargetFreeSpace", typeof(short), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTargetFreeSpace);
                this.columnDeleteOrder = new global::System.Data.DataColumn("DeleteOrder", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDeleteOrder);
                this.columnCommitment = new global::System.Data.DataColumn("Commitment", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCommitment);
                this.columnTrigger = new global::System.Data.DataColumn("Trigger", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTrigger);
                this.columnGuarantee = new global::System.Data.DataColumn("Guarantee", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnGuarantee);
                this.columnNoSnap = new global::System.Data.DataColumn("NoSnap", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnNoSnap);
                this.columnNoSnapDir = new global::System.Data.DataColumn("NoSnapDir", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnNoSnapDir);
                this.columnCreateUcode = new global::System.Data.DataColumn("CreateUcode", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCreateUcode);
                this.columnConvertUcode = new global::System.Data.DataColumn("ConvertUcode", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnConvertUcode);
                this.columnNVFail = new global::System.Data.DataColumn("NVFail", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnNVFail);
                this.columnDeferDelete = new global::System.Data.DataColumn("DeferDelete", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDeferDelete);
                this.columnPrefix = new global::System.Data.DataColumn("Prefix", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPrefix);
                this.columnDestroyList = new global::System.Data.DataColumn("DestroyList", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDestroyList);
                this.Constraints.Add(new global::System.Data.UniqueConstraint("Constraint1", new global::System.Data.DataColumn[] {
                                this.columnFlexVolID}, true));
                this.Constraints.Add(new global::System.Data.UniqueConstraint("FlexVolKey1", new global::System.Data.DataColumn[] {
                                this.columnFilerID,
                                this.columnName}, false));
                this.columnFlexVolID.AutoIncrement = true;
                this.columnFlexVolID.AllowDBNull = false;
                this.columnFlexVolID.Unique = true;
                this.columnName.AllowDBNull = false;
                this.columnSize.DefaultValue = ((long)(0));
                this.columnUnit.DefaultValue = "GB";
                this.columnSnapReserve.DefaultValue = ((double)(0.2));
                this.columnAutoSize.DefaultValue = ((bool)(true));
                this.columnVolumePreset.DefaultValue = "Manual";
                this.columnSIS.DefaultValue = ((bool)(false));
                this.columnWeeklySnapshots.DefaultValue = ((ushort)(0));
                this.columnNightlySnapshots.DefaultValue = ((ushort)(2));
                this.columnHourlySnapshots.DefaultValue = ((ushort)(6));
                this.columnHourlySchedule.DefaultValue = "8,12,16,20";
                this.columnFractionalReserve.DefaultValue = ((double)(100));
                this.columnSnapshotAutoDelete.DefaultValue = ((bool)(false));
                this.columnVolumeAutoGrow.DefaultValue = ((bool)(false));
                this.columnVolumeAutoGrowIncrementUnit.DefaultValue = "GB";
                this.columnVolumeAutoGrowMaxUnit.DefaultValue = "GB";
                this.columnRootVolume.DefaultValue = ((bool)(false));
                this.columnExistingObject.DefaultValue = ((bool)(false));
                this.columnVSMDestination.DefaultValue = ((bool)(false));
                this.columnSizeOfContents.ReadOnly = true;
                this.columnSizeOfContents.DefaultValue = ((long)(0));
                this.columnexpController.ReadOnly = true;
                this.columnexpAggregate.ReadOnly = true;
                this.columnexpSize.ReadOnly = true;
                this.columnexpUsableSize.ReadOnly = true;
                this.columnexpSnapReserve.ReadOnly = true;
                this.columnexpSnapReserve.DefaultValue = ((int)(0));
                this.columnNoATimeUpdate.DefaultValue = ((bool)(false));
                this.columnTargetFreeSpace.DefaultValue = ((short)(20));
                this.columnGuarantee.DefaultValue = "volume";
                this.columnNoSnap.DefaultValue = ((bool)(false));
                this.columnNoSnapDir.DefaultValue = ((bool)(false));
                this.columnCreateUcode.DefaultValue = ((bool)(false));
                this.columnConvertUcode.DefaultValue = ((bool)(false));
                this.columnNVFail.DefaultValue = ((bool)(false));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public FlexVolRow NewFlexVolRow() {
                return ((FlexVolRow)(this.NewRow()));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new FlexVolRow(builder);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            protected override global::System.Type GetRowType() {
                return typeof(FlexVolRow);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            private void InitExpressions() {
                this.expControllerColumn.Expression = "Parent(FK_Filer_Flexvol).Hostname";
                this.expAggregateColumn.Expression = "Parent(FK_Aggregate_Flexvol).name";
                this.expSizeColumn.Expression = "Size + \' \' + Unit";
                this.expUsableSizeColumn.Expression = "Size * (1-SnapReserve) + \' \' + Unit";
                this.expSnapReserveColumn.Expression = "SnapReserve*100";
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.FlexVolRowChanged != null)) {
                    this.FlexVolRowChanged(this, new FlexVolRowChangeEvent(((FlexVolRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.FlexVolRowChanging != null)) {
                    this.FlexVolRowChanging(this, new FlexVolRowChangeEvent(((FlexVolRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.FlexVolRowDeleted != null)) {
                    this.FlexVolRowDeleted(this, new FlexVolRowChangeEvent(((FlexVolRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.FlexVolRowDeleting != null)) {
                    this.FlexVolRowDeleting(this, new FlexVolRowChangeEvent(((FlexVolRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public void RemoveFlexVolRow(FlexVolRow row) {
                this.Rows.Remove(row);
            }
        }
    }
}

#pragma warning restore 1591
