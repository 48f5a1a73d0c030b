using System.Linq;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    /// <summary>
    /// Aggregate: if it has MSATA drives in it then it's a 64-bit one.
    /// </summary>
    public class AggregateWithDs4486Are64Bit : ValidatesSpecificProperty<Aggregate, INotifiableCollection<Drive>>
    {
        /// <summary>
        /// The name of the property that this class validates.
        /// </summary>
        public override string PropertyName
        {
            get { return "Drives"; }
        }

        /// <summary>
        /// If any DS4486s in aggregate: Then the aggregate must have only  64-bit aggregate. 
        /// </summary>
        protected override void ValidateProperty(INotifiableCollection<Drive> drives)
        {
            if (ExtendsToProvideCompatibility.ContainsAnyDS4486Shelves(drives))
            {
                // Reading each RAID group and its aggregate type registers them as targets, so
                // changing either reruns the rule.
                var raidGroups = (from d in drives
                                  select GetValueAndAddTargets(d, dr => dr.RaidGroup)).Where(r => GetValueAndAddTargets(r, rg => rg.Aggregate.AggrType) != AggregateType.Large64Bit);

                // Any drive whose RAID group's aggregate is not 64-bit fails the whole aggregate
                // once a DS4486 is present.
                if (raidGroups.Any())
                    Add.Error("MSATA drive can only be used for 64-bit aggregate.");
                else
                    DeclareSuccess();
            }
            else
            {
                Add.Debug("no DS4486 in aggregate");
            }
        }
    }
}
