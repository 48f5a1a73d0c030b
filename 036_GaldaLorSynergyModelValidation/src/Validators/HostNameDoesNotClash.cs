/*
 * Two host-name checks: one reports a host whose name clashes with another host in the same
 * scenario model, the other reports a name with disallowed characters or whitespace at either end.
 */
using System.Collections.Generic;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Core.Aspects;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    public class HostNameDoesNotClash : ValidatesSpecificPropertyForClashing<Host, string>
    {
        public override string PropertyName
        {
            get { return TheNameOf<Host>.Name; }
        }

        protected override IEnumerable<Host> FindPotentiallyClashingParts()
        {
            // The cast assumes the host's model is a ScenarioModel; any other model type throws
            // here.
            return ((ScenarioModel)CurrentPart.Model).Hosts;
        }
    }

    public class HostNameIsWellFormed : ValidatesSpecificProperty<Host, string>
    {
        public override string PropertyName
        {
            get { return TheNameOf<Host>.Name; }
        }

        protected override void ValidateProperty(string name)
        {
            name.ValidateHostName(s => Add.Error("host name " + s));
        }
    }
}
