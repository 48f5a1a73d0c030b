/*
 * Checks that a switch's model supports Fabric MetroCluster. The storage system is read first and
 * registered as a target. The check is skipped when the switch has no model or its storage system
 * is missing or not Fabric MetroCluster. Otherwise the system's bound platform is registered, and
 * an error is raised when the model row's SupportFMC value is "no".
 */
using System;
using System.Linq.Expressions;
using GaldaLor.Synergy.Core.Aspects;
using static GaldaLor.Synergy.Data.DM;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    [Validator(
        "6C619F5F-1F08-4304-B686-42B8961CCEE5",
        Intent =
            "Switch support Fabric Metro Cluster")]
    public class FMCSwitchSupportFabricMetroCluster : ValidatesSpecificProperty<Switch, SwitchRow>
    {
        public override string PropertyName { get { return "SwitchModel"; } }

        protected override void ValidateProperty(SwitchRow switchRow)
        {
            // Read before the null check on the model, so the storage system is registered as a
            // target even when validation is skipped.
            var stgSys = GetValueAndAddTargets(s => s.StorageSystem);
            if (switchRow == null)
            {
                Add.Debug("switch does not have a model specified");
                return;
            }
            if (stgSys == null || !stgSys.IsFabricMetroCluster)
            {
                Add.Debug("not a Fabric MetroCluster FC switch");
                return;
            }
            GetValueAndAddTargets(stgSys, s => s.BoundPlatformIfKnown);
            // Exact, case-sensitive comparison. Only the value "no" fails, and any other text
            // passes.
            if (switchRow.SupportFMC.Equals("no"))
            {
                Add.Error(string.Format("{0} does not support Fabric MetroCluster", switchRow.PartDescription));
            }
        }

        public override string ToString()
        {
            return "switch supports Fabric MetroCluster";
        }
    }
}
