/*
 * An undoable command that builds a bridge around a drive stack. It is enabled only for a SAS
 * stack that is not yet attached to a bridge. It hands the stack to the bridge builder inside the
 * undo group and names the operation from the stack's own description.
 */
using GaldaLor.Synergy.Data;
using GaldaLor.Synergy.Model.Building;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Core.ModelSupport;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves
{
      public class AttachStackToBridgeCommand : CommandWithUndoSupport
      {
          public override bool CanExecute(object parameter)
          {
              // A null or non-stack parameter disables the command, so the later casts receive a
              // stack whenever CanExecute was checked first.
              var stack = parameter as Stack;
              return stack != null && 
                     stack.Type == ShelfConnectionType.SAS && 
                     !stack.IsStackAttachedToBridge();
          }

          protected override void ExecuteInsideUndoGroup(object parameter)
          {
              var stack = parameter as Stack;
             ATTOBridgeBuilder.BuildATTOBridgeWithStack(stack);
          }

          protected override string GetOperationDescription(object parameter)
          {
              var stack = parameter as Stack;
              return "build ATTO Bridge with " + stack.GetDescription();
          }
    }
}
