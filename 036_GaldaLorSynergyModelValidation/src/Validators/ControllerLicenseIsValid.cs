/*
 * Flags controller licenses the storage system cannot use: a non-empty syncmirror_local value on a
 * clustered system, and a non-empty vstorageattach value where the system does not support that
 * license. A missing key becomes null and counts as not licensed.
 */
using System;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Core.ModelSupport;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    public class ControllerLicenseIsValid : ValidatesSpecificProperty<Controller, OptionDictionary>
    {
        public override string PropertyName
        {
            get { return "Licenses"; }
        }

        protected override void ValidateProperty(OptionDictionary licenses)
        {
            string syncmirrorLocal = licenses.ContainsKey("syncmirror_local") ? licenses["syncmirror_local"] : null;
            if (GetValueAndAddTargets(c => c.StorageSystem.IsCMode) && !String.IsNullOrEmpty(syncmirrorLocal))
            {
                Add.Error("Syncmirror license is invalid for clustered ONTAP");
            }

            string vstorageAttach = licenses.ContainsKey("vstorageattach") ? licenses["vstorageattach"] : null;
            // The returned platform is discarded, so only the call's target registration matters,
            // since the check below reads the storage system directly.
            GetValueAndAddTargets(c => c.StorageSystem.BoundPlatformIfKnown);
            if (!CurrentPart.StorageSystem.SupportsVStorageAttachLicense() && !String.IsNullOrEmpty(vstorageAttach))
            {
                Add.Error(String.Format("{0} license is invalid for storage system selected platform", "V_StorageAttach"));
            }
        }
    }
}
