/*
 * Finds the bound platform/OS row that best matches a platform model, an ONTAP version string and
 * a cluster-mode flag. GetMatchPrecision scores every row in the data manager, and rows of another
 * model or mode are dropped. The remaining rows are grouped by score, and the version is chosen
 * only from within the top-scoring group.
 */
using System.Linq;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Data;
using static GaldaLor.Synergy.Data.DM;

namespace GaldaLor.Synergy.Model.Things
{
    public static class DetermineClosestMatchOntapVersion
    {
        public static BoundPlatformOSRow GetClosestBindingOrDefault(StorageSystem storageSystem)
        {
            // Uses the model, version and mode recorded on import for the storage system.
            return GetClosestBindingOrDefault(storageSystem.ImportedModel, storageSystem.ImportedOperatingSystemVersion, storageSystem.IsCMode);
        }

        /// <summary>
        /// Among bindings for the same model and mode, only the best-scoring group is kept; within
        /// it, the lowest version at or above the desired one wins, otherwise the highest below it.
        /// When nothing matches, null is returned.
        /// </summary>
        public static BoundPlatformOSRow GetClosestBindingOrDefault(string platformModel, string ontapVersion, bool isClusterMode)
        {
            var desiredVersion = (OntapVersion)ontapVersion;
            var possibleBPOSs =
                from binding in LazyDataManagerLoader.DataManager.BoundPlatformOS
                let precision = GetMatchPrecision(binding, desiredVersion, platformModel, isClusterMode)
                where precision > int.MinValue
                group binding by precision into g
                orderby g.Key descending
                select g;

            // When no row survives the filter, an empty sequence stands in for the missing group,
            // so both lookups below return null.
            var bestMatch =
                from b in possibleBPOSs.FirstOrDefault() ?? Enumerable.Empty<BoundPlatformOSRow>()
                orderby (OntapVersion)b.Version
                select b;

            var versionGreaterThanDesired = bestMatch.FirstOrDefault((b) => (OntapVersion)b.Version >= desiredVersion);
            var versionLessThanDesired = bestMatch.LastOrDefault((b) => (OntapVersion)b.Version < desiredVersion);

            var chosenBOPS = versionGreaterThanDesired ?? versionLessThanDesired;

            return chosenBOPS;
        }

        /// <summary>
        /// The weights grow tenfold per field, so a match on a higher field outranks matches on all
        /// lower fields combined. Epic alone scores 10000, while Major, Minor, Point and Suffix
        /// together score 1111.
        /// </summary>
        private static int GetMatchPrecision(BoundPlatformOSRow binding, OntapVersion desiredVersion, string demandedPlatform, bool isClusterMode)
        {
            if (binding.PlatformModel != demandedPlatform)
                return int.MinValue;

            // The mode is read from the binding's version text: only a version ending in "
            // Cluster-Mode" counts as a cluster binding.
            var isClusterBinding = binding.Version.EndsWith(" Cluster-Mode");
            if (isClusterBinding != isClusterMode)
                return int.MinValue;

            var targetBinding = (OntapVersion)binding.Version;

            // An exact version match scores int.MaxValue, which is above any field-weighted sum;
            // those sums top out at 11111.
            if (targetBinding == desiredVersion)
                return int.MaxValue;

            var result = ((targetBinding.Suffix == desiredVersion.Suffix) ? 1 : 0) +
                         ((targetBinding.Point == desiredVersion.Point) ? 10 : 0) +
                         ((targetBinding.Minor == desiredVersion.Minor) ? 100 : 0) +
                         ((targetBinding.Major == desiredVersion.Major) ? 1000 : 0) +
                         ((targetBinding.Epic == desiredVersion.Epic) ? 10000 : 0);

            return result;
        }

    }
}
