/*
 * Requires a switch manufacturer and, for a Cisco switch in a Fabric MetroCluster system, requires
 * the bound platform's ONTAP release to be at least 8.1.1.
 */
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.CommonMath;
using System;
using System.Linq.Expressions;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    public class SwitchHasAManufacturer : ValidatesSpecificProperty<Switch, string>
    {
        public override string PropertyName { get { return "Manufacturer"; } }

        protected override void ValidateProperty(string manufacturer)
        {
            if (string.IsNullOrEmpty(manufacturer))
            {
                Add.Error("switch does not have a manufacturer specified");
                return;
            }

            var storageSystem = CurrentPart.StorageSystem;
            if (storageSystem != null &&
                storageSystem.IsFabricMetroCluster() &&
                manufacturer.ToLower() == "cisco")
            {
                // The returned value is discarded; the platform is read directly on the next line.
                GetValueAndAddTargets(s => s.StorageSystem.BoundPlatformIfKnown);
                var currentOntapVersion = OntapVersion.FromVersionString(storageSystem.BoundPlatformIfKnown.OperatingSystemReleaseRow.Version);

                if (currentOntapVersion < OntapVersion.FromVersionString("8.1.1"))
                    Add.Error("Cisco switch is only support Fabric MetroCluster after 8.1.1");
            }
        }
    }
}
