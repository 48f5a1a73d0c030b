/*
 * Errors when a controller's only aggregate is a Flash Pool, except on clustered systems, where
 * the check is skipped. Each aggregate's hybrid flag is read first, with a debug note for each
 * non-hybrid one.
 */
using System.Linq;
using System.Diagnostics;
using static GaldaLor.Synergy.Data.DM;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.CommonMath;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
	public class FlashPoolNotTheOnlyAggregateInController : ValidatesSpecificProperty<Controller, INotifiableCollection<Aggregate>>
	{
		public override string PropertyName { get { return "Aggregates"; } }

		protected override void ValidateProperty(INotifiableCollection<Aggregate> value)
		{
			bool isCMode = GetValueAndAddTargets( CurrentPart.StorageSystem, s => s.IsCMode );

			foreach(Aggregate a in value)
			{
				bool isHybrid = GetValueAndAddTargets( a, a1 => a1.IsHybrid );
				if(! isHybrid)
					Add.Debug("Skip this validation for non Flash Pool");
			}

			if(isCMode)
			{
				Add.Debug("Skip this validation for Clustered ONTAP system");
			} else if(value.Count == 1 && value.Where( a => a.IsHybrid ).Any() )
			{
				Add.Error("Flash Pool is the only aggregate in controller");
			}
		}

		public override string ToString()
		{
			return "Flash Pool is not the only aggregate in the controller";
		}

	}
}
