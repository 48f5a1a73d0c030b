/*
 * Checks the aggregate's AggrType against the ONTAP release that its storage system is bound to.
 * When no platform is bound, nothing is reported. An unsupported type is an error whose message
 * names the type and the release's full version name.
 */
using GaldaLor.Synergy.CommonMath;
using static GaldaLor.Synergy.Data.DM;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    public class AggregateTypeIsValid : ValidatesSpecificProperty<Aggregate, AggregateType>
    {
        public override string PropertyName
        {
            get { return "AggrType"; }
        }

        protected override void ValidateProperty(AggregateType aggrtype)
        {
            // Reads through the controller and storage system, so the bound platform is registered
            // as a dependency target.
            BoundPlatformOSRow boundOS = GetValueAndAddTargets(a => a.Controller.StorageSystem.BoundPlatformIfKnown);
            if (boundOS != null && !boundOS.IsAggregateTypeSupported(aggrtype))
            {
                string msg = string.Format("{0} aggregate is not supported on ONTAP {1}", aggrtype, boundOS.OperatingSystemReleaseRow.FullVersionName);
                Add.Error(msg);
            }
        }
    }
}
