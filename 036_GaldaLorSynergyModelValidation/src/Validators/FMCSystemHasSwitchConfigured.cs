/*
 * Checks that a Fabric MetroCluster storage system has enough switches. The Switches collection is
 * registered as a target first. The check is skipped when the bound platform is null or its
 * platform model's IsFabricMetroCluster value is "no". Otherwise fewer than four switches is an
 * error.
 */
using System;
using System.Linq.Expressions;
using GaldaLor.Synergy.Core.Aspects;
using static GaldaLor.Synergy.Data.DM;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    [Validator(
        "A38C0D81-EBCE-4147-9A9E-17D5A0F60269",
        Intent =
            "When choosing Fabric Metro Cluster platform, it needs FC Switch to be configured")]
    public class FMCSystemHasSwitchConfigured : ValidatesSpecificProperty<StorageSystem, BoundPlatformOSRow>
    {
        public override string PropertyName { get { return "BoundPlatformIfKnown"; } }

        protected override void ValidateProperty(BoundPlatformOSRow boundPlatformOSRow)
        {
            // Registered before the null check, so the switch list is a target even when
            // validation is skipped.
            GetValueAndAddTargets(s => s.Switches);
            if (boundPlatformOSRow == null)
            {
                Add.Debug("BoundPlatform not set for system");
                return;
            }
            var isFabricMetroCluster = boundPlatformOSRow.PlatformModelRow.IsFabricMetroCluster;
            // Exact, case-sensitive comparison. Only "no" skips, and any other value goes on to
            // the count.
            if (isFabricMetroCluster.Equals("no"))
            {
                Add.Debug("not a Fabric MetroCluster system");
                return;
            }
            // Counts every switch in the collection. For example, 3 switches fail and 4 or more
            // pass.
            if (CurrentPart.Switches.Count < 4)
            {
                Add.Error("Fabric MetroCluster system requires 4 FC switches");
            }
        }

        public override string ToString()
        {
            return "Fabric MetroCluster storage system has switch configured";
        }
    }
}
