namespace GaldaLor.Synergy.Model.Things
{
    /// <summary>
    /// Marker interface to indicate a thing that has a LIF that is for system management (i.e. not for clustering or application data)
    /// </summary>
    public interface IHaveManagementLIF
    {
        /// <summary>
        /// Gets or sets the LIF that is the management LIF.  Only one such LIF is allowed per entity that supports this interface.
        /// </summary>
        LIF ManagementLIF { get; set; }
    }
}
