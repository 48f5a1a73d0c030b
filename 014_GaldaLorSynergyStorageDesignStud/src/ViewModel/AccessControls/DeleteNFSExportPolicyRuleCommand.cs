/*
 * Deletes one NFS export policy rule inside an undo group. CanExecute accepts any
 * ExportPolicyRule, whether it belongs to a real policy or to the default placeholder, and the
 * undo description shows the rule's name.
 */
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.AccessControls
{
    public class DeleteNFSExportPolicyRuleCommand : CommandWithUndoSupport
    {
        public override bool CanExecute(object parameter)
        {
            return parameter is ExportPolicyRule;
        }

        protected override void ExecuteInsideUndoGroup(object parameter)
        {
            (parameter as ExportPolicyRule).Delete();
        }

        protected override string GetOperationDescription(object parameter)
        {
            return string.Format("delete NFS Export Policy Rule {0}", (parameter as ExportPolicyRule).Name);
        }
    }
}
