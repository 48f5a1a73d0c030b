/*
 * Command that builds an ATTO bridge around a SAS shelf stack, offered only for stacks not already
 * attached to a bridge.
 */
using System;
using GaldaLor.Synergy.StorageDesignStudio.ViewModelSupport;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Model.Building;


namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves
{
    public class AttachStackToBridgeCommand : CommandWithUndoSupport
    {
        public override bool CanExecute(object parameter)
        {
            Stack stack = parameter as Stack;
            return stack != null && stack.Type == Data.ShelfConnectionType.SAS && !stack.IsStackAttachedToBridge();
        }

        /// <summary>
        /// Execution does not recheck the CanExecute conditions; it casts the parameter and passes
        /// it straight to the builder.
        /// </summary>
        protected override void ExecuteInsideUndoGroup(object parameter)
        {
            Stack stack = parameter as Stack;
            ATTOBridgeBuilder.BuildATTOBridgeWithStack(stack);
        }

        protected override string GetOperationDescription(object parameter)
        {
            Stack stack = parameter as Stack;
            return "build ATTO Bridge with " + DescribesStacksAndShelvesAndDrives.GetDescription(stack);
        }
    }
}
