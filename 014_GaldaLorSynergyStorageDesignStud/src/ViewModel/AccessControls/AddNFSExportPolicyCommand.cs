/*
 * Creates a new NFS export policy for a VServer inside an undo group. CanExecute requires a
 * navigator and a VServer parameter. Execute then hands the navigator a builder for the policy's
 * details view model, a factory for a policy already tied to that VServer, and a delegate that
 * sets the VServer on a policy it receives.
 */
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.AccessControls
{
    public class AddNFSExportPolicyCommand : CommandWithUndoSupport
    {
        public override bool CanExecute(object parameter)
        {
            return Navigator != null && parameter is VServer;
        }

        protected override void ExecuteInsideUndoGroup(object parameter)
        {
            var vserver = parameter as VServer;
            Navigator.SwitchToEditorWithNew<ExportPolicy, NFSExportPolicyDetailsViewModel>(
                policy => new NFSExportPolicyDetailsViewModel(policy, vserver.Model as ScenarioModel),
                () => new ExportPolicy { VServer = vserver },
                policy => policy.VServer = vserver
                );
        }

        protected override string GetOperationDescription(object parameter)
        {
            return "create NFS export policy";
        }
    }
}
