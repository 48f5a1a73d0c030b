/*
 * An undoable command that detaches an ATTO bridge from a stack and deletes the bridge. It is
 * enabled only when the parameter is a Stack attached to a bridge. The work is done by
 * ATTOBridgeBuilder inside the undo group, and the operation description names the stack.
 */
using System.Collections.Generic;
using GaldaLor.Synergy.Model.Building;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.CommonMath;
using System.Linq;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves
{
    public class DeleteBridgeAttachedToStackCommand : CommandWithUndoSupport
    {
        public override bool CanExecute(object parameter)
        {
            var st = parameter as Stack;
            return st != null && st.IsStackAttachedToBridge();
        }

        protected override void ExecuteInsideUndoGroup(object parameter)
        {
            var st = parameter as Stack;
            // Relies on CanExecute having confirmed that the parameter is a Stack attached to a
            // bridge.
            ATTOBridgeBuilder.DeleteBridgeAttachedToStack(st);
        }

        protected override string GetOperationDescription(object parameter)
        {
            var st = parameter as Stack;
            return "detach ATTO bridge from " + st.GetDescription() +  " and delete the bridge";
        }
    }
}
