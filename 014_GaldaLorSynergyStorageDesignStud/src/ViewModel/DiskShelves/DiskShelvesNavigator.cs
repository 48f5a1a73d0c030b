using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageDesignStudio.Interface.View;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves
{
    /// <summary>
    /// Provides the view model for navigating the Disk Shelves flow of the SDS tool.
    /// </summary>
    public class DiskShelvesNavigator : BaseNavigationViewModel
    {
        /// <summary>
        /// Cached from the parent at construction, so every later storage-system count check reads
        /// this same model.
        /// </summary>
        ScenarioModel scenarioModel;
        private enum TabsList
        {
            DiskShelves, Stacks, ShelfMapping
        }

        /// <summary>
        /// One flag per tab; a setter only records its own flag and never clears the others, so the
        /// binding is expected to set false on the tab being left.
        /// </summary>
        private bool diskShelvesTabSelected;
        private bool stacksTabSelected;
        private bool shelfMappingTabSelected;

        public ShelfSubNavigator DiskShelvesListViewModel { get; set; }

        public StackSubNavigator StacksListViewModel { get; set; }

        public ShelfMappingListViewModel ShelfMappingListViewModel { get; set; }

        public StackSummaryAndShelfEditor StackSummaryViewModel { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="DiskShelvesNavigator" /> class.
        /// </summary>
        /// <param name="parentViewModel">Parent view model.</param>
        public DiskShelvesNavigator(IControlOverallNavigation parentViewModel)
            : base(parentViewModel)
        {
            scenarioModel = parentViewModel.ScenarioModel;
            diskShelvesTabSelected = true;
            // The shelf list receives this navigator, while the stack and mapping lists receive
            // the parent navigation.
            DiskShelvesListViewModel = new ShelfSubNavigator(this);
            StacksListViewModel = new StackSubNavigator(parentViewModel);
            this.ShelfMappingListViewModel = new ShelfMappingListViewModel(parentViewModel);
            StackSummaryViewModel = new StackSummaryAndShelfEditor(scenarioModel);

            // Shares a single stack summary editor between the stacks list and the Stacks tab, so
            // both act on the same instance.
            StacksListViewModel.StackSummaryViewModel = StackSummaryViewModel;
        }

        /// <summary>
        /// Gets or sets a value indicating whether [disk shelves tab selected].
        /// </summary>
        /// <value><c>true</c> if [disk shelves tab selected]; otherwise, <c>false</c>.</value>
        public bool DiskShelvesTabSelected
        {
            get { return diskShelvesTabSelected; }
            set
            {
                // Setting false only stores the flag; the editor changes only when a tab becomes
                // selected.
                diskShelvesTabSelected = value;
                if (value)
                {
                    UpdateDisplayView(TabsList.DiskShelves);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [stacks tab selected].
        /// </summary>
        /// <value><c>true</c> if [stacks tab selected]; otherwise, <c>false</c>.</value>
        public bool StacksTabSelected
        {
            get { return stacksTabSelected; }
            set
            {
                stacksTabSelected = value;
                if (value)
                {
                    UpdateDisplayView(TabsList.Stacks);
                }
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether [shelf mapping tab selected].
        /// </summary>
        /// <value><c>true</c> if [shelf mapping tab selected]; otherwise, <c>false</c>.</value>
        public bool ShelfMappingTabSelected
        {
            get { return shelfMappingTabSelected; }
            set
            {
                shelfMappingTabSelected = value;
                if (value)
                {
                    // With a selected storage system that has no stacks, the system itself becomes
                    // the selection, so the mapping list is not left pointing at a stack that does
                    // not exist.
                    if (ShelfMappingListViewModel.SelectedStorageSystem != null && ShelfMappingListViewModel.SelectedStorageSystem.Stacks.Count == 0)
                        ShelfMappingListViewModel.SelectedItem = ShelfMappingListViewModel.SelectedStorageSystem;
                    UpdateDisplayView(TabsList.ShelfMapping);
                }
            }
        }

        /// <summary>
        /// Updates the display view.
        /// </summary>
        private void UpdateDisplayView(TabsList currentTab)
        {
            // With no storage systems, changing tab leaves the current editor in place instead of
            // opening one with nothing to show.
            if (scenarioModel.StorageSystems.Count > 0)
            {
                switch (currentTab)
                {
                    case TabsList.DiskShelves:

                        SwitchToDiskShelvesEditorView();
                        break;

                    case TabsList.Stacks:


                        MainViewModel.SwitchToEditor(StackSummaryViewModel);
                        break;

                    case TabsList.ShelfMapping:

                        // The shelf mapping tab clears the editor area rather than opening an
                        // editor.
                        MainViewModel.SwitchToEditor(null);

                        break;
                }
            }
        }
        private void SwitchToDiskShelvesEditorView()
        {
            // A new editor is created on every call from the shelf list's current storage system,
            // so no editor state carries over between switches.
            MainViewModel.SwitchToEditor(new StorageSystemShelfGroupsEditor(DiskShelvesListViewModel.SelectedStorageSystem));
        }

        /// <summary>
        /// Creates the view.
        /// </summary>
        /// <returns></returns>
        public override System.Windows.Controls.UserControl CreateView()
        {
            return new DiskShelvesNavigatorView();
        }

        /// <summary>
        /// Creates the welcome view.
        /// </summary>
        /// <returns></returns>
        protected override System.Windows.Controls.UserControl CreateWelcomeView()
        {
            // An empty scenario gets the welcome screen; otherwise the shelf editor opens directly
            // and null is returned in place of a welcome view.
            if (scenarioModel.StorageSystems.Count == 0)
            {
                return new DiskShelvesWelcomeView();
            }
            else
            {
                SwitchToDiskShelvesEditorView();
                return null;
            }
        }

        /// <summary>
        /// Converts to applicable selection.
        /// <para>
        /// Called by the collapsed interface to determine how to transition to
        /// this view model. It should convert the passed foreign object (of
        /// any type that the view model supports) to the type supported by
        /// this view model.
        /// </para>
        /// </summary>
        /// <param name="foreign">The foreign instance.</param>
        /// <returns>
        /// An instance of the local class if this object can be converted 
        /// to a local object; otherwise, the general 'preserved state'.
        /// </returns>
        public override object ConvertToApplicableSelection(object foreign)
        {
            // Input that cannot become a storage system falls back to the preserved state, so a
            // foreign selection never clears this view's selection.
            return NavigationSelectionConverter.ConvertToStorageSystem(foreign) ?? PreservedState;
        }
    }
}
