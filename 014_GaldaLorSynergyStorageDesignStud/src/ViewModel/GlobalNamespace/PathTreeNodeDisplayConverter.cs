/*
 * Produces the display text for a path tree node by appending the names of the volumes mounted at
 * that node's path. The volumes come from the view model passed as the converter parameter if
 * there is one, otherwise from the node's own Volumes. With neither, only the node's DisplayNode
 * is shown. Converting back is not supported.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.GlobalNamespace {
	public class PathTreeNodeDisplayConverter : IValueConverter {
		public object Convert(object value, System.Type targetType, object parameter, CultureInfo culture) {
			var pathValue = value as PathTreeNode;
			if (pathValue != null) {
				var globalNamespaceDetailsViewModel = parameter as GlobalNamespaceDetailsViewModel;
				if (globalNamespaceDetailsViewModel != null) {
					return GetPathWithVolumesMapped(pathValue, globalNamespaceDetailsViewModel.Volumes);
				}
				if (pathValue.Volumes != null) {
					return GetPathWithVolumesMapped(pathValue, pathValue.Volumes);
				}
				return (pathValue.DisplayNode);
			}
			return null;
		}

		private string GetPathWithVolumesMapped(PathTreeNode n, IEnumerable<Volume> volumes) {
			// Both sides go through TrimPath, so the match does not depend on the node string and
			// the junction path being formatted the same way.
			var v = volumes.Where(vol => PathTreeNode.TrimPath(vol.JunctionPath) == PathTreeNode.TrimPath(n.FullPath()));
			if (v.Count() > 0) {
				var space = string.Format("{0} (", n.DisplayNode);
				foreach (var vol in v) {
					space = string.Format("{0}{1},", space, vol.Name);
				}
				// The Substring removes the trailing comma. For example, node "apps" with volumes
				// a and b gives "apps (a,b)".
				return string.Format("{0})", space.Substring(0, space.Length - 1));
			}
			return n.DisplayNode;
		}

		public object ConvertBack(object value, System.Type targetType, object parameter, CultureInfo culture) {
			throw new System.NotImplementedException();
		}
	}
}
