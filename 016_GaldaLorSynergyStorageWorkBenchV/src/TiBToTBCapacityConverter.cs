/*
 * Converts a decimal TiB value to TB for one-way display bindings; for example, 1 TiB gives about
 * 1.0995 TB.
 */
using System;
using System.Windows.Data;
using GaldaLor.Synergy.CommonMath.Units;

namespace GaldaLor.Synergy.StorageWorkBench.ViewModel
{
    public class TiBToTBCapacityConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The value must be a boxed decimal; any other type throws InvalidCastException.
            return (decimal)(TB)new TiB((decimal)value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
