/*
 * Backs the vServer details editor by exposing the vServer, one toggle per service and the
 * aggregates of the vServer's cluster for placing its root volume. The constructor indexes every
 * model aggregate, wraps each in an AggregateContext filtered by cluster, then subscribes weak
 * listeners. Events come back through ReceiveWeakEvent, which renames a root volume on vServer
 * rename, rebuilds infinite volume constituents, re-raises root volume aggregate changes and
 * rebuilds contexts when aggregates change. Aggregate subscriptions and the validation redirect
 * apply only to data vServers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows.Controls;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Model.Building;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;
using GaldaLor.Synergy.StorageDesignStudio.Interface.View.Virtualization;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Virtualization
{
    public class VServerDetailsViewModel : VirtualizationViewModelBase, IWeakEventListener, INeedIndirectValidation
    {
        /// <summary>
        /// Index over the model's aggregates; its collection changes trigger a full context rebuild
        /// for data vServers.
        /// </summary>
        private INotifiableCollection<Aggregate> aggregates;
        /// <summary>
        /// Replaced with a new collection on each refresh rather than updated in place; the cluster
        /// index below is derived from it.
        /// </summary>
        private ObservableCollection<AggregateContext> aggregateContexts;

        public IProvideUndo UndoProvider { get; private set; }

        public INotifiableCollection<AggregateContext> AggregateContextsBelongToCluster { get; private set; }

        public VServerDetailsViewModel(VServer vserver, IProvideUndo undoProvider)
        {
            ObjectTitle = "vServer Details";
            // EditingObject and VServer refer to the same instance.
            this.EditingObject = VServer = vserver;
            // The cast throws InvalidCastException if the vServer's Model is not a ScenarioModel.
            this.Model = (ScenarioModel)vserver.Model;
            UndoProvider = undoProvider;
            // One toggle per service, all over the vServer's own collection.
            ServiceItems = Enum.GetValues(typeof(VServerService)).Cast<VServerService>()
                .Select(s => new VServerServiceItem(VServer.Services, s)).ToList();

            // The predicate accepts every aggregate, so filtering by cluster happens only in
            // RefreshAggregateContext.
            aggregates = Model.DeriveIndex<Aggregate>((a) => true, this);

            // Must run before any binding reads RootVolumeAggregateContext, whose getter
            // dereferences AggregateContextsBelongToCluster.
            RefreshAggregateContext();
            AttachEvent();
        }
        /// <summary>
        /// Runs once from the constructor, so it subscribes to whichever RootVolume exists at that
        /// moment; Name is watched for every vServer type.
        /// </summary>
        private void AttachEvent()
        {
            PropertyChangedEventManager.AddListener(VServer, this, "Name");
            if (VServer.VserverType == VServerType.data)
            {
                PropertyChangedEventManager.AddListener(VServer, this, "SpaceDelimitedMappedAggregatesList");
                if (VServer.RootVolume != null)
                    PropertyChangedEventManager.AddListener(VServer.RootVolume, this, "Aggregate");
                CollectionChangedEventManager.AddListener(aggregates, this);
            }
        }

        public ScenarioModel Model { get; private set; }
        public VServer VServer { get; private set; }
        public IEnumerable<VServerServiceItem> ServiceItems { get; private set; }
  
        /// <summary>
        /// Visible only when the vServer type is data.
        /// </summary>
        public Visibility VServerPropertyVisibilty
        {
            get
            {
                if (VServer.VserverType != VServerType.data)
                    return System.Windows.Visibility.Collapsed;
                return System.Windows.Visibility.Visible;
            }
        }
        public IEnumerable<string> SecurityStyles
        {
            get
            {
                // Enum.GetNames returns the names ordered by their underlying values.
                return Enum.GetNames(typeof (StorageDesignStudio.ViewModelSupport.SecurityStyles));
            }
        }

        public AggregateContext RootVolumeAggregateContext
        {
            get
            {
                // Matches by aggregate reference; null when there is no root volume or its
                // aggregate is outside the vServer's cluster.
                if (VServer.RootVolume != null)
                    return AggregateContextsBelongToCluster.FirstOrDefault(c => c.Aggregate == VServer.RootVolume.Aggregate);
                return null;
            }
            set
            {
                // A null selection clears the root volume's aggregate; without a root volume the
                // value is discarded.
                if (VServer.RootVolume != null)
                    VServer.RootVolume.Aggregate = value != null ? value.Aggregate : null;
            }
        }

        public override System.Windows.Controls.UserControl CreateView()
        {
            return new VServerDetailsView();
        }

        private string GetDefaultRootVolumeName()
        {
            // A vServer named sales gives sales_root.
            return string.Format("{0}_root", VServer.Name);
        }

        private void RefreshAggregateContext()
        {
            aggregateContexts = new ObservableCollection<AggregateContext>(
                   aggregates.Select(a => new AggregateContext(a)));
            // With aggregates in clusters A and B and the vServer in A, only the A contexts are
            // listed.
            AggregateContextsBelongToCluster =
                aggregateContexts.DeriveIndex<AggregateContext>((ac) => ac.Cluster == VServer.Cluster, this);
        }

        bool IWeakEventListener.ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            // Ignorable property changes also fail the collection test below, so they are dropped.
            if (e is PropertyChangedEventArgs && !e.EventCanBeIgnored())
            {
                if ((e as PropertyChangedEventArgs).PropertyName == "Name")
                {
                    // Any name ending in _root is regenerated, so renaming vServer sales to hr
                    // turns sales_root into hr_root, while a name like keep is left alone.
                    if (VServer.RootVolume != null && VServer.RootVolume.Name.EndsWith("_root"))
                        VServer.RootVolume.Name = GetDefaultRootVolumeName();
                }
                else if ((e as PropertyChangedEventArgs).PropertyName == "SpaceDelimitedMappedAggregatesList")
                {                   
                    if (VServer.Volumes.Where(v => v is InfiniteVolume).Any())
                    {
                        // Only the first infinite volume is rebuilt when the mapped aggregates
                        // list changes.
                        var infiniteVolume = VServer.Volumes.Where(v => v is InfiniteVolume).First();
                        var builder = new InfiniteVolumeBuilder(infiniteVolume as InfiniteVolume);
                        builder.CreateConstituents();
                    }
                }
                else if ((e as PropertyChangedEventArgs).PropertyName == "Aggregate")
                {
                    // Bindings re-read the context matching the root volume's new aggregate.
                    OnPropertyChanged("RootVolumeAggregateContext");
                }
            }   
            else if (e is CollectionChangeEventArgs || e is NotifyCollectionChangedEventArgs)
            {
                // Any aggregate collection change rebuilds every context from scratch.
                RefreshAggregateContext();
            }
            // Every delivered event is reported handled, including those skipped above.
            return true;
        }


        void INeedIndirectValidation.GetNewTarget(string propertyName, IChangeTheValidationTarget targetChanger)
        {
            // Validation for RootVolumeAggregateContext on a data vServer is redirected to the
            // root volume's Aggregate property; other properties leave targetChanger untouched.
            if ((VServer.VserverType == VServerType.data) && (propertyName == "RootVolumeAggregateContext"))
            {
                targetChanger.SetNewTarget(VServer.RootVolume, "Aggregate");
            }
        }
    }
}
