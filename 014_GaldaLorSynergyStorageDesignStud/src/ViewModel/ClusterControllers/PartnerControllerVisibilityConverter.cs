/*
 * A one-way WPF converter for the partner controller section. It shows the section for a storage
 * system with more than one controller in separate enclosures, or for a single-enclosure system
 * whose last controller has a rack number above zero. Any other value, including null, gives
 * Hidden, which keeps the layout space, and ConvertBack throws.
 */
namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.ClusterControllers
{
	using System;

	using GaldaLor.Synergy.Model.Things;

	using global::System.Globalization;
	using global::System.Linq;
	using global::System.Windows;
	using global::System.Windows.Data;

	public class PartnerControllerVisibilityConverter : IValueConverter
	{

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			var model = value as StorageSystem;

			// Because && binds tighter than ||, this reads as (count > 1 and not single enclosure)
			// or (single enclosure and last rack > 0).
			return (model != null)
					? (model.Controllers.Count > 1) && !model.IsSingleEnclosure() || model.IsSingleEnclosure() && (model.Controllers.Last().RackNumber > 0)
					  	? Visibility.Visible
					  	: Visibility.Hidden
					: Visibility.Hidden;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
