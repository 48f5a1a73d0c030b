using GaldaLor.Synergy.Data;

namespace GaldaLor.Synergy.Model.Portability
{
    public static class PortableModelFactory
    {
        /// <summary>
        /// A new, empty portable model whose DM_* ids refer to the shared product catalogue.
        /// </summary>
        public static PortableModel MakePortableModel()
        {
            return new PortableModel { DataManagerBasics = LazyDataManagerLoader.DataManager };
        }
    }
}
