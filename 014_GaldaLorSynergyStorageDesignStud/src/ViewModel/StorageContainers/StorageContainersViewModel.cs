/*
 * Backs the storage containers navigation pane. Setting the selected tree item opens a details
 * editor chosen by the item's runtime type. It then records the item as the main view model's tree
 * state and as PreservedState. The drop command moves dragged containers, either as a
 * volume-to-vServer move or through the mover. ConvertToApplicableSelection reads PreservedState
 * to decide whether a selection arriving from another view replaces the current one.
 */
using System;
using System.Diagnostics;
using System.Linq;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Core.ViewModelSupport;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageDesignStudio.Interface.View;
using GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Virtualization;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;
using Telerik.Windows.Controls.DragDrop;
using System.Collections.Generic;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.StorageContainers
{
    public class StorageContainersViewModel : BaseNavigationViewModel
    {
        // Added the field to handle the drag and drop functionality.
        private readonly StorageContainerMover mover;
        private readonly ScenarioModel scenarioModel;
        /// <summary>
        /// Changed only after a value passes the null and detached-model checks, so it keeps the
        /// last accepted item.
        /// </summary>
        private object selectedItem;

        // Properties to keep track of the Drag and Drop.
        public ComposableCommand DragCommand { get; private set; }

        public ComposableCommand DropCommand { get; private set; }

        // Copies the volumes of the storage system, controller or aggregate given as parameter.
        public CopyVolumesToTSVCommand CopyVolumesToTSVCommand { get; private set; }
        

        public StorageContainersViewModel(IControlOverallNavigation parentViewModel, StorageContainerMover mover = null)
            : base(parentViewModel)
        {
            scenarioModel = parentViewModel.ScenarioModel;
            // Callers may pass in a mover; otherwise a new one is made here.
            this.mover = mover ?? new StorageContainerMover();
            // Runs in the constructor so the commands exist before the view binds to them.
            AttachCommand();
        }

        public ScenarioModel Model
        {
            get { return scenarioModel; }
        }

        public object SelectedItem
        {
            get { return selectedItem; }
            set { SetSelectedItemAndSwitchToEditor(value); }
        }

        // both the setter and SwitchToEditorWindow call into here, hence the need for factoring
        private void SetSelectedItemAndSwitchToEditor(object value)
        {
            // A null item, or a scenario object whose Model is null, returns early and leaves the
            // selection, editor and saved state unchanged.
            if (value == null || value is BelongsToScenario && ((BelongsToScenario)value).Model == null)
            {
                return;
            }
            if (value is Aggregate)
            {
                SwitchToEditor(new AggregateDetailsViewModel((Aggregate)value, UndoProvider), false, null);
            }
            else if (value is Volume)
            {
                var volume = value as Volume;
                // An InfiniteVolume gets its own details editor; any other volume uses the general
                // volume editor.
                IEditModelObjects newEditor = volume is InfiniteVolume ? 
                    (IEditModelObjects) new InfiniteVolumeDetailsViewModel(volume as InfiniteVolume) : 
                    new VolumeDetailsViewModel(volume);
                SwitchToEditor(newEditor, false);

            }
            else if (value is Qtree)
            {
                SwitchToEditor(new QTreeDetailsViewModel((Qtree)value), false, null);
            }
            else if (value is Lun)
            {
                SwitchToEditor(new LunDetailsViewModel((Lun)value), false, null);
            }
            else if (value is VServer)
            {
                SwitchToEditor(new VServerDetailsViewModel((VServer)value, UndoProvider), false);
            }
            else if (value != null)
            {
                // An item of any other type clears the editor but is still stored as the selection
                // below.
                SwitchToEditor(null, false);
            }

            selectedItem = value;

            // Stores the item under the "Storage Containers" key; PreservedState is what
            // ConvertToApplicableSelection later compares against.
            MainViewModel.RegisterTreeViewState("Storage Containers", value);
            PreservedState = value;
        }

        //Attach DragCommand and DropCommand Operations.
        public void AttachCommand()
        {
            DragCommand = new ComposableCommand(param =>
                {
                    DragSystem(param);
                }
            );

            DropCommand = new ComposableCommand(param =>
                {
                    DropSystem(param);
                }
            );

            CopyVolumesToTSVCommand = new CopyVolumesToTSVCommand();
        }

        private  void DropSystem(object param)
        {
            var parameter = param as DragDropParameter;
            // Null unless the dragged payload is a collection, in which case no move is attempted.
            var dragItems = parameter.DraggedItem as IEnumerable<Object>;
            var dropItem = parameter.DroppedItem;
            Trace.TraceInformation("DropSystem()\ndragItems={0}\ndropItem={1}\nc.DragStatus={2}", dragItems, dropItem, parameter.DragStatus);
            // Acts only once the drop has completed, not on intermediate drag states.
            if (parameter.DragStatus == DragStatus.DropComplete && dragItems != null)
            {
                Trace.TraceInformation("attempt to move");
                // Only the first dragged item is moved; an empty collection yields null.
                var dragItem = dragItems.FirstOrDefault();
                // A volume dropped on a vServer of its cluster moves into it, under this view's
                // undo provider; every other drop goes to the mover.
                var dropVolumeToVServer = new DropVolumeToVServerCommand { UndoProvider = UndoProvider };
                if (dropVolumeToVServer.CanExecute(parameter))
                {
                    dropVolumeToVServer.Execute(parameter);
                    return;
                }
                // If the mover gives up, it runs this callback, which marks the drag as cancelled.
                mover.AttemptMove(dropItem, dragItem, () => { parameter.DragStatus = DragStatus.DropCancel; }, null);
            }
            else
            {
                Trace.TraceInformation("no move attempted");
            }
        }

        private void DragSystem(object param)
        {
            
        }

        public override System.Windows.Controls.UserControl CreateView()
        {
            return new StorageContainersView();
        }

        protected override System.Windows.Controls.UserControl CreateWelcomeView()
        {
            return new StorageContainersWelcomeView();
        }

        /// <summary>
        /// Calls the helper rather than the setter, so it raises the SelectedItem change itself for
        /// the bound tree.
        /// </summary>
        public override void SwitchToEditorWindow(object selectedObject)
        {
            SetSelectedItemAndSwitchToEditor(selectedObject);
            OnPropertyChanged("SelectedItem");
        }

        /// <summary>
        /// Returns the object to select here, or null to keep the current selection. Example: if
        /// PreservedState is a Lun in volume V and V arrives, the result is null and the Lun stays
        /// selected.
        /// </summary>
        public override object ConvertToApplicableSelection(object foreign)
        {
            if (foreign is StorageSystem || foreign is Controller)
            {
                // Maps the saved selection to its cluster or storage system; if that is already
                // the incoming object, the current, more specific selection is kept.
                var newSelection = NavigationSelectionConverter.ConvertToClusterOrStorageSystem(PreservedState);
                if (newSelection != foreign)
                {
                    return foreign;
                }
                return null;
            }

            if (foreign is Volume)
            {
                // A volume is kept out only when the saved Qtree or Lun lies in that same volume.
                if (!(PreservedState is Qtree) || ((Qtree)PreservedState).Volume != foreign)
                {
                    if (!(PreservedState is Lun) || ((Lun)PreservedState).Volume != foreign)
                    {
                        return foreign;
                    }
                }

                return null;
            }

            if (foreign is Qtree)
            {
                if (!(PreservedState is Lun) || ((Lun)PreservedState).Volume != foreign)
                {
                    return foreign;
                }

                return null;
            }

            if (foreign is Lun)
            {
                return foreign;
            }

            if (foreign is CIFSShare)
            {
                // A CIFS share is not selectable here, so its Qtree is selected instead, or its
                // Volume when it has no Qtree.
                var cifsShare = (CIFSShare)foreign;
                BelongsToScenario invert = cifsShare.Qtree;
                if (invert == null)
                {
                    invert = cifsShare.Volume;
                }
                return invert;
            }

            // Any other type gives null, so the current selection is kept.
            return null;
        }
    }
}
