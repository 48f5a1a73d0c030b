/*
 * Reports a qtree whose name duplicates another qtree's in the same volume, taking that volume's
 * qtrees as the candidates. The listed properties are the name and the volume, the two values this
 * check reads.
 */
using System.Collections.Generic;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Core.Aspects;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    public class QtreeNameDoesNotClash : ValidatesSpecificTypeForClashing<Qtree>
    {
        private static readonly string[] propertyNames = new[]
                                                             {
                                                                 TheNameOf<Qtree>.Name,
                                                                 TheNameOf<Qtree>.Volume,
                                                             };
        public override string[] PropertyNames
        {
            get { return propertyNames; }
        }

        protected override IEnumerable<Qtree> FindPotentiallyClashingParts()
        {
            // A qtree with no volume has nothing to clash with.
            if (CurrentPart.Volume == null)
                return new Qtree[0];
            return CurrentPart.Volume.Qtrees;
        }

        /// <summary>
        /// Two null names match, so unnamed qtrees in one volume clash with each other; otherwise
        /// the comparison is ordinal and case-sensitive, so "q1" and "Q1" are distinct.
        /// </summary>
        protected override bool PartValuesMatchOurValues(Qtree other)
        {
            var relpath = CurrentPart.Name;
            var otherRelPath = GetOurPropertyFrom(other);
            // the first bracket gets around otherRelPath being null.
            return
                (otherRelPath == null && relpath == null)
                ||
                (otherRelPath != null && otherRelPath.Equals(relpath));
        }
        
        protected string GetOurPropertyFrom(Qtree part)
        {
            return part.Name;
        }

        protected override string GetClashErrorText()
        {
            return "duplicate qtree name";
        }
    }
}
