namespace GaldaLor.Synergy.EfficiencyPlugin.Logic
{
    /// <summary>
    /// A handler for when site hardware determination fails. 
    /// </summary>
    /// <param name="sender">Fanned out from the pool, we are looking for factories that produce hints at this level.</param>
    /// <param name="e">The event arguments.</param>
    public delegate void SiteHardwareDeterminationFailedHandler(object sender, SiteHardwareDeterminationFailedEventArgs e);
}
