/*
 * Checks that every shelf in the stack a bridge is attached to sits on the bridge's site. The site
 * argument is not read; the comparison uses the bridge's own Site. A bridge with no stack gets
 * only a debug message, and one error is added however many shelves differ.
 */
using System.Linq;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    public class BridgeSiteIsSameAsStackItConnected : ValidatesSpecificProperty<Bridge, Site>
    {
        public override string PropertyName
        {
            get { return "Site"; }
        }

        protected override void ValidateProperty(Site value)
        {
            var stack = CurrentPart.FindStackBridgeAttachedTo();

            if (stack != null)
            {
                GetValueAndAddTargets(stack, s => s.AllChannelMappings);
                GetValueAndAddTargets(stack, s => s.Shelves);
                foreach (var shelf in stack.Shelves)
                {
                    GetValueAndAddTargets(shelf, s => s.Site);
                }
                // Example: shelves on sites A, A and B with the bridge on A give one error.
                if (stack != null && stack.Shelves.Where(s => s.Site != CurrentPart.Site).Any())
                {
                    var message = $"bridge {CurrentPart.Name} site is not same as the stack it connected to";
                    Add.Error(message);
                }
            }
            else
            {
                Add.Debug($"Bridge {CurrentPart.Name} is not attached by stack");
            }
        }

        public override string ToString()
        {
            return $"bridge {CurrentPart.Name} site is same as the stack it connected to";
        }
    }
}
