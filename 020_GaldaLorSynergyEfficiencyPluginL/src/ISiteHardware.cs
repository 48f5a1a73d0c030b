/*
 * Describes the hardware chosen for one site. It covers storage systems shared across the site,
 * hardware for each pool, and summary sequences of shelves, drives and storage systems.
 */
namespace GaldaLor.Synergy.EfficiencyPlugin.Logic
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;

    /// <summary>
    /// An interface for the hardware determined for a site.
    /// </summary>
    public interface ISiteHardware
    {
        Site Site { get; }

        StorageSystemInformation SiteSharedStorageSystemInformation { get; }

        ReadOnlyCollection<IPoolHardware> PoolHardware { get; }

        /// <summary>
        /// The summaries are returned as sequences rather than single values.
        /// </summary>
        IEnumerable<DriveAndShelfInformation> SummarizeShelfInformation();

        IEnumerable<DriveInformation> SummarizeDriveInformation();

        IEnumerable<StorageSystemInformation> SummarizeStorageSystemInformation();
    }
}
