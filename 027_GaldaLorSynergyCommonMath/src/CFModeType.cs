/*
 * Lists the modes partner, single_image, dual_fabric, standby and mixed, and each Description text
 * is the same as its member name.
 */
using System.ComponentModel;

namespace GaldaLor.Synergy.CommonMath
{
	public enum CFModeType
	{
		// partner
		[Description("partner")]
		partner,
		// single_image
		[Description("single_image")]
		single_image,
		// dual_fabric
		[Description("dual_fabric")]
		dual_fabric,
		// standby
		[Description("standby")]
		standby,
		// mixed
		[Description("mixed")]
		mixed
	}
}
