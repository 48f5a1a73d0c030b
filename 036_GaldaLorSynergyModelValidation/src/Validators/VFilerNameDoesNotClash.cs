/*
 * Checks that no other virtual filer on the same controller has this vfiler's name.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    public class VFilerNameDoesNotClash : ValidatesSpecificPropertyForClashing<VirtualFiler, string>
    {
        public override string PropertyName { get { return "Name"; } }

        protected override IEnumerable<VirtualFiler> FindPotentiallyClashingParts()
        {
            return CurrentPart.Controller.VirtualFilers;
        }

        /// <summary>
        /// Gives the validator's display label.
        /// </summary>
        public override string ToString()
        {
            return "vfiler name does not clash";
        }
    }
}
