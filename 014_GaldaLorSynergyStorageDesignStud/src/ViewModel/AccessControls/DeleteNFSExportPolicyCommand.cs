/*
 * Deletes an NFS export policy inside an undo group. Only real ExportPolicy objects pass
 * CanExecute, so the ExportPolicyDefault placeholder can never be deleted through this command.
 */
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.AccessControls
{
    public class DeleteNFSExportPolicyCommand : CommandWithUndoSupport
    {
        public override bool CanExecute(object parameter)
        {
            return parameter is ExportPolicy;
        }

        protected override void ExecuteInsideUndoGroup(object parameter)
        {
            (parameter as ExportPolicy).Delete();
        }

        protected override string GetOperationDescription(object parameter)
        {
            return string.Format("delete NFS Export Policy {0}", (parameter as ExportPolicy).Name);
        }
    }
}
