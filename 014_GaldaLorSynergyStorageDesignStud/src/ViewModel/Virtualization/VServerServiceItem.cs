/*
 * Presents one VServerService value as a checkable item over a collection of enabled services that
 * several items can share. IsSupported reads and writes whether that value is in the collection.
 * Any change to the collection raises a change notification for IsSupported, so every item built
 * over the same collection refreshes, whichever item or caller made the edit.
 */
namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Virtualization
{
    using System;
    using System.Collections.ObjectModel;
    using GaldaLor.Synergy.Core.Aspects;
    using GaldaLor.Synergy.CommonMath;
    using GaldaLor.Synergy.Core.Interfaces;

    [AutoNotifyPropertyChanged]
    public partial class VServerServiceItem
    {
        private readonly ObservableCollection<VServerService> services;

        private VServerService service;

        public VServerServiceItem(ObservableCollection<VServerService> collection, VServerService service)
        {
            this.services = collection;
            this.Service = service;
#pragma warning disable EventAssign1 // An event is subscribed, this lives longer than the subscriber? - Potential memory leak.
            // Any add, remove or reset in the shared collection re-raises IsSupported on this
            // item, because edits made through other items can change its answer.
            this.services.CollectionChanged += delegate { ((IHaveOnPropertyChangedMethod)(object)this).OnPropertyChanged("IsSupported"); };
#pragma warning restore EventAssign1 // An event is subscribed, this lives longer than the subscriber? - Potential memory leak.
        }

        public VServerService Service
        {
            get { return this.service; }
            private set { this.service = value; }
        }

        public string ServiceName
        {
            // Enum.GetName returns null if the value matches no named member.
            get { return Enum.GetName(typeof(VServerService), this.Service); }
        }

        public bool IsSupported
        {
            get
            {
                return this.services.Contains(this.Service);
            }

            set
            {
                if (value)
                {
                    this.AddService(this.Service);
                }
                else
                {
                    this.RemoveService(this.Service);
                }
            }
        }

        /// <summary>
        /// The guard keeps the collection free of duplicates, so setting IsSupported to true twice
        /// adds the value once and raises no second change.
        /// </summary>
        private void AddService(VServerService service)
        {
            if (!this.services.Contains(service))
            {
                this.services.Add(service);
            }
        }

        private void RemoveService(VServerService service)
        {
            if (this.services.Contains(service))
            {
                this.services.Remove(service);
            }
        }
    }
}
