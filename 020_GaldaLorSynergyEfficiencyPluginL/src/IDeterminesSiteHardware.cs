namespace GaldaLor.Synergy.EfficiencyPlugin.Logic
{
    using System.Collections.Generic;

    /// <summary>
    /// An interface for something that has site hardware. Perhaps an atomic use case. Perhaps a use case. Perhaps a factory. 
    /// </summary>
    public interface IDeterminesSiteHardware
    {
        /// <summary>
        /// This is an abstraction that supports separating the maniuplation of disk allocations from the
        /// determination of a hardware solution. This should be a one-to-many relationship, since there could
        /// be multiple vendors for a set of allocations. In addition, this should not handle determining things
        /// at the single datastore level. It must handle determining solutions across all pools and datastores
        /// that can be put onto a given pool.
        /// </summary>
        IEnumerable<ISiteHardware> DetermineSiteHardwareToMeetCapacityRequirements(SiteAndPoolAllocator allocator, GetsModelHint modelHinter);
    }
}
