/*
 * Extends IPort with a settable Card reference for physical ports.
 */
namespace GaldaLor.Synergy.Model.Things
{
    public interface IPhysicalPort : IPort
    {
        Card Card { get; set; }
    }
}
