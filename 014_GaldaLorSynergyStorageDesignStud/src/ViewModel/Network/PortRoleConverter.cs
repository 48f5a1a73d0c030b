/*
 * Turns a bound PortRole into a bool that is true only when it equals the role named by the
 * converter parameter.
 */
using System;
using System.Windows.Data;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Network
{
    public class PortRoleConverter : IValueConverter 
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            PortRole role = (PortRole)value;

            // The parameter is parsed on every call, so it must spell a PortRole member or value.
            // Example: value Data with parameter "Data" gives true.
            if (role == (PortRole)Enum.Parse(typeof(PortRole), parameter.ToString()))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
           // Returns the parameter object itself, not a parsed PortRole, when the button becomes
           // checked; an unchecked one leaves the value alone.
           if (value is bool && (bool)value)
           {
               return parameter;
           }
           return Binding.DoNothing;
        }
    }
}
