/*
 * Offers the storage-system conversion as an extension on the imported model, returning only the
 * collection built by the GenerateStorageSystem constructor.
 */
using GaldaLor.Synergy.Model.Portability;
using GaldaLor.Synergy.SEA.Model;
using System;
using System.Collections.ObjectModel;

namespace GaldaLor.Synergy.SEA.ReportGenerator
{
    public static class ExtendsPortableModel
    {

        public static ObservableCollection<StorageSystem> GenerateStorageSystem(this PortableModel source, DateTime asupGenerateDateTime)
        {
            return new GenerateStorageSystem(source, asupGenerateDateTime).StorageSystems;
        }
    }
}
