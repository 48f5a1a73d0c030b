using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Core.ModelSupport;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.GlobalNamespace {
	/// <summary>
	/// Sets the junction path of a volume to the string form of a path tree node, then refreshes
	/// the view model. The command parameter is the tuple unpacked by TransferObject.
	/// </summary>
	public class MapJunctionPathToVolumeCommand : CommandWithUndoSupport {
		public override bool CanExecute(object parameter) {
			return TransferObject.IsFullySpecified(parameter);
		}

		protected override void ExecuteInsideUndoGroup(object parameter) {
			var mapped = new TransferObject(parameter);
			if ((mapped.Volume != null) && (mapped.Path != null)) {
				mapped.Volume.JunctionPath = mapped.Path.ToString();
				mapped.ViewModel.Refresh();
			}
		}

		protected override string GetOperationDescription(object parameter) {
			var mapped = new TransferObject(parameter);
			// This dereferences mapped.Volume, so it relies on a parameter that has passed
			// CanExecute.
			return string.Format("Map Junction Path {0} To Volume {1}", mapped.Path, mapped.Volume.Name);
		}
	}
}
