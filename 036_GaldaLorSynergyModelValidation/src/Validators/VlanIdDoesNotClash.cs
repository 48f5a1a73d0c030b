using GaldaLor.Synergy.Model.Things;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    /// <summary>
    /// VLAN ids must be unique among the VLANs derived from the same base port.
    /// </summary>
    public class VlanIdDoesNotClash : ValidatesSpecificPropertyForClashing<VLAN, int>
    {
        public override string PropertyName { get { return "ID"; } }

        protected override IEnumerable<VLAN> FindPotentiallyClashingParts()
        {
            // Single() throws unless the VLAN has exactly one base port.
            var basePort = CurrentPart.BasePorts.Single();
            return basePort.DerivedPorts.OfType<VLAN>() ?? Enumerable.Empty<VLAN>();
        }
    }
}
