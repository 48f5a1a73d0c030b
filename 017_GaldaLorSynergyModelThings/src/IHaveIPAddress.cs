/*
 * Exposes a settable IP address and whether one is required.
 */
namespace GaldaLor.Synergy.Model.Things
{
    public interface IHaveIPAddress
    {
        string IPAddress { get; set; }

        bool RequiresAddress { get; }
    }
}
