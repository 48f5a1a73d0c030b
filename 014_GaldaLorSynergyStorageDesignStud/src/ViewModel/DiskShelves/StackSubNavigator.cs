/*
 * Backs a stacks-and-shelves navigation view: it takes the scenario model from the parent
 * navigator, passes the current selection to a summary editor, and exposes drag and drop commands.
 * A drag is cancelled when the dragged shelves belong to more than one storage system. A drop is
 * handed to a StackDragHandler built with the navigator's UndoProvider.
 */
using System.Linq;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.ViewModelSupport;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageDesignStudio.Interface.View;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves
{
    [AutoNotifyPropertyChanged]
    public class StackSubNavigator : BaseNavigationViewModel
    {
        private readonly ScenarioModel scenarioModel;
        private readonly IControlOverallNavigation parentViewModel;
        private StackSubNavigatorView stacksListView;
        private object selectedItem;

        public ComposableCommand DragCommand { get; private set; }
        public ComposableCommand DropCommand { get; private set; }
        public StackSummaryAndShelfEditor StackSummaryViewModel { get; set; }
        public object SelectedItem
        {
            get { return selectedItem; }
            set
            {
                // Each assignment sets both Shelf and Stack on the editor, so selecting a Shelf
                // clears Stack, selecting a Stack clears Shelf, and any other object clears both.
                // StackSummaryViewModel must be assigned before any selection is made.
                selectedItem = value;
                if (selectedItem is Shelf)
                {
                    StackSummaryViewModel.Shelf = (Shelf)selectedItem;
                }
                else
                {
                    StackSummaryViewModel.Shelf = null;
                }
                if (selectedItem is Stack)
                {
                    StackSummaryViewModel.Stack = (Stack)selectedItem;
                }
                else
                {
                    StackSummaryViewModel.Stack = null;
                }
            }
        }
        public ScenarioModel Model
        {
            get { return scenarioModel;}
        }
        public StackSubNavigator(IControlOverallNavigation parentViewModel) : base(parentViewModel)
        {
            // The model is read once here, so Model always returns this instance.
            scenarioModel = parentViewModel.ScenarioModel;

            this.parentViewModel = parentViewModel;
            // The commands are created during construction, so they already exist when the view
            // binds to them.
            AttachCommand();
        }

        public override System.Windows.Controls.UserControl CreateView()
        {
            // Each call replaces the stored view with a new one.
            stacksListView = new StackSubNavigatorView();
            return stacksListView;
        }

        public void AttachCommand()
        {
            DragCommand = new ComposableCommand(param => DragSystem(param));
            DropCommand = new ComposableCommand(param => DropSystem(param));

        }

        private static void DragSystem(object param)
        {
            var c = param as DragDropParameter;
            CancelDragIfShelvesBelongToMultipleSystems(c);
        }
        private static void CancelDragIfShelvesBelongToMultipleSystems(DragDropParameter c)
        {
            var shelves = StackDragHandler.GetShelvesFromDraggedItem(c.DraggedItem);
            // Shelves from two systems give a distinct count of 2, so the drag is cancelled.
            // Shelves all from one system, or no shelves, give 1 or 0, and the drag goes on.
            if (shelves.Select(s => s.StorageSystem).Distinct().Count() > 1)
            {
                c.DragStatus = Telerik.Windows.Controls.DragDrop.DragStatus.DragCancel;
            }
        }
        private void DropSystem(object param)
        {
            // A new handler is created for each drop.
            var handler = new StackDragHandler(UndoProvider);
            handler.Drop((DragDropParameter)param);
        }
    }


}
