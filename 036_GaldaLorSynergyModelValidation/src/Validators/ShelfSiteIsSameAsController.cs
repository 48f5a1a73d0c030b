using System.Linq;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    /// <summary>
    /// shelf site is same as any of the controller in the system
    /// </summary>
    public class ShelfSiteIsSameAsController : ValidatesSpecificProperty<Shelf, Site>
    {
        /// <summary>
        /// Property name of Shelf object
        /// </summary>
        public override string PropertyName
        {
            get { return "Site"; }
        }

        /// <summary>
        /// Validates Shelf Site
        /// </summary>
        /// <param name="site">Site</param>
        protected override void ValidateProperty(Site site)
        {
            // Embedded shelves are skipped; an external shelf must share a site with at least one
            // controller in its own system.
            if (!CurrentPart.IsEmbedded)
            {
                var controllers = CurrentPart.StorageSystem.Controllers;
                if (!controllers.Where(c => c.Site == CurrentPart.Site).Any())
                {
                    Add.Error("shelf site is not same as any of the controller in the system");
                }
            }
        }
    }
}
