/*
 * Merges the bound controller, host and switch collections into one view for picking a port's
 * parent. Each value in the multi-binding is examined in order. A Boolean sets the port kind, and
 * each collection is wrapped in a CollectionContainer. Switch collections are narrowed to switches
 * that carry ports of the chosen kind. The resulting CompositeCollection is wrapped in a
 * CollectionViewSource and its View is returned, so the target receives a single collection view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.CommonMath;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Network
{
    public class PhysicalPortParentsNavigationConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            CompositeCollection valuesCollection = new CompositeCollection();
            // Defaults to Ethernet filtering: true selects switches with Ethernet ports and false
            // selects those with Fibre ports.
            bool phsyicalPorts = true;

            foreach (object source in values)
            {
                IEnumerable<Controller> controllers = source as IEnumerable<Controller>;
                ReadOnlyNotifiableCollection<Host> hosts = source as ReadOnlyNotifiableCollection<Host>;
                ReadOnlyNotifiableCollection<Switch> switches = source as ReadOnlyNotifiableCollection<Switch>;

                // The flag only affects switch collections that come after it in values, because
                // the filter is chosen when each switch collection is reached.
                if (source is Boolean)
                {
                    phsyicalPorts = (Boolean)source;
                }

                // Only the first matching branch adds a value, so no collection is added twice.
                if (controllers != null)
                {
                    valuesCollection.Add(new CollectionContainer() { Collection = controllers });
                }
                else if (hosts != null)
                {
                    valuesCollection.Add(new CollectionContainer() { Collection = hosts }); 
                }
                else if (switches != null)
                {
                    valuesCollection.Add(new CollectionContainer()
                    {
                        Collection = phsyicalPorts ? switches.Where(s => this.HasPorts(s, PortType.Ethernet)) : switches.Where(s => this.HasPorts(s, PortType.FibreChannel))
                    });
                }
            }

            CollectionViewSource source2 = new CollectionViewSource();
            source2.Source = valuesCollection;

            return source2.View;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Returns true when any port on any of the switch's cards has the given flag set. HasFlag
        /// also matches ports whose Type combines that flag with others.
        /// </summary>
        private bool HasPorts(Switch swtch, PortType type)
        {
            return swtch.Cards.SelectMany(c => c.Ports.Where(p => p.Type.HasFlag(type))).Any();
        }
    }
}
