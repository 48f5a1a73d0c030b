namespace GaldaLor.Synergy.Model.Things
{
    /// <summary>
    /// Holds an address plus a fallback default.
    /// </summary>
    public interface IHaveAddress
    {
        /// <summary>
        /// Address for ToasterSetups or LNMs
        /// IFormattable elements should implement ToString(IFormatProvider,"Address") where
        /// appropriate
        /// </summary>
        string Address { get; set; }

        /// <summary>
        /// A read-only default address.
        /// </summary>
        string DefaultAddress { get; }
    }
}
