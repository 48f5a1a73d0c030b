/*
 * Requires a dedicated root aggregate to hold only volumes for which IsRootVolume() is true. Other
 * aggregates are ignored with a debug note.
 */
using System.Linq;
using System.Linq.Expressions;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    public class DedicatedRootAggregateIsDedicated : ValidatesSpecificProperty<Aggregate, INotifiableCollection<Volume>>
    {
        public override string PropertyName
        {
            get { return "Volumes"; }
        }

        protected override void ValidateProperty(INotifiableCollection<Volume> value)
        {
            if (GetValueAndAddTargets(a => a.IsDedicatedRoot))
            {
                // One non-root volume is enough to fail; an empty volume collection passes.
                if (value.Where(v => !v.IsRootVolume()).Any())
                {
                    Add.Error("dedicated root aggregate contains data volumes");
                    return;
                }
            }
            else
            {
                Add.Debug("disregard rule since aggregate is not a dedicated root aggregate");
            }
        }
    }
}
