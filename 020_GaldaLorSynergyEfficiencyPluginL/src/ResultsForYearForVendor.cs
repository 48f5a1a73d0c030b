/*
 * Works out the hardware for one vendor and year entirely at construction. The workloads are
 * copied and fed to a media derivation engine, which produces a site-and-pool allocator for the
 * year. That allocator and the model-hint callback go to the site hardware determinator, and the
 * per-site hardware it returns is stored. After that the object only reports, flattening per-site
 * summaries across all sites. Any exception from determination, such as
 * SiteHardwareDeterminationException, escapes the constructor, which is how the engine learns of a
 * failure.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using GaldaLor.Synergy.Data;
using GaldaLor.Synergy.CommonMath;

namespace GaldaLor.Synergy.EfficiencyPlugin.Logic
{
    [Serializable]
    public class ResultsForYearForVendor
    {
        public int YearsSincePurchase { get; private set; }
        public IVendor Vendor { get; private set; }
        /// <summary>
        /// Already used by the constructor with the default determinator, so assigning another one
        /// later does not recompute the stored hardware.
        /// </summary>
        public IDeterminesSiteHardware SiteHardwareDeterminator { get; set; }

        private List<IUseCase> useCases;
        private List<ISiteHardware> allSiteHardware;
        private SiteAndPoolAllocator siteAndPoolAllocator;
        private GetsModelHint modelHinter;

        public ResultsForYearForVendor(IVendor vendor, int yearsSincePurchase, IEnumerable<IUseCase> useCases,
                                       GetsModelHint modelHinter)
        {
            SiteHardwareDeterminator = new GaldaLorSolutionFactory();
            Vendor = vendor;
            YearsSincePurchase = yearsSincePurchase;
            // The list is copied, so workloads later added to or removed from the engine do not
            // change these results; the workload objects themselves are shared.
            this.useCases = new List<IUseCase>(useCases);
            this.modelHinter = modelHinter;
            // Must run last because it reads Vendor, YearsSincePurchase, the workloads and the
            // hinter. As a side effect it sets siteAndPoolAllocator, which Sites depends on.
            allSiteHardware = DetermineKnownSiteHardware();
        }

        public ReadOnlyCollection<IUseCase> UseCases { get { return new ReadOnlyCollection<IUseCase>(useCases); } }

        public ReadOnlyCollection<ISiteHardware> SiteHardwareForAllSites
        {
            get { return new ReadOnlyCollection<ISiteHardware>(allSiteHardware); }
        }

        public ReadOnlyCollection<Site> Sites { get { return siteAndPoolAllocator.Sites; } }

        /// <summary>
        /// Deferred: nothing is enumerated until the caller iterates, and sites are visited in
        /// stored order.
        /// </summary>
        public IEnumerable<DriveAndShelfInformation> SummarizeShelfInformation()
        {
            foreach (var siteHardware in SiteHardwareForAllSites)
            {
                foreach (var shelfInfo in siteHardware.SummarizeShelfInformation())
                {
                    yield return shelfInfo;
                }
            }
        }

        public IEnumerable<DriveInformation> SummarizeDriveInformation()
        {
            foreach (var siteHardware in SiteHardwareForAllSites)
            {
                foreach (var driveInfo in siteHardware.SummarizeDriveInformation())
                {
                    yield return driveInfo;
                }
            }
        }

        /// <summary>
        /// Unlike the shelf and drive summaries, this one skips null entries.
        /// </summary>
        public IEnumerable<StorageSystemInformation> SummarizeStorageSystemInformation()
        {
            foreach (ISiteHardware siteHardware in SiteHardwareForAllSites)
            {
                foreach (StorageSystemInformation systemInfo in siteHardware.SummarizeStorageSystemInformation())
                {
                    if (systemInfo != null)
                    {
                        yield return systemInfo;
                    }
                }
            }
        }

        /// <summary>
        /// The determinator's sequence is copied into a list so determination runs only once, and
        /// any failure surfaces during construction.
        /// </summary>
        private List<ISiteHardware> DetermineKnownSiteHardware()
        {
            var hardware = new List<ISiteHardware>();
            var allocator = CreateSiteAndPoolAllocator();
            foreach (var siteHardware in SiteHardwareDeterminator.DetermineSiteHardwareToMeetCapacityRequirements(allocator, modelHinter))
            {
                hardware.Add(siteHardware);
            }
            return hardware;
        }

        /// <summary>
        /// Stores the allocator in the field as well as returning it, so Sites stays available
        /// after construction.
        /// </summary>
        private SiteAndPoolAllocator CreateSiteAndPoolAllocator()
        {
            MediaDerivationEngine mediaEngine = CreateMediaDerivationEngine();
            siteAndPoolAllocator = mediaEngine.ProduceSiteAndPoolAllocatorForYear(YearsSincePurchase);
            return siteAndPoolAllocator;
        }

        private MediaDerivationEngine CreateMediaDerivationEngine()
        {
            var mediaEngine = new MediaDerivationEngine(Vendor);
            foreach (IUseCase useCase in UseCases)
            {
                mediaEngine.AddUseCase(useCase);
            }
            return mediaEngine;
        }
    }
}
