/*
 * Maps an enabled flag to a text color name: false gives "LightGray", while true, null or any
 * non-bool value is treated as enabled and gives "Black".
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel
{
    public class IsEnabledToColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            bool enabled = (value as bool?) ?? true;
            if (!enabled)
            {
                return "LightGray";
            }
            else
            {
                return "Black";
            }

        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
