/*
 * Maps an enabled flag to a colour name for text in selection views.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel
{
	public class IsEnabledToColorConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
            // Null or any non-boolean value counts as enabled, so only an explicit false gives
            // LightGray.
            bool isEnabled = value as bool? ?? true;

			if (!isEnabled)
			{
				return "LightGray";
			}
			return "Black";
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}

}
