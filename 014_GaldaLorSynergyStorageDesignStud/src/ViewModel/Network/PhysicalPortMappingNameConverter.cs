/*
 * Labels a physical port for the mapping list. values[0] is the port's Cable and values[1] its
 * display name. When a cable is bound, the label points to the port at the cable's Tail and adds
 * the switch name if the Tail's card belongs to a Switch. Otherwise only the port name is shown.
 */
using System;
using System.Linq;
using System.Windows.Data;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Network
{
    [AutoNotifyPropertyChanged]
    public class PhysicalPortMappingNameConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (values == null || values.Length < 2)
            {
                return String.Empty;
            }
            
            // The string test skips DependencyProperty.UnsetValue, whose ToString contains
            // "UnsetValue", so an unresolved binding falls through to the plain name.
            if (values[0] != null && ! values[0].ToString().Contains("UnsetValue"))
            {
                Cable cable = values[0] as Cable;
                string switchName = string.Empty;

                if (cable.Tail.Card.Controller is Switch)
                {
                    switchName = (cable.Tail.Card.Controller as Switch).Name;
                }

                // Example: port e0a cabled to port 3 on switch sw1 gives "e0a (--> sw1:3)". If the
                // Tail's controller is not a Switch, the text reads "e0a (--> :3)".
                return string.Format("{0} (--> {1}:{2})",
                    values[1] != null ? values[1].ToString() : string.Empty,
                    switchName, 
                    cable.Tail.Name);
            }

            // With no usable cable, this returns the port name alone, or an empty string when the
            // name is null.
            return string.Format("{0}{1}", values[1] != null ? values[1].ToString() : string.Empty, string.Empty);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
