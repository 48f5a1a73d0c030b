/*
 * Rejects a traditional volume on an aggregate whose storage system, reached through its
 * controller, runs clustered ONTAP (IsCMode true). A false IsTradVolume is only logged at debug
 * level, and a traditional volume on a non-clustered system passes.
 */
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    /// <summary>
    /// Validates that the traditional volume type is supported by the system type of a volume
    /// </summary>
    public class TraditionalVolumeIsSupportedBySystem : ValidatesSpecificProperty<Aggregate, bool>
    {
        public override string PropertyName
        {
            get { return "IsTradVolume"; }
        }

        protected override void ValidateProperty(bool isTradVolume)
        {
            // The chain dereferences the aggregate's controller and that controller's storage
            // system.
            bool isCMode = GetValueAndAddTargets(a => a.Controller.StorageSystem.IsCMode);

            if (!isTradVolume) Add.Debug(string.Format("{0} aggregate.IsTradVolume=False", this));
            if (isCMode)
            {
                if (isTradVolume)
                {
                    Add.Error("traditional volume is not supported by clustered ONTAP");
                }
            }
        }
    }
}
