using System.Diagnostics;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Model.Things;
using static GaldaLor.Synergy.Data.DM;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    /// <summary>
    /// Validates that a storage system does not exceed the drive count and capacity limits
    ///   imposed by the platform/OS pair.
    /// </summary>
    public class StorageSystemDrivesDoNotExceedLimits : ValidatesSpecificProperty<StorageSystem, INotifiableCollection<Drive>>
    {
        public override string PropertyName { get { return "AllDrives"; } }

        protected override void ValidateProperty(INotifiableCollection<Drive> value)
        {
            // Read only to register the platform as a target, so a platform change reruns the
            // limit check.
            GetValueAndAddTargets(a => a.BoundPlatformIfKnown);
            Trace.TraceInformation("validator: running StorageSystemDrivesDoNotExceedLimits(AllDrives on {0})", CurrentPart);
            // The limit itself is computed by the storage system; this rule only reports the
            // result.
            if(CurrentPart.IsDriveCountExceedMaxDriveLimit())
                Add.Error("drive count or capacity exceeds platform/OS limit");
        }
    }
}
