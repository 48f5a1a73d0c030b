using System.Linq;
using static GaldaLor.Synergy.Data.DM;

namespace GaldaLor.Synergy.Model.Things
{
    /// <summary>
    /// Extends the PhysicalPortBase to provide Cluster specific functionality for
    /// the extendable PhysicalPortBase model component.
    /// </summary>
    public static class ExtendsPhysicalPortBase
    {      
        /// <summary>
        /// Get the cable attached to this port.
        /// </summary>
        public static Cable GetCableAttachedToMe(this PhysicalPortBase port)
        {
            // Throws if more than one valid cable is attached to the port; cables looped back onto
            // the same port are not counted.
            return port.Model.OfType<Cable>().Where(c => port.CableIsAttachedToMe(c)).SingleOrDefault();
        }

        /// <summary>
        /// Get the 'other' port this port is cabled to.
        /// </summary>
        public static PhysicalPortBase GetPortCabledWithMe(this PhysicalPortBase port)
        {
            var cable = port.GetCableAttachedToMe();
            if (cable != null)
            {
                // Returns whichever end is not this port.
                return cable.Head == port ? cable.Tail : cable.Head;
            }
            return null;
        }

        /// <summary>
        /// Is the specified cable attached to this port?
        /// </summary>
        public static bool CableIsAttachedToMe(this PhysicalPortBase port, Cable cable)
        {
            if (cable != null)
            {
                if ((cable.Head == port) || (cable.Tail == port))
                {
                    // Only a cable with two distinct, non-null ends counts as attached.
                    return ((cable.Head != null) && (cable.Tail != null) && (cable.Head != cable.Tail));
                }
            }
            return false;
        }

        /// <summary>
        /// Determines if a port is CNA/UTA that has ASIC pair if any.
        /// </summary>
        public static int GetCNAPortAsicPairIdentifier(this PhysicalPortBase port)
        {
            //must be a 'real' model aware port with an asic pair
            var imPort = port.Controller as Controller;
            // Ports whose controller is not a Controller, or whose platform is unknown, give 0,
            // meaning no ASIC pair.
            if (imPort?.StorageSystem.BoundPlatformIfKnown != null)
            {
                var ports = imPort.StorageSystem.BoundPlatformIfKnown.PlatformModelRow.GetPlatformPortsRows();
                // SingleOrDefault throws if two platform ports with an ASIC pair share this label.
                var platformPort = ports.SingleOrDefault(p => !p.IsASICPairNull() && p.PlatformOntapPortLabelName == port.Name);
                return platformPort?.ASICPair ?? 0;
            }
            return 0;
        }
        /// <summary>
        /// Determines if a port is CNA/UTA
        /// </summary>
        public static bool IsCNAPort(this PhysicalPortBase port)
        {
            // Any positive ASIC pair identifier marks the port as CNA.
            return GetCNAPortAsicPairIdentifier(port) > 0;
        }
        /// <summary>
        /// Gets the onboard CNA port sharing the same ASIC pair as this port.
        /// </summary>
        public static PhysicalPortBase GetPairedCNAPort(this PhysicalPortBase port)
        {
            // Throws if more than one other onboard port shares the pair; returns null when there
            // is none.
            return GetOnboardPorts(port.Controller).SingleOrDefault(
                p => p.IsCNAPort() &&
                     p != port &&
                     p.PortIdentifier != port.PortIdentifier &&
                     p.GetCNAPortAsicPairIdentifier() == port.GetCNAPortAsicPairIdentifier());
        }

        /// <summary>
        /// Gets the onboard ports of a given controller.
        /// </summary>
        public static System.Collections.Generic.IEnumerable<PhysicalPortBase> GetOnboardPorts(IHaveCards controller)
        {
            // Onboard ports are the card in slot 0; First throws if the controller has no such
            // card.
            return controller.Cards.Where(c => c.Slot == 0).First().Ports;
        }
    }
}
