/*
 * Maps an interface group mode to a RadioButton's checked state. Convert returns true when the
 * bound mode equals the member named by ConverterParameter, and ConvertBack returns that parameter
 * when the button becomes checked.
 */
using System;
using System.Windows.Data;
using System.Globalization;
    
using GaldaLor.Synergy.Model.Things;
    
namespace GaldaLor.Synergy.StorageDesignStudio.Interface
{
    public class InterfaceGroupModeConverter : IValueConverter
    {
        // support for true/false conversion of RadioButton checkedness with the mode of interface group
        // Usage xaml: IsChecked = {Binding Path=Mode, Converter={StaticResource InterfaceGroupModeConverter}, ConverterParameter='MultiMode'}  
        public object Convert(object value, Type targetType,
                            object parameter, CultureInfo culture)
        {

            // A null or differently typed value makes this unboxing cast throw.
            InterfaceGroup.InterfaceGroupMode mode = (InterfaceGroup.InterfaceGroupMode)value;
            if (mode == (InterfaceGroup.InterfaceGroupMode)Enum.Parse(typeof(InterfaceGroup.InterfaceGroupMode), parameter.ToString()))

            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public object ConvertBack(object value, Type targetType,
                            object parameter, CultureInfo culture)
        {

            // Only a button that becomes checked writes its parameter back; an unchecked one
            // leaves the value alone.
            if (value is bool && (bool)value)
            {
                return parameter;
            }
            return Binding.DoNothing;
        }
    }
}
