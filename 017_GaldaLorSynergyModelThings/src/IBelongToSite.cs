namespace GaldaLor.Synergy.Model.Things
{
    /// <summary>
    /// Implemented by Things to indicate the Site that they are part of
    /// </summary>
    public interface IBelongToSite
    {
        /// <summary>
        /// The site this thing belongs to.
        /// </summary>
        Site Site { get; set; }
    }
}
