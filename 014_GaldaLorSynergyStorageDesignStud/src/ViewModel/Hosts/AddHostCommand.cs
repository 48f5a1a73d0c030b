/*
 * Undoable command that opens a host editor on a newly created Host. It needs a navigator, takes
 * the scenario as its parameter, and lets Navigator create the Host, bound to that scenario, and
 * wrap it in a HostDetailsViewModel.
 */
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Hosts
{
    public class AddHostCommand
        : CommandWithUndoSupport
    {
        public override bool CanExecute(object parameter)
        {
            return Navigator != null;
        }

        protected override void ExecuteInsideUndoGroup(object parameter)
        {
            var activeScenario = parameter as ScenarioModel;
            // A parameter that is not a ScenarioModel leaves activeScenario null, and both the new
            // host's Model and the view model receive that null.
            Navigator.SwitchToEditorWithNew<Host, HostDetailsViewModel>(host => new HostDetailsViewModel(host, activeScenario), () => new Host { Model = activeScenario }, null);
        }

        protected override string GetOperationDescription(object parameter)
        {
            return "create Host";
        }
    }
}
