/*
 * Adds a module card to a switch that already has a SwitchModel, then opens the switch module
 * editor on a new Card whose Controller is that switch.
 */
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Network
{
	public class AddSwitchModuleCommand : CommandWithUndoSupport
	{
		public override bool CanExecute(object parameter)
		{
			return Navigator != null && parameter is Switch && ((Switch) parameter).SwitchModel != null;
		}

		protected override void ExecuteInsideUndoGroup(object parameter)
		{
			var switche = parameter as Switch;
			// The slot is the current card count, raised to 1 when it is zero: 0 cards gives slot
			// 1, 1 card also gives slot 1, and 2 cards give slot 2.
			var slot = switche.Cards.Count;
			if (slot == 0)
			{
				slot += 1;
			}
			Navigator.SwitchToEditorWithNew<Card, SwitchModuleDetailsViewModel>(switchModule => new SwitchModuleDetailsViewModel(switchModule, ((ScenarioModel) switche.Model).UndoProvider), () => new Card {Controller = switche, Slot = slot}, null);
		}

		protected override string GetOperationDescription(object parameter)
		{	
			return "create switch module";
		}
	}
}
