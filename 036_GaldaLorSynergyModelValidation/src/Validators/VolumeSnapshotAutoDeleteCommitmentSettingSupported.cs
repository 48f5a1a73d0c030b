/*
 * Rejects autodelete commitment=destroy on volumes whose storage system's bound platform runs an
 * ONTAP release below 7.3.1.
 */
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.CommonMath;
using System;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    public class VolumeSnapshotAutoDeleteCommitmentSettingSupported : ValidatesSpecificProperty<Volume, OptionDictionary>
    {
        public override string PropertyName { get { return "SnapshotAutoDeleteSettings"; } }

        protected override void ValidateProperty(OptionDictionary value)
        {
            var aggregate = CurrentPart.Aggregate;
            if (aggregate != null)
            {
                var storageSystem = aggregate.Controller != null ? aggregate.Controller.StorageSystem : null;
                // Every link from aggregate to platform must be present, so a missing controller,
                // system or platform adds no message.
                if (storageSystem != null && storageSystem.BoundPlatformIfKnown != null &&
                    (OntapVersion)storageSystem.BoundPlatformIfKnown.Version < (OntapVersion)"7.3.1" &&
                    value.ContainsKey("commitment") && value["commitment"] == "destroy")
                {
                    Add.Error("autodelete commitment=destroy only supported in ONTAP 7.3.1 and higher");
                }
            }
            else
                Add.Debug("volume's aggregate is not set, can't check snapshot autodelete commitment");
        }
    }
}
