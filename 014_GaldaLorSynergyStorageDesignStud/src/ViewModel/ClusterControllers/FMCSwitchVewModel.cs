/*
 * Builds the switch configuration sub view models for a fabric MetroCluster storage system, one
 * for each of its first two controllers, and rebuilds them when the system's BoundPlatformIfKnown
 * property changes. The constructor subscribes to that property through a weak event, which lets
 * the storage system be collected while this view model still exists. It loads a static list of
 * switch rows once, and every instance shares it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Data;
using static GaldaLor.Synergy.Data.DM;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.ClusterControllers
{
    [AutoNotifyPropertyChanged]
    public partial class FMCSwitchVewModel : IWeakEventListener
    {
        private readonly StorageSystem storageSystem;
        private readonly IProvideUndo undoProvider;

        public FMCSwitchVewModel(StorageSystem system, IProvideUndo undoProvider)
        {
            storageSystem = system;
            this.undoProvider = undoProvider;

            // Only the BoundPlatformIfKnown property is observed, so changes to other properties
            // do not rebuild the sub views.
            PropertyChangedEventManager.AddListener(storageSystem, 
                this, "BoundPlatformIfKnown");

            // The static list is filled only on the first construction; it keeps switches that are
            // not FC-Bridge and whose SupportFMC value is present and exactly "yes".
            if (switchesSupportFMC == null)
            {
                switchesSupportFMC = LazyDataManagerLoader.DataManager.Switch
                    .Where(s => s.SwitchType != "FC-Bridge")
                    .Where(s => (!s.IsSupportFMCNull()) && s.SupportFMC.Equals("yes"));
            }
            MakeSubView();
        }

        public Controller PrimaryNode { get; private set; }

        public Controller PartnerNode { get; private set; }

        public FMCSwitchConfigurationViewModel FMCSwitchConfigurationViewModelLocal { get; private set; }

        public FMCSwitchConfigurationViewModel FMCSwitchConfigurationViewModelRemote { get; private set; }

        private void MakeSubView()
        {
            // On a system that is not fabric MetroCluster, the nodes and sub views set by an
            // earlier call stay as they were.
            if (storageSystem.IsFabricMetroCluster())
            {
                // The first controller becomes the local (primary) side and the second becomes the
                // remote (partner) side.
                PrimaryNode = storageSystem.Controllers.ElementAt(0);
                PartnerNode = storageSystem.Controllers.ElementAt(1);
                FMCSwitchConfigurationViewModelLocal = MakeSubViewIfPossible(PrimaryNode);
                FMCSwitchConfigurationViewModelRemote = MakeSubViewIfPossible(PartnerNode);
                // Notifications are raised by name because the properties have private setters
                // assigned here, outside any generated notification path.
                OnPropertyChanged("FMCSwitchConfigurationViewModelLocal");
                OnPropertyChanged("FMCSwitchConfigurationViewModelRemote");
            }
        }

        private FMCSwitchConfigurationViewModel MakeSubViewIfPossible(Controller controller)
        {
            // A null controller gives a null sub view rather than a view model with no controller.
            if (controller == null)
            {
                return null;
            }
            return new FMCSwitchConfigurationViewModel(controller, undoProvider);
        }

        // Implementation of IWeakEventListener interface
        bool IWeakEventListener.ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            // The sub views are rebuilt only for property changes that are not ignorable and only
            // once the system has two controllers.
            if (e is PropertyChangedEventArgs && !e.EventCanBeIgnored() && storageSystem.HasTwoControllers)
            {
                MakeSubView();
            }

            // Returns true for every event, including ignored ones, so the weak event manager
            // treats each one as handled.
            return true;
        }

        private static IEnumerable<SwitchRow> switchesSupportFMC;
    }
}
