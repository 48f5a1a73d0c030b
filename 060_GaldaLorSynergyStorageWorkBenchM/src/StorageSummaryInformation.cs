/*
 * Holds small helpers for storage summaries: a drive-type-and-speed key built from a drive row,
 * and the RAID size limit a system's effective RAID policy sets for that drive's class.
 */
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Model.Building;
using GaldaLor.Synergy.Model.Things;
using DM = GaldaLor.Synergy.Data.DM;

namespace GaldaLor.Synergy.StorageWorkBench.Model
{
	public static class StorageSummaryInformation
	{
		public const string DriveDescriptionForTotal = "Totals";
		private static DriveTypeByRPM GetDriveTypeByRPM(DM.DriveRow drive)
		{
			return new DriveTypeByRPM(drive.DriveType, drive.DriveSpeed);
		}

		/// <summary>
		/// Get Raid size based on drive type.
		/// </summary>
		/// <param name="system"></param>
		/// <param name="driveRow"></param>
		/// <returns></returns>
		private static int GetRaidSizeBasedOnDriveType(StorageSystem system, DM.DriveRow driveRow)
		{
			// The limit comes from the RaidPolicy in effect for this system, looked up by the
			// drive's class rather than by the drive model itself.
			return system.GetEffectivePolicy<RaidPolicy>().GetCustomLimitOnRaidSizeByDriveType(driveRow.GetDriveClass());
		}
	}
}
