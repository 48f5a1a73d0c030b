/*
 * Supplies the diversity base class with the shelves of the current shelf's storage system as the
 * parts to compare on Site, along with the error text and skip rule. The check is skipped when the
 * shelf has no storage system or IsFabricMetroCluster() is false for it.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    public class FMCStacksSpanSites : ValidatesSpecificPropertyForDiversity<Shelf, Site>
    {
        public override string PropertyName
        {
            get { return "Site"; }
        }


        public override string ToString()
        {
            return "Fabric MetroCluster stacks span unique sites";
        }

        protected override IEnumerable<Shelf> FindPotentiallyClashingParts()
        {
            var storageSystem = CurrentPart.StorageSystem;

            return storageSystem.Shelves;
        }

        protected override string GetErrorText()
        {
            return "Fabric MetroCluster must have stacks spanning unique sites";
        }

        protected override bool ShouldSkipValidation()
        {
            // Short-circuiting keeps IsFabricMetroCluster from being called when the storage
            // system is null.
            return (CurrentPart.StorageSystem == null || !CurrentPart.StorageSystem.IsFabricMetroCluster());
        }

        protected override string GetMessageForSkippedValidation()
        {
            return "not a Fabric MetroCluster stack";
        }
    }

}
