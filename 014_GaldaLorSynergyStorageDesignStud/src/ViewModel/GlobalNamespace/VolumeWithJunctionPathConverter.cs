/*
 * Shows a volume as its name alone when it has no junction path. Otherwise it shows the name
 * followed by the path in parentheses, as in "data (/apps/data)". Non-volume values give null, and
 * converting back is not supported.
 */
using System.Globalization;
using System.Windows.Data;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.GlobalNamespace {
	public class VolumeWithJunctionPathConverter : IValueConverter {
		public object Convert(object value, System.Type targetType, object parameter, CultureInfo culture) {
			var volume = value as Volume;
			if (volume != null) {
				if (string.IsNullOrEmpty(volume.JunctionPath)) {
					return volume.Name;
				}
				return string.Format("{0} ({1})", volume.Name, volume.JunctionPath);
			}
			return null;
		}

		public object ConvertBack(object value, System.Type targetType, object parameter, CultureInfo culture) {
			throw new System.NotImplementedException();
		}
	}
}
