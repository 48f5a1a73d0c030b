using System.Collections.Generic;
using GaldaLor.Synergy.CommonMath.RAID;

namespace GaldaLor.Synergy.CommonMath.BuildSpec
{
	/// <summary>
	/// The aggregates and spare drive count planned for a single controller.
	/// </summary>
	public class ControllerAggregateCreationInformation
	{
		/// <summary>
		/// The aggregates list is kept as given, so later changes by the caller show through
		/// Aggregates.
		/// </summary>
		public ControllerAggregateCreationInformation(List<SingleAggregateCreationInformation> aggregates, int spares)
		{
			Aggregates = aggregates;
			Spares = spares;
		}

		public List<SingleAggregateCreationInformation> Aggregates { get; private set; }
		public int Spares { get; private set; }
	}
}
