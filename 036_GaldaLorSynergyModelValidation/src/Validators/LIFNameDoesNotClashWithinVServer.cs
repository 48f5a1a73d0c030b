/*
 * Reports a LIF whose name clashes with a sibling LIF, choosing the siblings by where the LIF is
 * attached.
 */
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Core.Aspects;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
	public class LIFNameDoesNotClashWithinVServer : ValidatesSpecificPropertyForClashing<LIF, string>
	{
        public override string PropertyName
        {
            get { return TheNameOf<LIF>.Name; }
        }

        protected override IEnumerable<LIF> FindPotentiallyClashingParts()
        {
            // The vserver's interfaces take priority over the port's; a LIF with neither has
            // nothing to clash with, so the empty set is returned.
            if (CurrentPart.VServer != null)
            {
                return CurrentPart.VServer.LogicalInterfaces;
            }
            if (CurrentPart.Port != null)
            {
                return CurrentPart.Port.LIFs;
            }

            return Enumerable.Empty<LIF>();
        }

	    public override string ToString()
	    {
		    return "lif name does not clash within vserver";
	    }
    }
}
