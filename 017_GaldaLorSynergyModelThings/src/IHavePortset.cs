/*
 * Exposes the collection of Portsets held by an implementing object.
 */
using GaldaLor.Synergy.Core.ModelSupport;

namespace GaldaLor.Synergy.Model.Things
{
    public interface IHavePortset
    {
        INotifiableCollection<Portset> Portsets { get; }
    }
}
