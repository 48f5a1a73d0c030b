/*
 * Lists RAID layouts with display texts. The member order sets the underlying values, from RAID_4
 * as 0 up to RAID_10 as 8.
 */
using System.ComponentModel;

namespace GaldaLor.Synergy.CommonMath.RAID
{
	public enum RaidType
	{
		[Description("RAID4")]
		RAID_4,
		
		[Description("RAID-DP")]
		RAID_DP,
		
		[Description("DDP")]
		DDP,

		[Description("RAID0")]
		RAID_0,
		
		[Description("RAID1")]
		RAID_1,
		
		[Description("RAID3")]
		RAID_3,
		
		[Description("RAID5")]
		RAID_5,
		
		[Description("RAID6")]
		RAID_6,
				
		[Description("RAID10")]
		RAID_10
	}
}
