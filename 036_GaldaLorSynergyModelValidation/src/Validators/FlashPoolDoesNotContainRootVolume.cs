/*
 * Rejects a Flash Pool aggregate that is a dedicated root aggregate or that holds a root volume.
 * It reports at most one error, because the dedicated-root case is checked first.
 */
using System.Linq;
using static GaldaLor.Synergy.Data.DM;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.CommonMath;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
	public class FlashPoolDoesNotContainRootVolume : FlashPoolValidator
	{
		protected override void ValidateFlashPool(Aggregate aggr)
		{
            var volumes = GetValueAndAddTargets( a => a.Volumes ); // for the targets
			// Each volume's options are read before either check, so the targets are the same
			// whichever error is reported.
			foreach(Volume v in volumes)
			{
				GetValueAndAddTargets( v, v1 => v1.Options ); // for the targets
			}

			if( aggr.IsDedicatedRoot )
			{
                Add.Error("Flash Pool is set as dedicated root aggregate");
			}
			else if( volumes.Where( v => v.IsRootVolume()).Any() )
			{
                Add.Error("Flash Pool contains root volume");
			}

		}
	}
}
