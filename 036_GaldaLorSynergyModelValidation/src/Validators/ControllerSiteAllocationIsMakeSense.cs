/*
 * Compares a controller's site with its partner's when the storage system has two controllers.
 * When IsFabricMetroCluster() is true the sites must differ. When the system is neither stretch
 * nor NeedSingleChassis, the sites must match. Single-controller systems raise nothing.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    public class ControllerSiteAllocationIsMakeSense : ValidatesSpecificProperty<Controller, Site>
    {
        public override string PropertyName
        {
            get { return "Site"; }
        }

        protected override void ValidateProperty(Site value)
        {
            if (CurrentPart.StorageSystem.HasTwoControllers)
            {
                // Single requires exactly one controller besides the current one, and throws
                // otherwise.
                Controller otherController = CurrentPart.StorageSystem.Controllers.Where(c => c != CurrentPart).Single();
                Site siteOfOtherController = GetValueAndAddTargets(otherController, p => p.Site);

                if (CurrentPart.StorageSystem.IsFabricMetroCluster())
                {
                    if (CurrentPart.Site == siteOfOtherController)
                    {
                        Add.Error("controllers in Fabric MetroCluster system should be in different site");
                        return;
                    }
                    else return;
                }

                // Stretch systems and those needing a single chassis may use either layout, so
                // neither site rule applies to them.
                if (!CurrentPart.StorageSystem.IsStrechMetroCluster && !CurrentPart.StorageSystem.NeedSingleChassis())
                {
                    if (CurrentPart.Site != siteOfOtherController)
                    {
                        Add.Error("controllers in non-MetroCluster system should be in same site");
                        return;
                    }
                }
            }
        }

        public override string ToString()
        {
            return "controller site allocation makes sense";
        }
    }
}
