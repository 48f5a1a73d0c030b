namespace GaldaLor.Synergy.EfficiencyPlugin.Logic
{
    /// <summary>
    /// A factory delegate for a GaldaLorSingleSystemSolutionDetails
    /// </summary>
    /// <param name="singlePoolSite">The site to make the details for.</param>
    /// <param name="modelHinter">A hint provider that will give us a model to use, independent of what the sizer might desire.</param>
    /// <returns>A GaldaLorSingleSystemSolutionDetails</returns>
    public delegate GaldaLorSingleSystemSolutionDetails SingleSiteSolutionFactoryDelegate(Site singlePoolSite, GetsModelHint modelHinter);
}
