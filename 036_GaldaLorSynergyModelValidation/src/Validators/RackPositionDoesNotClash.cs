/*
 * Finds parts in the same model whose rack slots overlap the current part's. It lists four watched
 * properties and takes every IHaveRackPosition in the model as a candidate.
 * PartValuesMatchOurValues decides each pair by rack number, site, and the slot span computed in
 * IsRackCollides. GetSite gives a site only to controllers and shelves.
 */
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    public class RackPositionDoesNotClash : ValidatesSpecificTypeForClashing<IHaveRackPosition>
    {
        private string[] propertyNames = new[] { "PositionInRack", "RackNumber", "Site", "RackHeight" };

        public override string[] PropertyNames
        {
            get { return propertyNames; }
        }

        protected override IEnumerable<IHaveRackPosition> FindPotentiallyClashingParts()
        {
            return ((BelongsToModel)CurrentPart).Model.OfType<IHaveRackPosition>();
        }

        protected override void FetchBeforeValidation()
        {
            int positionInRack = GetValueAndAddTargets(s => s.PositionInRack);
            decimal rackHeight = GetValueAndAddTargets(s => s.RackHeight);
            int rackNumber = GetValueAndAddTargets(s => s.RackNumber);
            Site site = GetSite(CurrentPart);
            
            base.FetchBeforeValidation();
        }

        /// <summary>
        /// The part always matches itself by reference. Any other match needs equal positive rack
        /// numbers, positive positions on both parts, equal sites from GetSite, and overlapping
        /// spans, so a position of zero or less never clashes.
        /// </summary>
        protected override bool PartValuesMatchOurValues(IHaveRackPosition other)
        {
            IHaveRackPosition option = other;
            int rackNumber = GetValueAndAddTargets(s => s.RackNumber);
            int positionInRack = GetValueAndAddTargets(s => s.PositionInRack);
            decimal rackHeight = GetValueAndAddTargets(s => s.RackHeight);
            Site firstSite = GetSite(CurrentPart);


            int optionRackNumber = GetValueAndAddTargets(option, s => s.RackNumber);
            int optionPositionInRack =GetValueAndAddTargets(option, s => s.PositionInRack);
            decimal optionRackHeight = GetValueAndAddTargets(option, s => s.RackHeight);
            Site optionSite = GetSite(option);
            
            return ReferenceEquals(CurrentPart, other) ||
                   ((rackNumber == optionRackNumber) &&
                    optionRackNumber > 0 &&
                   positionInRack > 0 &&
                   optionPositionInRack > 0 &&
                   firstSite == optionSite &&
                    IsRackCollides(CurrentPart, option));
        }


        private bool IsRackCollides(IHaveRackPosition part, IHaveRackPosition comparedWith)
        {
            int partPosition = GetValueAndAddTargets(part, p => p.PositionInRack);
            int comparedWithPosition = GetValueAndAddTargets(comparedWith, c => c.PositionInRack);

            // A span runs from the position to position plus height minus one. For example,
            // position 5 with height 2 covers 5 to 6, and a part at 6 with height 1 covers 6 to 6,
            // so the first check below reports a clash. Heights are decimal, so span ends can be
            // fractional.
            decimal firstPartPositionEnding = partPosition + part.RackHeight - 1m;
            int firstPartPositionStarting = partPosition;

            decimal secondPartPositionEnding = comparedWithPosition + comparedWith.RackHeight - 1m;
            int secondPartPositionStarting = comparedWithPosition;

            // The first two checks test whether either end of the first span lies in the second; the
            // third catches a second span strictly inside the first, since the first then contains
            // the second's start.
            if (firstPartPositionEnding >= secondPartPositionStarting && firstPartPositionEnding <= secondPartPositionEnding)
            {
                return true;
            }

            if (firstPartPositionStarting <= secondPartPositionEnding && firstPartPositionStarting >= secondPartPositionStarting)
            {
                return true;
            }

            if (secondPartPositionStarting >= firstPartPositionStarting && secondPartPositionStarting <= firstPartPositionEnding)
            {
                return true;
            }

            // Spans that merely touch do not clash: 5 to 6 against 7 to 9 fails all three checks.
            return false;
        }


        protected override string GetClashErrorText()
        {
            // The message names the current part's rack number, which equals the other part's
            // whenever a match is found.
            return string.Format("Rack position conflict in rack {0}", CurrentPart.RackNumber);
        }

        /// <summary>
        /// A part that is neither a controller nor a shelf gets null, so two such parts count as
        /// being on the same site.
        /// </summary>
        private static Site GetSite(IHaveRackPosition p)
        {
            Shelf shelf = (p as Shelf);
            Controller controller = (p as Controller);
            if (controller != null)
            {
                return controller.Site;
            }
            return shelf == null ? null : shelf.Site;
        }
    }


}
