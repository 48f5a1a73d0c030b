/*
 * Pairs search results with section filter options so both travel together as one value.
 */
using GaldaLor.Synergy.Asup.Fetch;
using GaldaLor.Synergy.Asup.Wrangler;

namespace com.galdalor.pelnevan.synergy.plugins.importer
{
    /// <summary>
    /// As a struct it is copied on assignment, and unset fields keep their default values.
    /// </summary>
    public struct MyPortfolioLoadResults
    {
        public AsupSearchResults SearchResults;
        public AsupSectionFilterOptions FilterOptions;
    }
}
