/*
 * Deletes a storage system inside an undo group. When the navigator is the controller list and the
 * deleted system is selected, or nothing is selected, the editor is first switched to nothing so
 * it does not go on showing a deleted system.
 */
namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.ClusterControllers
{
	using GaldaLor.Synergy.Core.ModelSupport;
	using GaldaLor.Synergy.Model.Things;

	public class DeleteControllerCommand : CommandWithUndoSupport
	{
		public override bool CanExecute(object parameter)
		{
			return parameter is StorageSystem;
		}

		protected override void ExecuteInsideUndoGroup(object parameter)
		{
			var clusterControllerListViewModel = Navigator as ClusterControllerListViewModel;

			if (clusterControllerListViewModel != null)
			{
				// This is reference equality between the selected item and the parameter object.
				if ((clusterControllerListViewModel.SelectedItem == parameter) || clusterControllerListViewModel.SelectedItem == null)
				{
					Navigator.SwitchToEditor(null, false, null);
				}
			}

			((StorageSystem) parameter).Delete();
		}

		protected override string GetOperationDescription(object parameter)
		{
			return string.Format("delete storage system {0}", ((StorageSystem) parameter).StorageSystemName);
		}
	}
}
