using System.ComponentModel;

namespace GaldaLor.Synergy.CommonMath.Units
{
	/// <summary>
	/// Describes the SI unit to use for converting between byte-scaled values and SI unit values
	/// </summary>
	public enum SIStorageUnit
	{
		/// <summary>
		/// Values follow declaration order, from the smallest unit to the largest.
		/// </summary>
		[Description( "MB" )]
		MB,

		[Description( "GB" )]
		GB,

		[Description("TB")]
		TB
	}
}
