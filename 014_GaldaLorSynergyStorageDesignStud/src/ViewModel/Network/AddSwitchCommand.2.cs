/*
 * Creates a switch in the ScenarioModel passed as the parameter and opens its editor. After that,
 * ConnectPart fixes the switch type to TOR and puts it at rack 0, position 0.
 */
using System;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Network
{
	public class AddSwitchCommand : CommandWithUndoSupport
	{
		public override bool CanExecute(object parameter)
		{
			return this.Navigator != null;
		}

		protected override void ExecuteInsideUndoGroup(object parameter)
		{
			var scenarioModel = parameter as ScenarioModel;
			var count = scenarioModel.Switches.Count;
			// count is incremented inside the factory, so the new name follows the current number
			// of switches: with 3 switches already present it is "switch4".
			this.Navigator.SwitchToEditorWithNew<Switch, SwitchDetailsViewModel>(swtch => new SwitchDetailsViewModel(swtch, scenarioModel.UndoProvider), () => new Switch {Model=scenarioModel, Type = Switch.SwitchType.TOR, Name = "switch" + ++count}, ConnectPart);
		}

		protected override string GetOperationDescription(object parameter)
		{
			return "create switch";
		}

		private void ConnectPart(Switch swtch)
		{
			swtch.Type = Switch.SwitchType.TOR;
			swtch.RackNumber = 0;
			swtch.PositionInRack = 0;
		}
	}
}
