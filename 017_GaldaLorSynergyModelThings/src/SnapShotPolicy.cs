/*
 * A snapshot policy holding two reserve proportions, both starting at zero.
 */
using System;
using GaldaLor.Synergy.CommonMath.Units;
using GaldaLor.Synergy.Core.Aspects;

namespace GaldaLor.Synergy.Model.Things
{
	[Serializable]
	[AutoNotifyPropertyChanged]
	public class SnapShotPolicy : Policy
	{
		public Proportion DefaultSnapReserve { get; set; }

		public Proportion ExpectedAggregateSnapReserve { get; set; }

		public SnapShotPolicy()
		{
			// The decimal literals convert to Proportion values, so .00m means a zero share.
			DefaultSnapReserve = .00m;
			ExpectedAggregateSnapReserve = .00m;
		}

		// ReSharper disable once UnusedMember.Local
		private void ContractInvariants()
		{
		}
	}
}
