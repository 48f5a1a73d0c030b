/*
 * Names a card holder, lists its Cards and gives per-port name formats.
 */
using GaldaLor.Synergy.Core.ModelSupport;

namespace GaldaLor.Synergy.Model.Things
{
    public interface IHaveCards
    {
        INotifiableCollection<Card> Cards { get; }
        string GetPortNameFormatString(IPort port);
        string Name { get; }
    }
}
