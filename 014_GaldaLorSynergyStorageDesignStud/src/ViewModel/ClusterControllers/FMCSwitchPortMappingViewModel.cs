/*
 * Builds a pair of switch port mapping sub-view-models for a storage system, one per controller,
 * when the system is a fabric MetroCluster. The constructor subscribes weakly to the system's
 * "BoundPlatformIfKnown" changes and builds the sub-views once. Each later change that is not
 * ignorable, arriving while the system has two controllers, rebuilds both and raises change
 * notifications for them.
 */
using System;
using System.Linq;
using GaldaLor.Synergy.Core.Aspects;
#region NameSpaces

using System.ComponentModel;
using System.Windows;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Model.Validation;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;
using GaldaLor.Synergy.StorageDesignStudio.ViewModelSupport;

#endregion

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.ClusterControllers
{
    [AutoNotifyPropertyChanged]
    public class FMCSwitchPortMappingViewModel : IWeakEventListener, IHaveOnPropertyChangedMethod, INotifyPropertyChanged
    {
        #region CTORS

        public FMCSwitchPortMappingViewModel(StorageSystem system, IProvideUndo undoProvider)
        {
            storageSystem = system;
            this.undoProvider = undoProvider;
            // A weak listener lets the storage system hold no strong reference to this view model,
            // and only this property name reaches ReceiveWeakEvent.
            PropertyChangedEventManager.AddListener(storageSystem, this, "BoundPlatformIfKnown");

            MakeSubView();
        }

        #endregion

        #region Public Properties

        public Controller PrimaryNode { get; private set; }

        public Controller PartnerNode { get; private set; }

        /// <summary>
        /// Creates a new sub-view on every call without storing it, unlike the
        /// FMCSwitchPortMappingSubViewModelLocal property.
        /// </summary>
        public FMCSwitchPortMappingSubViewModel MakeFMCSwitchPortMappingSubViewModelLocal()
        {
            return MakeSubViewIfPossible(PrimaryNode);
        }

        public FMCSwitchPortMappingSubViewModel MakeFMCSwitchPortMappingSubViewModelRemote()
        {
            return MakeSubViewIfPossible(PartnerNode);
        }

        public FMCSwitchPortMappingSubViewModel FMCSwitchPortMappingSubViewModelLocal { get; private set; }
        public FMCSwitchPortMappingSubViewModel FMCSwitchPortMappingSubViewModelRemote { get; private set; }

        #endregion

        private void MakeSubView()
        {
            // For a system that is not a fabric MetroCluster, the nodes and sub-views keep their
            // previous values, which are null before the first successful build.
            if (storageSystem.IsFabricMetroCluster())
            {
                // The first controller becomes the primary and the second the partner, so at least
                // two controllers must exist.
                PrimaryNode = storageSystem.Controllers.ElementAt(0);
                PartnerNode = storageSystem.Controllers.ElementAt(1);

                FMCSwitchPortMappingSubViewModelLocal = MakeSubViewIfPossible(PrimaryNode);
                FMCSwitchPortMappingSubViewModelRemote = MakeSubViewIfPossible(PartnerNode);
                // Raised after both sub-views are assigned, so bindings pick up the new instances.
                OnPropertyChanged("FMCSwitchPortMappingSubViewModelLocal");
                OnPropertyChanged("FMCSwitchPortMappingSubViewModelRemote");
            }
        }

        private FMCSwitchPortMappingSubViewModel MakeSubViewIfPossible(Controller controller)
        {
            // A missing controller gives a null sub-view instead of an exception.
            if (controller == null)
                return null;
            return new FMCSwitchPortMappingSubViewModel(controller, undoProvider);
        }

        bool IWeakEventListener.ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            // Ignorable events, and systems with fewer than two controllers, skip the rebuild.
            if (e is PropertyChangedEventArgs
                && !ExtendsEventArgs.EventCanBeIgnored(e) && storageSystem.HasTwoControllers)
            {
                MakeSubView();
            }

            // Returns true even when no rebuild happened.
            return true;
        }

        #region On Property Changed
        #region NotifyPropertyChangedSupport

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // The local copy keeps a handler removed between the null check and the call from
            // causing a null invocation.
            var ph = PropertyChanged;
            if (ph != null)
            {
                ph(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        protected virtual void OnExtendedPropertyChanged(string propertyName, object originalValue)
        {
            OnPropertyChanged(propertyName);
        }

        protected virtual void OnExtendedPropertyChanged(string propertyName, object originalValue,
                                                         string alternativeDescription)
        {
            OnPropertyChanged(propertyName);
        }

        #endregion

        /// <summary>
        /// The explicit interface member lets outside callers raise notifications through the
        /// protected method.
        /// </summary>
        void IHaveOnPropertyChangedMethod.OnPropertyChanged(string propertyName)
        {
            OnPropertyChanged(propertyName);
        }

        #endregion on Property Changed

        #region Fields

        private readonly StorageSystem storageSystem;
        private readonly IProvideUndo undoProvider;

        #endregion
    }
}
