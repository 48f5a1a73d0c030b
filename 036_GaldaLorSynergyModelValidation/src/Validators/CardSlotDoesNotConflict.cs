/*
 * Flags a card whose slot number is the same as another card's; the cards compared are all those
 * on the card's own controller.
 */
using System.Collections.Generic;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    public class CardSlotDoesNotConflict : ValidatesSpecificPropertyForClashing<Card, int>
    {
        public override string PropertyName
        {
            get { return "Slot"; }
        }
        protected override IEnumerable<Card> FindPotentiallyClashingParts()
        {
            return CurrentPart.Controller.Cards;
        }
    }
}
