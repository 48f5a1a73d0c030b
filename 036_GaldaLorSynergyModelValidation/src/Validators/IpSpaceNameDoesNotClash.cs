/*
 * Two ipspace-name checks: one reports names that clash with other ipspaces on the same
 * controller, the other reports names that are null, empty, padded with whitespace or use
 * characters outside letters, digits and underscores.
 */
using System.Collections.Generic;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Core.Aspects;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    public class IpSpaceNameDoesNotClash : ValidatesSpecificPropertyForClashing<IPSpace, string>
    {
        public override string PropertyName
        {
            get { return TheNameOf<IPSpace>.Name; }
        }

        protected override IEnumerable<IPSpace> FindPotentiallyClashingParts()
        {
            // Candidates come from the ipspace's controller, so names only need to be distinct per
            // controller.
            return CurrentPart.Controller.IPSpaces;
        }

	    public override string ToString()
	    {
		    return "ipspace name does not clash";
	    }
    }

    public class IpSpaceNameIsWellFormed : ValidatesSpecificProperty<IPSpace, string>
    {
        public override string PropertyName
        {
            get { return TheNameOf<IPSpace>.Name; }
        }

        protected override void ValidateProperty(string name)
        {
            name.ValidateONTAPIdentifier(s => Add.Error("ipspace name " + s));
        }

	    public override string ToString()
	    {
		    return "ipspace name is well formed";
	    }
    }
}
