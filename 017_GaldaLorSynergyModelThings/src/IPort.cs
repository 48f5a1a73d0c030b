using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Core.ModelSupport;

namespace GaldaLor.Synergy.Model.Things
{
    public interface IPort
    {
        /// <summary>
        /// The shelf counter tests this with HasFlag, so a port type can carry several flags at
        /// once.
        /// </summary>
        PortType Type { get; }

        /// <summary>
        /// PortRole values are powers of two, so a role can combine several flags.
        /// </summary>
        PortRole Role { get; }


        /// <summary>
        /// Returns whether port is a physical port
        /// </summary>
        /// For storage, this means that storage must be able to report health, Speed, Duplex(FC), Enabled/disabled, and physical address.
        /// Logically this is a speed/duplex/enable/port property that the storage OS must report for supported ports.
        /// Implementer Note: Storage "ports" not on a card is hard coded to return false, Storage "ports" on a supported card should return true.
        /// For non-TBone VGA, we may not yet support fully managing links
        /// By definition, if the storage does not have failover capable links, this value must be false.
        bool IsPhysical { get; }

        string Name { get; }

        /// <summary>
        /// The cards owner of the port, typed as IHaveCards.
        /// </summary>
        IHaveCards Controller { get; }

        /// <summary>
        /// Gets the LIFs added on this port
        /// </summary>
        INotifiableCollection<LIF> LIFs { get; }
    }
}
