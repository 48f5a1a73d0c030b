/*
 * Checks iGroup names for clashes, drawing candidates only from the iGroups on the same controller
 * as the current iGroup.
 */
using System.Collections.Generic;
using System.Linq;
using static GaldaLor.Synergy.Data.DM;
using GaldaLor.Synergy.Model.Building;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Model.Validation;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    public class IGroupNameDoesNotClash : ValidatesSpecificPropertyForClashing<IGroup, string>
    {
        public override string PropertyName { get { return "Name"; } }

        protected override IEnumerable<IGroup> FindPotentiallyClashingParts()
        {
            if (CurrentPart.Controller == null)
            {
                // An iGroup with no controller has no candidates, so its name is never compared
                // with any other.
                return Enumerable.Empty<IGroup>();
            }
            else
            {
                return CurrentPart.Controller.IGroups;
            }
        }

        public override string ToString()
        {
            return "iGroup name does not clash";
        }
    }
}
