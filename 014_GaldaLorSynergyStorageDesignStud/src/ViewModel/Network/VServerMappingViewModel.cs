using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.ViewModelSupport;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageDesignStudio.Interface.View.Network;
using GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.ClusterControllers;
using GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Virtualization;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.DragDrop;
using static GaldaLor.Synergy.Model.Validation.Message;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Network
{
    /// <summary>
    ///   ViewModel for the Mapping view which is used to map vservers to LIFs and physical ports.
    /// </summary>
    public class VServerMappingViewModel : BaseNavigationViewModel, IWeakEventListener
    {
        private ScenarioModel scenarioModel;
        private object selectedItem;
        private ISelectedItem containerViewModel;

        [AutoNotifyProperty]
        public object SelectedItem
        {
            get { return selectedItem; }
            set
            {
                // The editor is switched before selectedItem is stored, so the editor is built
                // while SelectedItem still returns the previous value.
                if (selectedItem is LIF)
                {
                    PropertyChangedEventManager.RemoveListener(selectedItem as LIF, this, string.Empty);
                }
                if (value is LIF)
                {
                    //to allow setting vserver using the details view this subscribes the view model to changes in the LIF bean
                    //(the alternative would be to do this in the view) - this way it will call this listener and then refresh the
                    //view replacing the LIF with one for another lif if the vserver is reassigned
                    PropertyChangedEventManager.AddListener(value as LIF, this, string.Empty);
                    // Passing an empty property name to PropertyChangedEventManager subscribes to
                    // every property change of the LIF, and ReceiveWeakEvent filters for "VServer"
                    // itself.
                    SwitchToEditor(new LIFDetailsViewModel(value as LIF), false);
                }
                else if (value is VServer)
                { 
                    SwitchToEditor(new VServerDetailsViewModel((VServer)value, this.UndoProvider), false);
                }
                else if (value is Cluster)
                {
                    SwitchToEditor(new ClusterDetailsViewModel((Cluster)value), false);
                }
                else
                {
                    // Any other selection, null included, clears the editor instead of leaving the
                    // previous one open.
                    SwitchToEditor(null, false);
                }

                // The selection is mirrored into the container view model so both stay on the same
                // item; containerViewModel must be non-null, as the constructor stores it
                // unchecked.
                selectedItem = value;
                containerViewModel.SelectedItem = value;
            }
        }

        public ScenarioModel ScenarioModel
        {
            get { return scenarioModel; }
        }

        public IEnumerable<Cluster> Clusters
        {
            get { return scenarioModel.Clusters; }
        }

        [AutoNotifyProperty]
        public ComposableCommand DragCommand { get; private set; }

        [AutoNotifyProperty]
        public ComposableCommand DropCommand { get; private set; }

        public VServerMappingViewModel(IControlOverallNavigation parentViewModel, ISelectedItem baseContainerViewModel)
            : base(parentViewModel)
        {
            // The scenario is read once here, so Clusters always reflects this parent's scenario
            // model.
            scenarioModel = parentViewModel.ScenarioModel;
            containerViewModel = baseContainerViewModel;
            AttachCommand();
        }

        #region View creation/destruction

        public override UserControl CreateView()
        {
            return new VServerMappingView();
        }

        #endregion

        #region Commands

        private void AttachCommand()
        {
            DragCommand =
                new ComposableCommand(
                        param =>
                        {
                            Drag(param);
                        });

            DropCommand =
                new ComposableCommand(
                        param =>
                        {
                            Drop(param);
                        });
        }

        private void Drag(object parameter)
        {
        }

        /// <summary>
        /// Only a completed drop of a LIF onto a VServer changes the model; other drag states,
        /// targets or payloads are ignored. With several dragged items, only the first is
        /// considered.
        /// </summary>
        private void Drop(Object parameter)
        {
            DragDropParameter dragDropParameter = parameter as DragDropParameter;
            IEnumerable<Object> draggedItems = dragDropParameter.DraggedItem as IEnumerable<Object>;
            if (dragDropParameter.DragStatus == DragStatus.DropComplete)
            {
                Object destination = dragDropParameter.DroppedItem;
                Object draggedItem = draggedItems.FirstOrDefault();

                if (destination is VServer && draggedItem is LIF)
                {
                    var vserver = destination as VServer;
                    var lif = draggedItem as LIF;

                    if (CanbeDropped(vserver, lif))
                    {
                        // Reassigning the vserver raises a "VServer" change on the LIF, which
                        // ReceiveWeakEvent answers by rebuilding the LIF editor.
                        lif.VServer = vserver;
                    }
                    else
                    {
                        Notifier.Current.NotifyUser(Level.Error, "A LIF can't be moved because it either do not have home port set or it belongs to a vserver in different cluster.",
                          new object[] { }
                          );
                    }
                }
            }
        }

        /// <summary>
        /// A LIF already in the destination's cluster is always accepted. Otherwise it needs a home
        /// port whose storage system is in the destination cluster, or no port and no vserver at
        /// all.
        /// </summary>
        private bool CanbeDropped(VServer destVserver, LIF lif)
        {

            // If a previous made a mess, it might show as valid mapping and the port still got moved.
            if (lif.VServer == null || !lif.VServer.Cluster.Equals(destVserver.Cluster))
            {
                //drag and drop should only be allowed when:
                //	the LIF has a port, the port is in the same cluster as the destination vserver
                //	the LIF has no port and is not related to any vserver
                if (lif.Port == null || ((Controller)lif.Port.Controller).StorageSystem.Cluster != destVserver.Cluster)
                {
                    // Reached when the port is missing or in another cluster: only a fully
                    // unassigned LIF may still be dropped.
                    return lif.Port == null && lif.VServer == null;
                }
            }

            return true;
        }

        #endregion

        #region IvserverWeakEventListener

        /// <summary>
        /// Returning true tells the weak event manager the event was handled, including events that
        /// are ignored here.
        /// </summary>
        public bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            // Only a vserver change rebuilds the editor, so it shows the LIF under its new
            // vserver; other property changes leave the editor as is.
            if (e is PropertyChangedEventArgs && "VServer".Equals((e as PropertyChangedEventArgs).PropertyName))
            {
                SwitchToEditor(new LIFDetailsViewModel((sender as LIF)), false);
            }
            return true;
        }

        #endregion


        #region Other things

        #endregion
    }
}
