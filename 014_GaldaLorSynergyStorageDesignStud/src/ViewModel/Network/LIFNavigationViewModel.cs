/*
 * Backs network interface navigation by building one child model per tab, each given both the
 * parent navigator and this instance. Three flags track which tab is selected, and setting any
 * flag to true resets the main window's editor through INavigateToEditor. The selected item passes
 * through SwitchToEditorWindow, which keeps it locally and as the base class's preserved state.
 */
namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Network
{
    using GaldaLor.Synergy.Core.Aspects;
    using GaldaLor.Synergy.Core.ViewModelSupport;
    using GaldaLor.Synergy.Model.Things;
    using GaldaLor.Synergy.StorageDesignStudio.Interface.View.Network;
    using GaldaLor.Synergy.StorageDesignStudio.ViewModelSupport;
    using System.Windows;
    using System.Windows.Controls;

    [AutoNotifyPropertyChanged]
    public class LIFNavigationViewModel : BaseNavigationViewModel, ISelectedItem
    {
        private enum TabsList
        {
            HomePortMapping,
            VServerMapping, LIFFailoverGroups
        }

        private ScenarioModel scenarioModel;
        private object selectedItem;
        public HomePortMappingViewModel HomePortMappingViewModel { get; set; }
        public VServerMappingViewModel VServerMappingViewModel { get; set; }
        public LIFFailoverGroupsViewModel LIFFailoverGroupsViewModel { get; set; }
        #region Constructor

        public LIFNavigationViewModel(IControlOverallNavigation parentViewModel) :
            base(parentViewModel)
        {

            // The scenario is copied from the parent before the child models are built.
            scenarioModel = parentViewModel.ScenarioModel;
            // The field is set directly, not through the property, so building this model starts
            // on the home port tab without asking the main window to switch editors.
            homePortMappingTabSelected = true;
            // Each child gets this instance as its second argument, so it holds a reference to
            // this navigator while this constructor is still running.
            HomePortMappingViewModel = new HomePortMappingViewModel(parentViewModel, this);
            VServerMappingViewModel = new VServerMappingViewModel(parentViewModel, this);
            LIFFailoverGroupsViewModel = new LIFFailoverGroupsViewModel(parentViewModel, this); 


            AttachCommand();
        }

        #endregion Constructor

        #region Properties

        public object SelectedItem
        {
            get
            {
                return this.selectedItem;
            }
            set
            {
                // The setter stores nothing itself; SwitchToEditorWindow does all the storing.
                SwitchToEditorWindow(value);
            }
        }
        public override void SwitchToEditorWindow(object value)
        {
            // The same value, null included, goes to both the backing field and PreservedState.
            selectedItem = value;
            PreservedState = value;
        }

        #endregion Properties

        public override UserControl CreateView()
        {
            // A new view is built on every call; no instance is cached.
            return new LIFNavigationView();
        }
        #region Private Methods

        private void AttachCommand()
        {

        }

        #endregion Private Methods


        bool homePortMappingTabSelected;
        private bool vserverMappingTabSelected;
        bool lifFailoverGroupsTabSelected;
        public bool HomePortMappingTabSelected
        {
            get
            {
                return this.homePortMappingTabSelected;
            }
            set
            {
                // The flag is stored before the check, so clearing a tab updates its state but
                // leaves the editor alone.
                this.homePortMappingTabSelected = value;
                // Only a true value switches the editor, so a tab change that sets one flag and
                // clears another switches once.
                if (value)
                {
                    ((INavigateToEditor)MainViewModel).SwitchToEditor(null, false, null);
                }
            }
        }
        public bool VServerMappingTabSelected
        {
            get
            {
                return this.vserverMappingTabSelected;
            }
            set
            {
                this.vserverMappingTabSelected = value;
                if (value)
                {
                    ((INavigateToEditor)MainViewModel).SwitchToEditor(null, false, null);
                }
            }
        }
        public bool LIFFailoverGroupsTabSelected
        {
            get
            {
                return this.lifFailoverGroupsTabSelected;
            }
            set
            {
                this.lifFailoverGroupsTabSelected = value;
                if (value)
                {
                    ((INavigateToEditor)MainViewModel).SwitchToEditor(null, false, null);
                }
            }
        }    }
}
