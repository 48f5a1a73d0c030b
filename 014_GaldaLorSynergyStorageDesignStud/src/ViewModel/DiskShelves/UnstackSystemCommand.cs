/*
 * Undoable command that breaks apart the object it is given: the parameter goes through
 * StackCommandHelper.AsStorageSystem, then Unstacker.For picks the unstacker for the result's
 * runtime type. That unstacker answers whether unstacking is possible, describes the operation for
 * the undo history and performs it.
 */
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves
{
    public class UnstackSystemCommand : CommandWithUndoSupport
    {
        #region Overrides of CommandImplementation

        public override bool CanExecute(object parameter)
        {
            var storageSystem = StackCommandHelper.AsStorageSystem(parameter);
            // A null from the helper disables the command before Unstacker.For is reached, which
            // would throw ArgumentException for null or any unrecognised type.
            return storageSystem != null && Unstacker.For(storageSystem).CanUnstack(storageSystem);
        }

        #endregion

        #region Overrides of CommandWithUndoSupport

        protected override void ExecuteInsideUndoGroup(object parameter)
        {
            var storageSystem = StackCommandHelper.AsStorageSystem(parameter);
            Unstacker.For(storageSystem).Unstack(storageSystem);
        }

        protected override string GetOperationDescription(object parameter)
        {
            var storageSystem = StackCommandHelper.AsStorageSystem(parameter);
            return Unstacker.For(storageSystem).GetUnstackDescription(storageSystem);
        }

        #endregion
    }
}
