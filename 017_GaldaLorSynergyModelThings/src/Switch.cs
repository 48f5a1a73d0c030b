/*
 * Models a network switch within a scenario, holding its type, site, IP addressing, rack placement
 * and hardware model. Its cards, zones, zone sets, ports and cables are not stored on the switch.
 * Instead they come from indexes declared through a registry, each filtering objects by whether
 * they refer back to this switch. The hardware model row is not serialized, so after
 * deserialization it is looked up again from the saved model name. JSON output either writes a
 * short set of switch details or defers to the base class.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Core.ModelSupport.Json;
using GaldaLor.Synergy.CommonMath;
using static GaldaLor.Synergy.Data.DM;
using GaldaLor.Synergy.Data;

namespace GaldaLor.Synergy.Model.Things
{
    [Serializable]
    [AutoNotifyPropertyChanged]
    public class Switch : BelongsToScenario, IHaveCards, IWantToRegisterIndexes, IHaveIPAddressAndNetmask, IHaveRackPosition, IBelongToSite
    {
        public enum SwitchType
        {
            ETHERNET = 0,
            FIBER_CHANNEL = 1,
            BOTH
        }

        #region Auto-settable properites

        public SwitchType Type { get; set; }

        public Site Site
        {
            get { return site; }
            // Raises the extended change event with the previous value, and only when the new
            // value differs by Equals; the rack setters follow the same pattern.
            set { var originalValue = site; site = value; if (!Equals(originalValue, value)) OnExtendedPropertyChanged("Site", originalValue); }
        }
        private Site site;

        public string Name { get; set; }

        public string IPAddress { get; set; }
        public string IPNetmask { get; set; }
        /// <summary>
        /// Reports true for every switch, whatever its address values are.
        /// </summary>
        public bool RequiresAddress { get { return true; } }

        [Obsolete("Use RackNumber and PositionInRack")]
        public RackPosition RackPosition { get; set; }

        public int RackNumber
        {
            get { return rackNumber; }
            set { var originalValue = rackNumber; rackNumber = value; if (!Equals(originalValue, value)) OnExtendedPropertyChanged("RackNumber", originalValue); }
        }
        private int rackNumber;

        public int PositionInRack
        {
            get { return positionInRack; }
            set { var originalValue = positionInRack; positionInRack = value; if (!Equals(originalValue, value)) OnExtendedPropertyChanged("PositionInRack", originalValue); }
        }
        private int positionInRack;

        public string Manufacturer { get; set; }

        public string FirmwareVersion { get; set; }

        #endregion

        #region Lazy properties

        /// <summary>
        /// These Lazy fields are skipped by serialization and stay null until DeclareSwitchIndexes
        /// assigns them, so reading Cards or the other collections before that throws.
        /// </summary>
        [NonSerialized]
        private Lazy<INotifiableCollection<Card>> cards;
        public INotifiableCollection<Card> Cards { get { return cards.Value; } }

        [NonSerialized]
        private Lazy<INotifiableCollection<Zone>> zones;
        public INotifiableCollection<Zone> Zones { get { return zones.Value; } }

        [NonSerialized]
        private Lazy<INotifiableCollection<ZoneSet>> zoneSets;
        public INotifiableCollection<ZoneSet> ZoneSets { get { return zoneSets.Value; } }


		/// <summary>
		/// Not serialized; Fix restores it from SDSModelName after deserialization.
		/// </summary>
		[NonSerialized]
		private SwitchRow switchModelIfKnown;
        [NonSerialized]
		private Lazy<INotifiableCollection<IPort>> ports;
        public INotifiableCollection<IPort> Ports { get { return ports.Value; } }

        [NonSerialized]
        private Lazy<INotifiableCollection<Cable>> cables;
        public INotifiableCollection<Cable> Cables { get { return cables.Value; } }

        #endregion

        void IWantToRegisterIndexes.DeclareIndexes(IHandleIndexRegistrations registry)
        {
            DeclareSwitchIndexes(registry);
        }

        protected virtual void DeclareSwitchIndexes(IHandleIndexRegistrations registry)
        {
            // Cards, like ports, belong to this switch when their Controller is this instance.
            cards = registry.DeclareIndex<Card>(this, c => c.Controller == this);
            zones = registry.DeclareIndex<Zone>(this, z => z.Switch == this);
            zoneSets = registry.DeclareIndex<ZoneSet>(this, zs => zs.Switch == this);

            ports = registry.DeclareIndex<IPort>(this, port => port.Controller == this);
            // A cable matches when the port at either end is controlled by this switch.
            cables = registry.DeclareIndex<Cable>(this, IsThisCablePluggedIntoMe);
        }
        
        private Boolean IsThisCablePluggedIntoMe(Cable cable)
        {
            // Null ends are skipped, and a cable with both ends on this switch still matches only
            // once.
            return (cable.Head != null && cable.Head.Controller == this) || (cable.Tail != null && cable.Tail.Controller == this);
        }

        public virtual void Clear()
        {
            // Ports and cables are left untouched here.
            Cards.DeleteAll();
            Zones.DeleteAll();
            ZoneSets.DeleteAll();
        }

        public override void Delete()
        {
            // Child cards, zones and zone sets are deleted before the switch itself.
            Clear();
            base.Delete();
        }

        String IHaveCards.GetPortNameFormatString(IPort port)
        {
            // Ethernet is tested first, so a port flagged as both Ethernet and FibreChannel gets
            // the Ethernet prefix. For example, arguments 1 and 3 give "Ethernet1/3".
            if (port.Type.HasFlag(PortType.Ethernet))
                return "Ethernet{0}/{1}";

            if (port.Type.HasFlag(PortType.FibreChannel))
                return "FC{0}/{1}";

            return "{0}/{1}";
        }

        private void CopySwitchDetails(SwitchRow value)
        {
            // Manufacturer is copied here, but SetSwitchDetailDefaults does not reset it when the
            // model is cleared.
            Manufacturer = value.Manufacturer;
            SDSModelName = value.SDS_ModelName;
            switchModelIfKnown = value;
        }

        private void SetSwitchDetailDefaults()
		{
            SDSModelName = null;
            switchModelIfKnown = null;
        }

        private void Fix()
        {
            if(switchModelIfKnown == null && SDSModelName != null)
            {
                // SingleOrDefault yields null when no row has this name and throws when several
                // do.
                switchModelIfKnown = LazyDataManagerLoader.DataManager.Switch.Where(s => s.SDS_ModelName == SDSModelName).SingleOrDefault();
            }
        }

        [OnDeserialized]
        internal void OnDeserialized(StreamingContext context)
        {
            // The obsolete RackPosition is moved into RackNumber and PositionInRack before the
            // model is resolved.
            RackPosition.ExtractOldRackPositionToNewProperties(this);
            Fix();
        }

        #region INotifying Lazy properties

        /// <summary>
        /// RackHeight is derived from this value, so its change is announced as well.
        /// </summary>
        [AlsoNotifyForDerivedProperties("RackHeight")]
        public SwitchRow SwitchModel
		{
            get { return switchModelIfKnown; }
            set
            {
                if (value == null)
                {
                    SetSwitchDetailDefaults();
                }
                else
                {
                    CopySwitchDetails(value);
                }
            }
        }

        public decimal RackHeight
		{
            // Returns 0 when no hardware model is known.
            get { return SwitchModel == null ? 0 : SwitchModel.RackUnits; }
        }

        public string SDSModelName { get; set; }

		#endregion

        public StorageSystem StorageSystem { get; set; }

        public override void SaveStateToJsonObject(JsonObject json, IJsonPopulationSettings settings)
        {
            // Null settings means the full base output is written.
            var isJustSwitchDetails = settings == null 
                ? false 
                : settings.TargetOutputMode == OutputMode.SwitchDetails;

            if (isJustSwitchDetails == true)
            {
                json["manufacturer"] = Manufacturer;
                json["switch_model"] = SDSModelName;
                // Type is stored as the enum value itself; its JSON form depends on the JsonObject
                // conversion.
                json["type"] = Type;
                json["description"] = Name;
                return; 
            }

            base.SaveStateToJsonObject(json, settings);
        }
    }
}
