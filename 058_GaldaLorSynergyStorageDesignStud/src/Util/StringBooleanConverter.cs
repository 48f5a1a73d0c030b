/*
 * Binding converter that turns a string into true when it equals the converter parameter.
 * ConvertBack returns the parameter for true and DependencyProperty.UnsetValue for false, and WPF
 * leaves the source unchanged on UnsetValue.
 */
using System;
using System.Windows.Data;

using GaldaLor.Synergy.Core.Aspects;

namespace GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util
{
    [ValueConversion(typeof (string), typeof (Boolean))]
    public class StringBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Uses String.Equals(object), so a value that is not a string never matches. A null
            // value or a null parameter gives false.
            return value != null && parameter != null && ((String) parameter).Equals(value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (!(Boolean)value)
            {
                return System.Windows.DependencyProperty.UnsetValue;
            }
            return (String) parameter;
        }
    }
}
