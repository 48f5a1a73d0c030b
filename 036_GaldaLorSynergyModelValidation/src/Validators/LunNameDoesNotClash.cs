/*
 * Reports a LUN whose relative path duplicates another LUN's in the same container: its qtree if
 * it has one, otherwise the LUNs directly in its volume. The listed properties cover the path and
 * both container links. The error text names whichever container was searched.
 */
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Core.Aspects;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    public class LunNameDoesNotClash : ValidatesSpecificTypeForClashing<Lun>
    {
        private static readonly string[] propertyNames = new[]
                                                             {
                                                                 TheNameOf<Lun>.RelativePath,
                                                                 TheNameOf<Lun>.Qtree,
                                                                 TheNameOf<Lun>.Volume
                                                             };
        public override string[] PropertyNames
        {
            get { return propertyNames; }
        }

        protected override IEnumerable<Lun> FindPotentiallyClashingParts()
        {
            if (CurrentPart.Volume == null && CurrentPart.Qtree == null)
            {
                return Enumerable.Empty<Lun>();
            }
            if (CurrentPart.Qtree != null)
            {
                return CurrentPart.Qtree.Luns;
            }
            {
                // Only qtree-less LUNs are candidates here, so a LUN in a volume never clashes
                // with a same-named LUN inside one of that volume's qtrees.
                return CurrentPart.Volume.Luns.Where(l => l.Qtree == null);
            }
        }

        /// <summary>
        /// Two null paths count as a match; otherwise string Equals is ordinal and case-sensitive,
        /// so "lun0" and "LUN0" do not clash.
        /// </summary>
        protected override bool PartValuesMatchOurValues(Lun other)
        {
            var relpath = CurrentPart.RelativePath;
            var otherRelPath = GetOurPropertyFrom(other);
            // the first bracket gets around otherRelPath being null.
            return (otherRelPath == null && relpath == null)
                   || (otherRelPath != null && otherRelPath.Equals(relpath));
        }

        protected string GetOurPropertyFrom(Lun part)
        {
            return part.RelativePath;
        }

        protected override string GetClashErrorText()
        {
            if (CurrentPart.Qtree == null)
            {
                return "duplicate lun name/relativepath under same volume";
            }
            return "duplicate lun name/relativepath under same qtree";

        }
    }
}
