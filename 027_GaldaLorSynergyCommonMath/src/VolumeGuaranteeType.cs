using System.ComponentModel;

namespace GaldaLor.Synergy.CommonMath
{
	/// <summary>
	/// Specifies the type of guarantee used for a given volume / lun.
	/// </summary>
	public enum VolumeGuaranteeType
	{
		// volume
		[Description("volume")]
		volume,
		// none
		[Description("none")]

		none,
		// file
		[Description("file")]
		@file
	}
}
