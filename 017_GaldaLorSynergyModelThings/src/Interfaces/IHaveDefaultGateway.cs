/*
 * Exposes a settable default gateway, held as a plain string.
 */
namespace GaldaLor.Synergy.Model.Things.Interfaces
{
    public interface IHaveDefaultGateway
    {
        string Gateway { get; set; }
    }
}
