using System.Linq;

namespace GaldaLor.Synergy.Data
{
    public static class ExtendsShelfDataTable
    {
        /// <summary>
        /// The shelf of the given name (e.g. "DS4246", "DS14-Mk4-FC"), or null.
        /// </summary>
        public static DM.ShelfRow FindByShelfName(this DM.ShelfDataTable shelves, string shelfName)
        {
            return shelves.FirstOrDefault(shelf => shelf.ShelfName == shelfName);
        }
    }
}
