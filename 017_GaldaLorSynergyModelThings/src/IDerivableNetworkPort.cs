using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Things
{
    /// <summary>
    /// Represents an <see cref="INetworkPort"/> that can be inherited down to other ports (see <see cref="IDerivedNetworkPort"/>)
    /// </summary>
    public interface IDerivableNetworkPort : INetworkPort, IPort
    {
        /// <summary>
        /// Gets a collection containing all of the <see cref="IDerivedNetworkPort"/> instances that depend on this port for their configuration.
        /// </summary>
        System.Collections.Generic.IEnumerable<IDerivedNetworkPort> DerivedPorts { get; }

        /// <summary>
        /// Notifies the object that the <see cref="DerivedPorts"/> collection is about to change.
        /// </summary>
        void NotifyPropertyChangeForDerivedPortsProperty();
    }
}
