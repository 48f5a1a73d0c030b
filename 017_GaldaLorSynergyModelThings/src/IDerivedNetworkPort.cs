using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Things
{
    /// <summary>
    /// Indicates that an <see cref="INetworkPort"/> can get its configuration from a set of other <see cref="IDerivableNetworkPort"/>s
    /// </summary>
    public interface IDerivedNetworkPort : INetworkPort, IPort
    {
        /// <summary>
        /// Gets a collection of <see cref="IDerivableNetworkPort"/> that indicate the ports from which this port
        /// derives its configuration.
        /// </summary>
        System.Collections.Generic.IEnumerable<IDerivableNetworkPort> BasePorts { get; }

        /// <summary>
        /// Sets the ports from which this port derives its configuration.
        /// </summary>
        void SetBasePorts(System.Collections.Generic.IEnumerable<IDerivableNetworkPort> basePorts);
    }
}
