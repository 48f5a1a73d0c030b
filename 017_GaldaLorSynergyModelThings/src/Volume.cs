/*
 * Models one storage volume in a scenario. It keeps the volume's settings in option dictionaries
 * and reaches its child objects (LUNs, qtrees, exports, shares, replication relationships) through
 * indexes that a registry supplies in DeclareIndexes. Those index fields and the content cache are
 * NonSerialized, so after formatter deserialization OnDeserialized fills in null dictionaries and
 * renames the autosize keys. The indexes must be declared again before any collection property is
 * read. JSON saving nests qtrees and qtree-less LUNs under the volume, and loading builds those
 * children already pointing back at this volume. Delete empties the child collections through the
 * same indexes before the volume detaches itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using GaldaLor.Synergy.Model.Things.Interfaces;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Core.ModelSupport.Json;
using static GaldaLor.Synergy.Core.ModelSupport.Json.AutoJson;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Model.Things.Json.Converters;
using System.ComponentModel;
using GaldaLor.Synergy.CommonMath;

namespace GaldaLor.Synergy.Model.Things
{
    /// <summary>
    /// Volume is the root of its relative paths: its RelativePath is its Name and PathParent is
    /// null. It also serves as a volume-level endpoint for snapshot replication relationships.
    /// </summary>
    [Serializable]
    public class Volume : BelongsToScenario, IWantToRegisterIndexes, ICanBeRootStorage, ITerminateSnapshotReplicationRelationship, IHavePath, IContainObjectsWithRelativePaths, IComparable
    {
        /// <summary>
        /// Each Lazy index field is assigned only in DeclareIndexes. It is therefore null after
        /// construction and after deserialization, and reading the matching property before the
        /// registry runs dereferences null.
        /// </summary>
        [NonSerialized]
        private Lazy<INotifiableCollection<Lun>> luns;
        /// <summary>
        /// Holds only the LUNs whose Qtree is null. These are the only LUNs SaveStateToJsonObject
        /// writes directly under the volume.
        /// </summary>
        [NonSerialized]
        private Lazy<INotifiableCollection<Lun>> lunsWithoutQtree;
        [NonSerialized]
        private Lazy<INotifiableCollection<Qtree>> qtrees;
        [NonSerialized]
        private Lazy<INotifiableCollection<NFSExport>> nfsexports;
        [NonSerialized]
        private Lazy<INotifiableCollection<CIFSShare>> cifsshares;
        [NonSerialized]
        private Lazy<INotifiableCollection<SnapMirror>> srcSnapmirrors;
        [NonSerialized]
        private Lazy<INotifiableCollection<SnapVault>> srcSnapvaults;
        [NonSerialized]
        private Lazy<INotifiableCollection<SnapMirror>> destSnapmirrors;
        [NonSerialized]
        private Lazy<INotifiableCollection<SnapVault>> destSnapvaults;
        [NonSerialized]
        private Lazy<INotifiableCollection<SnapshotReplicationRelationship>> snapshotReplicationRelationships;
        /// <summary>
        /// Backing store for AllOptionDictionaryContent. It is not serialized, and nothing in this
        /// class assigns it except that property's setter.
        /// </summary>
        [NonSerialized]
        private Dictionary<string, Dictionary<string, string>> _allOptionDictionaryContent;

        /// <summary>
        /// Every settings dictionary starts empty so callers can read and write keys without null
        /// checks. Formatter deserialization does not run this constructor, which is why
        /// AllOnDeserializement repeats these defaults.
        /// </summary>
        public Volume() {
            Options = new OptionDictionary();
            Status = new OptionDictionary();
            SnapshotScheduleSettings = new OptionDictionary();
            SnapshotAutoDeleteSettings = new OptionDictionary();
            VolAutoSizeSettings = new OptionDictionary();
            AutoGrowSettings = new OptionDictionary();
            DedupeSettings = new OptionDictionary();
            SnapLockSettings = new OptionDictionary();
        }

        /// <summary>
        /// Orders volumes by name; anything that is not a volume sorts before every volume.
        /// </summary>
        public int CompareTo(object obj){
            // The same instance compares equal before any name check, even if Name is null.
            if (ReferenceEquals(this, obj)) return 0;
            var other = obj as Volume;
            // Null or a non-Volume returns 1, so this volume sorts after it.
            if (other == null) return 1;
            // The comparison is ordinal and case-sensitive. For example, "Vol2" sorts before
            // "vol1" because 'V' (86) is less than 'v' (118). A null Name sorts before any
            // non-null name.
            return string.CompareOrdinal(Name, other.Name);
        }

        [OnDeserialized]
        internal void OnDeserialized(StreamingContext context)
        {
            // Runs after the formatter has restored the serialized fields, so the null checks in
            // AllOnDeserializement see the stored values.
            AllOnDeserializement(context);
        }

        public string Name { get; set; }

        [FieldName("owning_vfiler")]
        public VirtualFiler VirtualFiler
        {
            get { return virtualFiler; }
            // The field is assigned before the notification, so handlers see the new value and
            // receive the old one as an argument. No event fires when Equals reports no change.
            // Aggregate, JunctionPath and VServer follow the same pattern.
            set { var originalValue = virtualFiler; virtualFiler = value; if (!Equals(originalValue, value)) OnExtendedPropertyChanged("VirtualFiler", originalValue); }
        }
        private VirtualFiler virtualFiler;

        [FlattenComplexObjectName("aggr")]
        [Converter(typeof(AggregateConverter))]
        [GaldaLor.Synergy.Core.ModelSupport.Json.AutoJson.ReadOnly]
        public Aggregate Aggregate
        {
            get { return aggregate; }
            set { var originalValue = aggregate; aggregate = value; if (!Equals(originalValue, value)) OnExtendedPropertyChanged("Aggregate", originalValue); }
        }

        // AutoJson reads the attributes of a written-out property from its field.
        [FlattenComplexObjectName("aggr")]
        [Converter(typeof(AggregateConverter))]
        [GaldaLor.Synergy.Core.ModelSupport.Json.AutoJson.ReadOnly]
        private Aggregate aggregate;

        public string SecurityStyle { get; set; }

        /// <summary>
        /// Provisioned size; VolUsableSize_Byte derives the usable size from it and
        /// SnapReserve_Pct.
        /// </summary>
        [FieldName("size_total")]
        public long ProvisionedSize_Bytes { get; set; }

        /// <summary>
        /// The full space allocated for snapshot (Percentage).
        /// </summary>
        [FieldName("snapshot_percent_reserved")]
        public int SnapReserve_Pct { get; set; }

        public int FractionalReserve_Pct { get; set; }

        public string SnapSched { get; set; }

        /// <summary>
        /// This dictionary contains output of OnTap command 'id -H'.  That command in 8.0 5 has the following output:
        /// 
        /// Schedule Count: 2
        /// Schedule                                    Job Count
        /// --------                                    ---------
        /// 4 4 4@-                                     0        
        /// 4@-                                         0        
        /// 
        /// It is parsed into a dictionary.  Keys are things like "Schedule" and the value is a list of List objects.s.
        /// </summary>
        [IgnoreAttribute(OutputMode.None)]
        [Converter(typeof(OptionDictionaryConverter))]
        public OptionDictionary SnapshotScheduleSettings { get; set; }

        /// <summary>
        /// After deserialization its keys are renamed to state, maximum-size and increment-size. It
        /// may be the very same instance as VolAutoSizeSettings.
        /// </summary>
        [FlattenComplexObjectName("autogrow")]
        [Converter(typeof(OptionDictionaryConverter))]
        public OptionDictionary AutoGrowSettings { get; set; }

        [Converter(typeof(OptionDictionaryConverter))]
        public OptionDictionary DedupeSettings { get; set; }

         public string JunctionPath
         {
             get { return junctionPath; }
             set { var originalValue = junctionPath; junctionPath = value; if (!Equals(originalValue, value)) OnExtendedPropertyChanged("JunctionPath", originalValue); }
         }
         private string junctionPath;

         [Converter(typeof(OptionDictionaryConverter))]
         public OptionDictionary SnapLockSettings { get; set; }

         public VServer VServer
         {
             get { return vserver; }
             set { var originalValue = vserver; vserver = value; if (!Equals(originalValue, value)) OnExtendedPropertyChanged("VServer", originalValue); }
         }
         private VServer vserver;

         /// <summary>
         /// Name of the export policy for the Volume.
         /// </summary>
         public ExportPolicy ExportPolicy { get; set; }

         /// <summary>
         /// Type of Volume FlexVol(normal volume), InfiniVol or TradVol.
         /// </summary>
         [DefaultValue(VolumeType.FlexVol)]
         [Converter(typeof(VolumeTypeConverter))]
         public VolumeType Type { get; set; }

         /// <summary>
         /// IsInfiniVolConstituent is derived from this role alone; it does not look at Type or
         /// InfiniVol.
         /// </summary>
         [DefaultValue(GaldaLor.Synergy.CommonMath.ConstituentRoleType.NotConstituent)]
         [Converter(typeof(ConstituentRoleTypeConverter))]
         public GaldaLor.Synergy.CommonMath.ConstituentRoleType ConstituentRole { get; set; }

        public Volume InfiniVol { get; set; }

        /// <summary>
        /// True for every role except NotConstituent.
        /// </summary>
        public bool IsInfiniVolConstituent { get { return ConstituentRole != ConstituentRoleType.NotConstituent; } }

        /// <summary>
        /// Options from output of 'OnTap vol options' as parsed into a dictionary.
        /// Keys are things like "try_first" and value can be thinks like nolog or volume_grow
        /// </summary>
        [Converter(typeof(OptionDictionaryConverter))]
        [IgnoreAttribute(OutputMode.None)]
        public OptionDictionary Options { get; set; }

        /// <summary>
        /// This dictionary contains output of OnTap command 'id -f'
        /// 
        /// Example for 7mode...
        /// no_atime_update=off
        /// nvfail=on
        /// ignore_inconsistent=off
        /// snapmirrored=off
        /// create_ucode=on
        /// convert_ucode=off
        /// maxdirsize=146800
        /// schedsnapname=create
        /// fs_size_fixed=off
        /// sis=false
        /// vld=ACTIVE
        /// is_enabled=true
        /// extent=off
        /// nosnap=off
        /// no_i2p=off
        /// 
        /// Example for CMode
        /// is-snapshot-auto-create-enabled=true
        /// is-space-guarantee-enabled=true
        /// is-space-sla-enabled=true
        /// is-gdp-enabled=false
        /// is-fractional-reserve-enabled=true
        /// is-snaplock=false
        /// is-sis-volume=false
        /// is-sis-clone=false
        /// is-infinite=false
        /// is-style-composite=false
        /// is-cifs-oplocks-enabled=true
        /// is-sis-logging-enabled=true
        /// is-nfs-export-enabled=true
        /// is-vbn-cluster-mode-enabled=false
        /// is-connected-to-dp-destination=false
        /// is-data-protection-mirror=false
        /// is-unrecoverable=false
        /// is-in-cg=false
        /// use-nvfail=false
        /// is-double-parity=false
        /// is-valid-indirect-snapshot=true
        /// is-read-reallocation-enabled=false
        /// is-aggregate-borrow-enabled=true
        /// is-volume-move=false
        /// is-dedupe-auto-enabled=false
        /// is-dedupe-incore-enabled=false
        /// is-dedupe-enabled=true
        /// is-allocated=false
        /// is-related-to-CG=false
        /// is-mtm-volume=false
        /// is-mtm-transition-enabled=false
        /// is-workflow-enabled=false
        /// is-inline-dedupe-enabled=true
        /// </summary>
        [Converter(typeof(OptionDictionaryConverter))]
        [IgnoreAttribute(OutputMode.None)]
        public OptionDictionary Status { get; set; }

        /// <summary>
        /// This dictionary contains output of OnTap command 'snap autodelete -q' as parsed into a dictionary
        /// Keys are things like "state" and "scope"  and values are values like "off" and "none".
        /// </summary>
        [Converter(typeof(OptionDictionaryConverter))]
        public OptionDictionary SnapshotAutoDeleteSettings { get; set; }

        /// <summary>
        /// When stored data has this dictionary but no AutoGrowSettings, deserialization reuses
        /// this same instance as AutoGrowSettings.
        /// </summary>
        [Obsolete("Use AutoGrowSettings")]
        [Converter(typeof(OptionDictionaryConverter))]
        public OptionDictionary VolAutoSizeSettings { get; set; }

        /// <summary>
        /// The first read forces the Lazy value, which builds the index. It includes every LUN of
        /// the volume, whether or not it sits in a qtree.
        /// </summary>
        public INotifiableCollection<Lun> Luns
        {
            get
            {
                return this.luns.Value;
            }
        }

        public INotifiableCollection<Lun> LunsWithoutQtree
        {
            get
            {
                return this.lunsWithoutQtree.Value;
            }
        }

        public INotifiableCollection<Qtree> Qtrees
        {
            get
            {
                return this.qtrees.Value;
            }
        }

        public INotifiableCollection<NFSExport> NFSExports
        {
            get
            {
                return this.nfsexports.Value;
            }
        }

        public INotifiableCollection<CIFSShare> CIFSShares
        {
            get
            {
                return this.cifsshares.Value;
            }
        }

        /// <summary>
        /// The four legacy indexes match only SrcVolume or DestVolume, separately from
        /// SnapshotReplicationRelationships. Clear does not touch them.
        /// </summary>
        [Obsolete("Use SnapshotReplicationRelationships")]
        public INotifiableCollection<SnapMirror> SrcSnapMirrors
        {
            get
            {
                return this.srcSnapmirrors.Value;
            }
        }

        [Obsolete("Use SnapshotReplicationRelationships")]
        public INotifiableCollection<SnapVault> SrcSnapVaults
        {
            get
            {
                return this.srcSnapvaults.Value;
            }
        }

        [Obsolete("Use SnapshotReplicationRelationships")]
        public INotifiableCollection<SnapMirror> DestSnapMirrors
        {
            get
            {
                return this.destSnapmirrors.Value;
            }
        }

        [Obsolete("Use SnapshotReplicationRelationships")]
        public INotifiableCollection<SnapVault> DestSnapVaults
        {
            get
            {
                return this.destSnapvaults.Value;
            }
        }

        public INotifiableCollection<SnapshotReplicationRelationship> SnapshotReplicationRelationships
        {
            get
            {
                return this.snapshotReplicationRelationships.Value;
            }
        }

        [FieldName("size_total_usable")]
        public long VolUsableSize_Byte {
            // The decimal cast avoids integer division, which would turn 20/100 into 0. For
            // example, 1,000,000,000 bytes at 20% gives 1 - 0.2 = 0.8, so 800,000,000. The long
            // cast truncates: 1001 bytes at 5% is 950.95, which becomes 950. A reserve above 100
            // yields a negative size.
            get { return (long)(ProvisionedSize_Bytes * (1 - (decimal)SnapReserve_Pct / 100)); }
        }

        /// <summary>
        /// Deletes children through the indexes. Luns covers LUNs both inside and outside qtrees,
        /// and SnapshotReplicationRelationships covers both ends. Subclasses may override to remove
        /// more.
        /// </summary>
        public virtual void Clear()
        {
            this.Luns.DeleteAll();
            this.Qtrees.DeleteAll();
            this.NFSExports.DeleteAll();
            this.CIFSShares.DeleteAll();
            this.SnapshotReplicationRelationships.DeleteAll();
        }


        public override void Delete()
        {
            // Children are removed first, while the indexes still resolve them to this volume.
            // Aggregate is then set to null, which raises a change notification, and only then
            // does the base delete run.
            this.Clear();
            this.Aggregate = null;
            base.Delete();
        }

        /// <summary>
        /// Each predicate tests a child's own Volume, SrcVolume or DestVolume against this
        /// instance. Index membership therefore follows the children's properties rather than any
        /// list held by the volume.
        /// </summary>
        void IWantToRegisterIndexes.DeclareIndexes(IHandleIndexRegistrations registry)
        {
            this.luns = registry.DeclareIndex<Lun>(this, lun => lun.Volume == this);
            this.lunsWithoutQtree = registry.DeclareIndex<Lun>(this, lun => lun.Volume == this && lun.Qtree == null);
            this.qtrees = registry.DeclareIndex<Qtree>(this, qtree => qtree.Volume == this);
            this.nfsexports = registry.DeclareIndex<NFSExport>(this, n => n.Volume == this);
            this.cifsshares = registry.DeclareIndex<CIFSShare>(this, c => c.Volume == this);
            this.srcSnapmirrors = registry.DeclareIndex<SnapMirror>(this, s => s.SrcVolume == this);
            this.srcSnapvaults = registry.DeclareIndex<SnapVault>(this, s => s.SrcVolume == this);
            this.destSnapmirrors = registry.DeclareIndex<SnapMirror>(this, s => s.DestVolume == this);
            this.destSnapvaults = registry.DeclareIndex<SnapVault>(this, s => s.DestVolume == this);
            // Matches a relationship when either endpoint's Volume is this exact instance. The
            // null checks let relationships with a missing source or destination be tested without
            // failing.
            this.snapshotReplicationRelationships = registry.DeclareIndex<SnapshotReplicationRelationship>(this, s => (s.Source != null && ReferenceEquals(s.Source.Volume, this)) || (s.Destination != null && ReferenceEquals(s.Destination.Volume, this)));
            // Called last, so an override can rely on every base index field already being
            // assigned.
            DeclareMoreIndexes(registry);
        }

        protected virtual void DeclareMoreIndexes(IHandleIndexRegistrations registry)
        {
        }

        #region ICanHaveMultiplePaths Members

        [Ignore]
        public string ShortPath
        {
            // Identical to RelativePath, which is the volume Name.
            get { return RelativePath; }
        }


        [Ignore]
        public string RelativePath
        {
            get { return Name; }
            // Writing RelativePath renames the volume; Name raises no change notification.
            set { Name = value; }
        }

        /// <summary>
        /// The Volume should never have a path.
        /// </summary>
        public IContainObjectsWithRelativePaths PathParent { get { return null; } }

        [Ignore]
        public String FullPath { get { return ExtendsToProvidePath.GetFullPath(this); } }


        #endregion

        #region ITerminateSnapshotReplicationRelationship Members
        Controller ITerminateSnapshotReplicationRelationship.Controller
        {
            // Null when the volume has no aggregate; otherwise the aggregate's controller.
            get { return this.Aggregate == null ? null : this.Aggregate.Controller; }
        }

        Volume ITerminateSnapshotReplicationRelationship.Volume
        {
            get { return this; }
        }

        Qtree ITerminateSnapshotReplicationRelationship.Qtree
        {
            // Null marks the relationship endpoint as the whole volume rather than a qtree within
            // it.
            get { return null; }
        }

        #endregion

        /// <summary>
        /// Base state is written first. The qtree array and the qtree-less LUN array are added only
        /// when Model is set; otherwise both keys are omitted. LUNs inside qtrees are not written
        /// here.
        /// </summary>
        public override void SaveStateToJsonObject(JsonObject json, IJsonPopulationSettings settings)
        {
            base.SaveStateToJsonObject(json, settings);
            if (Model != null)
            {
                json["qtrees"] = Qtrees.SaveChildrenToJsonArray(settings);
                json["lunswithoutqtree"] = LunsWithoutQtree.SaveChildrenToJsonArray(settings);
            }
        }

        /// <summary>
        /// Base state loads before the children. Each factory sets Volume to this, so the new
        /// children satisfy this volume's index predicates.
        /// </summary>
        public override void LoadStateFromJsonObject(JsonObject json, IJsonPopulationSettings settings)
        {
            base.LoadStateFromJsonObject(json, settings);

            json.LoadChildrenFrom<Qtree>("qtrees", () => new Qtree()
            {
                Volume = this
            }, settings);

            // Qtree is set to null explicitly, so every loaded LUN matches the LunsWithoutQtree
            // predicate.
            json.LoadChildrenFrom<Lun>("lunswithoutqtree", () => new Lun()
            {
                Volume = this,
                Qtree = null
            }, settings);
        }

        /// <summary>
        /// Plain get and set with no change notification. It is excluded from output by Ignore and
        /// from serialization by the NonSerialized field.
        /// </summary>
        [Ignore]
        public Dictionary<string, Dictionary<string, string>> AllOptionDictionaryContent
        {
            set
            {
                _allOptionDictionaryContent = value;
            }
            get
            {
                return _allOptionDictionaryContent;
            }
        }

        /// <summary>
        /// The order matters. If VolAutoSizeSettings was null it gets a new empty dictionary, and
        /// AutoGrowSettings falls through to its own null check. If it existed and AutoGrowSettings
        /// was null, both now share one instance. For example, {enabled=on, maximum=10g} becomes
        /// {state=on, maximum-size=10g} under both properties. The second rename call then finds
        /// the old keys already gone.
        /// </summary>
        private void AllOnDeserializement(StreamingContext context)
        {
            // NOTE! DO NOT INITIALIZE THESE IN THE FIELD INITIALIZERS!
            if (this.Options == null)
            {
                Options = new OptionDictionary();
            }
            if (this.Status == null)
            {
                Status = new OptionDictionary();
            }
            if (this.SnapshotScheduleSettings == null)
            {
                SnapshotScheduleSettings = new OptionDictionary();
            }
            if (this.SnapshotAutoDeleteSettings == null)
            {
                SnapshotAutoDeleteSettings = new OptionDictionary();
            }
            if (this.VolAutoSizeSettings == null)
            {
                VolAutoSizeSettings = new OptionDictionary();
            }
            else if (this.AutoGrowSettings == null)
            {
                AutoGrowSettings = VolAutoSizeSettings;
            }
            if (this.AutoGrowSettings == null)
            {
                AutoGrowSettings = new OptionDictionary();
            }
            if (this.DedupeSettings == null)
            {
                DedupeSettings = new OptionDictionary();
            }
            if (this.SnapLockSettings == null)
            {
                SnapLockSettings = new OptionDictionary();
            }
            // Stored data without a type reads as FlexVol, value 0. A FlexVol on a
            // traditional-volume aggregate is corrected to TradVol.
            if (Type == VolumeType.FlexVol && Aggregate != null && Aggregate.IsTradVolume )
            {
                Type = VolumeType.TradVol ;
            }
            ReplaceKeysWithKeywordFoundInAsup(VolAutoSizeSettings);
            ReplaceKeysWithKeywordFoundInAsup(AutoGrowSettings);
        }

        /// <summary>
        /// Maps enabled, maximum and increment to state, maximum-size and increment-size. A null
        /// dictionary is skipped.
        /// </summary>
        private void ReplaceKeysWithKeywordFoundInAsup(OptionDictionary settings)
        {
            if (settings != null)
            {
                settings.RenameKey("enabled", "state");
                settings.RenameKey("maximum", "maximum-size");
                settings.RenameKey("increment", "increment-size");
            }
        }

        /// <summary>
        /// FlexVol is 0, so default(VolumeType) equals the DefaultValue declared on Type.
        /// </summary>
        public enum VolumeType
        {
            /// <summary>
            /// FlexVol stands for anything that is not InfiniVol and not TraditionalVolume.
            /// </summary>
            FlexVol = 0,
            /// <summary>
            /// Besides being set directly, this value is assigned on deserialization when the
            /// aggregate reports a traditional volume.
            /// </summary>
            TradVol = 1,
            InfiniVol = 2
        }


    }
}
