/*
 * Rejects a traditional volume on an aggregate whose type is Large64Bit; any other aggregate type
 * allows the flag. A false IsTradVolume is only logged at debug level.
 */
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    /// <summary>
    /// Validates that the traditional volume type is supported by the aggregate type of that volume
    /// </summary>
    public class TraditionalVolumeIsSupportedByAggregateType : ValidatesSpecificProperty<Aggregate, bool>
    {
        public override string PropertyName
        {
            get { return "IsTradVolume"; }
        }

        protected override void ValidateProperty(bool isTradVol)
        {
            // The aggregate type is read whether or not the flag is set, before either check runs.
            AggregateType aggrType = GetValueAndAddTargets(a => a.AggrType);

            if (!isTradVol) Add.Debug(string.Format("{0} aggregate.IsTradVolume=False", this));
            if (aggrType == AggregateType.Large64Bit)
            {
                if (isTradVol)
                {
                    Add.Error("traditional volume is not supported by 64 bit aggregate");
                }
            }
        }
    }
}
