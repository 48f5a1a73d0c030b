/*
 * Checks that a shelf's site matches the sites of the other shelves in its stack, and leaves the
 * matching itself to the base class.
 */
using System.Collections.Generic;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    /// <summary>
    /// Ensures all shelves in a same stack are on same sites.
    /// </summary>
    public class ShelvesInSameStackAreOnSameSite : ValidateSpecificPropertyForMatching<Shelf, Site>
    {
        public override string PropertyName { get { return "Site"; } }

        protected override IEnumerable<Shelf> FindPotentiallyShouldMatchingParts()
        {
            // The candidates are all shelves of the current shelf's stack, read from the stack so
            // that it is registered as a target.
            return GetValueAndAddTargets(CurrentPart.Stack, s => s.Shelves);
        }

        protected override bool ShouldSkipValidation()
        {
            // A null stack is treated as a skip case, since the candidate lookup uses the stack as
            // its source.
            return CurrentPart.IsEmbedded || CurrentPart.Stack == null;
        }

        protected override string GetMessageForSkippedValidation()
        {
            return "shelf is not assigned to stack. can't cross-check shelf site homogeneity in stack";
        }

        protected override string GetNotMatchErrorText()
        {
            return "shelves in a same stack are allocated on different sites";
        }
    }
}
