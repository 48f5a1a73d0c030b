/*
 * Sorts derived media requirements into sites and pools. Each added requirement goes to the one
 * site with its SiteBasis and, within that site, to the first pool with the same drive and RAID
 * type. A site or pool is created the first time one is needed. Sites and requirements are kept in
 * arrival order and exposed only as read-only views.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace GaldaLor.Synergy.EfficiencyPlugin.Logic
{
    /// <summary>
    /// Container for Site, Media and Pool
    /// </summary>
    public class SiteAndPoolAllocator
    {
        private List<DerivedMediaRequirement> knownMediaRequirements;
        private List<Site> sites;

        public SiteAndPoolAllocator()
        {
            this.knownMediaRequirements = new List<DerivedMediaRequirement>();
            this.sites = new List<Site>();
        }

        public SiteAndPoolAllocator(EfficiencyEngine engine, IVendor vendor, int yearsSincePurchase)
            : this()
        {
            MediaDerivationEngine mediaDeriver = new MediaDerivationEngine(vendor, engine.UseCases);
            foreach (DerivedMediaRequirement mediaRequirement in mediaDeriver.YieldMediaRequirementsForYear(yearsSincePurchase))
            {
                AddMediaRequirement(mediaRequirement);
            }

        }

        public System.Collections.ObjectModel.ReadOnlyCollection<DerivedMediaRequirement> MediaRequirements
        {
            get
            {
                return new System.Collections.ObjectModel.ReadOnlyCollection<DerivedMediaRequirement>(this.knownMediaRequirements);
            }
        }

        public System.Collections.ObjectModel.ReadOnlyCollection<Site> Sites
        {
            get
            {
                return new System.Collections.ObjectModel.ReadOnlyCollection<Site>(this.sites);
            }
        }

        public void AddMediaRequirement(DerivedMediaRequirement mediaRequirement)
        {
            // DerivedMediaRequirement does not override Equals, so this catches only the same
            // instance added twice; an equal but separate requirement is accepted.
            if (this.knownMediaRequirements.Contains(mediaRequirement))
            {
                throw new ArgumentException("media requirement already known", "mediaRequirement");
            }

            // The requirement is placed before it is recorded, so if placement throws, it is not
            // listed as known.
            this.AddMediaRequirementToSiteAndPoolCreatingThemIfNecessary(mediaRequirement);
            this.knownMediaRequirements.Add(mediaRequirement);
        }

        private void AddMediaRequirementToSiteAndPoolCreatingThemIfNecessary(DerivedMediaRequirement mediaRequirement)
        {
            Site site = this.FindOrCreateSiteForMediaRequirement(mediaRequirement);
            StoragePool pool = this.FindOrCreatePoolForMediaRequirement(site, mediaRequirement);
            pool.Add(mediaRequirement);
        }

        private Site FindOrCreateSiteForMediaRequirement(DerivedMediaRequirement mediaRequirement)
        {
            // A linear search. At most one site exists per SiteBasis, because a new site is
            // created only when none matches.
            foreach (Site site in this.sites)
            {
                if (site.Basis == mediaRequirement.SiteBasis)
                {
                    return site;
                }
            }

            var result = new Site(mediaRequirement.SiteBasis);
            this.sites.Add(result);
            return result;
        }

        private StoragePool FindOrCreatePoolForMediaRequirement(Site site, DerivedMediaRequirement mediaRequirement)
        {
            // Returns the first pool whose drive and RAID types match; if none does, a new pool is
            // added to this site.
            foreach (StoragePool pool in site.StoragePools)
            {
                if (mediaRequirement.PoolMatchesMyExpectations(pool))
                {
                    return pool;
                }
            }

            return site.AddNewStoragePool(mediaRequirement.ExpectedRaidType, mediaRequirement.ExpectedDriveType);
        }
    }
}
