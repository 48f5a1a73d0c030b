/*
 * Ties a RadioButton's checked state to a PortType. Convert is true only when the value equals the
 * PortType member named by ConverterParameter, and ConvertBack hands back the parameter when the
 * button becomes checked.
 */
using System;
using System.Windows.Data;
using System.Globalization;

using GaldaLor.Synergy.Model.Building;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.CommonMath;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface
{
    public class PortAdapterTypeConverter : IValueConverter
    {
        // support for true/false conversion of RadioButton checkedness with the port type
        public object Convert(object value, Type targetType,
                            object parameter, CultureInfo culture)
        {

            PortType type = (PortType)value;
            // A ConverterParameter that is not a PortType member name makes Enum.Parse throw
            // rather than return false.
            if (type == (PortType)Enum.Parse(typeof(PortType), parameter.ToString()))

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
