using System;
using System.Windows.Controls;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageDesignStudio.Interface.View;
using GaldaLor.Synergy.Core.Aspects;
using System.Linq;


namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.AccessControls
{
    /// <summary>
    /// This View-Model is used by the navigation control for the storage assets
    /// </summary>
    [AutoNotifyPropertyChanged]
    public class CIFSSharesNavigationViewModel : BaseNavigationViewModel
    {
        private readonly ScenarioModel scenarioModel;
        private object selectedItem;

        public CIFSSharesNavigationViewModel(IControlOverallNavigation parentViewModel): base(parentViewModel)
        {
            scenarioModel = parentViewModel.ScenarioModel;
        }

        public ScenarioModel ScenarioModel
        {
            get {return scenarioModel; }
        }

        

        public override UserControl CreateView()
        {
            return new CIFSSharesNavigationView();
        }

        /// <summary>
        /// When a item in the tree is selected it is stored in this property
        /// </summary>
        public object SelectedItem
        {
            get { return selectedItem; }

            set
            {
                // The setter does not assign the field directly; SwitchToEditorWindow stores the
                // value after changing the editor.
                SwitchToEditorWindow(value);
            }
        }

        /// <summary>
        /// Determines if the selected item is something we can view information on in our editor window.  If not
        /// We switch to a blank window.
        /// If so we create the appropriate view model and let it look after the rest.
        /// </summary>
        public override void SwitchToEditorWindow(object value)
        {
            if (value == null)
            {
                // There is no return here, so a null value still reaches the assignments at the
                // end and clears the selection.
                SwitchToEditor(null, false, null);
            }

            if(value is CIFSShare || value is ACLEntry)
            {
                // For an ACL entry, the list must belong to exactly one share; Single throws when
                // it has none or several.
                CIFSShare cifsShare = value is CIFSShare
                                         ? value as CIFSShare : ((ACLEntry) value).AccessControlList.CIFSShares.Single();
                SwitchToEditor(new CIFSShareDetailsViewModel(cifsShare, scenarioModel), false, null);
            }
            else if (value is Controller)
            {
                // Controllers show the blank editor; any other unmatched type leaves the current
                // editor open but is still recorded as the selection.
                SwitchToEditor(null, false, null);
            }

            selectedItem = value;
            // The raw selection is kept so ConvertToApplicableSelection can return it when a value
            // does not map to a cluster or vserver.
            PreservedState = value;
        }


        /// <summary>
        /// Will return a tree vserver item or a cluster item based on the selection.
        /// Canot select a CIFS share, IPInterface or a LUN , in these cases it returns the last item 
        /// in the hierarchy as a sensible default
        /// </summary>
        public override object ConvertToApplicableSelection(object foreign)
        {
            // If the value cannot be converted, the last selection made here is used instead.
            return NavigationSelectionConverter.ConvertToClusterOrVServer(foreign)
                ?? PreservedState;
        }
    }
}
