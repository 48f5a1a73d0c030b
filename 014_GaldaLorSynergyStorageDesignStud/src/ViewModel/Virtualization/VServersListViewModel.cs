/*
 * Backs a navigation view over the clusters, vservers, volumes, qtrees and LUNs of a scenario
 * model, and opens a matching details editor for whatever is selected. Selecting a Volume or Qtree
 * subscribes to its property changes, so that a rename is pushed into junction paths through
 * VServerPathMover; the subscription moves with the selection. Drops arrive through DropCommand
 * and are handed to the mover. ConvertToApplicableSelection maps a selection made in another view
 * onto an item this view can show.
 */
namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Virtualization
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Linq;
    using System.Windows.Controls;
    using GaldaLor.Synergy.Core.Aspects;
    using GaldaLor.Synergy.Core.ViewModelSupport;
    using GaldaLor.Synergy.Model.Things;
    using GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.ClusterControllers;
    using GaldaLor.Synergy.StorageDesignStudio.Interface.View.Virtualization;
    using GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.StorageContainers;
    using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;
    using Telerik.Windows.Controls.DragDrop;

    /// <summary>
    /// explorer like array of vservers par excellence will be done as tree starting with the project level
    /// but this one lists them flat.
    /// </summary>
    [AlsoNotifyForDerivedProperties]
    public class VServersListViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// factor to avoid GaldaLor.Synergy.StorageDesignStudio.UILibrary assembling having a dependency on ...
        /// </summary>
        public override UserControl CreateView()
        {
            return new VServersListView();
        }

        public ScenarioModel Model
        {
            get { return this.scenarioModel; }
        }

        private readonly ScenarioModel scenarioModel;

        private readonly IControlOverallNavigation parentViewModel;

        public ComposableCommand DragCommand
        {
            get;
            private set;
        }

        public ComposableCommand DropCommand
        {
            get;
            private set;
        }

        private readonly VServerPathMover mover;

        private object selectedItem;

        public object SelectedItem
        {
            get
            {
                return this.selectedItem;
            }

            // The setter does not store the value itself; SwitchToEditorWindow stores it after
            // detaching from the old item and opening the editor.
            set
            {
                this.SwitchToEditorWindow(value);
            }
        }

        public override void SwitchToEditorWindow(object value)
        {
            // Detaches the rename handler from the outgoing Volume or Qtree first; without this,
            // reselecting the same volume would attach the handler twice and a rename would be
            // applied twice.
            var previousVolume = this.selectedItem as Volume;
            if (previousVolume != null)
            {
                previousVolume.PropertyChanged -= this.OnPathContributorPropertyChanged;
            }

            var previousQtree = this.selectedItem as Qtree;
            if (previousQtree != null)
            {
                previousQtree.PropertyChanged -= this.OnPathContributorPropertyChanged;
            }

            // A null selection clears the editor unless the previous selection was a Volume, and
            // null is still stored as the new selection below.
            if (value == null)
            {
                if (!(selectedItem is Volume))                
                {
                    SwitchToEditor(null); // Don't try to repopulate for child selection changed via the destroy event wireup to volume removed
                }

            }

            if (value is VServer)
            {
                this.SwitchToEditor(new VServerDetailsViewModel((VServer)value, this.UndoProvider));
            }
            else if (value is Cluster)
            {
                this.SwitchToEditor(new ClusterDetailsViewModel((Cluster)value));
            }
            else if (value is Volume)
            {
                var volume = (Volume)value;
                // InfiniteVolume is a Volume, so it is tested here to get its own details view
                // instead of the generic volume editor.
                this.SwitchToEditor(volume is InfiniteVolume ? (IEditModelObjects)new InfiniteVolumeDetailsViewModel(volume as InfiniteVolume) : new VolumeDetailsViewModel(volume));

                // Watching the selected volume lets a Name change reach
                // OnPathContributorPropertyChanged.
                volume.PropertyChanged += this.OnPathContributorPropertyChanged;
            }
            else if (value is Lun)
            {
                this.SwitchToEditor(new LunDetailsViewModel((Lun)value));
            }
            else if (value is Qtree)
            {
                var qtree = (Qtree)value;
                this.SwitchToEditor(new QTreeDetailsViewModel(qtree));
                qtree.PropertyChanged += OnPathContributorPropertyChanged;
            }

            //// Retain for restore
            this.selectedItem = value;
            // Also kept in PreservedState, which ConvertToApplicableSelection reads when a qtree's
            // parent volume is offered.
            this.PreservedState = value;
        }

        public VServersListViewModel(IControlOverallNavigation parentViewModel, VServerPathMover mover = null)
            : base(parentViewModel)
        {
            this.scenarioModel = parentViewModel.ScenarioModel;
            this.parentViewModel = parentViewModel;
            // A caller may pass its own mover; otherwise a default one is made, so mover is never
            // null after construction.
            this.mover = mover ?? new VServerPathMover();
            this.AttachCommand();
        }

        public void AttachCommand()
        {
            // Both commands are recreated on each call, replacing any earlier instances.
            this.DragCommand = new ComposableCommand(param => this.DragSystem(param));
            this.DropCommand = new ComposableCommand(param => this.DropSystem(param));
        }

        private void DropSystem(object param)
        {
            DragDropParameter parameter = param as DragDropParameter;
            var dragItems = parameter.DraggedItem as IEnumerable<object>;
            var dropItem = parameter.DroppedItem;

            Trace.TraceInformation("DropSystem()\ndragItems={0}\ndropItem={1}\nc.DragStatus={2}", dragItems, dropItem, parameter.DragStatus);
            // Only a completed drop whose dragged payload is an enumerable is acted on; any other
            // status or payload is only traced.
            if (parameter.DragStatus != DragStatus.DropComplete || dragItems == null)
            {
                Trace.TraceInformation("no move attempted");
            }
            else
            {
                Trace.TraceInformation("ok to move");
                // Only the first dragged item is moved even if several were dragged; the callback
                // given to AttemptMove, if invoked, marks the drop as cancelled on the shared
                // parameter.
                var dragItem = dragItems.FirstOrDefault();
                this.mover.AttemptMove(
                    dropItem,
                    dragItem,
                    () => parameter.DragStatus = DragStatus.DropCancel,
                    null);
            }
        }
        
        private void DragSystem(object param)
        {
        }

        public void OnPathContributorPropertyChanged(object sender, PropertyChangedEventArgs arg)
        {
            ExtendedPropertyChangedEventArgs extendedEventArgs = arg as ExtendedPropertyChangedEventArgs;
            // Only an extended event for Name with a string original value qualifies, because the
            // old name is passed on; for example, renaming a volume from vol1 to vol2 passes the
            // volume and "vol1".
            if (extendedEventArgs != null
                && extendedEventArgs.PropertyName == "Name")
            {
                var originalValue = extendedEventArgs.OriginalValue as string;
                if (originalValue != null)
                {
                    VServerPathMover.RenameJunctionPathElement(sender, originalValue);
                }
            }
        }

        public override object ConvertToApplicableSelection(object foreign)
        {
            // Hardware items are lifted to an owner: a StorageSystem to its Cluster, a Controller
            // or an Aggregate to its StorageSystem.
            if (foreign is StorageSystem)
            {
                return ((StorageSystem)foreign).Cluster;
            }

            if (foreign is Controller)
            {
                return ((Controller)foreign).StorageSystem; 
            }

            if (foreign is Aggregate)
            {
                var aggr = (Aggregate)foreign;
                return aggr.Controller.StorageSystem; 
            }

            // leaving in these meaningless tests makes it easier to see at a glance how it is treating the input
            if (foreign is Cluster)
            {
                return foreign;
            }

            if (foreign is VServer)
            {
                return foreign;
            }

            if (foreign is Volume)
            {     
                // If the preserved selection is a qtree inside this volume, null is returned
                // instead of the volume; for example, with qtree q1 of volume v1 selected, v1
                // converts to null while another volume v2 converts to itself.
                if (PreservedState is Qtree &&  ((Qtree)PreservedState).Volume == foreign)
                {
                    return null;
                }
                
                return foreign;
            }

            if (foreign is Qtree) 
            {
                return foreign;
            }

            ////  ptr to lun can double as ptr to volume
            if (foreign is Lun)
            {
                // A LUN maps to its Qtree when it has one, otherwise to its Volume.
                return ((Lun)foreign).Qtree ?? ((object)((Lun)foreign).Volume);
            }

            // Any other type yields null.
            return null;         
        }
    }
}
