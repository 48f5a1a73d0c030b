/*
 * Deletes every portset under a command parameter as one undoable command. The parameter can be a
 * single IHavePortset owner or a StorageSystem, whose controllers are all searched. The same
 * lookup drives both CanExecute and execution, so any other parameter disables the command.
 */
namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.AccessControls
{
    using System.Collections.Generic;
    using System.Linq;
    using Core.ViewModelSupport;
    using Model.Things;

    public class DeleteAllPortsetsCommand : CommandWithUndoSupport
    {
        public override bool CanExecute(object parameter)
        {
            // Count() walks the whole lazy sequence on each query, so the answer follows the
            // current portsets. A parameter that yields no portsets disables the command.
            return GetPortsetsUnderCommandParameter(parameter).Count() > 0;
        }

        protected override void ExecuteInsideUndoGroup(object parameter)
        {
            GetPortsetsUnderCommandParameter(parameter).DeleteAll();
            Navigator.SwitchToEditor(null);
        }

        protected override string GetOperationDescription(object parameter)
        {
            return "delete all portsets";
        }

        private static IEnumerable<Portset> GetPortsetsUnderCommandParameter(object parameter)

        {
            return GetControllersUnderCommandParameter(parameter).SelectMany(c => c.Portsets);
        }

        private static IEnumerable<IHavePortset> GetControllersUnderCommandParameter(object parameter)
        {
            // IHavePortset is tested first, so an object that is both an IHavePortset and a
            // StorageSystem is treated as a single owner.
            if (parameter is IHavePortset)
            {
                return new[] { parameter as IHavePortset };
            }

            if (parameter is StorageSystem)
            {
                return (parameter as StorageSystem).Controllers;
            }

            return Enumerable.Empty<IHavePortset>();
        }
    }
}
