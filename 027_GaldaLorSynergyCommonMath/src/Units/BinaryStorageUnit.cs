/*
 * Names the three binary storage units, MiB, GiB and TiB, and each Description text matches its
 * member name.
 */
using System.ComponentModel;

namespace GaldaLor.Synergy.CommonMath.Units
{
	// -----------------------------------------------------------------------
	public enum BinaryStorageUnit
	{
		[Description( "MiB" )]
		MiB,

		[Description( "GiB" )]
		GiB,

		[Description( "TiB" )]
		TiB,
	}
}
