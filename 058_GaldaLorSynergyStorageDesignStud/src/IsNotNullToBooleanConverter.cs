/*
 * One-way WPF converter that maps a bound value to true when it is non-null and false when it is
 * null.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace GaldaLor.Synergy.StorageDesignStudio.UILibrary
{
    [ValueConversion(typeof (Object), typeof (Boolean))]
    public class IsNotNullToBooleanConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(
          object value, Type targetType,
          object parameter, CultureInfo culture)
        {
            // Only null gives false. A value of 0 or false still converts to true.
            return value != null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
