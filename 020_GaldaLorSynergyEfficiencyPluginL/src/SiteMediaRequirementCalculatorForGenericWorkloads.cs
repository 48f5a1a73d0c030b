namespace GaldaLor.Synergy.EfficiencyPlugin.Logic
{
    /// <summary>
    /// A delegate thats creates a DerivedMediaRequirement from a given IGenericAtomicWorkload.
    /// </summary>
    /// <param name="atomicWorkload">The workload</param>
    /// <returns>A DerivedMediaRequirement</returns>
    public delegate DerivedMediaRequirement SiteMediaRequirementCalculatorForGenericWorkloads(IGenericAtomicWorkload atomicWorkload);
}
