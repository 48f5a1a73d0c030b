namespace GaldaLor.Synergy.EfficiencyPlugin.Logic
{
    using System;

    /// <summary>
    /// Delegate for the CalculateResults() method.
    /// </summary>
    /// <param name="sender">object that called this</param>
    /// <param name="e">empty event args</param>
    public delegate void CalculateResultsHandler(object sender, EventArgs e);
}
