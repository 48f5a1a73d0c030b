/*
 * Reports a portset whose name clashes with another portset on the same controller; a portset with
 * no controller gets an empty candidate list and so never clashes.
 */
using System.Collections.Generic;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Core.Aspects;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    public class PortsetNameDoesNotClash : ValidatesSpecificPropertyForClashing<Portset, string>
    {
        public override string PropertyName
        {
            get { return TheNameOf<Portset>.Name; }
        }

        protected override IEnumerable<Portset> FindPotentiallyClashingParts()
        {
            var controller = CurrentPart.Controller;
            if (controller == null)
                return new Portset[0];
            return controller.Portsets;
        }
    }
}
