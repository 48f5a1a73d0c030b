/*
 * Checks a volume's security style, with the rule chosen by the kind of volume.
 */
using System;
using System.Linq;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    public class VolumeHasAValidSecurityStyle : ValidatesSpecificProperty<Volume, string>
    {
        public override string PropertyName { get { return "SecurityStyle"; } }

        protected override void ValidateProperty(string securityStyle)
        {
            var validValues = new string[] { "unix", "ntfs", "mixed" };

            // A missing style is an error only on a root volume. The checks below are skipped for an
            // empty style.
            if (string.IsNullOrEmpty(securityStyle))
            {
                if (CurrentPart.IsRootVolume())
                    Add.Error("volume security style is not specified.");
                else
                    Add.Debug("volume security style is not specified.");
                return;
            }

            // An infinite volume accepts only "unified"; other non-constituent volumes accept
            // unix, ntfs or mixed, and constituents skip the check.
            if ((CurrentPart is InfiniteVolume) && securityStyle != "unified")
                Add.Error("volume security style is invalid.");
            else if (!(CurrentPart is InfiniteVolume) && (CurrentPart.ConstituentRole == ConstituentRoleType.NotConstituent) && !validValues.Contains(securityStyle))
                Add.Error("volume security style is invalid.");
        }
    }
}
