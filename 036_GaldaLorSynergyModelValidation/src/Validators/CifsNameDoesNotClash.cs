/*
 * Flags a CIFS share whose name matches another share's; every CIFS share in the whole model is a
 * candidate, not just those on one volume.
 */
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    public class CifsNameDoesNotClash : ValidatesSpecificPropertyForClashing<CIFSShare, string>
    {
        public override string PropertyName
        {
            get { return "Name"; }
        }

        protected override IEnumerable<CIFSShare> FindPotentiallyClashingParts()
        {
            return CurrentPart.Model.OfType<CIFSShare>();
        }
    }
}
