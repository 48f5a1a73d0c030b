/*
 * Deletes the Switch passed as the parameter by calling its Delete method inside an undo group.
 * The undo description includes the switch's name.
 */
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Network
{
	public class DeleteSwitchCommand : CommandWithUndoSupport
	{
		/// <summary>
		/// Only the parameter type is checked; unlike the add commands, no Navigator is required.
		/// </summary>
		public override bool CanExecute(object parameter)
		{
			return parameter is Switch;
		}

		protected override void ExecuteInsideUndoGroup(object parameter)
		{
			var switche = parameter as Switch;
			switche.Delete();
		}

		protected override string GetOperationDescription(object parameter)
		{
			return "delete switch " + ((Switch) parameter).Name;
		}
	}
}
