/*
 * Lists the kinds of aggregate, and each one carries a display text such as "64-bit".
 */
using System.ComponentModel;

namespace GaldaLor.Synergy.CommonMath
{
	public enum AggregateType
	{
		[Description( "32-bit" )]
		Standard32Bit,
		[Description( "64-bit" )]
		Large64Bit,
		[Description( "VolumeGroup" )]
		VolumeGroup
	};
}
