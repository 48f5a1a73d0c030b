using System;
using System.Collections.Generic;
using GaldaLor.Synergy.Model.Things;
using Telerik.Windows.Controls;
using System.Windows.Controls;
using GaldaLor.Synergy.StorageDesignStudio.ViewModelSupport;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.StorageDesignStudio.Interface.View.AccessControls;
namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.AccessControls
{
    /// <summary>
    /// ExportPolicyRuleDetailsViewModel class defines the view model logic 
    /// for NFSExportPolicyRuleDetailsView
    /// </summary>
    public class NFSExportPolicyRuleDetailsViewModel : EditorViewModelBase
    {
        private ScenarioModel model;
        /// <summary>
        /// Gets or sets the Export Policy Rule.
        /// </summary>
        public ExportPolicyRule ExportPolicyRule
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the IEnumerable of export policy rule access types
        /// </summary>
        public IEnumerable<string> AccessRuleTypes
        {
            // Names come straight from the enum in declaration order, so the view binds and stores
            // the enum member names as strings.
            get { return Enum.GetNames(typeof(ExportPolicyRuleAccessTypes)); }
        }
        
        /// <summary>
        /// Initializes ExportPolicyRuleDetailsViewModel class
        /// </summary>
        public NFSExportPolicyRuleDetailsViewModel(ExportPolicyRule nfsExportPolicyRule, ScenarioModel scenarioModel)
        {
            this.ObjectTitle = "NFS Export Policy Rule Details";
            this.model = scenarioModel;
            // The rule passed in is edited in place and is also the base EditingObject.
            this.EditingObject = this.ExportPolicyRule = nfsExportPolicyRule;
            // A RuleIndex of 0 is taken as unset and changed to 1, so a new rule starts at 1;
            // existing nonzero indexes are left as they are.
            if (this.ExportPolicyRule.RuleIndex == 0)
            {
                this.ExportPolicyRule.RuleIndex = 1;
            }
        }

        #region EditorViewModelBase overrides
        /// <summary>
        /// Overrides the base class CreateView to supply the NFSExportPolicyRuleDetailsView to edit/add new export policy rules
        /// </summary>
        public override UserControl CreateView()
        {
            return new NFSExportPolicyRuleDetailsView();
        }
        #endregion
    }
}
