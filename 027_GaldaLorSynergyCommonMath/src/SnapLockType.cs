using System.ComponentModel;

namespace GaldaLor.Synergy.CommonMath
{
	/// <summary>
	/// Specifies the type of SnapLock storage in use.
	/// </summary>
	public enum SnapLockType
	{
		/// <summary>
		/// SnapLock is not in use.
		/// </summary>
		[Description("None")]
		None,

		/// <summary>
		/// SnapLock Enterprise is in use
		/// </summary>
		[Description("Enterprise")]
		Enterprise,

		/// <summary>
		/// SnapLock Compliance is in use
		/// </summary>
		[Description("Compliance")]
		Compliance,
	}
}
