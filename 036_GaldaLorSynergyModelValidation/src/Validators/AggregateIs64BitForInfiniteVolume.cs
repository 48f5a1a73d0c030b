/*
 * Requires an aggregate that holds any Infinite Volume constituent to be of type Large64Bit.
 * Aggregates without constituents only get a debug note.
 */
using System.Linq;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Validation.Validators {
	public class AggregateIs64BitForInfiniteVolume : ValidatesSpecificProperty<Aggregate, AggregateType> {
		public override string PropertyName { get { return "AggrType"; } }
		protected override void ValidateProperty(AggregateType aggrtype) {
			// Reads Volumes through GetValueAndAddTargets before the check that uses
			// CurrentPart.Volumes directly.
			GetValueAndAddTargets(a => a.Volumes);
			if(!CurrentPart.Volumes.Where(v => v.IsInfiniVolConstituent).Any()) {
				Add.Debug("Skip validation since no consituent on aggregate");
			}
			else if(aggrtype != AggregateType.Large64Bit) {
				Add.Error("Aggregate need to be 64 bit to support Infinite Volume");
			}
		}
	}
}
