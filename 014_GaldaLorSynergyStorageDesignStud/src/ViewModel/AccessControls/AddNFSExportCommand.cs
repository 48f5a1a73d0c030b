/*
 * Creates a new NFS export attached to a Controller inside an undo group. The navigator is given
 * three delegates: a view-model builder that uses the scenario model of the controller's storage
 * system, a factory for an export already tied to the controller, and a delegate that sets the
 * controller on an export it receives.
 */
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.AccessControls
{
    public class AddNFSExportCommand : CommandWithUndoSupport
    {
        public override bool CanExecute(object parameter)
        {
            return Navigator != null && parameter is Controller;
        }

        protected override void ExecuteInsideUndoGroup(object parameter)
        {
            var controller = parameter as Controller;
            Navigator.SwitchToEditorWithNew<NFSExport, NFSExportsDetailsViewModel>(
                nfs => new NFSExportsDetailsViewModel(nfs, controller.StorageSystem.Model as ScenarioModel),
                () => new NFSExport { Controller = controller },
                nfs => nfs.Controller = controller
                );
        }

        protected override string GetOperationDescription(object parameter)
        {
            return "create NFS export";
        }
    }
}
