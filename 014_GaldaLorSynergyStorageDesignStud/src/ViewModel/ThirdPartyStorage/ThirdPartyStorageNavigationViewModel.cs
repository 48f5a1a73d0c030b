/*
 * Shows the third-party storage navigation area and opens an editor for whichever item is selected
 * in it. The constructor takes the scenario model from the parent navigation object. Selecting an
 * item goes through SwitchToEditorWindow, which picks an editor view model by the item's runtime
 * type. It then records the item as both the selection and the preserved state.
 */
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Core.ViewModelSupport;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageDesignStudio.Interface.View;
using GaldaLor.Synergy.StorageDesignStudio.Interface.View.ThirdPartyStorage;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;
using GaldaLor.Synergy.StorageDesignStudio.ViewModelSupport;
using System.Windows;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.ThirdPartyStorage
{
    [AutoNotifyPropertyChanged]

    public class ThirdPartyStorageNavigationViewModel : BaseNavigationViewModel
    {
        private ScenarioModel _scenarioModel;
        private object selectedItem;

        public ThirdPartyStorageNavigationViewModel(IControlOverallNavigation parentViewModel)
            : base(parentViewModel)
        {
            // This is read once from the parent, and the private setter keeps code outside this
            // class from replacing it.
            ScenarioModel = parentViewModel.ScenarioModel;
        }

        public override System.Windows.Controls.UserControl CreateView()
        {
            return new ThirdPartyStorageNavigationView();
        }

        protected override System.Windows.Controls.UserControl CreateWelcomeView()
        {
            return new ThirdPartyStorageWelcomeView();
        }

        public ScenarioModel ScenarioModel
        {
            get { return _scenarioModel; }
            private set
            {
                _scenarioModel = value;
            }
        }

        public object SelectedItem
        {
            get { return selectedItem; }
            set
            {
                // The setter never stores the value itself; SwitchToEditorWindow stores it after
                // switching the editor, so the getter returns the new item only once that call
                // completes.
                SwitchToEditorWindow(value);
            }
        }

        public override void SwitchToEditorWindow(object value)
        {
            // Array is tested first, then drive set, then drive, and the first match wins. Any
            // other value, including null, clears the editor through SwitchToEditor(null, ...).
            if (value is ThirdPartyArray)
            {
                SwitchToEditor(new ThirdPartyArrayViewModel(value as ThirdPartyArray),false,null);
            }
            else if (value is ThirdPartyDriveSet)
            {
                SwitchToEditor(new ThirdPartyDriveSetViewModel(value as ThirdPartyDriveSet),false, null);
            }
            else if (value is ThirdPartyDrive)
            {
                SwitchToEditor(new ThirdPartyLUNViewModel(value as ThirdPartyDrive), false, null);
            }
            else
                SwitchToEditor(null, false, null);

            // This is stored even when the value matched no editor type, so a null or unrecognised
            // selection is still kept as the current selection.
            this.selectedItem = value;

            //save the current state.

            this.PreservedState = value;

        }
    }
}
