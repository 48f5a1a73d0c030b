/*
 * A port carrying a settable LIF7 configuration and IPSpace.
 */
namespace GaldaLor.Synergy.Model.Things
{
    public interface INetworkPort : IPort
    {
        LIF7 Configuration { get; set; }

        IPSpace IPSpace { get; set; }
    }
}
