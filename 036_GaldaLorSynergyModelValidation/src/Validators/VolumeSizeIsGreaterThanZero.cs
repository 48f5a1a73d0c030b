/*
 * Warns when a volume's provisioned size is exactly zero bytes.
 */
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    public class VolumeSizeIsGreaterThanZero : ValidatesSpecificProperty<Volume, long>
    {
        public override string PropertyName { get { return "ProvisionedSize_Bytes"; } }

        protected override void ValidateProperty(long size)
        {
            if (size == 0L)
                Add.Warning("volume size is equal to 0");
        }
    }
}
