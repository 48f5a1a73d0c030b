/*
 * A view model for a navigation tree of clusters and storage systems. It takes the scenario model
 * from the parent navigation, lets storage systems be dragged between clusters, and opens a
 * matching details editor when an item is selected. Dropped systems are moved, added or removed
 * through ClusterBuilder, depending on the drop target and on whether each system already has a
 * cluster. Each selection change is stored in the field, registered as tree view state and kept as
 * PreservedState.
 */
using System.Linq;
using System.Collections.Generic;
using System.Windows.Controls;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.ViewModelSupport;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageDesignStudio.Interface.View;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;
using GaldaLor.Synergy.Model.Building;
using Telerik.Windows.Controls.DragDrop;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.ClusterControllers
{
    public class ClusterControllerListViewModel : BaseNavigationViewModel
    {
        readonly ScenarioModel model;

        object selectedItem;

        // BINDING: to my native UI.
        public ComposableCommand DragCommand       { get; private set; }
        public ComposableCommand DropCommand       { get; private set; }

        public ClusterControllerListViewModel(IControlOverallNavigation parentViewModel) : base(parentViewModel)
        {
            model = parentViewModel.ScenarioModel;

            this.DragCommand       = new ComposableCommand(param => DragSystem (param));
            this.DropCommand       = new ComposableCommand(param => DropSystem (param));
        }

        private void DropSystem(object param)
        {
            var dragData = (param as DragDropParameter);
            // Only an enumerable DraggedItem is used, and its non-StorageSystem entries are
            // filtered out. A single, non-enumerable dragged object gives null, and the drop then
            // does nothing.
            var draggedItems = dragData.DraggedItem is IEnumerable<object> ? (dragData.DraggedItem as IEnumerable<object>).OfType<StorageSystem>() : null;
            Cluster targetCluster = null;

            // The target is the dropped-on Cluster itself or the cluster of a dropped-on
            // StorageSystem, which may be null. Any other drop target leaves it null.
            if (dragData.DroppedItem is Cluster)
                targetCluster = dragData.DroppedItem as Cluster;
            else if (dragData.DroppedItem is StorageSystem)
                targetCluster = (dragData.DroppedItem as StorageSystem).Cluster;

            // Drag statuses other than DropComplete change nothing.
            if (dragData.DragStatus == DragStatus.DropComplete && draggedItems != null)
            {
                draggedItems.ToList().ForEach(delegate(StorageSystem system)
                {
                    var systemsCurrentCluster = system.Cluster;
                    var canAddToPool = targetCluster != null;

                    // A system that already has a cluster moves to the target when there is one.
                    // For example, dragging a system from cluster A onto a system in cluster B
                    // adds it to B. With no target, it is removed from A.
                    if (systemsCurrentCluster != null)
                    {
                        if (canAddToPool)
                            ClusterBuilder.AddStorageSystemToCluster(targetCluster, system);
                        else
                            ClusterBuilder.RemoveStorageSystemFromCluster(systemsCurrentCluster, system);
                    }
                    else
                    {
                        // An unclustered system joins a target cluster only when IsCMode is set.
                        // Otherwise it is left as it is.
                        if (system.IsCMode)
                        {
                            if (canAddToPool)
                                ClusterBuilder.AddStorageSystemToCluster(targetCluster, system);
                        }
                    }
                });
            }
        }

        private void DragSystem(object param)
        {
            // no action right now.
        }


        public ScenarioModel ScenarioModel { get { return model; } }

        // BINDING: to my native UI.
        public object SelectedItem   { get { return selectedItem; } set { SetSelectedItemAndSwitchToEditor(value); }}

        // BINDING: to my native UI caller that can come through the base as well.
        private void SetSelectedItemAndSwitchToEditor(object value)
        {
            // Reads the selection that is about to be replaced.
            var systemWithNoModel = SelectedItem as StorageSystem;

            // A null value is ignored, and the old selection kept, only when the current selection
            // is a storage system whose Model is null. Otherwise the editor is closed and null is
            // stored below.
            if (value == null)
            {
                if (systemWithNoModel == null || systemWithNoModel.Model != null)
                    SwitchToEditor(null);
                else return;
            }

            if (value is Cluster)
                SwitchToEditor(new ClusterDetailsViewModel(value as Cluster));
            else if (value is StorageSystem)
                SwitchToEditor(new StorageSystemDetailsViewModel(value as StorageSystem));
            else if (value is SevenModeSystems || value is UnClusteredClusterModeSystems)
                SwitchToEditor(null);

            selectedItem = value;

            MainViewModel.RegisterTreeViewState("Cluster/Controller", value);            
            PreservedState = value;
        }

        public override UserControl CreateView()
        {
            return new ClusterControllerListView();
        }

        protected override UserControl CreateWelcomeView()
        {
            return new ClusterControllerWelcomeView();
        }

        /// <summary>
        /// External callers go through the same selection logic as the SelectedItem setter.
        /// </summary>
        public override void SwitchToEditorWindow(object selectedObject)
        {
            SetSelectedItemAndSwitchToEditor(selectedObject);
        }
        public override object ConvertToApplicableSelection(object foreign)
        {
            return NavigationSelectionConverter.ConvertToClusterOrStorageSystem(foreign);                        
        }            
    }
}
