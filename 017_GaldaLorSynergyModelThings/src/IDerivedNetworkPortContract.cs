/*
 * Abstract class that implements the derived network port, network port and port interfaces
 * explicitly, so its members are reachable only through an interface reference. Most getters
 * return fixed placeholders (null, false, the default port type or the unknown role), and setting
 * base ports does nothing.
 */
using System.Collections.Generic;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Core.ModelSupport;

namespace GaldaLor.Synergy.Model.Things
{
    internal abstract class IDerivedNetworkPortContract : IDerivedNetworkPort, INetworkPort, IPort
    {
        IEnumerable<IDerivableNetworkPort> IDerivedNetworkPort.BasePorts
        {
            get { return null; }
        }

        void IDerivedNetworkPort.SetBasePorts(IEnumerable<IDerivableNetworkPort> basePorts)
        {
        }

        /// <summary>
        /// Unlike the other members, these two auto-properties keep whatever value is assigned.
        /// </summary>
        LIF7 INetworkPort.Configuration { get; set; }
        IPSpace INetworkPort.IPSpace { get; set; }

        bool IPort.IsPhysical
        {
            get { return false; }
        }

        string IPort.Name
        {
            get { return null; }
        }

        PortType IPort.Type
        {
            get { return default(PortType); }
        }

        PortRole IPort.Role
        {
            get { return PortRole.Unknown; }
        }

        IHaveCards IPort.Controller
        {
            get { return null; }
        }

        INotifiableCollection<LIF> IPort.LIFs
        {
            get { return null; }
        }
    }
}
