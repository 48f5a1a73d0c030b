using System;

namespace GaldaLor.Synergy.Data
{
    /// <summary>
    /// Loads the product catalogue (ProductCatalogue.xml, embedded in this assembly) into a DM the
    /// first time it is asked for, and hands out that one DM afterwards.
    /// </summary>
    public static class LazyDataManagerLoader
    {
        private const string CatalogueResource = "GaldaLor.Synergy.Data.ProductCatalogue.xml";

        private static readonly Lazy<DM> dataManager = new Lazy<DM>(Load);

        public static DM DataManager
        {
            get { return dataManager.Value; }
        }

        private static DM Load()
        {
            var dm = new DM();
            using (var stream = typeof(LazyDataManagerLoader).Assembly.GetManifestResourceStream(CatalogueResource))
            {
                dm.ReadXml(stream, System.Data.XmlReadMode.IgnoreSchema);
            }
            dm.AcceptChanges();
            return dm;
        }
    }
}
