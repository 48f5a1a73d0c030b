/*
 * Deletes one Portset as an undoable command. The command is enabled only when the parameter is a
 * Portset, and the portset's name is used in its description.
 */
namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.AccessControls
{
    using Core.ViewModelSupport;
    using Model.Things;

    public class DeletePortsetCommand : CommandWithUndoSupport
    {
        public override bool CanExecute(object parameter)
        {
            return parameter is Portset;
        }

        protected override void ExecuteInsideUndoGroup(object parameter)
        {
            (parameter as Portset).Delete();
        }

        protected override string GetOperationDescription(object parameter)
        {
            // The direct cast throws for a parameter that is not a Portset, which CanExecute rules
            // out when it is consulted first.
            return string.Format("delete portset {0}", ((Portset)parameter).Name);
        }
    }
}
