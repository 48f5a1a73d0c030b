/*
 * Counts the volumes in the VServer that point back to this infinite volume with the Data role,
 * ignoring the size parameter.
 */
using System.Linq;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    public class InfiniteVolumeHasTwoDataConstituent : ValidatesSpecificProperty<InfiniteVolume, long>
    {
        public override string PropertyName
        {
            get { return "ProvisionedSize_Bytes"; }
        }

        protected override void ValidateProperty(long size)
        {
            GetValueAndAddTargets(a => a.Constituents);

            var count = CurrentPart.VServer.Volumes.Where(v => (v.InfiniVol == CurrentPart &&
                v.ConstituentRole.Equals(ConstituentRoleType.Data))).Count();

            // The rule is "at least two": a count of 2 or 3 passes, while 0 or 1 gives an error.
            if (count < 2)
            {
                Add.Error( string.Format("Infinite volume {0} must have two data constituent.",
                    CurrentPart.Name));
            }
        }
    }
}
