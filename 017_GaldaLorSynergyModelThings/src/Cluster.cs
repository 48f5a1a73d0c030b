/*
 * Models a cluster in a scenario. It holds a name, license data, a management LIF and a gateway,
 * and exposes live collections of the storage systems, VServers, volumes and cron jobs that point
 * to it. Those collections are lazy indexes that exist only after the registry calls
 * DeclareIndexes, so reading them earlier throws NullReferenceException. The index fields are not
 * serialized, so a deserialized cluster needs its indexes declared again. OnDeserialized only
 * restores an empty license dictionary when none came through.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using GaldaLor.Synergy.Model.Things.Interfaces;
using System.Runtime.Serialization;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Model.Things.Json.Converters;

namespace GaldaLor.Synergy.Model.Things
{
    [Serializable]
    public partial class Cluster : BelongsToScenario, IWantToRegisterIndexes, IHaveManagementLIF, IHaveDefaultGateway
    {
        [NonSerialized]
        private Lazy<INotifiableCollection<StorageSystem>> _storageSystems;

        /// <remarks>XMLSerializable</remarks>
        public String Name
        {
            get { return name; }
            // The static Equals handles null on either side. The change event fires only when the
            // value differs and carries the previous value, so assigning the same name twice
            // raises one event.
            set { var originalValue = name; name = value; if (!Equals(originalValue, value)) OnExtendedPropertyChanged("Name", originalValue); }
        }
        private String name;

        /// <remarks>XMLSerializable</remarks>
        public String LicenseCode { get; set; }

        /// <summary>
        /// 与Cluster关联的StorageSystem
        /// </summary>
        public INotifiableCollection<StorageSystem> StorageSystems
        {
            get { return _storageSystems.Value; }

        }

        [NonSerialized]
        private Lazy<INotifiableCollection<VServer>> _vservers;

        /// <summary>
        /// 与Cluster关联的VServer
        /// </summary>
        public INotifiableCollection<VServer> VServers
        {
            get { return _vservers.Value; }

        }


        /// <summary>
        /// Holds volumes reached through aggregate, controller and storage system to this cluster
        /// that have no VServer; see the predicate in DeclareIndexes.
        /// </summary>
        [NonSerialized]
        private Lazy<INotifiableCollection<Volume>> _volumesNotBelongtoVServer;

        /// <summary>
        /// 与Cluster关联的Volume
        /// </summary>
        public INotifiableCollection<Volume> VolumesNotBelongtoVServer 
        { 
            get { return _volumesNotBelongtoVServer.Value; }

        }

        [NonSerialized]
        private Lazy<INotifiableCollection<CronJob>> _cronJobs;

        public INotifiableCollection<CronJob> CronJobs
        {
            get { return _cronJobs.Value; }
        }

        /// <summary>
        /// Licenses is written to and read from JSON through OptionDictionaryConverter.
        /// </summary>
        [GaldaLor.Synergy.Core.ModelSupport.Json.AutoJson.Converter(typeof(OptionDictionaryConverter))]
        /// <remarks>XMLSerializable</remarks>
        public OptionDictionary Licenses { get; set; }

        /// <remarks>XMLSerializable</remarks>
        [Obsolete("Use ManagementLIF")]
        public IPConfiguration ManagementIPConfiguration { get; set; }

        /// <remarks>XMLSerializable</remarks>
        public LIF ManagementLIF { get; set; }
        /// <remarks>XMLSerializable</remarks>
        public String Gateway { get; set; }


        public Cluster()
        {
            this.InitializeAspects();
            // A new cluster starts with a cluster-management LIF named cluster_mgmt and an empty
            // license dictionary, so neither is null right after construction.
            this.ManagementLIF = new LIF()
            {
                LIFRole = LIF.LIFRoleType.clusterManagement,
                Name = "cluster_mgmt"
            };
            this.Licenses = new OptionDictionary();
        }
        
        [OnDeserialized]
        internal void OnDeserialized(StreamingContext context)
        {
            this.InitializeLicense(context);
                      
        }

        /// <summary>
        /// A deserialized instance may arrive without Licenses; this replaces null with an empty
        /// dictionary, so the property stays non-null as it does after the constructor.
        /// </summary>
        private void InitializeLicense(StreamingContext context)
        {
            if (this.Licenses == null)
            {
                this.Licenses = new OptionDictionary();
            }
        }
        #region IWantToRegisterIndexes Members

        void IWantToRegisterIndexes.DeclareIndexes(IHandleIndexRegistrations registry)
        {
            this._storageSystems = registry.DeclareIndex<StorageSystem>(this,
                s => s.Cluster == this);

            this._vservers = registry.DeclareIndex<VServer>(this,
                s => s.Cluster == this);

            // A volume with a null Aggregate is rejected by the first test before the controller
            // and storage-system chain is followed, and any volume with a VServer is left out.
            this._volumesNotBelongtoVServer = registry.DeclareIndex<Volume>(this,
                v => (v.Aggregate != null) && (v.Aggregate.Controller.StorageSystem.Cluster == this) && (v.VServer == null));

            this._cronJobs = registry.DeclareIndex<CronJob>(this,
                c => c.Cluster == this);

        }

        #endregion

        public override void Delete()
        {
            // Deletion cascades to the VServers and cron jobs indexed to this cluster before the
            // base removes the cluster itself. This reads the lazy indexes, so DeclareIndexes must
            // have run first.
            this.VServers.DeleteAll();
            this.CronJobs.DeleteAll();
            base.Delete();
        }

        /// <summary>
        /// This field is not serialized, and the property is ignored by AutoJson, so it holds only
        /// what was set in memory and is lost on either kind of round trip.
        /// </summary>
        [NonSerialized]
        private Dictionary<String, Dictionary<String, String>> OriginalAllOptionDictionaryContent;

        [GaldaLor.Synergy.Core.ModelSupport.Json.AutoJson.Ignore]
        public Dictionary<String, Dictionary<String, String>> AllOptionDictionaryContent
        {
            get
            {
                return this.OriginalAllOptionDictionaryContent;
            }
            set
            {
                this.OriginalAllOptionDictionaryContent = value;
            }
        }
    }



}
