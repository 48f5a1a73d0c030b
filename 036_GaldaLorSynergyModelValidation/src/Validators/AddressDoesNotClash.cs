/*
 * Looks for duplicate addresses by limiting the parts to compare with to the current part's own
 * kind. Initiators are compared only with initiators, and ports only with other IPort parts. Any
 * other IHaveAddress type throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Model.Validation;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    public class AddressDoesNotClash : ValidatesSpecificPropertyForClashing<IHaveAddress, string>
    {
        public override string PropertyName
        {
            get { return "Address"; }
        }

        protected override IEnumerable<IHaveAddress> FindPotentiallyClashingParts()
        {
            // Relies on the current part deriving from BelongsToScenario to reach its model.
            var part = CurrentPart as BelongsToScenario;
            var model = part.Model;

            var parts = model.GetAllOf<IHaveAddress>();
            // Initiator is tested before IPort, so a part that is both is compared only with
            // initiators.
            if(part is Initiator)
            {
                return parts.OfType<Initiator>();
            }
            if(part is IPort)
            {
                return parts.Where(x => x is IPort);
            }
            throw new NotImplementedException("unknown IHaveAddress implementor");
        }

        protected override string GetClashErrorText()
        {
            return "duplicate address";
        }
    }
}
