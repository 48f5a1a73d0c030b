using System;
using GaldaLor.Pelberia.CommonMath.Units;
using GaldaLor.Pelberia.Core.Aspects;

namespace GaldaLor.Pelberia.Model.Things
{
	/// <summary>
	/// Default snapshot reserve proportions used by the scenario.
	/// </summary>
	[Serializable]
	public class SnapShotPolicy : Policy
	{
		[AutoNotifyPropertyChanged]
		public Proportion DefaultSnapReserve { get; set; }

		[AutoNotifyPropertyChanged]
		public Proportion ExpectedAggregateSnapReserve { get; set; }

		public SnapShotPolicy()
		{
			// Both reserves start at zero.
			DefaultSnapReserve = .00m;
			ExpectedAggregateSnapReserve = .00m;
		}

		// ReSharper disable once UnusedMember.Local
		private void ContractInvariants()
		{
		}
	}
}
