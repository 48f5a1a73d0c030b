/*
 * Static helpers for hardware sizing. They turn a pool's total capacity into data and parity drive
 * counts for a chosen drive, compute a spare count, and list supported clustered platform models
 * ordered by drive limit so that the biggest one can be picked. Model listing falls back to a
 * fixed operating system release when none is requested.
 */
using System;
using System.Collections.Generic;
using static GaldaLor.Synergy.Data.DM;
using GaldaLor.Synergy.Data;
using GaldaLor.Synergy.CommonMath;
using Units = GaldaLor.Synergy.CommonMath.Units;
using GaldaLor.Synergy.CommonMath.RAID;

namespace GaldaLor.Synergy.EfficiencyPlugin.Logic
{
    /// <summary>
    /// Placeholding namespace for static implementations of various calculations
    ///   which need tweaking and analysis before being added to Synergy.CommonMath.
    /// </summary>
    public static class AssortedHardwareCalculations
    {
		public static DriveInformation FewestLiveDrivesSatisfyingPoolRequirements(
			StoragePool pool,
			DriveVitalsByType driveVitalsByType,
			BoundPlatformOSRow boundModel)
		{
			// Only the A_la_DP RAID type is handled; any other throws NotImplementedException.
			if (pool.RaidType != RaidType.RAID_DP)
			{
				throw new NotImplementedException();
			}

			// The pool's drive type must be one that DriveVitalsByType filled in, otherwise the
			// indexer throws.
			DriveSummary driveForPool = driveVitalsByType[pool.DriveType];
			
			decimal poolMediaDrives = pool.CalculateTotalMediaRequirement_GiB();

			DriveCountSummary aggregateHardware = PerformsRAIDCalculations.FewestLiveDrivesSatisfyingCapacityRequirementBasedOnRaidType(
				driveForPool, (Units.GiB)poolMediaDrives, boundModel, RaidType.RAID_DP, 1);

			// Only data and parity counts are carried over; spares are not set here.
			return new DriveInformation(driveForPool, aggregateHardware.DataCount, aggregateHardware.ParityCount);
		}

		public static int DetermineSpareDriveCount(int liveDrives)
		{
			const int defaultSparesFootprint = 84;

			return Util.CeilInt(liveDrives, defaultSparesFootprint);
		}

		public static IEnumerable<BoundPlatformOSRow> MatchVersionedModelsInIncreasingSize(int minDrives, OperatingSystemReleaseRow requestedRelease)
		{
			List<BoundPlatformOSRow> supportedPlatforms = new List<BoundPlatformOSRow>();

			// some versions don't have things...
			OperatingSystemReleaseRow osBindings = requestedRelease ?? FindOntap731();
			
			foreach (BoundPlatformOSRow currentPlatform in osBindings.Platforms.Values)
			{
				// A model qualifies only if it has a drive limit, is not past its end of
				// availability, is clustered, supports at least minDrives drives and is supported
				// by StorEffCompatibilityTracker.
				if(!currentPlatform.IsMaxDriveCountNull() &&
					!ExtendsPlatformModelRow.IsPastKnownEndOfAvailability(currentPlatform.PlatformModelRow) &&
					ExtendsPlatformModelRow.IsClustered(currentPlatform.PlatformModelRow) &&
					currentPlatform.MaxDriveCount >= minDrives &&
					StorEffCompatibilityTracker.IsSupportedByStorEff(currentPlatform))
				{
					supportedPlatforms.Add(currentPlatform);
				}
			}
			
			// sort by how many drives it supports
			supportedPlatforms.Sort(new VersionedModelComparer());
			
			return supportedPlatforms;
		}
		
		public static BoundPlatformOSRow BiggestVersionedModel()
		{
			BoundPlatformOSRow matchedPlatformOS = null;
			// Asking for at least one drive matches every qualifying model, so keeping the last
			// entry of the ascending list gives the largest drive limit, or null when none
			// qualifies.
			foreach(BoundPlatformOSRow platform in AssortedHardwareCalculations.MatchVersionedModelsInIncreasingSize(1, null))
			{
				matchedPlatformOS = platform;
			}

			return matchedPlatformOS;
		}

		public static OperatingSystemReleaseRow FindOntap731()
		{
			// Looks up a fixed family and version in the lazily loaded data manager.
			return LazyDataManagerLoader.DataManager.OperatingSystemRelease.FindByFamilyAndVersion("ONTAP", "7.3.1");
		}
		
        #region VersionedModelComparer

        public class VersionedModelComparer : IComparer<BoundPlatformOSRow>
        {
            public int Compare(BoundPlatformOSRow x, BoundPlatformOSRow y)
            {
                int xDriveLimit = x.MaxDriveCount; 
                int yDriveLimit = y.MaxDriveCount;
                // Negative when x allows fewer drives, so sorting puts the smallest drive limit
                // first.
                return (xDriveLimit - yDriveLimit);
            }
        }
        #endregion
    }
}
