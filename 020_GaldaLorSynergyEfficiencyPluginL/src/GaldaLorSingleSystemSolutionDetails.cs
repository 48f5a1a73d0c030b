/*
 * Tries to place every storage pool of a site on one storage system. The constructor resolves
 * platform constraints, either default ones or those returned by the hint callback. It then walks
 * the candidate platforms from smallest maximum raw capacity upward and keeps the first one for
 * which the pool shelf builder returns a layout. That platform becomes a single site-shared system
 * with a count of 1, and the layout becomes the pool hardware. When no platform fits, the
 * constructor throws SiteHardwareDeterminationException, so a constructed instance always has both
 * values set.
 */
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.Data;
using GaldaLor.Synergy.CommonMath;
using System.Collections.ObjectModel;
using BoundPlatformOSRow = GaldaLor.Synergy.Data.DM.BoundPlatformOSRow;
namespace GaldaLor.Synergy.EfficiencyPlugin.Logic {
    public class GaldaLorSingleSystemSolutionDetails : IGaldaLorSiteSolutionDetails {
        /// <summary>
        /// Filled only when a platform qualifies. The constructor throws before anything could read
        /// it unset.
        /// </summary>
        Dictionary<StoragePool, GenericPoolHardware> poolToSolutionMap;

        // service the given constraints, and pick the most applicable, compatible model
        // (by the measure of the smallest supported highest-applicable capacity)
        PlatformModelRequest effectivePlatformConstraints;

        public GaldaLorSingleSystemSolutionDetails(Site site) : this(site, null) { }

        public GaldaLorSingleSystemSolutionDetails(Site site, GetsModelHint modelHinter) : 
            this(site, modelHinter, null) {}
        
        /// <summary>
        /// reallyForPool goes to the hint callback and is stored as Pool; it does not narrow which
        /// pools are placed, because every pool of the site is laid out.
        /// </summary>
        public GaldaLorSingleSystemSolutionDetails(Site site, GetsModelHint modelHinter, 
            StoragePool reallyForPool) {
            Site = site;
            Pool = reallyForPool;

            if (modelHinter == null) {
                effectivePlatformConstraints = new PlatformModelRequest();
            } else {
                effectivePlatformConstraints = modelHinter(site, reallyForPool);
            }

            var sysInfo = DeterminePlatformModelMatchingSiteRequirementsAndStockPoolSolutionMap();

            if (sysInfo == null) {
                throw new SiteHardwareDeterminationException("single system solver: couldn't determine solution.");
            }

            SiteSharedStorageSystemInformation = sysInfo;
        }

        public Site Site { get; internal set; }

        public StoragePool Pool { get; internal set; }

        public StorageSystemInformation SiteSharedStorageSystemInformation { get; private set; }

        /// <summary>
        /// Builds a new read-only list from the map's values on each read.
        /// </summary>
        public ReadOnlyCollection<IPoolHardware> PoolHardware {
            get {
                return new ReadOnlyCollection<IPoolHardware>(
                    poolToSolutionMap.Values.Cast<IPoolHardware>().ToList()
                    );
            }
        }

        StorageSystemInformation DeterminePlatformModelMatchingSiteRequirementsAndStockPoolSolutionMap() {
            var coarselyMatchingSystemModels = DetermineBoundPlatformsMatchingConstraints();

            foreach (var versionedModel in coarselyMatchingSystemModels) {
                if (StockPoolSolutionMapIfVersionedModelQualifies(versionedModel)) {
                    // we can plug the given model into the available slots for this site
                    return new StorageSystemInformation(versionedModel.PlatformModelRow.Name, 1, versionedModel);
                }
            }

            // give up
            return null;
        }

        /// <summary>
        /// The query is lazy and is evaluated as the caller loops over it. A requested model
        /// replaces the support check but must still support the shelf class.
        /// </summary>
        IEnumerable<BoundPlatformOSRow> DetermineBoundPlatformsMatchingConstraints() {
            IEnumerable<BoundPlatformOSRow> boundModels = effectivePlatformConstraints.EffectiveRelease.GetBoundPlatformOSRows();

            if (effectivePlatformConstraints.RequestedModel != null) {
                boundModels = boundModels.Where(bm => bm.PlatformModelId == effectivePlatformConstraints.RequestedModel.PlatformModelId);
            } else {
                boundModels = boundModels.Where(bm => StorEffCompatibilityTracker.IsSupportedByStorEff(bm));
            }

            boundModels = boundModels
                .Where(bm => StorEffCompatibilityTracker.SupportsShelfClass(bm, effectivePlatformConstraints.ShelfClass))
                .OrderBy(bm => bm.MaxRawCapacity_GB);

            return boundModels;
        }

        /// <summary>
        /// Only a non-null layout is stored, so a rejected platform never overwrites the map left
        /// by an earlier call.
        /// </summary>
        bool StockPoolSolutionMapIfVersionedModelQualifies(BoundPlatformOSRow versionedModel) {
            var poolShelfBuilder = new SpecifiesPoolShelvesAssumingSingleSystems();

            var poolMap = poolShelfBuilder.GetPoolShelvesForThisSystem(Site.StoragePools,
                versionedModel, effectivePlatformConstraints.ShelfClass);

            if (poolMap == null) {
                // discard model
                return false;
            }

            // affirm model
            poolToSolutionMap = poolMap;

            return true;
        }
    }
}
