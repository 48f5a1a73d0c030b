/*
 * Undoable command that adds cards to a stack's storage system so the system gets the ports its
 * stacks need. CanExecute asks AddsCardsToSatisfyStackPortRequirements whether the cards can be
 * built. ExecuteInsideUndoGroup then builds them with a new instance of the same helper, and
 * GetOperationDescription names the system in the recorded operation.
 */
using GaldaLor.Synergy.StorageDesignStudio.ViewModelSupport;
using GaldaLor.Synergy.Model.Building;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Model.Validation;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves
{
    public class CreateCardsCommand : CommandWithUndoSupport
    {
        public override bool CanExecute(object parameter)
        {
            Stack targetStack = parameter as Stack;
            // Enabled only for a Stack that has a storage system, whose cards can be built, and
            // that is not a fabric MetroCluster; any other parameter, null included, disables the
            // command.
            return (targetStack != null) && (targetStack.StorageSystem != null) && new AddsCardsToSatisfyStackPortRequirements(targetStack.StorageSystem, true).CanBuildCardsWithPorts() && (! targetStack.StorageSystem.IsFabricMetroCluster());        
        }
        
        protected override void ExecuteInsideUndoGroup(object parameter)
        {
            Stack targetStack = parameter as Stack;
            var buildPorts = new AddsCardsToSatisfyStackPortRequirements(targetStack.StorageSystem, true);
            // A false result is shown to the user as an error message, not thrown.
            if (!buildPorts.BuildCardsWithPorts()) this.EffectiveNotifier.NotifyUser(Message.Level.Error, "Could not create all required cards.");
        }

        protected override string GetOperationDescription(object parameter)
        {
            // The direct cast relies on receiving the same kind of Stack parameter that CanExecute
            // accepted.
            return string.Format("Automatically Created Cards to meet Stack Ports Requirements for system :{0}", ((Stack)parameter).StorageSystem.Name);
        }
    }
}
