namespace GaldaLor.Synergy.EfficiencyPlugin.Logic
{
    /// <summary>
    /// A delegate for a function that takes in a site and a pool and returns the model that should be
    /// used for the platform, ignoring what the sizer may see fit to use. This is used to allow the user to manually
    /// choose the platform to use in the sizer.
    /// </summary>
    /// <param name="site">The Site</param>
    /// <param name="pool">The Pool of that site, if one is applicable.</param>
    /// <returns>the platform to use.</returns>
    public delegate PlatformModelRequest GetsModelHint(Site site, StoragePool pool);
}
