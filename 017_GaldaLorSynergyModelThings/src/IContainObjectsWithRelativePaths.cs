namespace GaldaLor.Synergy.Model.Things
{
    /// <summary>
    /// An IContainObjectsWithRelativePaths has an identity in relation to Zones, Stashes and Modules
    /// </summary>
    public interface IContainObjectsWithRelativePaths
    {
        /// <summary>
        /// Gets the fully-qualified path of the current object relative to the top-level parent.
        /// </summary>
        string FullPath { get; }
    }
}
