/*
 * Deletes a card through Card.Delete and refuses slot 0; the undo description uses the card's
 * Description text.
 */
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Network
{
    public class DeleteSwitchModuleCommand : CommandWithUndoSupport
    {
        public override bool CanExecute(object parameter)
        {
            // Any Card qualifies, not only one on a switch, as long as its slot is above 0.
            return parameter is Card && (parameter as Card).Slot > 0; // Slot 0 reserved for built-in ports 
        }

        protected override void ExecuteInsideUndoGroup(object parameter)
        {
            var switchModule = (parameter as Card);
            var switche = switchModule.Controller as Switch;
            (parameter as Card).Delete();
        }

        protected override string GetOperationDescription(object parameter)
        {
            return string.Format("delete switch module {0}", (parameter as Card).Description);
        }
    }
}
