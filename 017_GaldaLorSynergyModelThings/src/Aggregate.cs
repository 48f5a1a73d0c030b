using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Core.ModelSupport.Json;
using static GaldaLor.Synergy.Core.ModelSupport.Json.AutoJson;
using GaldaLor.Synergy.Model.Things.Json.Converters;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.CommonMath.RAID;
using GaldaLor.Synergy.CommonMath.Units;

namespace GaldaLor.Synergy.Model.Things
{
    /// <summary>
    /// This should be initialized in such a way that it is a root Aggregate. It should
    /// not have RaidGroups or Drives or anything.
    /// </summary>
    [Serializable]
    [NeedsUndoSupportForOptionDictionaries]
    public class Aggregate : BelongsToScenario, IWantToRegisterIndexes {

        #region Fields
        

        /// <summary>
        /// The summary is calculated, not persisted, so it is absent after deserialization until it
        /// is set again.
        /// </summary>
        [NonSerialized]
        [Ignore]
        private AggregateDriveCountAndCapacitySummary aggregateDriveCountAndCapacitySummary;
        
        /// <summary>
        /// The index collections are rebuilt by DeclareIndexes and are never serialized.
        /// </summary>
        [NonSerialized]
        [Ignore]
        private Lazy<INotifiableCollection<Drive>> drives;
        [NonSerialized]
        private Lazy<INotifiableCollection<Volume>> volumes;
        [NonSerialized]
        private Lazy<INotifiableCollection<RaidGroup>> raidGroups;
        [NonSerialized]
        private Lazy<INotifiableCollection<VServer>> aggregateVServerMappings;
        [NonSerialized]
        private Lazy<INotifiableCollection<InfiniteVolume>> infiniteVolumeNamespaceMappings;
        #endregion

        public Aggregate()
        {
            // Options must exist before RAIDType is set below, because that setter writes into
            // Options.
            Options = new OptionDictionary();
            // RaidSize, IsHybrid, RAIDType and CacheRAIDType are all derived from Options, so any
            // change to the dictionary has to be announced as a change to those properties.
            Options.CollectionChanged += Options_CollectionChanged;
            Status = new OptionDictionary();
            IsDedicatedRoot = false;
            // This stores the default as a "raidtype" entry in Options, so a new aggregate always
            // carries an explicit RAID type.
            RAIDType = RaidType.RAID_DP;
            SnapReserve = 0;
            IsSyncMirrored = false;
        }

        [OnDeserialized]
        internal void OnDeserialized(StreamingContext context)
        {
            if (Options == null) {
                Options = new OptionDictionary();
            }
            // Handlers are not serialized and the constructor does not run on deserialization, so
            // the subscription is re-added here; otherwise RaidSize and IsHybrid would stop
            // raising change notifications after a load.
            Options.CollectionChanged += Options_CollectionChanged;
            if (Status == null) {
                Status = new OptionDictionary();
            }
        }

        private void Options_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs args){
            // RaidSize depends on Options, so upon change to Options, fire the event
            // that RaidSize's value has changed
            ((IHaveOnExtendedPropertyChangedMethod)this).OnExtendedPropertyChanged("RaidSize", ExtendedPropertyChangedEventArgs.OriginalValueOmittedForChangeToDerivedProperty);
            // similarly for IsHybrid
            ((IHaveOnExtendedPropertyChangedMethod)this).OnExtendedPropertyChanged("IsHybrid", ExtendedPropertyChangedEventArgs.OriginalValueOmittedForChangeToDerivedProperty);
            // and for RAIDType and CacheRAIDType
            ((IHaveOnExtendedPropertyChangedMethod)this).OnExtendedPropertyChanged("RAIDType", ExtendedPropertyChangedEventArgs.OriginalValueOmittedForChangeToDerivedProperty);
            ((IHaveOnExtendedPropertyChangedMethod)this).OnExtendedPropertyChanged("CacheRAIDType", ExtendedPropertyChangedEventArgs.OriginalValueOmittedForChangeToDerivedProperty);
        }


        
        
        #region Aggregate Properties
        
        /// <summary>
        /// The Aggregate's name.
        /// </summary>
        [AutoNotifyProperty]
        public string Name { get; set; }
        
        /// <summary>
        /// The Aggregate's RAID type.
        /// </summary>
        [AutoNotifyProperty]
        public RaidType RAIDType { 
            get { 
                if(Options.ContainsKey("raidtype")){
                    if (Options["raidtype"] != null){
                        return GetRaidTypeFromString(Options["raidtype"].ToString());
                    } else {
                        return RaidType.RAID_DP;
                    }
                } else {
                    return RaidType.RAID_DP;
                }
            } 
            set {
                Options["raidtype"] = value.ToString();
            }
        }
        [AutoNotifyProperty]
        public RaidType CacheRAIDType { 
            get { 
                if(Options.ContainsKey("cacheraidtype")){
                    if(Options["cacheraidtype"] != null){
                        return GetRaidTypeFromString(Options["cacheraidtype"].ToString());
                    } else {
                        // With no cache-specific entry, or a null one, the cache tier uses the
                        // same RAID type as the data tier.
                        return this.RAIDType;
                    }
                } else {
                    return this.RAIDType;
                }
            }
            set {
                Options["cacheraidtype"] = value.ToString();
            }
        }
        private RaidType GetRaidTypeFromString(string raidType){
            // Upper-casing lets "raid4", "Raid4" and "RAID_4" all map to Raid4.
            switch(raidType.ToUpper()){
                case "RAID_4":
                case "RAID4":
                    return RaidType.RAID_4;
                case "RAID_0":
                case "RAID0":
                    return RaidType.RAID_0;
                case "RAID-DP":
                    return RaidType.RAID_DP;
                default:
                    // "RAID-DP" is handled above because a hyphen cannot appear in an enum name.
                    // Any other text is parsed as an enum name in upper case, and a value that
                    // matches no RaidType makes Enum.Parse throw ArgumentException.
                    return (RaidType)Enum.Parse(typeof(RaidType),raidType.ToUpper());
            }
        }
        /// <summary>
        /// The Model in which this Aggregate belongs
        /// </summary>
        [ReadOnly][AutoNotifyProperty]
        [Converter(typeof(ManualModelPointerConverter))]
        public Controller Controller
        {
            get { return controller; }
            set { var originalValue = controller; controller = value; if (!Equals(originalValue, value)) OnExtendedPropertyChanged("Controller", originalValue); }
        }

        // AutoJson reads the attributes of a written-out property from its field.
        [ReadOnly]
        [Converter(typeof(ManualModelPointerConverter))]
        private Controller controller;

        /// <summary>
        /// The type of the aggregate ("aggr" or "traditional volume")
        /// </summary>
        [FieldName("type")]
        [AutoNotifyProperty]
        [Converter(typeof(AggregateTypeConverter))]
        public AggregateType AggrType { get; set; }
        
        /// <summary>
        /// The raid group size in the model.
        /// Value of null for default calculations.
        /// </summary>
        [AutoNotifyProperty]
        public int RaidSize { 
            // "raidsize" is stored as text. For example, "16" reads back as 16, and a missing key
            // reads as -1, meaning use the default calculation.
            get {
                if(Options.ContainsKey("raidsize")){
                    int candidate = 0;
                    string inOptions = Options["raidsize"];
                    if(Int32.TryParse(inOptions, out candidate)){
                        return candidate;
                    } else {
                        string error = String.Format(
                            "raid size cannot be determined from value \"{0}\"", inOptions
                        );
                        // An entry that is present but not numeric is treated as corrupt data
                        // rather than silently falling back to the default.
                        throw new InvalidOperationException(error);
                    }
                } else {
                    return -1;
                }
            }
            set {
                // -1 removes the key, so the getter returns -1 again. Zero and any negative value
                // other than -1 are rejected.
                if (value == -1){
                    Options.Remove("raidsize");
                } else if(value > 0) {
                    Options["raidsize"] = value.ToString();
                } else {
                    throw new ArgumentOutOfRangeException(
                        "value", "must be -1 or >0"
                    );
                }
            }
        }

        [FieldName("isdedicatedroot_intent")]
        [AutoNotifyProperty]
        public bool IsDedicatedRoot { get; set; }

        [FieldName("issyncmirrored_intent")]
        [AutoNotifyProperty]
        public bool IsSyncMirrored { get; set; }
        
        /// <summary>
        /// The percentage of capacity reserved for snapshots
        /// </summary>
        [AutoNotifyProperty]
        [Converter(typeof(WrappedDecimalConverter<Proportion>))]
        public Proportion SnapReserve { get; set; }
        
        /// <summary>
        /// Un-normalized aggregate options as key/value pairs (key=value)
        /// </summary>
        [AutoNotifyProperty]
        [Converter(typeof(OptionDictionaryConverter))]
        public OptionDictionary Options { get; set; }
        
        /// <summary>
        /// Not well-documented SO field
        /// </summary>
        [AutoNotifyProperty]
        [Converter(typeof(OptionDictionaryConverter))]
        public OptionDictionary Status { get; set; }
        
        /// <summary>
        /// The snapshot schedule; stringified.
        /// </summary>
        [AutoNotifyProperty]
        public string SnapSched { get; set; }
        
        /// <summary>
        /// A flag indicating whether or not the Aggregate or Traditional
        /// Volume was imported
        /// </summary>
        [AutoNotifyProperty]
        public bool IsImported { get; set; }
        
        /// <summary>
        /// A flag indicating whether or not the Aggregate or Traditional
        /// Volume is hybrid
        /// </summary>
        [AutoNotifyProperty]
        public bool IsHybrid { 
            get{
                // Only the presence of the key matters; its value is never read.
                if(Options.ContainsKey("hybrid_enable")){
                    return true;
                } else {
                    return false;
                }
            }
            set{
                // The key is added only when absent, so setting true twice leaves a single
                // empty-valued entry.
                if(value && !Options.ContainsKey("hybrid_enable")){
                    Options.Add("hybrid_enable", String.Empty);
                } else if (!value) {
                    Options.Remove("hybrid_enable");
                }
            }
        }

        #endregion

        #region Child Relationships

        /// <summary>
        /// The Drives in this Aggregate.
        /// </summary>
        public INotifiableCollection<Drive> Drives
        {
            get { return drives.Value; }
        }

        /// <summary>
        /// The Volumes in this Aggregate.
        /// </summary>
        public INotifiableCollection<Volume> Volumes
        {
            get { return volumes.Value; }
        }

        /// <summary>
        /// RaidGroups in this Aggregate.
        /// </summary>
        public INotifiableCollection<RaidGroup> RaidGroups
        {
            get { return raidGroups.Value; }
        }

        /// <summary>
        /// Associations of Infinite Volume devices to this Aggregate
        /// </summary>
        public INotifiableCollection<InfiniteVolume> InfiniteVolumeNamespaceMappings
        {
            get { return infiniteVolumeNamespaceMappings.Value; }
        }

        /// <summary>
        /// Associations of VServer devices to this Aggregate
        /// </summary>
        public INotifiableCollection<VServer> VServerMappings
        {
            get { return aggregateVServerMappings.Value; }
        }

        #endregion

        /// <summary>
        /// The Lazy index fields stay null until the registry calls this, so reading Drives,
        /// Volumes, RaidGroups or the mapping collections before registration throws.
        /// </summary>
        void IWantToRegisterIndexes.DeclareIndexes(IHandleIndexRegistrations registry)
        {
            // Drives are not linked to the aggregate directly; membership comes through each
            // drive's RaidGroup, see DriveBelongsToThisAggregate.
            drives = registry.DeclareIndex<Drive>(this,
                DriveBelongsToThisAggregate
            );
            // RaidGroups obtained from SO oncommand report are children of Aggregates
            raidGroups = registry.DeclareIndex(this,
                (RaidGroup r) => r.Aggregate == this
            );
            // Volumes obtained from SO oncommand report are children of Aggregates
            volumes = registry.DeclareIndex(this, 
                (Volume volume) => volume.Aggregate == this
            );
            aggregateVServerMappings = registry.DeclareIndex<VServer>(this, VServerMapsThis);
            infiniteVolumeNamespaceMappings = registry.DeclareIndex<InfiniteVolume>(this,
                InfiniteVolumeMapsThis
            );
        }

        private bool InfiniteVolumeMapsThis(InfiniteVolume infiniteVolume){
            // A null list is treated as empty. Matching is by exact, case-sensitive name among the
            // space-separated entries, so renaming the aggregate changes which items map to it.
            string candidate = infiniteVolume.SpaceDelimitedNamespaceMirrorAggregatesList ?? String.Empty; 
            return candidate.Split(' ').Contains(this.Name);
        }

        private bool VServerMapsThis(VServer vserver){
            string candidate = vserver.SpaceDelimitedMappedAggregatesList ?? String.Empty;
            return candidate.Split(' ').Contains(this.Name);
        }

        private bool DriveBelongsToThisAggregate(Drive drive){
            // A drive with no RaidGroup never counts as belonging to any aggregate.
            return drive.RaidGroup != null && drive.RaidGroup.Aggregate == this;
        }

        /// <summary>
        /// Clears an aggregate of drives (simulating an aggregate destroy), 
        /// infinite volume mappings, vserver mappings, raid groups, and volumes.
        /// </summary>
        public void Clear(){
            // Each collection is copied with ToList first, because removing a mapping or
            // unassigning a drive changes the index's membership while it is being enumerated.
            InfiniteVolumeNamespaceMappings.ToList().ForEach(
                i => i.NamespaceMirrorAggregates.Remove(Name)
            );
            VServerMappings.ToList().ForEach(
                v => v.MappedAggregates.Remove(Name)
            );
            // Drives are unassigned before RaidGroups are deleted. Drive membership depends on
            // drive.RaidGroup.Aggregate, so deleting the groups first would drop the drives from
            // this index before they are unassigned.
            Drives.ToList().ForEach(
                drive => drive.UnAssign()
            );

            RaidGroups.DeleteAll();
            Volumes.DeleteAll();
        }

        public override void Delete()
        {
            // Clear runs while Name and Controller are still set, since the mapping removals look
            // entries up by Name.
            Clear();
            // Controller is cleared after the children are removed so the aggregate no longer
            // points back to its controller once deleted.
            Controller = null;
            base.Delete();
        }

        #region newly implemented properties
               
        /// <summary>
        /// The SNAPLOCK value
        /// </summary>
        [AutoNotifyProperty]
        [Converter(typeof(SnapLockTypeConverter))]
        public SnapLockType SnapLock{get;set;}

        [AutoNotifyProperty]
        public bool IsTradVolume{get;set;}

        /// <summary>
        /// This information is NOT stored by oncommand.
        /// It is calculated here with a bunch of information 
        /// already stored.
        /// 
        /// Use for LOW scenario.
        /// </summary>
        [AutoNotifyProperty]
        public AggregateDriveCountAndCapacitySummary AggregateDriveCountAndCapacitySummary
        {
            get { return aggregateDriveCountAndCapacitySummary; }
            set { aggregateDriveCountAndCapacitySummary = value; }
        }

        /// <summary>
        /// The user specified target drive counts and target drive capacities
        /// </summary>

        [FieldName("drivecount_intent")]
        [AutoNotifyProperty]
        public int IntendedDriveCount { get; set; }

        [Converter(typeof(AggregateIntendedDriveCapacityConverter))]
        [AutoNotifyProperty]
        public DriveSummary IntendedDriveCapacityInfo { get; set; }

        [FieldName("cache_drivecount_intent")]
        [AutoNotifyProperty]
        public int IntendedCacheDriveCount { get; set; }

        [Converter(typeof(AggregateIntendedDriveCapacityConverter))]
        [AutoNotifyProperty]
        public DriveSummary IntendedCacheDriveCapacityInfo { get; set; }
        #endregion


        public override void SaveStateToJsonObject(JsonObject json, IJsonPopulationSettings settings)
        {
            base.SaveStateToJsonObject(json, settings);
            // Volumes come from an index that exists only after registration with a model, so they
            // are written only when this aggregate is attached to one.
            if (Model != null)
            {
                json["volumes"] = this.Volumes.SaveChildrenToJsonArray(settings);
            }
        }
        public override void LoadStateFromJsonObject(JsonObject json, IJsonPopulationSettings settings)
        {
            base.LoadStateFromJsonObject(json, settings);
            // Each loaded volume has its Aggregate set to this, which is what makes it appear in
            // the Volumes index.
            json.LoadChildrenFrom<Volume>("volumes", () => new Volume
            {
                Aggregate = this
            }, settings);
        }

    }
}
