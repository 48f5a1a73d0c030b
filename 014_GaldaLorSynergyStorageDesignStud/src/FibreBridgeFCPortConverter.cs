/*
 * Turns a selected Bridge into the Fibre Channel ports found on all of its cards, for one-way
 * binding only, since ConvertBack throws.
 */
using System;
using System.Linq;
using System.Windows.Data;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Core.ModelSupport;
using Telerik.Windows.Controls;
using GaldaLor.Synergy.Model.Building;
using GaldaLor.Synergy.CommonMath;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface
{
    public class FibreBridgeFCPortConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var bridgeSelected = value as Bridge;
            // The match is on exact equality of Type, so a port whose type includes FibreChannel
            // alongside other flags is left out, unlike the HasFlag test in MapBridgePortWithPort.
            return bridgeSelected.Cards.SelectMany(c => c.Ports)
                                 .Where(p => p.Type == PortType.FibreChannel);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
