/*
 * A WPF multi-binding converter that builds a display label from a name and an optional port,
 * adding the port's controller and port names when all three are present.
 */
using System;
using System.Windows.Data;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Network
{
    public class LIFNameConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (values == null) {
                return string.Empty;
            }

            // The first value is shown as its string form, or empty when null; the second value
            // counts only when it is an IPort.
            var name = values[0] != null ? values[0].ToString() : string.Empty;
            var port = values.Length > 1 && values[1] != null ? values[1] as IPort : null;

            var portName = port != null ? port.Name : string.Empty;
            var controllerName = port != null ? (port.Controller as Controller).Name : string.Empty;

            // For example, name "a", controller "c1" and port "p0" give "a (c1:p0)"; if any part
            // is empty, the bare name is returned.
            if (!string.IsNullOrEmpty(name) && !string.IsNullOrEmpty(portName) && !string.IsNullOrEmpty(controllerName))
            {
                name = string.Format("{0} ({1}:{2})", name, controllerName, portName);
            }

            return name;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            // The conversion is one-way, for display only.
            throw new NotImplementedException();
        }
    }
}
