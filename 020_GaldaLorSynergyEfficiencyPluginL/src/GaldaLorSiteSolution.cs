/*
 * Solves one site's storage hardware by trying a single shared system first. When that throws
 * SiteHardwareDeterminationException, it falls back to the multiple-system details, and exceptions
 * from the fallback are not caught. The chosen details answer all hardware queries, and the
 * portable model is built from them on first request and then reused.
 */
using System.Collections.Generic;
using GaldaLor.Synergy.Model.Portability;
using GaldaLor.Synergy.Model;
using System.Collections.ObjectModel;

namespace GaldaLor.Synergy.EfficiencyPlugin.Logic {
    /// <summary>
    /// Encapsulates the calculation of an ideal storage system
    /// or set of storage systems at a site.
    /// </summary>
    public class GaldaLorSiteSolution : ISiteHardware {
        private PortableModel cachedPortableModel;

        /// <summary>
        /// Instantiates a site solver with the given constraints.
        /// </summary>
        /// <param name="site">the customer location</param>
        /// <param name="modelHinter">a modelRequirementDetermination if you need it</param>
        public GaldaLorSiteSolution(Site site, GetsModelHint modelHinter) {
            Site = site;

            try {
                GaldaLorSolutionDetails = new GaldaLorSingleSystemSolutionDetails(site, modelHinter);
            } catch (SiteHardwareDeterminationException) {
                GaldaLorSolutionDetails = new GaldaLorMultipleSystemSolutionDetails(site, modelHinter);
            }
        }

        public Site Site { get; internal set; }

        public IGaldaLorSiteSolutionDetails GaldaLorSolutionDetails { get; private set; }

        /// <summary>
        /// Built with a fresh builder on first read and then cached. If building throws, the cache
        /// stays empty and the next read tries again.
        /// </summary>
        public PortableModel PortableModel {
            get {
                if (cachedPortableModel == null) {
                    var builder = new GaldaLorModelBuilder();
                    builder.AddSolution(GaldaLorSolutionDetails);
                    cachedPortableModel = builder.Model;
                }
                
                return cachedPortableModel; 
            }
        }

        public StorageSystemInformation SiteSharedStorageSystemInformation {
            get {
                return GaldaLorSolutionDetails.SiteSharedStorageSystemInformation;
            }
        }

        public ReadOnlyCollection<IPoolHardware> PoolHardware {
            get {
                return GaldaLorSolutionDetails.PoolHardware;
            }
        }

        /// <summary>
        /// These summaries are lazy iterators: nothing is read until they are enumerated, and each
        /// enumeration reads PoolHardware again.
        /// </summary>
        public IEnumerable<DriveAndShelfInformation> SummarizeShelfInformation() {
            foreach (var poolHardware in PoolHardware) {
                yield return poolHardware.ShelfInformation;
            }
        }

        public IEnumerable<DriveInformation> SummarizeDriveInformation() {
            foreach (var poolHardware in PoolHardware) {
                yield return poolHardware.DriveInformation;
            }
        }

        /// <summary>
        /// Yields the shared system first, then the dedicated systems in pool order. Information
        /// that is null or has a count of zero is left out.
        /// </summary>
        public IEnumerable<StorageSystemInformation> SummarizeStorageSystemInformation() {
            if (SiteSharedStorageSystemInformation != null && SiteSharedStorageSystemInformation.TotalCount > 0) {
                yield return SiteSharedStorageSystemInformation;
            }

            foreach(var poolHardware in PoolHardware) {
                if (poolHardware.PoolDedicatedStorageSystemInformation != null &&
                    poolHardware.PoolDedicatedStorageSystemInformation.TotalCount > 0) {
                    yield return poolHardware.PoolDedicatedStorageSystemInformation;
                }
            }
        }
    }
}
