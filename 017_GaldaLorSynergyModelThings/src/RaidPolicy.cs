using System;
using System.Collections.Generic;
using GaldaLor.Synergy.CommonMath;

namespace GaldaLor.Synergy.Model.Things
{
	using GaldaLor.Synergy.CommonMath.RAID;

	/// A policy on RAID construction.  Defines the default RAID profile template, plus
	/// a set of maximum sizes for RAID groups based on the drive type.  For each
	/// drive type this is currently a simple macro on the maximum drive size that
	/// occupies TotalRaidBytesAddressSize.
	[Serializable]
	public class RaidPolicy : Policy
	{
		private System.Collections.Generic.Dictionary<DriveType, int> CustomLimitOnRaidSizeByDriveType
		{
			get;
			set;
		}


		/// Constructor
		public RaidPolicy()
		{
			CustomLimitOnRaidSizeByDriveType = new System.Collections.Generic.Dictionary<DriveType, int>();
			// New policies start with RAID6 as the default profile until a caller changes it.
			DefaultRaidType = RaidType.RAID_6;
		}

		public RaidType DefaultRaidType
		{
			get;
			set;
		}


		/// Gets the customized RAID size limit for the given disk type.  If the return value is int.MaxValue
		/// then the default maximum capacity size is used as defined in 
		/// GaldaLor.Synergy.CommonMath.RAID.RaidTypeFactory.CommonMath.RAID.MaximumSizeLimitProvider.TotalRaidBytesAddressSize
		/// divided by the drive capacity.
		public int GetCustomLimitOnRaidSizeByDriveType(DriveType driveType)
		{
			if (CustomLimitOnRaidSizeByDriveType.ContainsKey(driveType))
			{
				return CustomLimitOnRaidSizeByDriveType[driveType];
			}
			// Drive types with no entry report int.MaxValue, the same value a caller passes to
			// clear a limit, so get and set round-trip.
			return int.MaxValue;
		}

		/// Sets the RAID size limit for the given drive type.  If newLimit == int.MaxValue
		/// then the system default is used, which is the maximum capacity size as defined in
		/// GaldaLor.Synergy.CommonMath.RAID.RaidTypeFactory.CommonMath.RAID.MaximumSizeLimitProvider.TotalRaidBytesAddressSize
		/// divided by the drive capacity.
		public void SetCustomLimitOnRaidSizeByDriveType(DriveType driveType, int newLimit)
		{
			// int.MaxValue is never stored: it means "no custom limit", so setting it removes the
			// entry and a later get falls back to int.MaxValue anyway.
			if (newLimit == int.MaxValue && CustomLimitOnRaidSizeByDriveType.ContainsKey(driveType))
			{
				CustomLimitOnRaidSizeByDriveType.Remove(driveType);
			}
			else
			{
				// Any other value, including zero or negatives, is stored unchecked and replaces
				// an earlier limit for the same drive type.
				CustomLimitOnRaidSizeByDriveType[driveType] = newLimit;
			}
		}

	}
}
