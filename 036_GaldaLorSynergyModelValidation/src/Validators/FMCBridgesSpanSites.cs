/*
 * Supplies the diversity base class with the bridges of the current bridge's storage system as the
 * parts to compare on Site, along with the error and skip texts. The check is skipped when the
 * bridge has no storage system or IsFabricMetroCluster() is false for it.
 */
using System.Collections.Generic;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    public class FMCBridgesSpanSites : ValidatesSpecificPropertyForDiversity<Bridge, Site>
    {
        public override string PropertyName
        {
            get { return "Site"; }
        }


        public override string ToString()
        {
            return "Fabric MetroCluster bridges span unique sites";
        }

        protected override IEnumerable<Bridge> FindPotentiallyClashingParts()
        {
            var storageSystem = CurrentPart.StorageSystem;

            return storageSystem.Bridges;
        }

        protected override string GetErrorText()
        {
            return "Fabric MetroCluster must have bridges spanning unique sites";
        }

        protected override bool ShouldSkipValidation()
        {

            // The null test comes first, so IsFabricMetroCluster is never called on a missing
            // system.
            return (CurrentPart.StorageSystem == null || !CurrentPart.StorageSystem.IsFabricMetroCluster());
        }

        protected override string GetMessageForSkippedValidation()
        {
            return "not a Fabric MetroCluster bridge";
        }
    }

}
