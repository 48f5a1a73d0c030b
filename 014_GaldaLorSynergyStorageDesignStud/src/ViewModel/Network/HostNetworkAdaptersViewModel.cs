/*
 * Lists the scenario's hosts and lets the user move network adapter cards between them by drag and
 * drop. A drop changes the card's Controller. Selecting a card opens a HostAdapterDetailsViewModel
 * editor, and the selection is also kept in PreservedState.
 */
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.ViewModelSupport;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageDesignStudio.Interface.View.Network;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;
using GaldaLor.Synergy.StorageDesignStudio.ViewModelSupport;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using Telerik.Windows.Controls.DragDrop;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Network
{
    [AutoNotifyPropertyChanged]
    public class HostNetworkAdaptersViewModel : BaseNavigationViewModel
    {
        private ScenarioModel scenarioModel;
        public HostNetworkAdaptersViewModel(IControlOverallNavigation parentViewModel)
            : base(parentViewModel)
        {
            scenarioModel = parentViewModel.ScenarioModel;
            // Both commands are created here, so they exist as soon as construction ends.
            DragCommand = new ComposableCommand((param) => { Drag(param); });
            DropCommand = new ComposableCommand((param) => { Drop(param); });

        }
        private void Drag(object parameter)
        {
        }
        private void Drop(object parameter)
        {
            DragDropParameter dropParam = parameter as DragDropParameter;
            IEnumerable<object> DraggedItems = dropParam.DraggedItem as IEnumerable<object>;
            // Changes apply only when the status is DropPossible and the first dragged item is a
            // Card.
            if (dropParam.DragStatus == DragStatus.DropPossible)
            {
                //drag n drop only supports one object at a time as of now, so first() :(
                var draggedObject = DraggedItems.FirstOrDefault();
                if (draggedObject is Card)
                {
                    var nic = draggedObject as Card;

                    // A Host target becomes the card's controller directly. Any other target is
                    // cast to Card and lends its controller, so dropping card A onto card B in
                    // host H moves A to H.
                    if (dropParam.DroppedItem is Host)
                        nic.Controller = dropParam.DroppedItem as Host;
                    else//if the user accidentally drops over a card
                        nic.Controller = (dropParam.DroppedItem as Card).Controller;
                }


            }
        }

        public ComposableCommand DragCommand { get; private set; }

        public ComposableCommand DropCommand { get; private set; }

        
        public IEnumerable<Host> Hosts
        {
            get { return scenarioModel.Hosts; }
        }
        private object selectedItem;
        public object SelectedItem
        {
            get { return selectedItem; }
            // The setter delegates to SwitchToEditorWindow, which stores the field, so the editor
            // and the selection change together.
            set { SwitchToEditorWindow(value); }
        }

        /// <summary>
        /// A Card opens its details editor with the scenario model; any other value clears the
        /// editor. The value is then stored both as the selection and as PreservedState.
        /// </summary>
        public override void SwitchToEditorWindow(object value)
        {
            if (value is Card)
            {
                Card card = value as Card;
                SwitchToEditor(new HostAdapterDetailsViewModel(card, scenarioModel), false);
            }
            else
                SwitchToEditor(null, false);
            selectedItem = value;
            PreservedState = value;
        }
        public override UserControl CreateView()
        {
            return new HostNetworkAdapters();
        }

    }
}
