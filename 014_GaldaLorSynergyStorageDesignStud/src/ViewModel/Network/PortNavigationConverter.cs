using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Network
{
    /// <summary>
    /// Writes an ordered collection of physical ports to an IEnumerable based on whether it
    /// is a Host or a Switch object, network or block and list availability status.
    /// </summary>
    public class PortNavigationConverter : IMultiValueConverter
    {
        /// <summary>
        /// With no card or controller among the values, an empty view is still returned, so the
        /// bound list clears instead of failing.
        /// </summary>
        public Object Convert(Object[] values, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            // They'll both (Host, Switch) account for the Configuration type (not port type).
            CompositeCollection collection = new CompositeCollection();
            
            // Later values overwrite earlier ones, so with two cards or two booleans in the
            // binding the last one wins.
            Card hostCard = null;
            Controller controller = null;
            // Defaults to network ports when no boolean is bound, so only an explicit false
            // selects block ports.
            bool? networkPorts = true;
            foreach (var value in values)
            {
                // A card is checked before a controller, so if both are bound the card branch runs
                // and the controller is ignored.
                if (value is Card) hostCard = value as Card;
                else if (value is Controller) controller = value as Controller;
                else if (value is Boolean) networkPorts = (Boolean)value;
            }

            if (hostCard != null)
            {
                IEnumerable<IPort> ports = null;

                // A network card on a controller that is neither a Host nor a Switch leaves ports
                // null, and the collection stays empty.
                if (networkPorts == true)
                {
                    // This is an ethernet network card.
                    if (hostCard.Controller is Host)
                    {
                        // Services and Initiators need to show configured ports only.
                        ports = from port in hostCard.Ports.OfType<PhysicalNetworkPort>()
                                where port.Configuration != null && string.IsNullOrEmpty(port.Configuration.IPAddress) == false
                                orderby port.Configuration.IPAddress
                                select port as IPort;
                    }

                    // This is a switch.
                    else if (hostCard.Controller is Switch)
                    {
                        // Switch ports are all listed, configured or not, because every port can
                        // be cabled.
                        ports = from port in hostCard.Ports.OfType<PhysicalNetworkPort>()
                                orderby port.Name
                                select port as IPort;
                    }
                }

                // An available fiber channel block (host id card).
                else if (hostCard.Controller is Host)
                {
                    // Load ports that have an address configured, sorted by address.
                    ports = from port in hostCard.Ports.OfType<PhysicalBlockPort>()
                            where string.IsNullOrEmpty(port.Address) == false
                            orderby port.Address
                            select port as IPort;
                }

                // A fiber channel host bus adapter (backend card).
                else
                {
                    // Load all the ports, sorted by name.
                    ports = from port in hostCard.Ports.OfType<PhysicalBlockPort>()
                            orderby port.Name
                            select port as IPort;
                }

                // Compile a combined list of ports and add it to the control data source.
                if (ports != null) ports.ToList().ForEach(port => collection.Add(port));
            }

            // It's a controller, list it's associated network ports.
            else if (controller != null)
            {
                // Passing false lists only block ports flagged as VMax controller ports; HasFlag
                // keeps ports carrying that flag among others.
                if (networkPorts == true)
                {
                    // List ethernet ports including service ports.
                    (from port in controller.Ports.OfType<PhysicalNetworkPort>()
                     orderby port.Name
                     select port).ToList().ForEach(port => collection.Add(port));
                }

                // List array side host bus adapter ports that are available as symmetrix vmax ports.
                else (from port in controller.Ports.OfType<PhysicalBlockPort>()
                      where port.Type.HasFlag(GaldaLor.Synergy.CommonMath.PortType.FCInitiator)
                      orderby port.Name
                      select port).ToList().ForEach(port => collection.Add(port));
            }

            // Initialize the view source with the collection.
            CollectionViewSource viewSource = new CollectionViewSource
                {
                    Source = collection
                };

            // Return the viewSource view to the caller.
            return viewSource.View;
        }

        /// <summary>
        /// One-way binding only; the port list is never written back to its sources.
        /// </summary>
        public Object[] ConvertBack(Object value, Type[] targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
