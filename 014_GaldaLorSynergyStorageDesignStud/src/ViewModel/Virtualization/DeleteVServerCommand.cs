/*
 * Deletes a VServer as an undoable command. Only VServers of the data type qualify, so VServers of
 * any other type cannot be deleted through this command. The undo entry is described with the
 * VServer's name.
 */
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.CommonMath;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Virtualization
{
    public class DeleteVServerCommand : CommandWithUndoSupport
    {
        public override bool CanExecute(object parameter)
        {
            return parameter is VServer && ((VServer)parameter).VserverType == VServerType.data;
        }

        protected override void ExecuteInsideUndoGroup(object parameter)
        {
            ((VServer) parameter).Delete();
        }

        protected override string GetOperationDescription(object parameter)
        {
            return string.Format("delete vServer {0}", ((VServer)parameter).Name);
        }
    }
}
