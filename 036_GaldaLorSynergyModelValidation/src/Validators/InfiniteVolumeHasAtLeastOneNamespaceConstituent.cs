/*
 * Reports an error when no volume in the infinite volume's VServer both points back to it and has
 * the Namespace constituent role. The size parameter is unused; the count comes from the VServer's
 * whole volume list.
 */
using System.Linq;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    public class InfiniteVolumeHasAtLeastOneNamespaceConstituent : ValidatesSpecificProperty<InfiniteVolume, long>
    {
        public override string PropertyName
        {
            get { return "ProvisionedSize_Bytes"; }
        }

        protected override void ValidateProperty(long size)
        {
            GetValueAndAddTargets(a => a.Constituents);

            var count = CurrentPart.VServer.Volumes.Where(v => (v.InfiniVol == CurrentPart &&
                v.ConstituentRole.Equals(ConstituentRoleType.Namespace))).Count();

            if (count == 0)
            {
                Add.Error(string.Format("Infinite volume {0} must have a namespace constituent.",
                    CurrentPart.Name));
            }
        }
    }
}
