namespace GaldaLor.Synergy.EfficiencyPlugin.Logic
{
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// An interface for an object that holds delegates to determine media requirements for generic atomic workloads. 
    /// This differs from ISupportsSpecificAtomicWorkloads. which is about providing custom media calculators on a per 
    /// workload basis if generic calculators aren't good enough.
    /// </summary>
    public interface IVendorSpecificMediaDeriver
    {
        /// <summary>
        /// Gets the site media requirement calculators for both sites.
        /// </summary>
        Dictionary<SiteBasis, SiteMediaRequirementCalculatorForGenericWorkloads> SiteMediaRequirementCalculators { get; }
    }
}
