/*
 * This multi-binding converter filters a switch collection by port type. A switch is kept when any
 * port on any of its cards carries the chosen flag, with true or missing selecting Ethernet and
 * false selecting CNA.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Network
{
    public class SwitchNavigationFilter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            ReadOnlyNotifiableCollection<Switch> switches = null;
            bool showIficon = true;

            //Sorting the controller and the non controller modules
            foreach (object value in values)
            {
                if (value is ReadOnlyNotifiableCollection<Switch>)
                    switches = value as ReadOnlyNotifiableCollection<Switch>;
                else if (value is bool)
                    showIficon = (bool)value;
            }

            // The Where result is lazy, so it is evaluated when the binding enumerates it. It is
            // not a notifying collection. Without a switch collection the converter returns null.
            if (switches != null)
            {
                if (!showIficon)
                    return switches.Where(s => HasPorts(s, PortType.CNAPort));
                else
                    return switches.Where(s => HasPorts(s, PortType.Ethernet));
            }

            return null;
        }

        private bool HasPorts(Switch swtch, PortType type)
        {
            // Ports of all cards are flattened into one sequence, and Any stops at the first
            // match.
            return swtch.Cards.
                SelectMany(c => c.Ports.Where(p => p.Type.HasFlag(type))).
                Any();
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
