/*
 * Gives rack number, position in rack and read-only rack height.
 */
namespace GaldaLor.Synergy.Model.Things
{
    public interface IHaveRackPosition
    {
        int RackNumber { get; set; }
        int PositionInRack { get; set; }
        decimal RackHeight { get; }
    }
}
