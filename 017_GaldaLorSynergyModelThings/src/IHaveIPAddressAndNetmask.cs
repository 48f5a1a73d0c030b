/*
 * Extends the IP address contract with a settable netmask string.
 */
namespace GaldaLor.Synergy.Model.Things
{
    public interface IHaveIPAddressAndNetmask : IHaveIPAddress
    {
        string IPNetmask { get; set; }
    }
}
