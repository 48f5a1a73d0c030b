/*
 * Extension methods that tell manually created aggregates apart from automatically built and
 * imported ones, and delete non-imported aggregates. An aggregate counts as automatic when its
 * name starts with "auto_" or contains "_auto_".
 */
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Core.ModelSupport;
using System.Collections.Generic;
using System.Linq;

namespace GaldaLor.Synergy.StorageWorkBench.Model
{
    public static class ExtendsModelObjectsToSupportAggregateBuild
    {
        /// <summary>
        /// Returns false when no aggregates are defined, and true whenever auto-build is off.
        /// Otherwise it returns true only if some controller has a non-imported aggregate without
        /// automatic naming.
        /// </summary>
        public static bool HasManualCreatedAggregate(this StorageSystem system, bool isAggrAutoBuild)
        {
            if (system.HasAggregatesDefined())
            {
                if (!isAggrAutoBuild) return true;
                bool hasManualAggr = false;
                var hasManualAggregate =
                    new System.Action<Controller>(c =>
                    {
                        if (c.Aggregates != null && c.Aggregates.Count > 0)
                        {
                            // For example, "auto_a1" and "n1_auto_a1" count as automatic, while
                            // "aggr0" counts as manual unless it is imported.
                            if (c.Aggregates.ToList().Where(a => !(a.Name.StartsWith("auto_")) && !(a.Name.Contains("_auto_")) && !(a.IsImported)).Count() > 0)
                            {
                                hasManualAggr = true;
                            }
                        }
                    });
                system.Controllers.ToList().ForEach(c => hasManualAggregate(c));
                return hasManualAggr;
            }
            return false;
        }

        public static IEnumerable<Aggregate> ImportedAggregates(this StorageSystem system)
        {
            // The result is lazy: the filtering runs when the caller enumerates it.
            return system.Controllers.SelectMany(c => c.Aggregates.Where(a => a.IsImported));
        }
        public static void RemoveNonImportedAggregate(this StorageSystem system)
        {
            system.Controllers.ToList().ForEach(c =>
            {
                // Iterates over a copy, so the loop does not enumerate the live collection while
                // Delete runs.
                c.Aggregates.ToList().ForEach(a =>
                    {
                        if (!a.IsImported) a.Delete();
                    });
            });
        }
    }
}
