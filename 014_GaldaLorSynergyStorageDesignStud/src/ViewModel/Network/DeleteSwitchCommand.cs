/*
 * Deletes the selected switch through Switch.Delete; CanExecute accepts any Switch without
 * checking the navigator, and the undo description names the switch.
 */
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Network
{
    public class DeleteSwitchCommand : CommandWithUndoSupport
    {
        public override bool CanExecute(object parameter)
        {
            return parameter is Switch;
        }

        protected override void ExecuteInsideUndoGroup(object parameter)
        {
            ((Switch)parameter).Delete();
        }

        protected override string GetOperationDescription(object parameter)
        {
            return string.Format("delete switch {0}", (parameter as Switch).Name);
        }
    }
}
