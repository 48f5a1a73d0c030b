/*
 * Gives the clashing base class the cards of the current card's controller, compared on
 * Description, but only when that controller is a Host. For any other controller, no parts are
 * returned.
 */
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    public class HostAdapterNameDoesNotClash : ValidatesSpecificPropertyForClashing<Card, string>
    {
        public override string PropertyName
        {
            get { return "Description"; }
        }

        protected override IEnumerable<Card> FindPotentiallyClashingParts()
        {
            if (CurrentPart.Controller as Host != null)
            {
                return ((Card)CurrentPart).Controller.Cards;
            }
            return Enumerable.Empty<Card>();
        }
    }
}
