/*
 * An Ethernet physical port that can serve as the base of derived network ports. It re-exposes the
 * inherited Configuration and IPSpace as public members that read and write the base values.
 */
using System;
using System.Linq.Expressions;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Core.Interfaces;

namespace GaldaLor.Synergy.Model.Things
{
[Serializable]
public class PhysicalNetworkPort : PhysicalPortBase, IDerivableNetworkPort
{
    public new LIF7 Configuration { get { return base.Configuration; } set { base.Configuration = value; } }
    public new IPSpace IPSpace { get { return base.IPSpace; } set { base.IPSpace = value; } }
    public PhysicalNetworkPort()
    {
        Type = PortType.Ethernet;
    }
}
}
