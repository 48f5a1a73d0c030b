/*
 * Converts between a bound value and a radio button's checked state in WPF, exported through MEF
 * as an IValueConverter. A button is checked when the value's text equals the converter
 * parameter's text.
 */
namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.StorageContainers
{
    using System;
    using System.ComponentModel.Composition;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Data;

    [Export(typeof(IValueConverter))]
    public class EnumToRadioButtonSelectedConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null && parameter != null && value.ToString() == parameter.ToString())
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Unchecking returns UnsetValue, so the binding leaves the source unchanged. Only the
            // newly checked button writes its parameter back.
            return (bool)value ? parameter : DependencyProperty.UnsetValue;
        }
    }
}
