/*
 * Flags a Flash Pool (hybrid) aggregate whose AggrType is Standard32Bit as an error. Non-hybrid
 * aggregates take the inherited path, which only logs this class's ToString text at debug level.
 */
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    public class AggregateTypeIs64BitForHybridAggregate : FlashPoolValidator
    {
        protected override void ValidateFlashPool(Aggregate aggr)
        {
            AggregateType aggrType = GetValueAndAddTargets(aggr, a => a.AggrType);
            if (aggrType == AggregateType.Standard32Bit)
            {
                Add.Error("Flash Pool should be 64 bit.");
            }
        }

        public override string ToString()
        {
            return "aggregate type is 64 Bit for Flash Pool";
        }
    }
}
