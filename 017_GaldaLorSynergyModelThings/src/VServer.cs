/*
 * Models a virtual server inside a scenario and keeps two pairs of representations in step. The
 * Services collection mirrors SpaceDelimitedServiceList, and the MappedAggregates collection
 * mirrors SpaceDelimitedMappedAggregatesList. ReceiveWeakEvent copies each change across, and
 * guard flags stop the two sides from updating each other in a loop. Related volumes, interfaces,
 * portsets and export policies come from lazy indexes created in DeclareIndexes, and Clear and
 * Delete use those indexes to remove or detach them.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.ModelSupport;
using System.Collections.ObjectModel;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Model;

namespace GaldaLor.Synergy.Model.Things
{
    [Serializable]
    [AutoNotifyPropertyChanged]
    public class VServer : BelongsToScenario, IWantToRegisterIndexes, IWeakEventListener, IHavePortset
    {
        /// <summary>
        /// Set only by DeclareIndexes; reading Volumes before that call dereferences a null field,
        /// and the same holds after deserialization because the field is not serialized.
        /// </summary>
        [NonSerialized]
        private Lazy<INotifiableCollection<Volume>> volumes;
        [NonSerialized]
        private Lazy<INotifiableCollection<LIF>> logicalInterfaces;

        /// <summary>
        /// Not serialized; the string property is serialized and this collection is rebuilt from
        /// it.
        /// </summary>
        [NonSerialized]
        private ObservableCollection<VServerService> services;

        [NonSerialized]
        private Lazy<INotifiableCollection<Portset>> portsets;

        [NonSerialized]
        private Lazy<INotifiableCollection<ExportPolicy>> exportPolicies;

        [NonSerialized]
        private Lazy<INotifiableCollection<ExportPolicyRule>> exportPolicyRules;

        [NonSerialized]
        private ObservableCollection<string> mappedAggregates;

        /// <summary>
        /// True while the services collection is rebuilt from the string, so ReceiveWeakEvent does
        /// not write the partial collection back into the string.
        /// </summary>
        private bool updatingServices;

        /// <summary>
        /// True while the string is rebuilt from the collection, so the resulting property change
        /// does not trigger another rebuild of the collection.
        /// </summary>
        private bool updatingSpaceDelimitedServiceList;

        private Volume rootVolume;

        /// <summary>
        /// A single flag guards both directions of the aggregates sync, unlike the two flags used
        /// for services.
        /// </summary>
        private bool updatingMappedAggregates;

        public VServer()
            : base()
        {
            // The collections are built before the strings are defaulted to empty; the rebuild
            // treats a null string as empty, so this order is harmless.
            InitializeServicesCollection();
            InitializeSpaceDelimitedServiceList();
            InitializeMappedAggregatesCollection();
            InitializeSpaceDelimitedMappedAggregatesList();
            // Assigned here because the DefaultValue attribute on the property is metadata only
            // and does not set the value.
            VserverType = VServerType.data;
        }

        /// <summary>
        /// The non-serialized collections are null after deserialization, so they are recreated
        /// from the restored strings and their listeners are registered again.
        /// </summary>
        [System.Runtime.Serialization.OnDeserialized]
        private void OnDeserialized(System.Runtime.Serialization.StreamingContext context)
        {
            InitializeServicesCollection();
            InitializeMappedAggregatesCollection();
        }

        private void InitializeServicesCollection()
        {
            services = new ObservableCollection<VServerService>();
            ReplaceContentsOfServicesCollection();
            // Registered after filling, so the initial Adds raise no events to this listener.
            CollectionChangedEventManager.AddListener(services, this);
        }

        private void ReplaceContentsOfServicesCollection()
        {
            updatingServices = true;
            services.Clear();
            string list = SpaceDelimitedServiceList ?? string.Empty;
            // Split(' ') yields empty entries for leading, trailing or doubled spaces, which the
            // check below skips. For example, " a  b" gives "", "a", "", "b", and only a and b are
            // parsed.
            foreach (string serviceName in list.Split(' '))
            {
                if (!string.IsNullOrEmpty(serviceName))
                {
                    // Enum.Parse is case-sensitive here and throws for a name that is not a
                    // VServerService member, which leaves updatingServices stuck at true.
                    services.Add((VServerService)Enum.Parse(typeof(VServerService), serviceName));
                }
            }
            updatingServices = false;
        }

        private void InitializeSpaceDelimitedServiceList()
        {
            if (SpaceDelimitedServiceList == null)
            {
                SpaceDelimitedServiceList = string.Empty;
            }
        }

        public string SecurityStyle { get; set; }

        public string Language { get; set; }

        public string Name { get; set; }

        public string SpaceDelimitedServiceList { get; set; }

        public Cluster Cluster { get; set; }

        public INotifiableCollection<Portset> Portsets
        {
            get
            {
                return portsets.Value;
            }
        }

        [System.ComponentModel.DefaultValue(VServerType.data)]
        public VServerType VserverType { get; set; }

        public Volume RootVolume 
        {
            get
            {
                return rootVolume;
            }

            set
            {
                // The previous value is kept so the extended change notification can report it.
                var originalValue = rootVolume;
                rootVolume = value;

                // The vserver's SecurityStyle is pushed onto a newly assigned root volume only
                // when both are non-null; a null style leaves the volume's own style unchanged.
                if (rootVolume != null)
                {
                    if (SecurityStyle != null)
                    {
                        rootVolume.SecurityStyle = SecurityStyle;
                    }
                }
                if (!Equals(originalValue, value)) OnExtendedPropertyChanged("RootVolume", originalValue);
            }
        }

        public string NsSwitch { get; set; }

        public string NmSwitch { get; set; }

        public ObservableCollection<VServerService> Services
        {
            get
            {
                return services;
            }
        }

        public INotifiableCollection<Volume> Volumes
        {
            get
            {
                return volumes.Value;
            }
        }

        public INotifiableCollection<LIF> LogicalInterfaces
        {
            get
            {
                return logicalInterfaces.Value;
            }
        }

        public INotifiableCollection<ExportPolicy> ExportPolicies
        {
            get
            {
                return exportPolicies.Value;
            }
        }

        public INotifiableCollection<ExportPolicyRule> ExportPolicyRules
        {
            get
            {
                return exportPolicyRules.Value;
            }
        }

        public ObservableCollection<string> MappedAggregates
        {
            get
            {
                return mappedAggregates;
            }
        }

        #region IWantToRegisterIndexes Members

        /// <summary>
        /// Each index holds the model objects whose back-reference points at this vserver; portsets
        /// are matched through their Controller property instead of a VServer property.
        /// </summary>
        void IWantToRegisterIndexes.DeclareIndexes(IHandleIndexRegistrations registry)
        {
            volumes = registry.DeclareIndex<Volume>(this, v => v.VServer == this);
            logicalInterfaces = registry.DeclareIndex<LIF>(this, l => l.VServer == this);
            portsets = registry.DeclareIndex<Portset>(this, p => p.Controller == this);
            exportPolicies = registry.DeclareIndex<ExportPolicy>(this, p => p.VServer == this);
            exportPolicyRules = registry.DeclareIndex<ExportPolicyRule>(this, r => r.VServer == this);
        }

        #endregion

        #region IDeletable Members

        public void Clear()
        {
            // The root volume is deleted only when it is still attached to a model, which avoids
            // deleting it twice.
            if (RootVolume != null && RootVolume.Model != null)
            {
                RootVolume.Delete();
            }

            // Infinite volumes are deleted outright, while every other volume is only detached
            // from this vserver. ToList takes a snapshot, so neither loop enumerates the index
            // while its members change.
            Volumes.OfType<InfiniteVolume>().ToList().DeleteAll();
            Volumes.ToList().ForEach(vol => vol.VServer = null);
            LogicalInterfaces.DeleteAll();
            ExportPolicies.DeleteAll();
            ExportPolicyRules.DeleteAll();
            Services.Clear();
        }

        /// <summary>
        /// Clear runs first while RootVolume and Cluster are still set, and only then are the
        /// references dropped and the base deletion performed.
        /// </summary>
        public override void Delete()
        {
            Clear();
            Cluster = null;
            RootVolume = null;
            base.Delete();
        }

        #endregion

        #region IWeakEventListener Members

        public override bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            // A change to the collection is written back as space-separated enum names. For
            // example, a collection holding two services X and Y becomes "X Y".
            if (ReferenceEquals(sender, services) && !updatingServices)
            {
                updatingSpaceDelimitedServiceList = true;
                SpaceDelimitedServiceList = string.Join(" ", services.Select(s => Enum.GetName(typeof(VServerService), s)));
                updatingSpaceDelimitedServiceList = false;
            }
            else if (ReferenceEquals(sender, this) && e is PropertyChangedEventArgs && ((PropertyChangedEventArgs)e).PropertyName == "SpaceDelimitedServiceList" && !updatingSpaceDelimitedServiceList)
            {
                ReplaceContentsOfServicesCollection();
            }

            if (ReferenceEquals(sender, mappedAggregates) && !updatingMappedAggregates)
            {
                updatingMappedAggregates = true;
                SpaceDelimitedMappedAggregatesList = string.Join(" ", mappedAggregates);
                updatingMappedAggregates = false;
            }
            else if (ReferenceEquals(sender, this) && e is PropertyChangedEventArgs && ((PropertyChangedEventArgs)e).PropertyName == "SpaceDelimitedMappedAggregatesList" && !updatingMappedAggregates)
            {
                ReplaceContentsOfMappedAggregatesCollection();
            }

            // Always forwarded so the base class still handles events meant for it.
            return base.ReceiveWeakEvent(managerType, sender, e);
        }

        #endregion

        public string SpaceDelimitedMappedAggregatesList { get; set; }

        private void InitializeMappedAggregatesCollection()
        {
            mappedAggregates = new ObservableCollection<string>();
            ReplaceContentsOfMappedAggregatesCollection();
            CollectionChangedEventManager.AddListener(mappedAggregates, this);
        }

        private void ReplaceContentsOfMappedAggregatesCollection()
        {
            // The flag stays set during Clear and the Adds so that each intermediate collection
            // event leaves the string untouched.
            updatingMappedAggregates = true;
            mappedAggregates.Clear();
            string list = SpaceDelimitedMappedAggregatesList ?? string.Empty;
            // Duplicates and names already present are skipped, e.g. "a  b a" adds a and b once
            // each. Existing entries are removed first.
            foreach (string aggregate in list.Split(' ').Distinct())
            {
                if (!string.IsNullOrEmpty(aggregate) && !mappedAggregates.Contains(aggregate))
                {
                    mappedAggregates.Add(aggregate);
                }
            }
            updatingMappedAggregates = false;
        }

        /// <summary>
        /// Leaves a value that was already assigned unchanged and replaces only null with an empty
        /// string.
        /// </summary>
        private void InitializeSpaceDelimitedMappedAggregatesList()
        {
            if (SpaceDelimitedMappedAggregatesList == null)
            {
                SpaceDelimitedMappedAggregatesList = string.Empty;
            }
        }
    }
}
