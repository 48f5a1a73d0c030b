/*
 * Checks VIF names for duplicates among the VIF-type ports of the VIF's owning controller.
 */
using GaldaLor.Synergy.Model.Things;
using System.Collections.Generic;
using System.Linq;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    public class VifNameDoesNotClash : ValidatesSpecificPropertyForClashing<VIF, string>
    {
        public override string PropertyName { get { return "Name"; } }

        protected override IEnumerable<VIF> FindPotentiallyClashingParts()
        {
            var controller = CurrentPart.Controller as Controller;
            return controller.Ports.OfType<VIF>() ?? Enumerable.Empty<VIF>();            
        }        
    }
}
