/*
 * Maps a volume to a new child path named after the volume, placed under the chosen path tree
 * node. It adds that child to the tree and sets the volume's junction path, then refreshes the
 * view model.
 */
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Core.ModelSupport;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.GlobalNamespace {
	public class MapUnderJunctionPathToVolumeCommand : CommandWithUndoSupport {
		public override bool CanExecute(object parameter) {
			return TransferObject.IsFullySpecified(parameter);
		}

		protected override void ExecuteInsideUndoGroup(object parameter) {
			var mapped = new TransferObject(parameter);
			if ((mapped.Volume != null) && (mapped.Path != null)) {
				MapUnder(mapped.Volume, mapped.Path);
				mapped.ViewModel.Refresh();
			}
		}

		/// <summary>
		/// Example: node "/apps" and volume "data" give the junction path "/apps/data", and "data"
		/// is added under the node.
		/// </summary>
		public static void MapUnder(Volume vol, PathTreeNode pathNode) {
			var newPath = string.Format("{0}/{1}", pathNode.ToString(), vol.Name);
			pathNode.AddPath(vol.Name);

			vol.JunctionPath = newPath;
		}

		protected override string GetOperationDescription(object parameter) {
			var mapped = new TransferObject(parameter);
			return string.Format("Map Junction Path {0} To Volume {1}", mapped.Path, mapped.Volume.Name);
		}
	}
}
