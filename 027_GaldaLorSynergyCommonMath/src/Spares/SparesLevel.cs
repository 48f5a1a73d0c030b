using System.ComponentModel;

namespace GaldaLor.Synergy.CommonMath.Spares
{
	/// <summary>
	/// Descibes Minimum, Balanced, and Maximum sparing levels for a given system, these numbers
	/// are defined in documents, and are enumerated here to allow the columns to be used.
	/// </summary>
	public enum SparesLevel
	{
		/// <summary>
		/// Values follow declaration order from the smallest to the largest spare level.
		/// </summary>
		[Description("Minimum spares")]
		Minimum,
		[Description("Balanced spares")]
		Balanced,
		[Description("Maximum spares")]
		Maximum
	}
}
