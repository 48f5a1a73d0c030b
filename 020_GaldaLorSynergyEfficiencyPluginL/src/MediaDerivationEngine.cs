/*
 * Collects use cases and turns them, year by year, into media requirements for every site, then
 * hands the results to an allocator. Each use case yields atomic workloads for a year, and each
 * workload is offered every SiteBasis value. Either the vendor's calculator map or the workload
 * itself supplies a requirement or null for each site. All queries are deferred, so the derivation
 * runs during enumeration and again on each enumeration.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace GaldaLor.Synergy.EfficiencyPlugin.Logic
{
    /// <summary>
    /// Possable too derive media requirements from a useCase level, but recommended 
    /// to derive media requirements at the atomic level then aggregate.
    /// </summary>
    public class MediaDerivationEngine
    {
        private List<IUseCase> useCases;

        public MediaDerivationEngine(IVendor vendor)
        {
            this.useCases = new List<IUseCase>();
            this.Vendor = vendor;
        }

        public MediaDerivationEngine(IVendor vendor, IEnumerable<IUseCase> useCases)
            : this(vendor)
        {
            // Copies the given sequence, so later changes to it do not affect the engine.
            this.useCases = useCases.ToList();
        }

        public IVendor Vendor
        {
            get;
            private set;
        }

        public System.Collections.ObjectModel.ReadOnlyCollection<IUseCase> UseCases
        {
            get
            {
                // A read-only view over the live list, so later AddUseCase calls show through it.
                return new System.Collections.ObjectModel.ReadOnlyCollection<IUseCase>(this.useCases);
            }
        }
        
        public void AddUseCase(IUseCase useCase)
        {
            this.useCases.Add(useCase);           
        }

        /// <summary>
        /// the basic unit of results
        /// </summary>
        public IEnumerable<DerivedMediaRequirement> YieldMediaRequirementsForYear(int yearsSincePurchase)
        {
            var result = from u in this.useCases
                         from w in u.YieldAtomicWorkloadsForYear(yearsSincePurchase)
                         from requirement in this.YieldMediaRequirementsForWorkload(w)
                         where requirement != null
                         select requirement;

            return result;
        }

        public IEnumerable<DerivedMediaRequirement> YieldMediaRequirementsForWorkload(IAtomicWorkload atomicWorkload)
        {
            // Every value of SiteBasis is tried, so each value needs an entry in the vendor's
            // calculator map for generic workloads.
            IEnumerable<SiteBasis> allSiteBases = Enum.GetValues(typeof(SiteBasis)).Cast<SiteBasis>();

            return (from site in allSiteBases
                    select new
                    {
                        site,
                        requirementForSite = GetDeriverClosureForWorkload(atomicWorkload)
                    }
                   ).Select(a => a.requirementForSite(a.site));
        }
        public Func<SiteBasis, DerivedMediaRequirement> GetDeriverClosureForWorkload(IAtomicWorkload atomicWorkload)
        {
            if (atomicWorkload is IGenericAtomicWorkload)
            {
                // Indexing the map throws KeyNotFoundException if a site has no calculator.
                return s => this.Vendor.SiteMediaRequirementCalculators[s](atomicWorkload as IGenericAtomicWorkload);
            }
            else if (atomicWorkload is ICustomAtomicWorkload)
            {
                return s => (atomicWorkload as ICustomAtomicWorkload).DeriveMediaRequirementForVendorForSite(this.Vendor, s);
            }
            else
            {
                // A workload of neither kind yields null for every site and so produces no
                // requirements.
                return s => null;
            }
        }

        public SiteAndPoolAllocator ProduceSiteAndPoolAllocatorForYear(int yearsSincePurchase)
        {
            var allocator = new SiteAndPoolAllocator();
            // Enumerates the query once, so each derived requirement reaches the allocator exactly
            // once.
            foreach (DerivedMediaRequirement mediaRequirement in this.YieldMediaRequirementsForYear(yearsSincePurchase))
            {
                allocator.AddMediaRequirement(mediaRequirement);
            }

            return allocator;
        }
    }
}
