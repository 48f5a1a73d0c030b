using System.Collections.Generic;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    /// <summary>
    /// Validates that the site of a shelf is matching to the sites of the HVBridges
    /// used by that shelf's stack.
    /// </summary>
    public abstract class ValidateSiteMatching : ValidateSpecificPropertyForMatching<IBelongToSite, Site>
    {
        /// <summary>
        /// Stays empty in this class, so the mismatch text is empty unless set elsewhere.
        /// </summary>
        string errMsg = string.Empty;

        public override string PropertyName
        {
            get { return "Site"; }
        }

        protected override IEnumerable<IBelongToSite> FindPotentiallyShouldMatchingParts()
        {
            Shelf shelf = (Shelf)CurrentPart;
            // Returning null with no stack is not reached in practice, because
            // ShouldSkipValidation skips shelves without a stack.
            if(shelf.Stack != null)
                return shelf.Stack.FindBridgeUsedByStack();
            return null;
        }

        protected override bool ShouldSkipValidation()
        {
            // Skips non-shelf parts and shelves not in a stack, though the message below names
            // only the first case.
            return !(CurrentPart is Shelf) || ((Shelf)CurrentPart).Stack == null;
        }

        protected override string GetMessageForSkippedValidation()
        {
            return "object is not a Shelf";
        }

        protected override string GetNotMatchErrorText()
        {
            return errMsg;
        }
    }
}
