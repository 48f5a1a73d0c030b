/*
 * Models a qtree inside a volume: it holds its name, virtual filer, volume and security style, and
 * exposes the LUNs, NFS exports, CIFS shares and replication relationships that point at it. Those
 * collections are not stored here but come from indexes the registry declares in DeclareIndexes,
 * each filtering model objects whose qtree reference is this instance. Delete empties the
 * dependent collections before detaching from the volume, and JSON save and load carry the LUNs as
 * nested children whose Qtree is set back to this object.
 */
using System;
using System.ComponentModel;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Core.ModelSupport.Json;
using GaldaLor.Synergy.Model.Things.Interfaces;
using GaldaLor.Synergy.Model.Things.Json.Converters;

namespace GaldaLor.Synergy.Model.Things
{
    [Serializable]
    public class Qtree : BelongsToScenario, IWantToRegisterIndexes, ICanBeRootStorage, ITerminateSnapshotReplicationRelationship, IHavePath, IContainObjectsWithRelativePaths, IComparable
    {
        /// <summary>
        /// None of the index fields is serialized, and each is assigned only in DeclareIndexes;
        /// before that call they are null, so reading any collection property, or calling Clear or
        /// Delete, throws NullReferenceException.
        /// </summary>
        [NonSerialized]
        private Lazy<INotifiableCollection<Lun>> luns;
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

        private string name;

        private VirtualFiler virtualFiler;

        private Volume volume;

        private string securityStyle;

        public Qtree()
        {
            SecurityStyle = string.Empty;
        }

        public int CompareTo(object obj)
        {
            return 1;
        }

        public String Name
        {
            get
            {
                return name;
            }
            set
            {
                var originalValue = name;
                name = value;
                // The static object Equals handles null on either side; the notification carries
                // the previous value and fires only on a real change, so renaming "q1" to "q1"
                // raises nothing.
                if (!Equals(originalValue, value)) OnExtendedPropertyChanged("Name", originalValue);
            }
        }

        public VirtualFiler VirtualFiler
        {
            get
            {
                return virtualFiler;
            }
            set
            {
                var originalValue = virtualFiler;
                virtualFiler = value;
                if (!Equals(originalValue, value)) OnExtendedPropertyChanged("VirtualFiler", originalValue);
            }
        }

        [AutoJson.ReadOnly]
        [AutoJson.Converter(typeof(ManualModelPointerConverter))]
        public Volume Volume
        {
            get
            {
                return volume;
            }
            set
            {
                var originalValue = volume;
                volume = value;
                if (!Equals(originalValue, value)) OnExtendedPropertyChanged("Volume", originalValue);
            }
        }

        public String SecurityStyle
        {
            get
            {
                return securityStyle;
            }
            set
            { 
                // Unlike Name, VirtualFiler and Volume, assignment here raises no extended
                // property-change notification.
                securityStyle = value;
            }
        }

        public INotifiableCollection<Lun> Luns
        {
            get 
            { 
                return luns.Value; 
            }
        }

        public INotifiableCollection<NFSExport> NFSExports
        {
            get 
            { 
                return nfsexports.Value; 
            }
        }

        public INotifiableCollection<CIFSShare> CIFSShares
        {
            get 
            { 
                return cifsshares.Value; 
            }
        }

        [Obsolete("Use SnapshotReplicationRelationships")]
        public INotifiableCollection<SnapMirror> SrcSnapMirrors
        {
            get { return srcSnapmirrors.Value; }
        }

        [Obsolete("Use SnapshotReplicationRelationships")]
        public INotifiableCollection<SnapVault> SrcSnapVaults
        {
            get { return srcSnapvaults.Value; }
        }

        [Obsolete("Use SnapshotReplicationRelationships")]
        public INotifiableCollection<SnapMirror> DestSnapMirrors
        {
            get { return destSnapmirrors.Value; }
        }

        [Obsolete("Use SnapshotReplicationRelationships")]
        public INotifiableCollection<SnapVault> DestSnapVaults
        {
            get { return destSnapvaults.Value; }
        }

        public INotifiableCollection<SnapshotReplicationRelationship> SnapshotReplicationRelationships
        {
            get { return snapshotReplicationRelationships.Value; }
        }

        /// <summary>
        /// Empties the LUN, NFS export, CIFS share and replication relationship collections through
        /// DeleteAll, leaving name, filer and volume untouched.
        /// </summary>
        public void Clear()
        {
            Luns.DeleteAll();
            NFSExports.DeleteAll();
            CIFSShares.DeleteAll();
            SnapshotReplicationRelationships.DeleteAll();
        }

        public override void Delete()
        {
            // Dependents go first while Volume is still set; clearing Volume then raises its
            // change notification with the old volume before the base deletion runs.
            Clear();
            Volume = null;
            base.Delete();
        }

        void IWantToRegisterIndexes.DeclareIndexes(IHandleIndexRegistrations registry)
        {
            // Each call hands the registry this owner and a predicate; the returned Lazy defers
            // producing the collection until its Value is first read through a property.
            luns = registry.DeclareIndex<Lun>(this, l => l.Qtree == this); 
            nfsexports = registry.DeclareIndex<NFSExport>(this, n => n.Qtree == this);
            cifsshares = registry.DeclareIndex<CIFSShare>(this, c => c.Qtree == this);
            srcSnapmirrors = registry.DeclareIndex<SnapMirror>(this, s => s.SrcQtree == this);
            srcSnapvaults = registry.DeclareIndex<SnapVault>(this, s => s.SrcQtree == this);
            destSnapmirrors = registry.DeclareIndex<SnapMirror>(this, s => s.DestQtree == this);
            destSnapvaults = registry.DeclareIndex<SnapVault>(this, s => s.DestQtree == this);
            // A relationship belongs here when this qtree is either its Source or its Destination,
            // compared by reference.
            snapshotReplicationRelationships = registry.DeclareIndex<SnapshotReplicationRelationship>(this, s => ReferenceEquals(s.Source, this) || ReferenceEquals(s.Destination, this));
        }

        public string ShortPath
        {
            get
            {
                return RelativePath;
            }
        }

        /// <summary>
        /// Reads and writes go through Name, so setting RelativePath also raises the Name change
        /// notification; ShortPath returns this same value.
        /// </summary>
        public string RelativePath
        {
            get
            {
                return Name;
            }
            set
            {
                Name = value;
            }
        }

        public string FullPath
        {
            get
            {
                return this.GetFullPath();
            }
        }

        Controller ITerminateSnapshotReplicationRelationship.Controller
        {
            // Reached through Volume and its Aggregate, so it throws NullReferenceException when
            // the qtree has no volume, as after Delete, or the volume has no aggregate.
            get { return Volume.Aggregate.Controller; }
        }

        Volume ITerminateSnapshotReplicationRelationship.Volume
        {
            get { return Volume; }
        }

        Qtree ITerminateSnapshotReplicationRelationship.Qtree
        {
            get { return this; }
        }

        public IContainObjectsWithRelativePaths PathParent
        {
            get { return Volume; }
        }

        public override void SaveStateToJsonObject(JsonObject json, IJsonPopulationSettings settings)
        {
            base.SaveStateToJsonObject(json, settings);
            // LUNs are written under the "luns" key only while Model is set; otherwise the key is
            // left out of the JSON.
            if(Model != null)
            {
                json["luns"] = AutoJson.SaveChildrenToJsonArray(Luns, settings);
            }
        }

        public override void LoadStateFromJsonObject(JsonObject json, IJsonPopulationSettings settings)
        {
            base.LoadStateFromJsonObject(json, settings);
            // The factory sets each new Lun's Qtree to this object, the same reference the luns
            // index predicate tests.
            AutoJson.LoadChildrenFrom(json, "luns", () => new Lun() { Qtree = this }, settings);
        }
    }
}
