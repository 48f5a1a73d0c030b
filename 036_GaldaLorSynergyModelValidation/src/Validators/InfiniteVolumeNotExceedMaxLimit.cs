/*
 * Asks an InfiniteVolumeBuilder for the current volume's largest allowed size. It passes the
 * namespace aggregate and whether the volume is guaranteed. An error is reported when the
 * provisioned byte size is larger than that limit. The message shows the configured size,
 * converted from bytes to TiB, next to the maximum, each to two decimal places.
 */
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.CommonMath.Units;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Model.Building;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    public class InfiniteVolumeNotExceedMaxLimit : ValidatesSpecificProperty<InfiniteVolume, long>
    {
        public override string PropertyName
        {
            get { return "ProvisionedSize_Bytes"; }
        }

        protected override void ValidateProperty(long size)
        {
            GetValueAndAddTargets(a => a.Constituents);

            var builder = new InfiniteVolumeBuilder(CurrentPart);
            var maxSize = builder.DetermineVServerMaxInfiniteVolumeSize(CurrentPart.NamespaceAggregate, CurrentPart.IsVolumeGuaranteed());
            // The comparison is done in bytes, and a size equal to the maximum passes.
            if (maxSize.ToByte() < size)
            {
                // The configured size goes from bytes to KiB and is then cast to TiB for display.
                // The maximum is printed straight from its own Value.
                string message = string.Format("Infinite Volume configured: {0:F2}; max: {1:F2}",
                    ((TiB)KiB.ByteValueToKiB(size)).Value, (maxSize).Value);

                Add.Error(message);
            }
        }
    }
}
