/*
 * Models a controller inside a scenario: it holds licence, option and onboard port dictionaries, a
 * rack number and position, and links to a storage system, site and management LIF. Related
 * aggregates, drives, cards, volumes, ports, exports and replication relationships are not stored
 * on the controller. They come from lazy indexes that a registry supplies through DeclareIndexes,
 * each matching objects that point back at this controller. Clear and Delete work through those
 * indexes to remove owned objects, and the JSON methods save and reload aggregates, volumes and
 * cards as children.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Core.ModelSupport.Json;
using GaldaLor.Synergy.Model.Things.Json.Converters;
using AutoJson = GaldaLor.Synergy.Core.ModelSupport.Json.AutoJson;

namespace GaldaLor.Synergy.Model.Things
{
    [Serializable]
    [NeedsUndoSupportForOptionDictionaries]
    public class Controller : BelongsToScenario,
        IWantToRegisterIndexes, IHaveCards, IHaveManagementLIF, IHaveRackPosition,
        IHavePortset, IBelongToSite, IComparable
    {
        /// <summary>
        /// Each index field is excluded from binary serialization and stays null until
        /// DeclareIndexes assigns it, so the collection getters depend on that call having run.
        /// </summary>
        [NonSerialized]
        private Lazy<INotifiableCollection<Aggregate>> aggregates;
        [NonSerialized]
        private Lazy<INotifiableCollection<Drive>> ownedDrives;
        [NonSerialized]
        private Lazy<INotifiableCollection<VirtualFiler>> virtualfilers;
        [NonSerialized]
        private Lazy<INotifiableCollection<Volume>> volumes;
        [NonSerialized]
        private Lazy<INotifiableCollection<Card>> cards;
        [NonSerialized]
        private Lazy<INotifiableCollection<IGroup>> igroups;
        [NonSerialized]
        private Lazy<INotifiableCollection<NFSExport>> nfsexports;
        [NonSerialized]
        private Lazy<INotifiableCollection<IPSpace>> ipspaces;
        [NonSerialized]
        private Lazy<INotifiableCollection<Portset>> portsets;
        [NonSerialized]
        private Lazy<INotifiableCollection<IPort>> ports;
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
        /// The three dictionaries start empty and non-null, and the serial number starts as an
        /// empty string. Setting RackNumber and PositionInRack to 0 raises no change event, because
        /// the backing fields already hold 0.
        /// </summary>
        public Controller()
        {
            Options = new OptionDictionary();
            Licenses = new OptionDictionary();
            OnboardPortConfiguration = new OptionDictionary();
            RackNumber = 0;
            PositionInRack = 0;
            ImportedSerialNumber = string.Empty;
        }

        public int CompareTo(object obj)
        {
            return 1;
        }


        /// <summary>
        /// Runs after binary deserialization. A dictionary that is not in the serialized data comes
        /// back null, so each one is replaced with an empty dictionary here.
        /// RackPosition.ExtractOldRackPositionToNewProperties then receives the controller, whose
        /// obsolete RackPosition points to RackNumber and PositionInRack.
        /// </summary>
        [OnDeserialized]
        internal void OnDeserialized(StreamingContext context)
        {
            if (Options == null)
            {
                Options = new OptionDictionary();
            }
            if (Licenses == null)
            {
                Licenses = new OptionDictionary();
            }
            if (OnboardPortConfiguration == null)
            {
                OnboardPortConfiguration = new OptionDictionary();
            }
            RackPosition.ExtractOldRackPositionToNewProperties(this);
        }

        [AutoJson.FieldName("controller_name")]
        public string Name { get; set; }

        [AutoJson.Ignore]
        public StorageSystem StorageSystem { get; set; }

        public Site Site
        {
            get { return site; }
            // Equals(object, object) compares the old and new site, so assigning the same site, or
            // null over null, raises no OnExtendedPropertyChanged. A real change reports the
            // previous value.
            set { var originalValue = site; site = value; if (!Equals(originalValue, value)) OnExtendedPropertyChanged("Site", originalValue); }
        }
        private Site site;

        public LIF ManagementLIF { get; set; }

        [AutoJson.FieldName("controller_serial_number")]
        public string ImportedSerialNumber { get; set; }

        [AutoJson.FieldName("controller_system_id")]
        public string ImportedSystemID { get; set; }

        [AutoJson.Converter(typeof(OptionDictionaryConverter))]
        [AutoJson.FieldName("controller_software_licenses")]
        public OptionDictionary Licenses { get; set; }

        [AutoJson.Ignore]
        public OptionDictionary Options { get; set; }

        [AutoJson.Ignore]
        public OptionDictionary OnboardPortConfiguration { get; set; }

        [AutoJson.Ignore]
        [Obsolete("Use RackNumber and PositionInRack")]
        public RackPosition RackPosition { get; set; }

        [AutoJson.FieldName("controller_rack_number")]
        public int RackNumber
        {
            get { return rackNumber; }
            // For example, setting 3 when the field already holds 3 raises nothing, and changing 3
            // to 5 raises "RackNumber" with 3 as the original value.
            set { var originalValue = rackNumber; rackNumber = value; if (!Equals(originalValue, value)) OnExtendedPropertyChanged("RackNumber", originalValue); }
        }
        // AutoJson reads the attributes of a written-out property from its field.
        [AutoJson.FieldName("controller_rack_number")]
        private int rackNumber;

        [AutoJson.FieldName("controller_rack_position")]
        public int PositionInRack
        {
            get { return positionInRack; }
            set { var originalValue = positionInRack; positionInRack = value; if (!Equals(originalValue, value)) OnExtendedPropertyChanged("PositionInRack", originalValue); }
        }
        // AutoJson reads the attributes of a written-out property from its field.
        [AutoJson.FieldName("controller_rack_position")]
        private int positionInRack;

        public INotifiableCollection<Aggregate> Aggregates
        {
            get
            {
                // Aggregates and Volumes return null before DeclareIndexes has run. The other
                // collection getters dereference their Lazy field directly and throw
                // NullReferenceException in that state.
                return aggregates == null ? null : aggregates.Value;
            }
        }

        public INotifiableCollection<Drive> OwnedDrives
        {
            get
            {
                return ownedDrives.Value;
            }
        }

        public INotifiableCollection<VirtualFiler> VirtualFilers
        {
            get
            {
                return virtualfilers.Value;
            }
        }

        public INotifiableCollection<Volume> Volumes
        {
            get
            {
                return volumes == null ? null : volumes.Value;
            }
        }

        public INotifiableCollection<Card> Cards
        {
            get
            {
                return cards.Value;
            }
        }

        public INotifiableCollection<IGroup> IGroups
        {
            get
            {
                return igroups.Value;
            }
        }

        public INotifiableCollection<NFSExport> NFSExports
        {
            get
            {
                return nfsexports.Value;
            }
        }

        public INotifiableCollection<IPSpace> IPSpaces
        {
            get
            {
                return ipspaces.Value;
            }
        }

        public INotifiableCollection<Portset> Portsets
        {
            get
            {
                return portsets.Value;
            }
        }

        public INotifiableCollection<IPort> Ports
        {
            get
            {
                return ports.Value;
            }
        }

        [Obsolete("Use SnapshotReplicationRelationships")]
        public INotifiableCollection<SnapMirror> SrcSnapMirrors
        {
            get
            {
                return srcSnapmirrors.Value;
            }
        }

        [Obsolete("Use SnapshotReplicationRelationships")]
        public INotifiableCollection<SnapVault> SrcSnapVaults
        {
            get
            {
                return srcSnapvaults.Value;
            }
        }

        [Obsolete("Use SnapshotReplicationRelationships")]
        public INotifiableCollection<SnapMirror> DestSnapMirrors
        {
            get
            {
                return destSnapmirrors.Value;
            }
        }

        [Obsolete("Use SnapshotReplicationRelationships")]
        public INotifiableCollection<SnapVault> DestSnapVaults
        {
            get
            {
                return destSnapvaults.Value;
            }
        }

        public INotifiableCollection<SnapshotReplicationRelationship> SnapshotReplicationRelationships
        {
            get
            {
                return snapshotReplicationRelationships.Value;
            }
        }

        /// <summary>
        /// Each predicate decides which objects appear in this controller's collection. A volume
        /// matches through its aggregate, so a volume whose Aggregate is null is in no controller's
        /// Volumes. The combined replication index tests both ends by reference, so a relationship
        /// whose source and destination are both on this controller appears once.
        /// </summary>
        void IWantToRegisterIndexes.DeclareIndexes(IHandleIndexRegistrations registry)
        {
            aggregates = registry.DeclareIndex<Aggregate>(this, aggregate => aggregate.Controller == this);
            ownedDrives = registry.DeclareIndex<Drive>(this, drive => drive.OwningController == this);
            cards = registry.DeclareIndex<Card>(this, card => card.Controller == this);
            virtualfilers = registry.DeclareIndex<VirtualFiler>(this, vfiler => vfiler.Controller == this);
            volumes = registry.DeclareIndex<Volume>(this, volume => volume.Aggregate != null && volume.Aggregate.Controller == this);
            igroups = registry.DeclareIndex<IGroup>(this, igroup => igroup.Controller == this);
            nfsexports = registry.DeclareIndex<NFSExport>(this, n => n.Controller == this);
            ipspaces = registry.DeclareIndex<IPSpace>(this, i => i.Controller == this);
            portsets = registry.DeclareIndex<Portset>(this, p => p.Controller == this);
            ports = registry.DeclareIndex<IPort>(this, port => port.Controller == this);
            srcSnapmirrors = registry.DeclareIndex<SnapMirror>(this, s => s.Source.Controller == this);
            srcSnapvaults = registry.DeclareIndex<SnapVault>(this, s => s.Source.Controller == this);
            destSnapmirrors = registry.DeclareIndex<SnapMirror>(this, s => s.Destination.Controller == this);
            destSnapvaults = registry.DeclareIndex<SnapVault>(this, s => s.Destination.Controller == this);
            snapshotReplicationRelationships = registry.DeclareIndex(this, (SnapshotReplicationRelationship s) => (s.Source != null && ReferenceEquals(s.Source.Controller, this)) || (s.Destination != null && ReferenceEquals(s.Destination.Controller, this)));
        }

        private void UnassignOwnedDisks()
        {
            // Setting OwningController to null makes a drive stop matching this controller's
            // ownedDrives predicate, so the loop works over a copied list rather than the live
            // index.
            ownedDrives.Value.ToList().ForEach(delegate(Drive drive)
            {
                drive.UnAssign();
                drive.OwningController = null;
            }
            );
        }

        public void Clear()
        {
            // Drives are unassigned and detached rather than deleted, and every other listed
            // collection is deleted through its index. Ports and the obsolete directional
            // SnapMirror and SnapVault collections are not cleared here.
            UnassignOwnedDisks();
            this.Aggregates.DeleteAll();
            this.Cards.DeleteAll();
            this.IGroups.DeleteAll();
            this.VirtualFilers.DeleteAll();
            this.Volumes.DeleteAll();
            this.NFSExports.DeleteAll();
            this.IPSpaces.DeleteAll();
            this.Portsets.DeleteAll();
            this.SnapshotReplicationRelationships.DeleteAll();
        }


        public override void Delete()
        {
            // Owned objects are removed before the StorageSystem link is dropped and before the
            // base deletion runs.
            Clear();
            //unattach from storage Systems
            StorageSystem = null;
            base.Delete();
        }

        public string GetNextUncontestedAggregateName([Optional] string prefix)
        {
            // The search prefix becomes the controller name, an underscore, then the caller's
            // prefix. When prefix is omitted it is null, and string.Format writes it as empty, so
            // "ctl1" gives "ctl1_".
            prefix = string.Format("{0}_{1}", Name, prefix);//store the standard prefix

            //get all of the aggregates

            HashSet<string> existingAggrNames = new HashSet<string>(from aggr in this.Aggregates
                                                                    where !string.IsNullOrEmpty(aggr.Name)
                                                                    select aggr.Name into n
                                                                    where n.StartsWith(prefix)
                                                                    select n);




            // Counting starts at the number of existing matching names, so gaps below that count
            // are not reused. For example, with prefix "ctl1_aggr" and existing ctl1_aggr0 and
            // ctl1_aggr2, the count is 2. ctl1_aggr2 is taken, so the loop returns ctl1_aggr3.
            int tryNext = existingAggrNames.Count();

            while (true)
            {
                string newName = string.Format("{0}{1}", prefix, tryNext);

                if (!existingAggrNames.Contains(newName))
                    return newName;

                tryNext++;
            }
        }

        public bool IsAggrNameExisted(string aggrName)
        {
            // SingleOrDefault throws InvalidOperationException if two aggregates share aggrName. A
            // null aggrName matches aggregates whose Name is null.
            var aggrNameExisted =
                this.Aggregates.Where(aggr => aggr.Name == aggrName).SingleOrDefault();
            if (aggrNameExisted != null)
                return true;
            return false;
        }


        string IHaveCards.GetPortNameFormatString(IPort port)
        {
            // CNA is tested before Ethernet, so a port carrying both flags gets the "c" prefix.
            if (port.Type.HasFlag(PortType.CNAPort))
            {
                return "c{0}{1}";
            }
            if (port.Type.HasFlag(PortType.Ethernet))
            {
                return "e{0}{1}";
            }

            //The default port name format is "slot" "port#"
            return "{0}{1}";
        }


        public decimal RackHeight
        {
            get
            {
                // Returns 0 when no platform is bound. StorageSystem itself must be set, or this
                // getter throws.
                return StorageSystem.BoundPlatformIfKnown == null
                    ? 0
                    : StorageSystem.BoundPlatformIfKnown.PlatformModelRow.RackUnits;
            }
        }

        public override string ToString()
        {
            // ReSharper disable ConditionIsAlwaysTrueOrFalse
            if (string.IsNullOrEmpty(Name))
            // ReSharper restore ConditionIsAlwaysTrueOrFalse
            {
                // An unnamed controller is shown by the first eight characters of its Identifier's
                // string form.
                return Identifier.ToString().Substring(0, 8);
            }
            return Name;
        }



        #region JSon Related

        /// <summary>
        /// Save the state of the object and its children to JSON.
        /// </summary>
        public override void SaveStateToJsonObject(JsonObject json, IJsonPopulationSettings settings)
        {
            // Only aggregates, volumes and cards are written as child arrays, taken from the
            // indexes, so DeclareIndexes must already have run.
            base.SaveStateToJsonObject(json, settings);

            json["aggregates"] = AutoJson.SaveChildrenToJsonArray(aggregates.Value.ToList(), settings);
            json["volumes"] = AutoJson.SaveChildrenToJsonArray(volumes.Value.ToList(), settings);
            json["cards"] = AutoJson.SaveChildrenToJsonArray(cards.Value.ToList(), settings);
        }


        public override void LoadStateFromJsonObject(JsonObject json, IJsonPopulationSettings settings)
        {
            base.LoadStateFromJsonObject(json, settings);

            // Aggregates and cards are created with Controller set to this, which makes them match
            // this controller's index predicates. Volumes get no controller, because they reach it
            // through their aggregate.
            AutoJson.LoadChildrenFrom(json, "aggregates", () => new Aggregate { Controller = this }, settings);
            AutoJson.LoadChildrenFrom(json, "cards", () => new Card { Controller = this }, settings);
            AutoJson.LoadChildrenFrom(json, "volumes", () => new Volume(), settings);
        }
        #endregion
    }
}
