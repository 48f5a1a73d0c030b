/*
 * Undoable command that opens the editor on a new third-party array in a scenario model, named by
 * the array naming helper, with vendor and model left unset.
 */
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Model.Building;
using GaldaLor.Synergy.Core.ModelSupport;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.ThirdPartyStorage
{
    public class AddArrayCommand : CommandWithUndoSupport
    {
        public override bool CanExecute(object parameter)
        {
            return parameter is ScenarioModel;
        }

        protected override void ExecuteInsideUndoGroup(object parameter)
        {
            ScenarioModel scenarioModel = parameter as ScenarioModel;

            // Both arguments are lambdas: one builds the new array, the other wraps an array in
            // its view model, and when they run is up to the navigator.
            Navigator.SwitchToEditorWithNew<ThirdPartyArray, ThirdPartyArrayViewModel>(
                thirdPartyArray => new ThirdPartyArrayViewModel(thirdPartyArray),
                () => new ThirdPartyArray() { Model = scenarioModel, Name = GaldaLor.Synergy.Model.Things.DetermineNewThirdPartyArrayName.DetermineArrayName(scenarioModel) , ThirdPartyModel = null, ThirdPartyVendor = null });
        }

        protected override string GetOperationDescription(object parameter)
        {
            return "create array";
        }
    }
}
