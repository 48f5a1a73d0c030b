/*
 * Extension methods that let the building code work on storage systems, controllers and
 * aggregates. Deletion goes through each aggregate's own Delete, and filling goes through
 * AggregateBuilder. Platform lookups read either the system's bound platform or the shared
 * DataManager's PlatformModel table.
 */
using GaldaLor.Synergy.Data;
using GaldaLor.Synergy.Model.Things;

using System;
using System.Linq;

using DataManager = GaldaLor.Synergy.Data.DM;

namespace GaldaLor.Synergy.Model.Building
{
    public static class ExtendsModelObjectsToProvideBuildingBehavior
    {
        public static void DeleteAggregates(this StorageSystem system)
        {
            // ToList copies the controllers, and each controller's aggregates, before the loop, so
            // the iteration does not depend on any change Delete makes to those collections.
            system.Controllers.ToList().ForEach(c => DeleteAggregates(c));
        }

        public static void DeleteAggregates(this Controller controller)
        {
            controller.Aggregates.ToList().ForEach(a => a.Delete());
        }

        public static void FillWithAggregates(this StorageSystem system)
        {
            new AggregateBuilder(system).FillWithAggregates(true, null);
        }

        public static bool ContainsRootVolume(this Aggregate a)
        {
            // A volume counts as root when its Options has a "root" key, whatever the value.
            return a.Volumes.Any(v => v.Options.ContainsKey("root"));
        }

        public static DataManager.PlatformModelRow FindPlatformFromBoundPlatform(this StorageSystem system)
        {
            if (system.BoundPlatformIfKnown == null)
            {
                return null;
            }

            return system.BoundPlatformIfKnown.PlatformModelRow;
        }

        public static DataManager.PlatformModelRow FindPlatformFromImportedModelIdentifier(this StorageSystem system)
        {
            // Matches Name to ImportedModel exactly and case-sensitively; null when no row
            // matches.
            return LazyDataManagerLoader.DataManager.PlatformModel.FirstOrDefault(r => r.Name.Equals(system.ImportedModel));
        }
    }
}
