/*
 * Reports a duplicate imported serial number across the controllers of a scenario model, and
 * leaves the comparison itself to the clash base class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    public class ControllerSerialNumberDoesNotClash : ValidatesSpecificPropertyForClashing<Controller, string>, INeedManualControlOverRevalidation
    {
        public override string PropertyName { get { return "ImportedSerialNumber"; } }

        protected override  IEnumerable<Controller> FindPotentiallyClashingParts() 
        {
            // A blank serial yields no candidates, so a controller without an imported serial
            // never clashes.
            return
                !string.IsNullOrEmpty(CurrentPart.ImportedSerialNumber) ?
                ((ScenarioModel)CurrentPart.Model).OfType<Controller>() :
                Enumerable.Empty<Controller>();
        }

        protected override string GetClashErrorText()
        {
            return "duplicate Serial Number";
        }


        bool INeedManualControlOverRevalidation.ReValidateAllMyTargetsBecauseOfAChangeTo(object part, string propertyName)
        {
            // A serial change on any controller revalidates all targets, because a new or removed
            // duplicate can involve controllers other than the edited one.
            return part is Controller && PropertyName.Equals(propertyName);
        }
        
    }
}
