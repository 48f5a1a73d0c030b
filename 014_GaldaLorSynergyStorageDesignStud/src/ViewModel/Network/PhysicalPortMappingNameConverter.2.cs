/*
 * A WPF multi-binding converter that expects a cable as the first value and a display name as the
 * second. When a cable is bound, it shows the name followed by an arrow to the switch and port at
 * the cable's tail. Otherwise it shows only the name, and with fewer than two values it returns an
 * empty string.
 */
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Model.Things;
using System;
using System.Windows.Data;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Network
{
    [AutoNotifyPropertyChanged]
    public class PhysicalPortMappingNameConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (values != null && values.Length >= 2)
            {
                // This skips the cable branch when the first value is null or its text contains
                // "UnsetValue", the text of WPF's DependencyProperty.UnsetValue before a binding
                // resolves.
                if (values[0] != null && !values[0].ToString().Contains("UnsetValue"))
                {
                    var cable = values[0] as Cable;

                    // The switch name stays empty when the tail card's controller is not a Switch,
                    // which gives text such as "n (--> :p3)".
                    var swtchName = string.Empty;
                    if (cable.Tail.Card.Controller is Switch)
                    {
                        swtchName = (cable.Tail.Card.Controller as Switch).Name;
                    }

                    // For example, name "eth0", switch "sw1" and tail port "p3" give "eth0 (-->
                    // sw1:p3)".
                    return string.Format("{0} (--> {1}:{2})", values[1] != null ? values[1].ToString() : string.Empty, swtchName, cable.Tail.Name);
                }

                // With no cable, only the second value's text is returned, or an empty string when
                // it is null.
                return string.Format("{0}{1}", values[1] != null ? values[1].ToString() : string.Empty, string.Empty);
            }

            return string.Empty;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
