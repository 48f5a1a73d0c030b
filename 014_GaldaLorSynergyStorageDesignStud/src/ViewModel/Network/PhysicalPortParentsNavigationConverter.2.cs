/*
 * A WPF multi-binding converter that merges controller, host and switch collections into one
 * CompositeCollection and returns a collection view over it, for example for a navigation list. A
 * bound bool acts as a flag for which switches appear: when true, only switches with network
 * ports; when false, only switches with inter-switch link ports. Values are handled in binding
 * order, so a bool affects only the switch collections that come after it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Network
{
    public class PhysicalPortParentsNavigationConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var cc = new System.Windows.Data.CompositeCollection();
            
            // This default applies when no bool is bound before the switch collection.
            bool storagePortsOnly = true;

            foreach (var value in values)
            {
                // Each value is checked against the collection types in the order controllers,
                // hosts, switches, and only the first match is added; values of other types, apart
                // from bools, are ignored.
                var ctrls = value as IEnumerable<Controller>;
                var hosts = value as ReadOnlyNotifiableCollection<Host>;
                var swtchs = value as ReadOnlyNotifiableCollection<Switch>;
                
                if (value is bool)
                {
                    storagePortsOnly = (bool) value;
                }

                if (ctrls != null)
                {
                    cc.Add(new System.Windows.Data.CollectionContainer() { Collection = ctrls });
                }
                else if (hosts != null)
                {
                    cc.Add(new System.Windows.Data.CollectionContainer() { Collection = hosts });
                }
                else if (swtchs != null)
                {
                    // The flag is read here to choose the filter, but Where is deferred, so the
                    // port checks run only when the view enumerates the switches.
                    cc.Add(
                        new System.Windows.Data.CollectionContainer()
                        {
                            Collection = (!storagePortsOnly ? swtchs.Where(s => HasPorts(s, PortType.InterSwitchLinkPort)) : swtchs.Where(s => HasPorts(s, PortType.NetworkPort)))
                        });
                }
            }
            
            // Wrapping the composite in a CollectionViewSource gives the binding target one view
            // across all containers.
            var collectionViewSource = new CollectionViewSource { Source = cc };
            return collectionViewSource.View;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        private bool HasPorts(Switch swtch, PortType type)
        {
            // A port matches when its Type has every bit of the requested flag set, so a port with
            // combined flags can count for both filters; Any stops at the first match.
            return swtch.Cards.SelectMany(c => c.Ports.Where(p => p.Type.HasFlag(type))).Any();
        }
    }
}
