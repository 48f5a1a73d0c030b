/*
 * Creates a new NFS export policy rule under either a real ExportPolicy or an ExportPolicyDefault
 * placeholder. Execute takes the VServer from whichever of the two it received, picks a rule name,
 * and opens the rule editor. A rule made under the placeholder gets a null ExportPolicy and only
 * its VServer set. Names for real policies come from DetermineNewExportPolicyRuleName, while names
 * under the placeholder are built here as default_N.
 */
using System.Linq;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Model.Building;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.AccessControls
{
    public class AddNFSExportPolicyRuleCommand : CommandWithUndoSupport
    {
        public override bool CanExecute(object parameter)
        {
            return Navigator != null && (parameter is ExportPolicy || parameter is ExportPolicyDefault);
        }

        protected override void ExecuteInsideUndoGroup(object parameter)
        {
            VServer vserver = null;

            if (parameter is ExportPolicy)
            {
                vserver = ((ExportPolicy)parameter).VServer;
            }
            else if (parameter is ExportPolicyDefault)
            {
                vserver = ((ExportPolicyDefault)parameter).VServer;
            }

            // This stays null for the default placeholder, which is how a rule created there ends
            // up with no policy.
            ExportPolicy policy = parameter is ExportPolicy ? (ExportPolicy)parameter : null;          
	        
            var name = policy!=null? DetermineNewExportPolicyRuleName.DeterminePolicyRuleName(policy) : DetermineDefaultPolicyRuleName((ExportPolicyDefault)parameter);
            
            Navigator.SwitchToEditorWithNew<ExportPolicyRule, NFSExportPolicyRuleDetailsViewModel>(
                policyRule => new NFSExportPolicyRuleDetailsViewModel(policyRule, policyRule.Model as ScenarioModel),
                () => new ExportPolicyRule { ExportPolicy = policy, Name = name, VServer = vserver },
                policyRule => policyRule.ExportPolicy = policy
                );
        }

        protected override string GetOperationDescription(object parameter)
        {
            return "create NFS export policy rule";
        }

        /// <summary>
        /// Returns true when some rule of the placeholder already has exactly this name;
        /// SingleOrDefault throws if two rules share it.
        /// </summary>
        private bool IsDuplicatedPolicyRuleName(ExportPolicyDefault policy, string policyRuleName)
        {
            if (policy.ExportPolicyRules.Where(r => r.Name == policyRuleName).SingleOrDefault() != null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Starts from the rule count plus one and counts upward until the name is free. For
        /// example, with three rules default_4 is tried first, and if it is taken, default_5 is
        /// tried next.
        /// </summary>
        private string DetermineDefaultPolicyRuleName(ExportPolicyDefault policy)
        {
            var count = policy.ExportPolicyRules.Count;
            var name = string.Format("{0}_{1}", "default", count + 1);
            while (IsDuplicatedPolicyRuleName(policy, name))
            {
                count++;
                name = string.Format("{0}_{1}", "default", count + 1);
            }

            return name;
        }
    }
}
