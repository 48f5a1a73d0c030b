/*
 * Drives the LIF navigation screen. It takes the scenario model from the parent navigation, builds
 * the home-port and vServer mapping child view models, and tracks which tab is selected and which
 * item the view last picked. Assigning SelectedItem goes through SwitchToEditorWindow, which
 * stores the value both as the selected item and as PreservedState. Setting either tab flag to
 * true asks MainViewModel to switch to the editor, while setting a flag to false only records it.
 */
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageDesignStudio.Interface.View.Network;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.ViewModel;
using System.Windows.Controls;
using GaldaLor.Synergy.Core.ViewModelSupport;
using GaldaLor.Synergy.Core.Interfaces.View;
using GaldaLor.Synergy.StorageDesignStudio.ViewModel;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Network
{
    public class LIFNavigationViewModel : BaseNavigationViewModel, ISelectedItem
    {
        #region Private Data Members

        private ScenarioModel scenarioModel;

        #endregion

        public HomePortMappingViewModel HomePortMappingViewModel { get; set; }

        public VServerMappingViewModel VServerMappingViewModel { get; set; }

        [AutoNotifyPropertyChanged]
        private object selectedItem;

        public LIFNavigationViewModel(IControlOverallNavigation parentViewModel)
            : base(parentViewModel)
        {
            // The scenario model is read from the parent before the child view models are built.
            // Both children get the same parent and this view model as their owner.
            scenarioModel = parentViewModel.ScenarioModel;
            // This writes the field, not the property, so the home-port tab starts selected
            // without calling MainViewModel.SwitchToEditor during construction.
            homePortMappingTabSelected =true;
            HomePortMappingViewModel = new HomePortMappingViewModel(parentViewModel,this);
            VServerMappingViewModel = new VServerMappingViewModel(parentViewModel,this);
            AttachCommand();
        }

        public object SelectedItem
        {
            get
            {
                return selectedItem;
            }
            set
            {
                // The setter does not write selectedItem itself; SwitchToEditorWindow does, so an
                // override of that method decides what is kept.
                SwitchToEditorWindow(value);
            }
        }

        /// <summary>
        /// The different tabs in this view
        /// </summary>
        private enum TabsList
        {
            HomePortMapping = 0,
            VServerMapping = 1
        };

        public override void SwitchToEditorWindow(object value)
        {
            selectedItem = value;
            PreservedState = value;
        }

        [AutoNotifyPropertyChanged]
        private bool homePortMappingTabSelected;

        public bool HomePortMappingTabSelected
        {
            get
            {
                return homePortMappingTabSelected;
            }
            set
            {
                homePortMappingTabSelected = value;
                if (value)
                    MainViewModel.SwitchToEditor();
            }
        }

        [AutoNotifyPropertyChanged]
        private bool vserverMappingTabSelected;

        public bool VServerMappingTabSelected
        {
            get
            {
                return vserverMappingTabSelected;
            }
            set
            {
                vserverMappingTabSelected= value;
                if (value)
                    MainViewModel.SwitchToEditor();
            }
        }

        #region Methods

        public override UserControl CreateView()
        {
            return new LIFNavigationView();
        }

        #endregion

        private void AttachCommand()
        {
           
        }
    }
}
