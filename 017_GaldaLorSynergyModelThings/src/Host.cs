/*
 * Models a host in a scenario, with its type, OS text, site, address and optional parent host, and
 * a default name taken from a static counter. Its cards, applications, OSSVs, initiators and
 * virtual hosts are not stored but are lazy indexed collections that DeclareIndexes obtains from
 * the registry, each filtered by a predicate that points back at this host. Delete runs Clear
 * before the base deletion.
 */
using System;
using System.Linq;
using System.Net;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.ModelSupport;


namespace GaldaLor.Synergy.Model.Things
{ 
    [Serializable]
    public class Host : BelongsToScenario, IWantToRegisterIndexes ,IHaveCards,IBelongToSite {

        public enum HostType 
        {
            PHYSICAL = 0,
            VIRTUAL,
        }

        public enum OperatingSystemType
        {
            unspecified=0,
            RHEL_5=1,
            Windows_2003,
            Windows_2008,
            Windows_2008_Cluster,
            VMWare,
            Solaris_10,
            Citrix,
            Hyper_V,
            Redhat_Linux,
            AIX,
        }
      
         /// <summary>
         /// Shared by all hosts in the process; each constructor call takes the current value for
         /// the default name and then increments it, giving host0, host1, host2 in creation order.
         /// </summary>
         private static int hostsInScenario;
      
        /// <summary>
        /// These lazy fields are excluded from serialization and are only assigned in
        /// DeclareIndexes, so the collection properties below fail until that has run on this
        /// instance, including after deserialization.
        /// </summary>
        [NonSerialized]
        private Lazy<INotifiableCollection<Card>>  cards;

        [NonSerialized]
        private Lazy<INotifiableCollection<HostedApplication>>  apps;

        [NonSerialized]
        private Lazy<INotifiableCollection<OSSV>> ossvs;

        [NonSerialized]
        private Lazy<INotifiableCollection<Initiator>> initiators;

        [NonSerialized]
        private Lazy<INotifiableCollection<Host>> virtualHosts;

        public HostType Type { get; set;}
        public string OS { get; set;}
        public Site Site
        {
            get { return site; }
            // Raises the extended change notification with the previous value only when the new
            // site differs by Equals, so assigning the same site again stays silent.
            set { var originalValue = site; site = value; if (!Equals(originalValue, value)) OnExtendedPropertyChanged("Site", originalValue); }
        }
        private Site site;
    
        public Host()
        {
            Name = string.Format("host{0}", hostsInScenario++);
            Type = HostType.PHYSICAL;
            OS = Enum.GetName(typeof(OperatingSystemType), OperatingSystemType.unspecified);
          
		    SnapDriveInstalled = null;
            SnapManagerInstalled = null;
        }

        public string Name { get; set; }
 
        private Host parentHost;

        public Host ParentHost 
        {
            get { return parentHost; }
            // A non-null parent is kept only if its OS names a virtualization platform; otherwise
            // the link is cleared to null rather than left unchanged.
            set
            {
                if (value == null)
                    parentHost = value;
                //Set parentHost only if virtualization OS of VM. Otherwise it could break User Story US85497
                else if (value.IsVirtualizationOperatingSystem())
                    parentHost = value;
                else parentHost = null;
            }
        }
        public IPAddress IPAddress { get; set;}
        
		public string SnapDriveInstalled { get; set; }
        
        public string SnapManagerInstalled { get; set; }

        #region Container Methods
        

        public INotifiableCollection<Card> Cards
        {
            get { return cards.Value; }
        }

        public INotifiableCollection<HostedApplication> Applications
        {
            get { return apps.Value; }
        }

        public INotifiableCollection<OSSV> OSSVs
        {
            get { return ossvs.Value; }
        }

        public INotifiableCollection<Initiator> Initiators
        {
            get { return initiators.Value; }
        }

        public INotifiableCollection<Host> VirtualHosts
        {
            get { return virtualHosts.Value; }
        }

        #endregion

        #region IWantToRegisterIndexes Members

        void IWantToRegisterIndexes.DeclareIndexes(IHandleIndexRegistrations registry)
        {
            this.cards = registry.DeclareIndex<Card>(this, cards => cards.Controller == this);
            apps = registry.DeclareIndex<HostedApplication>(this, a => a.Host == this);
            ossvs = registry.DeclareIndex<OSSV>(this, o => o.Host == this);
            initiators = registry.DeclareIndex<Initiator>(this, h => h.Host == this);
            // Matches on the field the ParentHost setter filters, so a host joins another's
            // VirtualHosts only when that other host runs a virtualization OS.
            virtualHosts = registry.DeclareIndex<Host>(this, h => h.parentHost == this);
        }
        #endregion
        #region IDelete Members

        public virtual void Clear()
        {
            //remove all attachments
            Cards.DeleteAll();
            OSSVs.DeleteAll();
            Initiators.DeleteAll();
            VirtualHosts.DeleteAll(); 
            // Applications are detached rather than deleted; the array snapshot keeps the loop
            // stable while each app stops matching the index predicate once its Host is cleared.
            foreach (var app in Applications.ToArray())
                app.Host = null;            
        }

        public override void Delete()
        {
            Clear();
            base.Delete();
        }
        #endregion

        public bool IsVirtualizationOperatingSystem()
        {
            return CheckVirtualization(OS);     
        }
        public static bool CheckVirtualization(string os)
        {
             // Ordinal, case-sensitive comparison against the names VMWare, Citrix and Hyper_V;
             // for example Hyper_V yields true but VMware or hyper_v yields false, and a null os
             // throws.
             return os.Equals(Enum.GetName(typeof(OperatingSystemType), OperatingSystemType.VMWare))
                || os.Equals(Enum.GetName(typeof(OperatingSystemType), OperatingSystemType.Citrix))
                || os.Equals(Enum.GetName(typeof(OperatingSystemType), OperatingSystemType.Hyper_V));
        }

        string IHaveCards.GetPortNameFormatString(IPort port)
        {
            return "{0}.{1}";
        }
    }
}
