/*
 * Command with undo support, from its base class, that empties a VServer's Services collection.
 * CanExecute accepts only a VServer parameter, and the clearing step relies on that because it
 * casts without a null check.
 */
using System.Linq;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Virtualization
{
    public class RemoveAllServicesFromVServerCommand : CommandWithUndoSupport
    {
        public override bool CanExecute(object parameter)
        {
            return parameter is VServer;
        }

        protected override void ExecuteInsideUndoGroup(object parameter)
        {
            VServer vs = parameter as VServer;
            vs.Services.Clear();
        }


        protected override string GetOperationDescription(object parameter)
        {
            return "Remove all Services from vserser";
        }

    }
}
