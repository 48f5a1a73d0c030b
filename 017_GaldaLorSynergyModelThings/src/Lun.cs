using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using PostSharp.Aspects;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Core.ModelSupport.Json;
using GaldaLor.Synergy.Core.ModelSupport.Serialization;
using GaldaLor.Synergy.Model.Things.Json.Converters;

#if CLIENT_CONTAINER
using GaldaLor.Synergy.Core.Interfaces;
#endif

namespace GaldaLor.Synergy.Model.Things
{
    [Serializable]
    public class Lun : BelongsToScenario, IWantToRegisterIndexes, IHavePath, IAdjustMyDeserialization, ISerializable
    {
        [NonSerialized] private Lazy<INotifiableCollection<LunMapping>> lunMappings;

        public Lun()
        {
            InitializeLunAspects();
            Options = new OptionDictionary();
            MultiProtocolType = string.Empty; //PWR 5841 Testing via VSTS found no LUNs with type of 'none', so there is no reason to include it here
            SpaceReservationIsEnabled = true; //PWR 5841 NOTE: this is RESERVATION, not 'reserved' nor 'thick', which are internal names for a different option within the LUN
            Size_Bytes = -1; //PWR 5841; keeping functionality for unit test compatability
            MappingStyle = LunMappingStyle.IGROUP_MAPPED_LUN; //PWR 5841 'normal'
        }

#pragma warning disable 169
        // needed to preserve call for our OnDeserialized implementation with the aspect
        [OnDeserialized]
        internal void OnDeserialized(StreamingContext context)
        {
            aspect_j.OnDeserialized(context);
        }




        #region Properties

        public string RelativePath { get; set; }

        public string ShortPath { get { return this.GetAbbreviatedFullPath(); } }

        [AutoJson.Converter(typeof (ManualModelPointerConverter))]
        [AutoJson.ReadOnly]
        public Volume Volume
        {
            get { return volume; }
            set { var originalValue = volume; volume = value; if (!Equals(originalValue, value)) OnExtendedPropertyChanged("Volume", originalValue); }
        }

        // AutoJson reads the attributes of a written-out property from its field.
        [AutoJson.Converter(typeof (ManualModelPointerConverter))]
        [AutoJson.ReadOnly]
        private Volume volume;

        [AutoJson.ReadOnly]
        [AutoJson.Converter(typeof(ManualModelPointerConverter))]
        public Qtree Qtree { get; set; }

        public IContainObjectsWithRelativePaths PathParent
        {
            get { return Qtree ?? (IContainObjectsWithRelativePaths)Volume; }
        }

        [AutoJson.Converter(typeof(OptionDictionaryConverter))]
        public OptionDictionary Options { get; set; }

        [AutoJson.Ignore]
        public Dictionary<string, Dictionary<string, string>> AllOptionDictionaryContent 
        { get { return aspect_j.AllOptionDictionaryContent; } set { aspect_j.AllOptionDictionaryContent = value; } }

        public string FullPath { get { return this.GetFullPath(); } }

        public string MultiProtocolType { get; set; }

        public bool SpaceReservationIsEnabled { get; set; }

        public long Size_Bytes { get; set; }

        public string Snapshot_Size { get; set; }

        //Minimal version, since this is obsolete as of SM 6.4 in favor of SpaceReservationIsEnabled
        [Obsolete("use SpaceReservationIsEnabled")]
        public bool Reserved { get; set; }

        public int BackupsToRetain { get; set; }

        public int ChangeRatePerBackup { get; set; }

        public int SpacePlanningPctOfLunSize { get; set; }

        public enum LunMappingStyle 
        {
            IGROUP_MAPPED_LUN, //when you right click to map a lun, then add initiator, then add initiator group, then pick a system
            SNAPDRIVE_FOR_WINDOWS, //complex - no attempt to mimic at this time
            SNAPDRIVE_FOR_WINDOWS_MSCS, //~same as above
            SNAPDRIVE_FOR_UNIX //same as above
        }

        //PWR 5841; this is esentually a Struct without the benefit of codecompletion and compile-time checks
        //implement only as much as is needed to keep existing tests or downstream code useful
        //functionality may be altered as needed to provide a better data model
        [AutoJson.Converter(typeof(LunMappingStyleConverter))]
        public LunMappingStyle MappingStyle { get; set; }

        public string OSType { get; set; }

        //int typed, as IDs in SM5 lun storage were ints - should work at API level just fine
        public int ID { get; set; }

        public string Comment { get; set; }

        public string Offset { get; set; }

        public string MountPoint { get; set; }

        #endregion Properties

        public long BackupReservedSpace { get{ return (Size_Bytes * SpacePlanningPctOfLunSize)/100; } }
            
        public void Clear()
        {
            LunMappings.DeleteAll();
        }

        public override void Delete()
        {
            Clear();
            Qtree = null;
            Volume = null;
            base.Delete();
        }

        public INotifiableCollection<LunMapping> LunMappings { get { return lunMappings.Value; } }

        void IWantToRegisterIndexes.DeclareIndexes(IHandleIndexRegistrations registry)
        {
            lunMappings = registry.DeclareIndex<LunMapping>(this, lunMapping => lunMapping.Lun == this);
        }


        public override void SaveStateToJsonObject(JsonObject json, IJsonPopulationSettings settings)
        {
            base.SaveStateToJsonObject(json, settings);
            if (Model != null)
            {
                JsonArray results = new JsonArray();
                LunMappings.ToList().ForEach(m => results.Add(ConvertLunMappingToJsonObject(m)));
                json["mappings"] = results;
            }
        }

        private JsonObject ConvertLunMappingToJsonObject(LunMapping lunMapping)
        {
            return new { address = lunMapping.Address, igroup = new { name = lunMapping.IGroup.Name, identifier = lunMapping.IGroup.Identifier, members = lunMapping.IGroup.Members.ToList() }.ToJsonObject() }.ToJsonObject();
        }

        public override void LoadStateFromJsonObject(JsonObject json, IJsonPopulationSettings settings)
        {
            base.LoadStateFromJsonObject(json, settings);

            if (json.ContainsKey("mappings") && json["mappings"] != null)
            {
                foreach (dynamic jsonMapping in (JsonArray)json["mappings"])
                {
                    LunMapping mapping = new LunMapping {Lun = this, Address = (int)jsonMapping.address};
                    mapping.IGroup = FindOrCreateIGroup(jsonMapping.igroup.identifier);
                }
            }
        }

        // FindOrCreateIGroup finds an IGroup by its identifier and returns it if it is local to the Controller this Lun is on.
        // Otherwise it creates a copy of the IGroup in question and assigns the correct controller.
        private IGroup FindOrCreateIGroup(string identifier)
        {
            IGroup ret = Model.OfType<IGroup>().Where(ig => ig.Identifier.ToString() == identifier).Single();
            
            if (ret.Controller == Volume.Aggregate.Controller)
            {
                return ret;
            }            

            JsonObject toJson = new JsonObject();
            ret.SaveStateToJsonObject(toJson, null);
            IGroup newIgroup = new IGroup{ Controller = Volume.Aggregate.Controller };
            newIgroup.LoadStateFromJsonObject(toJson, null);
            
            return newIgroup;
        }

        #region Implementation of IAdjustMyDeserialization

        void IAdjustMyDeserialization.AdjustDeserialization(IAdjustSerializationEntries assistant)
        {
            //pre-flight to bring in older saved objects
            Entry originalEntry = assistant.OriginalEntry;

            if (originalEntry.MatchesProperty<string>("Name"))
            {
                assistant.ChangeTargetToProperty("RelativePath");
            }
            // Saved while Volume was an auto-property, under its backing field's name.
            if (originalEntry.MatchesProperty("Volume"))
            {
                assistant.ChangeTargetToProperty("Volume");
            }
        }

        #endregion

        #region ISerializable Members

        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            SerializationAssistant.GetObjectData(this, info, context);
        }

#pragma warning disable 649

        protected Lun(SerializationInfo info, StreamingContext context)
        {
            InitializeLunAspects();
            SerializationAssistant.SetObjectData(this, info, context);
        }

        
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            SerializationAssistant.GetObjectData(this, info, context);
        }


        #endregion

        #region PostSharp Helpers and Initializers
        private static readonly NeedsUndoSupportForOptionDictionaries _aspect_j = new NeedsUndoSupportForOptionDictionaries();
        private static readonly AutoNotifyPropertyChangedAttribute _aspect_i = new AutoNotifyPropertyChangedAttribute();

        [NonSerialized] private NeedsUndoSupportForOptionDictionaries aspect_j;
        [NonSerialized] private AutoNotifyPropertyChangedAttribute aspect_i;

        private void InitializeLunAspects()
        {
            aspect_i = (AutoNotifyPropertyChangedAttribute)_aspect_i.CreateInstance(new AdviceArgs(this));
            aspect_i.BaseOnPropertyChanged = new Action<string>(OnPropertyChanged);
            aspect_i.BaseOnExtendedPropertyChanged = new Action<string, object, string>(OnExtendedPropertyChanged);
            aspect_i.RuntimeInitializeInstance();


            aspect_j = (NeedsUndoSupportForOptionDictionaries)_aspect_j.CreateInstance(new AdviceArgs(this));
            aspect_j.OriginalOnDeserializedMethod = new Action<StreamingContext>((context) => 
            {
                if (Options == null) Options = new OptionDictionary();
            });
            aspect_j.RuntimeInitializeInstance();
        }

        protected override void InitializeAspects()
        {
            base.InitializeAspects();
            InitializeLunAspects();
        }

        [OnDeserializing]
        public void OnDeserializing(StreamingContext streamingContext)
        {
            this.InitializeLunAspects();
        }
#pragma warning restore 169
        #endregion
    }

}
