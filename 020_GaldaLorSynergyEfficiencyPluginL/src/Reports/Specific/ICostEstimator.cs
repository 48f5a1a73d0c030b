namespace GaldaLor.Synergy.EfficiencyPlugin.Logic.Reports.Specific
{
#region Using Directives


#endregion


    /// <summary>
    /// An interface for the cost estimators we express in the costs report. The cost estimator is an abstraction that 
    /// lets us make it easy to add cost models.
    /// </summary>
    public interface ICostEstimator
    {
        /// <summary>
        /// Gets the name of the cost.
        /// </summary>
        string CostName { get; }

        /// <summary>
        /// Given the appropriate results (UI provided sizer settings + solution), calculate this annual cost. 
        /// </summary>
        /// <param name="results">The UI provided sizer settings + solution pair</param>
        /// <returns>This year's cost.</returns>
        CostEstimate GetAnnualCost(ResultsForYearForVendor results);
    }
}
