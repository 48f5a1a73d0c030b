/*
 * Labels a logical interface in the home-port mapping view. values[0] is the name, and the Role of
 * the IPort in values[1] is appended in parentheses. An empty name, a missing port or a non-IPort
 * value returns the name unchanged. A null array yields an empty string, and ConvertBack always
 * throws.
 */
using System;
using System.Windows.Data;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Network
{
    public class LIFNameInHomePortMappingConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (values == null)
            {
                return String.Empty;
            }

            // Name of the LIF
            string name = values[0] != null ? values[0].ToString() : String.Empty;

            // Port state of the LIF
            GaldaLor.Synergy.Model.Things.IPort port = (values.Length > 1 && values[1] != null) ? values[1] as GaldaLor.Synergy.Model.Things.IPort : null;
            string portRole = (port != null) ? port.Role.ToString() : String.Empty;
                        
            // Example: name lif1 on a port whose Role prints as Data gives "lif1 (Data)". With no
            // port, the result is just "lif1".
            if (!String.IsNullOrEmpty(name) && (!string.IsNullOrEmpty(portRole) == true))
            {
                name = String.Format("{0} ({1})", name, portRole);
            }

            return name;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
