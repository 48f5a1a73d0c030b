/*
 * Requires a VServer to have a root volume unless its type is admin or node. Those two types are
 * skipped with a debug note naming the type.
 */
using System.Linq.Expressions;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.CommonMath;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    public class VServerHasRootVolume : ValidatesSpecificProperty<VServer, Volume>
    {
        public override string PropertyName
        {
            get { return "RootVolume"; }
        }

        protected override void ValidateProperty(Volume value)
        {
            VServer currentVServer = CurrentPart;
            VServerType vserverType = CurrentPart.VserverType;

            if (vserverType == VServerType.admin || vserverType == VServerType.node)
            {
                Add.Debug(string.Format("Skip validation. VServerType is {0}", vserverType));
                return;
            }

            // Only a missing volume fails; a present one passes with no message.
            if (value == null)
            {
                Add.Error("RootVolume is not configured");
                return;
            }
        }
    }
}
