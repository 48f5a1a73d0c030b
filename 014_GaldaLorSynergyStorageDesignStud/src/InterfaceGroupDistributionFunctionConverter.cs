/*
 * Lets a group of RadioButtons bind to an interface group's distribution function. Each button
 * passes an enum member name as ConverterParameter and is checked when the bound value equals that
 * member.
 */
using System;
using System.Windows.Data;
using System.Globalization;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface
{
    public class InterfaceGroupDistributionFunctionConverter : IValueConverter
    {
        // support for true/false conversion of RadioButton checkedness with the distribution function of interface group
        // Usage xaml: IsChecked = {Binding Path=DistributionFunction, Converter={StaticResource InterfaceGroupDistributionFunctionConverter}, ConverterParameter='RoundRobin'}' 
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            InterfaceGroup.InterfaceGroupDistributionFunctionType distribFunction = (InterfaceGroup.InterfaceGroupDistributionFunctionType)value;
            // Enum.Parse matches the parameter text against member names case-sensitively and
            // throws if it names no member, so 'RoundRobin' must be spelled exactly.
            if (distribFunction == (InterfaceGroup.InterfaceGroupDistributionFunctionType)Enum.Parse(typeof(InterfaceGroup.InterfaceGroupDistributionFunctionType), parameter.ToString()))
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
            // The ConverterParameter is returned only when the button becomes checked, so the
            // binding receives the member name text; an unchecked button leaves the value alone.
            if (value is bool && (bool)value)
            {
                return parameter;
            }
            return Binding.DoNothing;
        }
    }
}
