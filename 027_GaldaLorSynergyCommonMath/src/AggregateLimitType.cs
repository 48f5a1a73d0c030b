using System.ComponentModel;

namespace GaldaLor.Synergy.CommonMath
{
	/// <summary>
	/// Indicates whether the limits calculated should be calculated by data drives alone or data drives and parity drives as well
	/// </summary>
	public enum AggregateLimitType
	{
		/// <summary>
		/// Calculates aggregate size limits according to data drives.
		/// </summary>
		[Description( "Calculates aggregate size limits according to data drives." )]
		ByDataDrives,

		/// <summary>
		/// Calculates aggregate size limits according to data drives AND parity drives.
		/// </summary>
		[Description( "Calculates aggregate size limits according to data drives AND parity drives." )]
		ByDataAndParityDrives,
	}
}
