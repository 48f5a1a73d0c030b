/*
 * Deletes an NFS export inside an undo group once CanExecute has confirmed the parameter is an
 * NFSExport. The undo description identifies the export by its FullPath rather than by a name.
 */
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.AccessControls
{
    public class DeleteNFSExportCommand : CommandWithUndoSupport
    {
        public override bool CanExecute(object parameter)
        {
            return parameter is NFSExport;
        }

        protected override void ExecuteInsideUndoGroup(object parameter)
        {
            (parameter as NFSExport).Delete();
        }

        protected override string GetOperationDescription(object parameter)
        {
            return string.Format("delete NFS Export {0}",  (parameter as NFSExport).FullPath);
        }
    }
}
