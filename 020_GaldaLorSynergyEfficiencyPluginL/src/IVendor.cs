namespace GaldaLor.Synergy.EfficiencyPlugin.Logic
{
    using System.Collections.Generic;

    /// <summary>
    /// An interface for a vendor object, containing performance curves to evaluate.
    /// </summary>
    public interface IVendor
    {
        /// <summary>
        /// Gets the name of the vendor.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets the site media requirement calculators for both sites. Use the SiteType enum to index into it.
        /// </summary>
        Dictionary<SiteBasis, SiteMediaRequirementCalculatorForGenericWorkloads> SiteMediaRequirementCalculators { get; }
    }
}
