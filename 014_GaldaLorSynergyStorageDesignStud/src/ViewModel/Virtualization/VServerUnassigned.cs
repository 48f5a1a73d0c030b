/*
 * A navigation node that gathers a cluster's volumes that belong to no VServer, and tells bindings
 * to refresh its description whenever that set changes. The constructor derives an index of model
 * volumes whose aggregate's controller belongs to one of the cluster's storage systems and whose
 * VServer is null. It then registers this object as a weak listener for that collection's changes.
 */
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows;
using GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Model.Things;
using System;
using System.Linq;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Virtualization
{
    public class VServerUnassigned : IWeakEventListener, INotifyPropertyChanged
    {
        private PropertyChangedEventHandler propertyChanged;

        public event PropertyChangedEventHandler PropertyChanged
        {
            add { propertyChanged += value; }
            remove { propertyChanged -= value; }
        }

        public INotifiableCollection<Volume> Volumes { get; private set; }

        public Cluster Parent { get; private set; }

        public VServerUnassigned(Cluster parent)
        {
            Parent = parent;
            Volumes = parent.Model.DeriveIndex<Volume>(v => v.Aggregate != null && parent.StorageSystems.SelectMany(s => s.Controllers).Contains(v.Aggregate.Controller) && v.VServer == null, this);

            CollectionChangedEventManager.AddListener(Volumes, this);
        }

        public string Description
        {
            get
            {
                return "VServer Unassigned";
            }
        }

        #region IWeakEventListener Members

        bool IWeakEventListener.ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            if (propertyChanged != null)
            {
                // A change for Description is raised on each collection change so that bindings
                // re-read the node text; returning true reports the event as handled.
                propertyChanged(this, new PropertyChangedEventArgs("Description"));
            }

            return true;
        }

        #endregion
    }
}
