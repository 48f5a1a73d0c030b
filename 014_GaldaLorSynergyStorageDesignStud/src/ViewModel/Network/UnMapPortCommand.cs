using System.Linq;
using GaldaLor.Synergy.Model.Building;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Network
{
    /// <summary>
    /// UnMapPortCommand class.
    /// Removes cables on a port for associated port.
    /// </summary>
    public class UnMapPortCommand : CommandWithUndoSupport
    {
        /// <summary>
        /// Check to see if it is able to execute.
        /// </summary>
        /// <param name="parameter">Target command.</param>
        public override bool CanExecute(object parameter)
        {
            if (parameter is  PhysicalPortBase)
            {
                PhysicalPortBase port = (PhysicalPortBase)parameter;
                // Scans every cable in the model, so the cost grows with the total number of
                // cables, not just those at this port.
                return port.Model.OfType<Cable>().Where(c => port.CableIsAttachedToMe(c)).Any();
            }

            // Parameters that are not ports disable the command.
            return false;
        }

        /// <summary>
        /// Execute the logic.
        /// Un-maps port if target node is of type PhysicalPortBase.
        /// </summary>
        /// <param name="parameter">Target node.</param>
        protected override void ExecuteInsideUndoGroup(object parameter)
        {
            PhysicalPortBase selectedPort = parameter as PhysicalPortBase;
            if (selectedPort != null)
            {
                // Runs inside the undo group, so all of the port's cable removals undo as a single
                // step.
                PortMappingHelper.UnMapPort(selectedPort);
            }
        }

        /// <summary>
        /// Get the operation description.
        /// This is to correctly display it in undo list.
        /// </summary>
        /// <param name="parameter">Target node.</param>
        /// <returns>The description of the operation.</returns>
        protected override string GetOperationDescription(object parameter)
        {
            // This fixed text labels the entry in the undo list for every port.
            return "unmap port";
        }
    }
}
