// The other half of the FlexVol table of FilerDataSet.FlexVolTable.Designer.cs: its column fields and
// properties, constructors, events and row.
namespace GaldaLor.Synergy.Model.Translation.SDS4ToSDS5 {
    using System.Data;

    public partial class FilerDataSet {
        public partial class FlexVolDataTable {
            /// <summary>
            /// Column fields of the FlexVol table. The nine ...Column properties below return some
            /// of these fields. FlexVolRow does not use these fields: it reads each column by name
            /// through Get and IsNull, so a column name change must be made in both places.
            /// </summary>
            private DataColumn columnFlexVolID;
            private DataColumn columnFilerID;
            private DataColumn columnVolumeID;
            private DataColumn columnName;
            private DataColumn columnAggregateID;
            private DataColumn columnSize;
            private DataColumn columnUnit;
            private DataColumn columnSnapReserve;
            private DataColumn columnAutoSize;
            private DataColumn columnUsableSpace;
            private DataColumn columnVolumePreset;
            private DataColumn columnSecurityStyle;
            private DataColumn columnCIFSShare;
            private DataColumn columnvFilerID;
            private DataColumn columnSIS;
            private DataColumn columnSIS_Schedule;
            private DataColumn columnSpaceAllocated;
            private DataColumn columnWeeklySnapshots;
            private DataColumn columnNightlySnapshots;
            private DataColumn columnHourlySnapshots;
            private DataColumn columnHourlySchedule;
            private DataColumn columnFractionalReserve;
            private DataColumn columnSnapshotAutoDelete;
            private DataColumn columnVolumeAutoGrow;
            private DataColumn columnTryFirst;
            private DataColumn columnVolumeAutoGrowIncrement;
            private DataColumn columnVolumeAutoGrowIncrementUnit;
            private DataColumn columnVolumeAutoGrowMax;
            private DataColumn columnVolumeAutoGrowMaxUnit;
            private DataColumn columnRootVolume;
            private DataColumn columnExistingObject;
            private DataColumn columnVSMDestination;
            private DataColumn columnSizeOfContents;
            private DataColumn columnexpController;
            private DataColumn columnexpAggregate;
            private DataColumn columnexpSize;
            private DataColumn columnexpUsableSize;
            private DataColumn columnexpSnapReserve;
            private DataColumn columnNoATimeUpdate;
            private DataColumn columnTargetFreeSpace;
            private DataColumn columnDeleteOrder;
            private DataColumn columnCommitment;
            private DataColumn columnTrigger;
            private DataColumn columnGuarantee;
            private DataColumn columnNoSnap;
            private DataColumn columnNoSnapDir;
            private DataColumn columnCreateUcode;
            private DataColumn columnConvertUcode;
            private DataColumn columnNVFail;
            private DataColumn columnDeferDelete;
            private DataColumn columnPrefix;
            private DataColumn columnDestroyList;

            /// <summary>
            /// Passes false, so no expressions are set while the table is built alone. Inside a
            /// FilerDataSet, the set's InitExpressions later calls InitRelationExpressions to set
            /// them.
            /// </summary>
            public FlexVolDataTable() : this(false) {
            }

            /// <summary>
            /// BeginInit and EndInit bracket InitClass and, when asked, InitExpressions, so the
            /// table is set up as one initialization. Only the true path sets expressions here. The
            /// public constructor never takes that path.
            /// </summary>
            internal FlexVolDataTable(bool initExpressions) {
                this.TableName = "FlexVol";
                this.BeginInit();
                this.InitClass();
                if (initExpressions) {
                    this.InitExpressions();
                }
                this.EndInit();
            }

            /// <summary>
            /// The data set sets the expressions once the relations they name exist.
            /// </summary>
            internal void InitRelationExpressions() {
                // FilerDataSet.InitExpressions calls this first, before it sets the LUN, NFSExport
                // and CIFSShare expression columns.
                this.InitExpressions();
            }

            /// <summary>
            /// Typed row events whose handlers receive the FlexVolRow and the DataRowAction wrapped
            /// in a FlexVolRowChangeEvent.
            /// </summary>
            public event FlexVolRowChangeEventHandler FlexVolRowChanging;
            public event FlexVolRowChangeEventHandler FlexVolRowChanged;
            public event FlexVolRowChangeEventHandler FlexVolRowDeleting;

            /// <summary>
            /// Each property returns its field directly, with no Columns[name] lookup. Other tables
            /// use a lookup for the same job.
            /// </summary>
            public DataColumn FlexVolIDColumn { get { return this.columnFlexVolID; } }
            public DataColumn FilerIDColumn { get { return this.columnFilerID; } }
            public DataColumn AggregateIDColumn { get { return this.columnAggregateID; } }
            public DataColumn vFilerIDColumn { get { return this.columnvFilerID; } }
            public DataColumn expControllerColumn { get { return this.columnexpController; } }
            public DataColumn expAggregateColumn { get { return this.columnexpAggregate; } }
            public DataColumn expSizeColumn { get { return this.columnexpSize; } }
            public DataColumn expUsableSizeColumn { get { return this.columnexpUsableSize; } }
            public DataColumn expSnapReserveColumn { get { return this.columnexpSnapReserve; } }
        }

        /// <summary>
        /// Handler shape for the three FlexVol row events: sender plus the typed event object.
        /// </summary>
        public delegate void FlexVolRowChangeEventHandler(object sender, FlexVolRowChangeEvent e);

        /// <summary>
        /// Pairs the typed row with its DataRowAction. Both are set once in the constructor and
        /// have private setters, so handlers can read them but not replace them.
        /// </summary>
        public class FlexVolRowChangeEvent : System.EventArgs {
            public FlexVolRowChangeEvent(FlexVolRow row, DataRowAction action) {
                this.Row = row;
                this.Action = action;
            }

            public FlexVolRow Row { get; private set; }
            public DataRowAction Action { get; private set; }
        }

        public partial class FlexVolRow : FilerDataSetRow {
            /// <summary>
            /// Internal, so code outside the assembly cannot build a FlexVolRow directly. Rows come
            /// through a DataRowBuilder that the table supplies.
            /// </summary>
            internal FlexVolRow(DataRowBuilder rb) : base(rb) {
            }

            /// <summary>
            /// Get&lt;string&gt; turns a DBNull Name into null. Get&lt;long&gt; on a DBNull Size
            /// throws StrongTypingException, because long has no null. The cast also unboxes, so
            /// the stored value must already be a long; a boxed int in Size would throw
            /// InvalidCastException.
            /// </summary>
            public string Name { get { return this.Get<string>("Name"); } }
            public long Size { get { return this.Get<long>("Size"); } }
            public string Unit { get { return this.Get<string>("Unit"); } }
            public double SnapReserve { get { return this.Get<double>("SnapReserve"); } }
            /// <summary>
            /// ushort getters throw on DBNull. Call IsWeeklySnapshotsNull and its siblings first
            /// when a count may be missing.
            /// </summary>
            public ushort WeeklySnapshots { get { return this.Get<ushort>("WeeklySnapshots"); } }
            public ushort NightlySnapshots { get { return this.Get<ushort>("NightlySnapshots"); } }
            public ushort HourlySnapshots { get { return this.Get<ushort>("HourlySnapshots"); } }
            public string HourlySchedule { get { return this.Get<string>("HourlySchedule"); } }
            public double FractionalReserve { get { return this.Get<double>("FractionalReserve"); } }
            /// <summary>
            /// SnapshotAutoDelete and VolumeAutoGrow are bool with no Is...Null companion, so a
            /// DBNull in either throws here.
            /// </summary>
            public bool SnapshotAutoDelete { get { return this.Get<bool>("SnapshotAutoDelete"); } }
            public bool VolumeAutoGrow { get { return this.Get<bool>("VolumeAutoGrow"); } }
            public string TryFirst { get { return this.Get<string>("TryFirst"); } }
            public string VolumeAutoGrowIncrement { get { return this.Get<string>("VolumeAutoGrowIncrement"); } }
            public string VolumeAutoGrowIncrementUnit { get { return this.Get<string>("VolumeAutoGrowIncrementUnit"); } }
            public string VolumeAutoGrowMax { get { return this.Get<string>("VolumeAutoGrowMax"); } }
            public string VolumeAutoGrowMaxUnit { get { return this.Get<string>("VolumeAutoGrowMaxUnit"); } }
            public short TargetFreeSpace { get { return this.Get<short>("TargetFreeSpace"); } }
            public string DeleteOrder { get { return this.Get<string>("DeleteOrder"); } }
            public string Commitment { get { return this.Get<string>("Commitment"); } }
            public string Trigger { get { return this.Get<string>("Trigger"); } }
            public string DeferDelete { get { return this.Get<string>("DeferDelete"); } }
            public string DestroyList { get { return this.Get<string>("DestroyList"); } }
            /// <summary>
            /// Null checks go through DataRow.IsNull by column name. Size, SnapshotAutoDelete and
            /// VolumeAutoGrow have no check among these. String columns such as Name read as null
            /// anyway.
            /// </summary>
            public bool IsSnapReserveNull() { return this.IsNull("SnapReserve"); }
            public bool IsWeeklySnapshotsNull() { return this.IsNull("WeeklySnapshots"); }
            public bool IsNightlySnapshotsNull() { return this.IsNull("NightlySnapshots"); }
            public bool IsHourlySnapshotsNull() { return this.IsNull("HourlySnapshots"); }
            public bool IsHourlyScheduleNull() { return this.IsNull("HourlySchedule"); }
            public bool IsFractionalReserveNull() { return this.IsNull("FractionalReserve"); }
            public bool IsTryFirstNull() { return this.IsNull("TryFirst"); }
            public bool IsVolumeAutoGrowIncrementNull() { return this.IsNull("VolumeAutoGrowIncrement"); }
            public bool IsVolumeAutoGrowMaxNull() { return this.IsNull("VolumeAutoGrowMax"); }
            public bool IsTargetFreeSpaceNull() { return this.IsNull("TargetFreeSpace"); }
            public bool IsDeleteOrderNull() { return this.IsNull("DeleteOrder"); }
            public bool IsCommitmentNull() { return this.IsNull("Commitment"); }
            public bool IsTriggerNull() { return this.IsNull("Trigger"); }
            public bool IsDeferDeleteNull() { return this.IsNull("DeferDelete"); }
            public bool IsDestroyListNull() { return this.IsNull("DestroyList"); }
            /// <summary>
            /// Child LUN rows through FK_FlexVol_LUN, or an empty array when the volume has no
            /// LUNs. The Cast inside ChildRows needs the LUN table to create LUNRow objects, which
            /// its NewRowFromBuilder does. The same relation drives the LUN expFlexVol expression.
            /// </summary>
            public LUNRow[] GetLUNRows() { return this.ChildRows<LUNRow>("FK_FlexVol_LUN"); }
        }
    }
}
