/*
 * A WPF multi-binding converter that labels a name with the role of the port bound as the second
 * value, for one-way display.
 */
using System;
using System.Windows.Data;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Network
{
    public class LIFNameInHomePortMappingConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if ((values == null))
            {
                return string.Empty;
            }

            var name = (values[0] != null) ? values[0].ToString() : string.Empty;
            var port = values.Length > 1 && values[1] != null ? values[1] as IPort : null;

            // The role is shown through its ToString text; with no port it stays empty.
            var portRole = (port != null) ? port.Role.ToString() : string.Empty;

            // For example, name "x" with role text "Data" gives "x (Data)"; a missing port or an
            // empty name leaves the name unchanged.
            if ((!string.IsNullOrEmpty(name) && !string.IsNullOrEmpty(portRole)))
            {
                name = string.Format("{0} ({1})", name, portRole);
            }
            
            return name;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {

            // Only Convert is supported.
            throw new NotImplementedException();
        }

    }
}
