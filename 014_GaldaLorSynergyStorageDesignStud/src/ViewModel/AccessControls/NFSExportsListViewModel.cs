using System.Windows.Controls;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Core.ViewModelSupport;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageDesignStudio.Interface.View;
using PostSharp.Extensibility;
using GaldaLor.Synergy.Core.Interfaces;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.AccessControls
{
    #region Class NFSExportsListViewModel
    /// <summary>
    /// Navigation list of NFS exports, export policies and policy rules that opens the matching
    /// details editor for the selected item.
    /// </summary>
    public class NFSExportsListViewModel : BaseNavigationViewModel
    {
        #region Fields
        private ScenarioModel scenarioModel;
        private object selectedItem;
        #endregion Fields

        #region Constructors

        /// <summary>
        /// Create an instance of NFS exports list view model
        /// </summary>
        /// <param name="parentViewModel"> It is control overall navigation</param>
        public NFSExportsListViewModel(IControlOverallNavigation parentViewModel)
            : base(parentViewModel)
        {

            this.scenarioModel = parentViewModel.ScenarioModel;
        }

        #endregion Constructors

        #region Properties
        #region ViewModel PRoperties

        /// <summary>
        /// It is used to get the ScenarioModel
        /// </summary>
        public ScenarioModel ScenarioModel
        {
            get
            {
                return this.scenarioModel;
            }
        }

        /// <summary>
        /// The setter does not store the value itself; SwitchToEditorWindow assigns the field after
        /// switching the editor.
        /// </summary>
        public object SelectedItem
        {
            get
            {
                return selectedItem;
            }
            set
            {
                this.SwitchToEditorWindow(value);
            }
        }

        #endregion ViewModel PRoperties        
        #endregion Properties

        #region Methods

        /// <summary>
        /// It is used to check which type of details view model should be switched in editor window.
        /// </summary>
        /// <param name="value"> It is the selected object which will check type of view model and switch details view.</param>
        public override void SwitchToEditorWindow(object value)
        {
            // A null value is switched to no editor here and again by the final else, since null
            // matches none of the type checks.
            if (value == null)
            {
                this.SwitchToEditor(null);
            }
            // Each selection builds a fresh details view model, so edits are shown against the
            // live model object, not a copy.
            if (value is NFSExport)
            {
                NFSExport nfs = value as NFSExport;
                base.SwitchToEditor(new NFSExportsDetailsViewModel(nfs, this.scenarioModel));
            }
            else if (value is ExportPolicy)
            {
                ExportPolicy policy = value as ExportPolicy;
                base.SwitchToEditor(new NFSExportPolicyDetailsViewModel(policy, this.scenarioModel));
            }
            else if (value is ExportPolicyRule)
            {
                ExportPolicyRule rule = value as ExportPolicyRule;
                base.SwitchToEditor(new NFSExportPolicyRuleDetailsViewModel(rule, this.scenarioModel));
            }
            else
            {
                this.SwitchToEditor(null);
            }
            // Stored after the switch so the getter and the preserved state always report the item
            // whose editor is open, including null or an unknown type.
            selectedItem = value;
            this.PreservedState = value;
        }

        /// <summary>
        /// Create user interface for NFS exports list
        /// </summary>
        /// <returns>Returns new instance of NFS exports list view</returns>
        public override UserControl CreateView()
        {
            return new NFSExportsListView();
        }

        // At fabric refresh, keep the navigation selection on the target clusters or its vservers
        public override object ConvertToApplicableSelection(object foreign)
        {
            // When the foreign selection converts to neither a cluster nor a vserver, the last
            // item selected in this list is kept instead.
            return NavigationSelectionConverter.ConvertToClusterOrVServer(foreign) ?? this.PreservedState;
        }
        #endregion

    }
    #endregion
}
