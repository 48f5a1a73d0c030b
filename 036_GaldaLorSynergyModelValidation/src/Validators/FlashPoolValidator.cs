/*
 * Base that splits aggregate validation on the IsHybrid flag. Hybrid aggregates go to the required
 * ValidateFlashPool, and the rest go to ValidateNormalAggregate. By default the non-hybrid path
 * only logs the subclass's ToString text at debug level.
 */
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    public abstract class FlashPoolValidator : ValidatesSpecificType<Aggregate>
    {
        protected abstract void ValidateFlashPool(Aggregate aggr);

        protected override void Validate(Aggregate aggr)
        {
            // IsHybrid is read through GetValueAndAddTargets, so changing it registers as a
            // dependency.
            if (GetValueAndAddTargets(a => a.IsHybrid))
            {
                ValidateFlashPool(aggr);
            }
            else
            {
                ValidateNormalAggregate(aggr);
            }
        }

        protected virtual void ValidateNormalAggregate(Aggregate aggr)
        {
            Add.Debug(ToString());
        }
    }
}
