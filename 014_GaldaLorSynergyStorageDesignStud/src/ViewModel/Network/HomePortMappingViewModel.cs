/*
 * Backs the screen where logical interfaces (LIFs) in the scenario's clusters are bound to ports
 * by drag and drop. Selecting an item opens a LIFDetailsViewModel editor for a LIF, or clears the
 * editor otherwise, and passes the selection to the container view model. The drop command checks
 * several rules before it sets lif.Port: the port kind must match, the LIF's role must allow the
 * move, and both ports must be in the same cluster. Each rejected drop leaves the binding
 * unchanged and reports an error through Notifier.
 */
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.ViewModelSupport;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageDesignStudio.Interface.View.Network;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using Telerik.Windows.Controls.DragDrop;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Network
{
    [AutoNotifyPropertyChanged]
    public class HomePortMappingViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Taken from the parent in the constructor; Clusters and ScenarioModel read through this
        /// reference.
        /// </summary>
        private ScenarioModel scenarioModel;
        private object selectedItem;
        private ISelectedItem containerViewModel;
        public HomePortMappingViewModel(IControlOverallNavigation parentViewModel, ISelectedItem baseContainerViewModel)
            : base(parentViewModel)
        {
            scenarioModel = parentViewModel.ScenarioModel;
            containerViewModel = baseContainerViewModel;
            // Creates DragCommand and DropCommand; until this runs both properties are null.
            AttachCommand();
        }



        public object SelectedItem
        {
            get { return selectedItem; }
            set
            {
                // The editor is switched before the value is stored. A LIF gets a new
                // LIFDetailsViewModel, and any other value, including null, clears the editor.
                if (value is LIF)
                    SwitchToEditor(new LIFDetailsViewModel(value as LIF), false);
                else
                    SwitchToEditor(null, false);
                selectedItem = value;
                // The container receives the same value so its selection matches this view's.
                containerViewModel.SelectedItem = value;
            }
        }



        public IEnumerable<Cluster> Clusters
        {
            get { return scenarioModel.Clusters; }
        }

        public ScenarioModel ScenarioModel
        {
            get { return scenarioModel; }
        }

        public ComposableCommand DragCommand { get; private set; }

        public ComposableCommand DropCommand { get; private set; }

        public override UserControl CreateView()
        {
            return new HomePortMappingView();
        }

        private void AttachCommand()
        {
            DragCommand = new ComposableCommand(param => Drag(param));
            DropCommand = new ComposableCommand(param => Drop(param));
        }

        private void Drag(object parameter)
        {

        }
        private void Drop(object parameter)
        {
            DragDropParameter dropParam = parameter as DragDropParameter;
            IEnumerable<object> DraggedItems = dropParam.DraggedItem as IEnumerable<object>;
            // Only a DropPossible status changes anything; any other status leaves the model as it
            // is.
            if (dropParam.DragStatus == DragStatus.DropPossible)
            {
                //drag n drop only supports one object at a time as of now, so first() :(
                var draggedObject = DraggedItems.FirstOrDefault();
                // FirstOrDefault yields null for an empty sequence, and the type checks below then
                // skip the whole body.
                var droppedObject = dropParam.DroppedItem;
                if (draggedObject is LIF && droppedObject is IPort)
                {
                    var lif = draggedObject as LIF;
                    var port = droppedObject as IPort;

                    // The LIF's current port sets the allowed family: a LIF on a PhysicalBlockPort
                    // cannot go to an INetworkPort, and the reverse is also refused. Each branch
                    // returns before lif.Port changes.
                    if (lif.Port is PhysicalBlockPort && port is INetworkPort)
                    {
                        Notifier.Current.NotifyUser(Model.Validation.Message.Level.Error, "An FC LIF cannot be bound to an Ethernet port.");
                        return;
                    }
                    else if (lif.Port is INetworkPort && port is PhysicalBlockPort)
                    {
                        Notifier.Current.NotifyUser(Model.Validation.Message.Level.Error, "A network LIF cannot be bound to an FC port.");
                        return;
                    }

                    else if (ClusterLIFNotDraggable(lif, port) || NodeMgmtLIFNotDraggable(lif))
                    {
                        // Reached for a cluster LIF dropped on a port that is not a Cluster port
                        // or not on its current controller, and for every node management LIF
                        // whatever the target.
                        Notifier.Current.NotifyUser(Model.Validation.Message.Level.Error, "This LIF cannot be bound to the selected port.");
                        return;
                    }
                    else if (((lif.Port.Controller as Controller).StorageSystem.Cluster).Equals(((port.Controller as Controller).StorageSystem.Cluster)))
                        lif.Port = port;
                    else
                    {

                        // Reached when the two ports' controllers belong to clusters that are not
                        // Equal; lif.Port is only assigned when they are.
                        Notifier.Current.NotifyUser(Model.Validation.Message.Level.Error, "a LIF can be moved to a port only within the cluster");
                    }
                }
            }
        }
        /// <summary>
        /// True for an intercluster LIF when the target role is neither Data nor InterCluster, or
        /// the target is on another controller. For example, a Data port on the same controller
        /// gives false.
        /// </summary>
        private bool InterClusterLIFNotDraggable(LIF draggedLif, IPort droppedPort)
        {
            return ((draggedLif.LIFRole == LIF.LIFRoleType.intercluster) &&
                ((droppedPort.Role != PortRole.Data &&
                droppedPort.Role != PortRole.InterCluster) || (!droppedPort.Controller.Equals(draggedLif.Port.Controller))));
        }
        /// <summary>
        /// True only when a data LIF targets a port whose role is not Data.
        /// </summary>
        private bool DataLIFNotDraggable(LIF draggedLif, IPort droppedPort)
        {
            return ((draggedLif.LIFRole == LIF.LIFRoleType.data) && (droppedPort.Role != PortRole.Data));
        }
        /// <summary>
        /// For a cluster LIF, a Cluster port on the same controller gives false. A Cluster port on
        /// another controller, or a Data port, gives true.
        /// </summary>
        private bool ClusterLIFNotDraggable(LIF draggedLif, IPort droppedPort)
        {
            //A Cluster LIF cannot be moved off it its port
            return ((draggedLif.LIFRole == LIF.LIFRoleType.cluster) && (
                (droppedPort.Role != PortRole.Cluster) ||
                (!droppedPort.Controller.Equals(draggedLif.Port.Controller)))
                );

        }
        /// <summary>
        /// True only when a cluster management LIF targets a port whose role is not Data.
        /// </summary>
        private bool ClusterMgmtLIFNotDraggable(LIF draggedLif, IPort droppedPort)
        {
            return ((draggedLif.LIFRole == LIF.LIFRoleType.clusterManagement) && (droppedPort.Role != PortRole.Data));
        }
        /// <summary>
        /// The port is not examined, so any node management LIF is refused for every target.
        /// </summary>
        private bool NodeMgmtLIFNotDraggable(LIF draggedLif)
        {
            //A Mgmt LIF cannot be moved off its port
            return ((draggedLif.LIFRole == LIF.LIFRoleType.nodeManagement));
        }
    }

   

}
