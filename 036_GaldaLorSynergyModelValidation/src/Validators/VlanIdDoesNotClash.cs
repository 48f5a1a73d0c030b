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
            // Gathers the VLANs derived from every base port of the VLAN; none when it has no base port.
            return CurrentPart.BasePorts.SelectMany(basePort => basePort.DerivedPorts.OfType<VLAN>()).Distinct();
        }
    }
}
