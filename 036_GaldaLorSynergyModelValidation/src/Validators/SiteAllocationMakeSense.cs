/*
 * Checks the Site of a part by dispatching on its concrete type. A controller is compared with its
 * partner controller. A switch or a non-embedded shelf must share a site with at least one
 * controller of its storage system. A bridge must match the site of the stack it attaches to.
 * Parts of any other type produce no messages.
 */
using System.Linq;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    public class SiteAllocationMakeSense : ValidatesSpecificProperty<IBelongToSite, Site>
    {
        public override string PropertyName
        {
            get { return "Site"; }
        }

        /// <summary>
        /// The type tests run in order and the first match returns, so a part of several of these
        /// types gets only the first check; the site argument is unused, because each check reads
        /// Site from the part itself.
        /// </summary>
        protected override void ValidateProperty(Site site)
        {
            if (CurrentPart is Controller)
            {
                ValidateController(CurrentPart as Controller);
                return;
            }
            if (CurrentPart is Switch)
            {
                ValidateSwitch(CurrentPart as Switch);
                return;
            }
            if (CurrentPart is Bridge)
            {
                ValidateFCBridge(CurrentPart as Bridge);
                return;
            }
            if (CurrentPart is Shelf)
            {
                ValidateShelf(CurrentPart as Shelf);
            }
        }

        private void ValidateSwitch(Switch swtch)
        {
            if (swtch.StorageSystem != null)
            {
                // If the system has no controllers, Any is false and the error is always raised.
                if (!swtch.StorageSystem.Controllers.Where(c => c.Site == swtch.Site).Any())
                {
                    Add.Error("switch site is not same as any of the controller in the system");
                }
            }
        }

        private void ValidateFCBridge(Bridge bridge)
        {
            Stack stack = bridge.FindStackBridgeAttachedTo();
            if (stack != null && stack.GetSite() != bridge.Site)
            {
                Add.Error("bridge site is not same as the stack it connected to");
            }
        }

        private void ValidateShelf(Shelf shelf)
        {
            // Embedded shelves get no site checks at all.
            if (!shelf.IsEmbedded)
            {
                if (!shelf.StorageSystem.Controllers.Where(c => c.Site == shelf.Site).Any())
                {
                    Add.Error("shelf site is not same as any of the controller in the system");
                }

                if (shelf.Stack != null)
                {
                    GetValueAndAddTargets(shelf.Stack, s => s.Name);
                    // This shelf is counted too, so shelves on sites A, A and B give a distinct
                    // count of 2 and raise the warning.
                    if (shelf.Stack.Shelves.Select(s => s.Site).Distinct().Count() > 1)
                    {
                        Add.Warning("shelves in a same stack are allocated on different sites");
                    }
                }
            }
        }

        private void ValidateController(Controller controller)
        {
            if (controller.StorageSystem.HasTwoControllers)
            {
                // Single throws unless exactly one controller other than CurrentPart remains.
                Controller other = controller.StorageSystem.Controllers.Where(c => c != CurrentPart).Single();
                Site otherSite = GetValueAndAddTargets(other, p => p.Site);
                // Fabric MetroCluster needs the two controllers on different sites, stretch
                // MetroCluster accepts either layout, and any other two-controller system needs
                // one shared site.
                if (controller.StorageSystem.IsFabricMetroCluster())
                {
                    if (controller.Site == otherSite)
                    {
                        Add.Error("controllers in Fabric MetroCluster system should be in different site");
                    }
                }
                else if (!controller.StorageSystem.IsStrechMetroCluster && controller.Site != otherSite)
                {
                    Add.Error("controllers in non-MetroCluster system should be in same site");
                }
            }
        }
    }
}
