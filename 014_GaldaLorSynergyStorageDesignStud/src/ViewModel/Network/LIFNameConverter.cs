/*
 * Builds the display label for a logical interface in a multi-binding. values[0] supplies the name
 * and values[1] an IPort. When the name, the port's controller name and the port name are all
 * non-empty, the result reads name (controller:port). Otherwise the bare name is returned, and a
 * null array gives an empty string. ConvertBack always throws, so the binding is one-way.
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
            if (values == null)
            {
                return String.Empty;
            }

            // Name of the LIF
            string name = values[0] != null ? values[0].ToString() : String.Empty;

            // Port on which the LIF is located
            GaldaLor.Synergy.Model.Things.IPort port = (values.Length > 1 && values[1] != null) ? values[1] as GaldaLor.Synergy.Model.Things.IPort : null;
            string portName = (port != null) ? port.Name : String.Empty;
            string controllerName = (port != null) ? ((port.Controller as Controller).Name) : String.Empty;
                        
            // Example: name lif1 on port e0a of controller node1 yields "lif1 (node1:e0a)".
            if (!String.IsNullOrEmpty(name) && (!string.IsNullOrEmpty(portName) == true) && (!string.IsNullOrEmpty(controllerName) == true))
            {
                name = String.Format("{0} ({1}:{2})", name, controllerName, portName);
            }

            return name;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
