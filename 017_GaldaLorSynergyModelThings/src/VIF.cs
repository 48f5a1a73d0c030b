using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.CommonMath;

namespace GaldaLor.Synergy.Model.Things
{
    [Serializable]
    [AutoNotifyPropertyChanged]
    public class VIF : PortBase, IDerivedNetworkPort
    {
        public VIF()
        {
            Name = string.Empty;
            // New groups default to Multi Mode (Active/Active).
            Mode = VIFMode.MultiMode;
        }

        public override string Name { get; set; }

        public enum VIFMode
        {
            [Description("Single Mode (Active/Passive)")]
            SingleMode,

            [Description("Multi Mode (Active/Active)")]
            MultiMode,

            [Description("LACP (Switch Controlled)")]
            LACP,
        }

        public VIFMode Mode { get; set; }

        public void Add(IPort port)
        {
            // Throws InvalidCastException for a port that is not an IDerivableNetworkPort.
            var ifport = (IDerivableNetworkPort)port;
            // Appends by rebuilding the whole base port list; adding the same port twice keeps a
            // duplicate.
            SetBasePorts(BasePorts.Concat(new[]{ ifport }));
        }

        public override PortType Type
        {
            get { return PortType.AggregatedNetworkPort; }
            // An interface group's type is fixed, so any assignment throws.
            set { throw new InvalidOperationException(); }
        }

        /// <summary>
        /// Hides the base members to expose them under narrower types; callers holding a PortBase
        /// reference still reach the base versions.
        /// </summary>
        public new IEnumerable<IDerivableNetworkPort> BasePorts
        {
            get { return base.BasePorts; }
        }

        public new void SetBasePorts(IEnumerable<IDerivableNetworkPort> basePorts)
        {
            base.SetBasePorts(basePorts);
        }

        public new LIF7 Configuration
        {
            get { return base.Configuration; }
            set { base.Configuration = value; }
        }

        public new IPSpace IPSpace
        {
            get { return base.IPSpace; }
            set { base.IPSpace = value; }
        }
    }
}
