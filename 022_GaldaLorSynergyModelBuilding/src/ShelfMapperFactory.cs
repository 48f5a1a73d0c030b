/*
 * Picks the shelf mapper for a storage system: FMCShelfMapper when IsFabricMetroCluster reports
 * true, otherwise GeneralShelfMapper, each built from the same system.
 */
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Building
{
    public static class ShelfMapperFactory
    {
        public static ShelfMapperBase GetPreferredShelfMapper(StorageSystem system)
        {
            bool isFMC = system.IsFabricMetroCluster();

            ShelfMapperBase mapper = null;

            if (isFMC)
            {
                mapper = new FMCShelfMapper(system);
            }
            else
            {
                mapper = new GeneralShelfMapper(system);
            }

            return mapper;
        }
    }
}
