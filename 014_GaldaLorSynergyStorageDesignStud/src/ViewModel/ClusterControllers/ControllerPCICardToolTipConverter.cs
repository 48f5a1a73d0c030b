/*
 * Builds the tooltip for a selected PCI card as a view over a list of strings. For every matching
 * card in the storage system, it describes each port's stack mapping, switch cable, VIF/LIF
 * assignment and portset. Convert resets the collection and storageSystem fields on each call and
 * the helper methods write into them, so the helpers only work during a Convert call. Each port
 * that has any detail adds a header line and a block of indented lines. When cards match but none
 * of their ports has details, a single placeholder message is shown instead. The converter is
 * one-way.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Data;
using static GaldaLor.Synergy.Data.DM;
using GaldaLor.Synergy.Model.Building;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.ClusterControllers
{
    public class
        ControllerPCICardToolTipConverter
        : IMultiValueConverter
    {
        CompositeCollection collection;
        StorageSystem storageSystem;

        #region IMultiValueConverter Members

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            collection = new CompositeCollection();
            // Binding order: values[0] is the selected card row, values[1] the storage system,
            // values[2] the slot.
            storageSystem = values[1] as StorageSystem;
            var selectedPCICard = values[0] != null ? values[0] as BoundPlatformOSCardRow : null;
            // A missing slot becomes the boxed int 0. The slot is later compared with object
            // Equals, so its runtime type must match Card.Slot for any card to match.
            object slot = values[2] != null ? values[2] : 0;
            if (selectedPCICard != null)
            {
                // A card matches when its part number mask equals the selected row's part number,
                // it sits in the same slot and it has at least one port. Cards are ordered by
                // controller name, so the tooltip groups ports by controller.
                var cards = from c in storageSystem.Model.OfType<Card>()
                            where c.PartNumberMask.Equals(selectedPCICard.CardRow.PartNumber) &&
                                  c.Slot.Equals(slot) &&
                                  c.Ports.Count() > 0
                            orderby c.Controller.Name
                            select c;
                var cardList = cards.ToList();
                cardList.ForEach(card =>
                                     {
                                         IteratePortsAndFindConnections(card);
                                     });
                // Shows the placeholder only when some card matched but no port produced any
                // detail. With no selected card the collection simply stays empty.
                if (collection.Count == 0 && cards.Count() > 0)
                {
                    collection.Add("Ports are not connected/assigned yet.");
                }
            }


            // Wrapping the collection in a CollectionViewSource returns a view that a tooltip's
            // items can bind to.
            var view = new System.Windows.Data.CollectionViewSource() { Source = collection };
            return view.View;
        }

        private void IteratePortsAndFindConnections(Card card)
        {
            // Ports are listed by name, and the four checks run in a fixed order that sets the
            // order of the detail lines.
            foreach (var port in card.Ports.OrderBy(p =>p.Name))
            {
                var portConnectionDetails = new StringBuilder();
                CheckIfMappedToAnyStack(port, portConnectionDetails);
                CheckIfConnectedToSwitch(port, portConnectionDetails);
                CheckIfAssignedToVIForLIF(port, portConnectionDetails);
                CheckIfAssignedToPortset(port, portConnectionDetails);

                // AppendLine always ends a detail with a newline, so the text is trimmed before
                // testing whether the port has anything to show.
                if (!string.IsNullOrEmpty(portConnectionDetails.ToString().Trim()))
                {
                    collection.Add(string.Format("Port - {0}:{1}", port.Controller.Name, port.Name));
                    collection.Add(portConnectionDetails.ToString());
                }
            }
        }

        private void CheckIfAssignedToPortset(PhysicalPortBase port, StringBuilder portConnectionDetails)
        {
            // Only the first portset containing the port is reported, even if the port belongs to
            // several.
            var portSet = port.Model.OfType<Portset>()
                .Where(p => p.Ports.Contains(port))
                .FirstOrDefault();
            if (portSet != null)
            {
                portConnectionDetails.AppendLine(string.Format("     Assigned to Portset - {0}", portSet.Name));
            }
        }

        private void CheckIfAssignedToVIForLIF(PhysicalPortBase port, StringBuilder portConnectionDetails)
        {
            // The port is matched against each VIF's base ports as an IDerivableNetworkPort, and
            // the first VIF that contains it is reported.
            var vif = port.Model.OfType<VIF>()
                .Where(v => v.BasePorts.Contains(port as IDerivableNetworkPort))
                .FirstOrDefault();
            if (vif != null)
            {
                portConnectionDetails.AppendLine(string.Format("     Assigned to VIF - {0}", vif.Name));
            }
            var lif = port.Model.OfType<LIF>()
                .Where(l => ReferenceEquals(l.Port as PhysicalPortBase, port))
                .FirstOrDefault();
            if (lif != null)
            {
                portConnectionDetails.AppendLine(string.Format("     Assigned to LIF - {0}", lif.Name));
            }
        }

        private void CheckIfMappedToAnyStack(PhysicalPortBase port, StringBuilder portConnectionDetails)
        {
            // The stack search runs only when HandlesCardDeletion says a stack is attached to the
            // port.
            if (HandlesCardDeletion.PortHasAttachedStack(port))
            {
                var stack = port.Model.OfType<Stack>()
                    .Where(s => s.AllChannelMappings.Values.Contains(port))
                    .FirstOrDefault();
                if (stack != null)
                {
                    portConnectionDetails.AppendLine(string.Format("     Mapped to Stack - {0}: {1} ",
                        DescribesStacksAndShelvesAndDrives.GetDescription(stack),
                        GetModuleDetails(stack, port)));
                }
            }
        }

        private string GetModuleDetails(Stack stack, PhysicalPortBase port)
        {
            // Finds which channel of the stack the port is wired to, for example a port under
            // "ChannelBOut" gives "B Module Out".
            var allChannelMappings = stack.AllChannelMappings
                .Where(k => k.Value != null && ReferenceEquals(k.Value, port));
            if (allChannelMappings.Count() > 0)
            {
                var firstKVP = allChannelMappings.First();
                switch (firstKVP.Key)
                {
                    case "ChannelAIn": return "A Module In";
                    case "ChannelAOut": return "A Module Out";
                    case "ChannelBIn": return "B Module In";
                    case "ChannelBOut": return "B Module Out";
                }
            }
            // Returned when no channel matches or the key is not one of the four known channels,
            // which leaves the stack line ending in ": ".
            return string.Empty;
        }

        private void CheckIfConnectedToSwitch(PhysicalPortBase port, StringBuilder portConnectionDetails)
        {
            var connectionToSwitch = port.Model.OfType<Cable>()
                .Where(c => c.Head.Controller.GetType() == typeof(Switch)
                         && ReferenceEquals(c.Tail, port))
                .FirstOrDefault();
            if (connectionToSwitch != null)
            {
                var switchName = (connectionToSwitch.Head.Controller as Switch).Name;
                portConnectionDetails.AppendLine(string.Format("     Connected to Switch: {0}:{1}", switchName, connectionToSwitch.Head.Name));
            }
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            // The tooltip binding is one-way, so converting back is never supported.
            throw new NotSupportedException();
        }
        #endregion
    }
}
