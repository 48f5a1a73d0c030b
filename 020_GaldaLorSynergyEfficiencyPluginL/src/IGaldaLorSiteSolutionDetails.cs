namespace GaldaLor.Synergy.EfficiencyPlugin.Logic
{
    using System.Collections.ObjectModel;

    /// <summary>
    /// An interface for things that have per site solutions.
    /// </summary>
    public interface IGaldaLorSiteSolutionDetails
    {
        /// <summary>
        /// Gets the site.
        /// </summary>
        Site Site { get; }

        /// <summary>
        /// Gets a collection containing a solution for each pool in the site.
        /// </summary>
        ReadOnlyCollection<IPoolHardware> PoolHardware { get; }

        /// <summary>
        /// Gets the hardware required to support the performance/capacity requirements.
        /// </summary>
        StorageSystemInformation SiteSharedStorageSystemInformation { get; }
    }
}
