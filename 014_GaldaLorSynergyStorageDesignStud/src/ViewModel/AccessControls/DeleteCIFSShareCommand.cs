/*
 * Deletes a CIFS share inside an undo group. CanExecute accepts any CIFSShare and, unlike the add
 * commands, does not check for a navigator; the undo description names the share.
 */
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.AccessControls
{
    public class DeleteCIFSShareCommand : CommandWithUndoSupport
    {
        public override bool CanExecute(object parameter)
        {
            return parameter is CIFSShare;
        }

        protected override void ExecuteInsideUndoGroup(object parameter)
        {
            (parameter as CIFSShare).Delete();
        }

        protected override string GetOperationDescription(object parameter)
        {
            return string.Format("delete CIFS Share {0}", (parameter as CIFSShare).Name);
        }
    }
}
