/*
 * Answers platform questions about a storage system, mostly by reading flags from the bound
 * platform's model row, and most checks treat an unbound platform as false or zero. Embedded
 * detection falls back to looking up the imported model name in the shared data manager when no
 * platform is bound. Other methods scan controllers for aggregates, licenses and rack positions.
 */
using System;
using System.Linq;
using GaldaLor.Synergy.Data;
using static GaldaLor.Synergy.Data.DM;


namespace GaldaLor.Synergy.Model.Things
{
    public static class ExtendsStorageSystem
    {
        public static bool IsEmbedded(this StorageSystem system)
        {
            // The bound platform wins, the imported model lookup is used only when nothing is
            // bound, and with neither the system is not embedded.
            var platformRow = system.FindPlatformFromBoundPlatform() ?? system.FindPlatformFromImportedModelIdentifier();
            if (platformRow == null) return false;
            return platformRow.IsEmbedded();
        }

        public static PlatformModelRow FindPlatformFromBoundPlatform(this StorageSystem system)
        {
            if (system.BoundPlatformIfKnown == null) return null;
            return system.BoundPlatformIfKnown.PlatformModelRow;
            
        }

        public static PlatformModelRow FindPlatformFromImportedModelIdentifier(this StorageSystem system)
        {
            // Takes the first platform row whose name equals ImportedModel exactly, or null if
            // none matches.
            return LazyDataManagerLoader.DataManager.PlatformModel.FirstOrDefault(r=>r.Name.Equals(system.ImportedModel));
        }

        public static bool HasAggregatesDefined(this StorageSystem system)
        {
            // A null controller list means no aggregates; otherwise true once any controller has a
            // non-empty aggregate list.
            if (system.Controllers == null)
            {
                return false;
            }

            var aggregates = system.Controllers.ToList().Where(c => c.Aggregates != null && c.Aggregates.Count > 0);

            if (aggregates.ToList().Count == 0)
            {
                return false;
            }
            return true;
        }


        public static bool HasDedicatedRootAggr(this StorageSystem system)
        {
            var dedicateAggr = system.Controllers.SelectMany(c => c.Aggregates.Where(a => a.IsDedicatedRoot));

            if (dedicateAggr.Count() <= 0)
            {
                return false;
            }
            return true;
        }

        public static bool HasHybridAggregates(this StorageSystem system)
        {
            var hybridAggr = system.Controllers.SelectMany(c => c.Aggregates.Where(a => a.IsHybrid));

            if (hybridAggr.Count() <= 0)
            {
                return false;
            }
            return true;
        }

        public static string GetStorageSystemName(this StorageSystem system)
        {
            return system.ToString();
        }
        
        public static Shelf GetEmbeddedShelf(this StorageSystem system)
        {
            return system.Shelves.Where(sd => sd.IsEmbedded).FirstOrDefault();
        }

        public static int GetRackUnitsPerController(this StorageSystem system)
        {
            // Unbound systems report zero rack units.
            if (system.BoundPlatformIfKnown != null)
            {
                return system.BoundPlatformIfKnown.PlatformModelRow.RackUnits;
            }
            return 0;
        }

        public static bool IsMirrored(this StorageSystem system)
        {
            // Only the presence of either sync-mirror license key on any controller matters; its
            // value is not inspected.
            return ( system.Controllers
                .Where(c => c.Licenses.ContainsKey("syncmirror_local") ||  c.Licenses.ContainsKey("local_syncmirror"))
                .FirstOrDefault()

                != null);
        }

        public static bool IsSingleEnclosure(this StorageSystem system)
        {
            // Two controllers per chassis is what counts as a single enclosure.
            if (system.BoundPlatformIfKnown != null && system.BoundPlatformIfKnown.PlatformModelRow.ControllerCountPerChassis == 2)
            {
                return true;
            }
            return false;
        }

        public static bool NeedSingleChassis(this StorageSystem system)
        {
            // Single-enclosure systems need one chassis when embedded, or when the last controller
            // sits at rack 0, position 0.
            return (system.IsSingleEnclosure() && system.IsEmbedded()) || (( system.IsSingleEnclosure() && !system.IsEmbedded() && 
                                                                              (system.Controllers.Last().RackNumber == 0 && system.Controllers.Last().PositionInRack  == 0)));
        }

        public static bool SupportsFlashPool(this StorageSystem system)
        {
            // Platform flags are strings, and only an exact yes counts as true.
            if (system.BoundPlatformIfKnown != null && system.BoundPlatformIfKnown.SupportsFlashPool.Equals("yes"))
            {
                return true;
            }
            return false;
        }

        public static bool SupportsVStorageAttachLicense(this StorageSystem system)
        {
            // Calling Equals on the literal makes a null SupportsArrayLUNs give false instead of
            // throwing, and V-Series platforms never report support here.
            return (system.BoundPlatformIfKnown != null && !system.IsVSeries() && ("yes").Equals(system.BoundPlatformIfKnown.SupportsArrayLUNs));
        }

        public static bool IsVSeries(this StorageSystem system)
        {
            return (system.BoundPlatformIfKnown.PlatformModelRow).IsVSeriesSystem();
        }

        public static bool SupportsThirdPartyStorage(this StorageSystem system)
        {
            // True for V-Series or for platforms that can take the vstorageattach license.
            return system.IsVSeries() || system.SupportsVStorageAttachLicense();
        }

        public static bool IsFabricMetroCluster(this StorageSystem system)
        {
            if ( system.BoundPlatformIfKnown != null && system.BoundPlatformIfKnown.PlatformModelRow.IsFabricMetroCluster.Equals("yes"))
            {
                return true;
            }
            return false;
        }

        public static bool IsStretchMetroCluster(this StorageSystem system)
        {
            if ( system.BoundPlatformIfKnown != null && system.BoundPlatformIfKnown.PlatformModelRow.IsStretchMetroCluster.Equals("yes"))
            {
                return true;
            }
            return false;
        }

        public static bool IsESeries(this StorageSystem system)
        {
            // An unbound platform is reported as not E-Series.
            return (system.BoundPlatformIfKnown != null) && system.BoundPlatformIfKnown.PlatformModelRow.IsESeries();
        }
    }
}
