using System.ComponentModel;

namespace GaldaLor.Synergy.CommonMath
{
	/// <summary>
	/// Values follow declaration order, so inserting a member shifts those after it.
	/// </summary>
	public enum DriveType
	{
		// fibre channel/serial attached SCSI
		[Description("FC/SAS")]
		FC_SAS,

		/// <summary>
		/// Multilevel SATA
		/// </summary>
		[Description("MSATA")]
		MSATA,

		// serial advanced technology attachment
		[Description("SATA")]
		SATA,
		// solid state drive
		[Description("SSD")]
		SSD,
		// Logical Unit Number ( SAN )
		[Description("LUN")]
		LUN
	}
}
