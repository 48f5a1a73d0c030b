/*
 * This WPF multi-binding converter takes a card collection and an optional bool from the bound
 * values. It returns a CompositeCollection holding only the cards that have at least one port of
 * the chosen type. A true or missing flag selects Ethernet and false selects CNA ports.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Network
{
    public class SwitchModuleFilter : IMultiValueConverter
    {
        #region IMultiValueConverter Members

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            ReadOnlyNotifiableCollection<Card> cards = null;
            CompositeCollection result = new CompositeCollection();

            bool showIficon = true;

            //Sorting the controller and the non controller modules
            foreach (object value in values)
            {
                // Values are matched by type, not by position, so binding order does not matter.
                // If two values share a type, the last one wins.
                if (value is ReadOnlyNotifiableCollection<Card>)
                    cards = value as ReadOnlyNotifiableCollection<Card>;
                else if (value is bool)
                    showIficon = (bool)value;
            }

            // For example, values {cards, false} give CNAPort, and values {cards} alone keep the
            // default true and give Ethernet.
            PortType type = showIficon ? PortType.Ethernet : PortType.CNAPort;

            // With no card collection the converter returns an empty CompositeCollection, never
            // null.
            if (cards != null)
            {
                foreach (Card module in cards)
                {
                    if (HasPorts(module, type))
                        result.Add(module);
                }
            }
            return result;
        }

        private bool HasPorts(Card card, PortType type)
        {
            // HasFlag also matches ports whose type combines the requested flag with others.
            return card.Ports.Where(p => p.Type.HasFlag(type)).Any();
        }
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            // This converter works one way only.
            throw new NotImplementedException();
        }

        #endregion
    }
}
