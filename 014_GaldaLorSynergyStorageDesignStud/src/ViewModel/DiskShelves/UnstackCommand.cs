/*
 * Undoable command that unstacks a Shelf, Stack or StorageSystem, handing each step to the handler
 * that Unstacker.For returns for the parameter.
 */
using GaldaLor.Synergy.Core.ViewModelSupport;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves
{


    public class UnstackCommand : CommandWithUndoSupport
    {
        public override bool CanExecute(object parameter)
        {
            // The type check comes first, so Unstacker is only consulted for these three types.
            return (parameter is Shelf || parameter is Stack || parameter is StorageSystem) &&
                   Unstacker.For(parameter).CanUnstack(parameter);
        }


        protected override void ExecuteInsideUndoGroup(object parameter)
        {
            Unstacker.For(parameter).Unstack(parameter);
        }

        protected override string GetOperationDescription(object parameter)
        {
            return Unstacker.For(parameter).GetUnstackDescription(parameter);
        }
    }
}
