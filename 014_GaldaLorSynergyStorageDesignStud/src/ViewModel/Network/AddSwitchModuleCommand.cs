/*
 * Adds a module card to a switch that already has a SwitchModel and opens it in a
 * SwitchModuleDetailsViewModel with the scenario's undo provider.
 */
using GaldaLor.Synergy.Model.Building;
using GaldaLor.Synergy.Model.Validation;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Network
{
    public class AddSwitchModuleCommand : CommandWithUndoSupport
    {

        #region ==================== Methods ==================== 
        #region ICommand

        public override bool CanExecute(object parameter)
        {
            return Navigator != null && parameter is Switch && ((Switch)parameter).SwitchModel != null;
        }

        protected override void ExecuteInsideUndoGroup(object parameter)
        {
            var switche = parameter as Switch;
            // The new slot equals the current card count, raised to 1 when there are none: 0 cards
            // gives slot 1, 3 cards gives slot 3.
            int slot = switche.Cards.Count;
            if (slot == 0) slot = 1; // Slot 0 is reserved
            Navigator.SwitchToEditorWithNew(
                (switchModule) => new SwitchModuleDetailsViewModel(switchModule, (switche.Model as ScenarioModel).UndoProvider),
                () => new Card { Controller = switche, Slot = slot });
        }

        protected override string GetOperationDescription(object parameter)
        {
            return "create switch module";
        }

        #endregion

        #endregion
    }
}
