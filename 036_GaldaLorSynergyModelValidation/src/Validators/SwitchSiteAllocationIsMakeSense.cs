/*
 * Checks that a switch placed in a storage system shares its site with at least one of that
 * system's controllers. A switch with no storage system only gets a debug note.
 */
using System.Linq;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    /// <summary>
    /// Ensures site is same as one of controllers in the system.
    /// </summary>
    public class SwitchSiteAllocationIsMakeSense : ValidatesSpecificProperty<Switch, Site>
    {
        public override string PropertyName { get { return "Site"; } }

        protected override void ValidateProperty(Site value)
        {
            if(CurrentPart.StorageSystem != null)
            {
                // A system with no controllers has nothing to match, so its switches always get
                // the error.
                if(! CurrentPart.StorageSystem.Controllers.Where( c => c.Site == CurrentPart.Site ).Any() )
                {
                    Add.Error("switch site is not same as any of the controller in the system");
                }
            }
            else
            {
                Add.Debug(string.Format("skip site validation for switch {0}", CurrentPart.Name));
            }
        }

        public override string ToString()
        {
            return "switch site allocation makes sense";
        }
    }
}
