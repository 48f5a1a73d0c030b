using System.Linq;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Location
{
    // Tried to turn it into a IValueConverter, but it became complicated.  Probably a better design, I don't know.
    public static class ExtendsIBelongToSite
    {
        /// <summary>
        /// Embedded shelves never count as at a site, and a controller counts only when it has a
        /// storage system.
        /// </summary>
        public static bool IsAtSite(this IBelongToSite m, Site s)
        {
            return m.Site == s
                    && !(m is Shelf && (m as Shelf).IsEmbedded)
                && (!(m is Controller) || (m as Controller).StorageSystem != null
                        // This is only required because Site got set on all shelves of a stack in 5.1 including on the bridge and where
                        // there was no shelf c0, which badly distorted shelf.Site.Name.
                        && (ExtendsStorageSystem.NeedSingleChassis((m as Controller).StorageSystem) ?
                                m == (m as Controller).StorageSystem.Controllers.First() : m.Site == s));
        }
    }
}
