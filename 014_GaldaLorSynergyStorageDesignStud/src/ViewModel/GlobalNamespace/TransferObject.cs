/*
 * Unpacks a command parameter of type Tuple<object, object, object>. Item1 is the path tree node,
 * Item2 the volume and Item3 the view model; an item of the wrong type becomes null.
 */
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.GlobalNamespace {
	public class TransferObject {
		public Volume Volume { get; private set; }
		public PathTreeNode Path { get; private set; }
		public GlobalNamespaceDetailsViewModel ViewModel {
			get;
			private set;
		}

		public TransferObject(object parameter) {
			// A parameter that is not this tuple type leaves commandParameter null, and the next
			// line then throws. IsFullySpecified checks the type first for that reason.
			var commandParameter = parameter as System.Tuple<object, object, object>;
			Volume = commandParameter.Item2 as Volume;
			Path = commandParameter.Item1 as PathTreeNode;
			ViewModel = commandParameter.Item3 as GlobalNamespaceDetailsViewModel;
		}

		public void Refresh() {
			ViewModel.Refresh();
		}

		public static bool IsFullySpecified(object parameter) {
			if (parameter != null && parameter is System.Tuple<object, object, object>) {
				var mapped = new TransferObject(parameter);
				return (mapped.Volume != null) && (mapped.Path != null);
			}
			return false;
		}
	}
}
