/*
 * Clears the junction path of a volume that is passed directly as the parameter, not in a tuple.
 * Unlike the map commands, it does not refresh a view model.
 */
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Core.ModelSupport;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.GlobalNamespace {
	public class UnMapJunctionPathToVolumeCommand : CommandWithUndoSupport {
		public override bool CanExecute(object parameter) {
			var v = parameter as Model.Things.Volume;
			return (v != null);
		}

		protected override void ExecuteInsideUndoGroup(object parameter) {
			var v = parameter as Model.Things.Volume;
			if (v != null) {
				v.JunctionPath = null;
			}
		}
		protected override string GetOperationDescription(object parameter) {
			var v = parameter as Model.Things.Volume;
			return string.Format("UnMapVolume {0}  Junction Path", v.Name);
		}
	}
}
