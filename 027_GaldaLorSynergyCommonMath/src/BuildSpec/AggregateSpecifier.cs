using System;
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.CommonMath.RAID;
using GaldaLor.Synergy.CommonMath.Units;
using BoundPlatformOSRow = GaldaLor.Synergy.Data.DM.BoundPlatformOSRow;

namespace GaldaLor.Synergy.CommonMath.BuildSpec
{
	/// <summary>
	/// A class that generates mathematically possible options for populating a complement of physical drives into
	/// logical aggregates.
	/// </summary>
	public class AggregateSpecifier
	{
		private readonly Data.DM.BoundPlatformOSRow boundPlatform;
		private readonly DriveSummary driveSummary;
		private readonly AggregateLimitFinder limitFinder;

		public AggregateSpecifier(BoundPlatformOSRow boundPlatform, DriveSummary driveSummary)
		{
			this.boundPlatform = boundPlatform;
			this.driveSummary = driveSummary;
			limitFinder = new AggregateLimitFinder(boundPlatform, driveSummary);
		}

		/// <remarks>
		/// DOCUMENT: Jawa item 19630 need free standing Sane Drive Count Engine (Part 1)
		/// </remarks>
		/// <param name="driveCount">How many are we distributing</param>
		/// <param name="raidType">Parity calculations are based on Raid Type.</param>
		/// <param name="isMirrored">True if we should populate one aggregate and remember to double it for mirroring.</param>
		public IEnumerable<SingleAggregateCreationInformation> MeetButDoNotExceedDriveCount(int driveCount,
			RaidType raidType = RaidType.RAID_DP, bool isMirrored = false)
		{
			// Mirroring doubles every drive, so only half the drive count is distributed and the
			// mirror copy is added later through MirrorCount.
			int mirroringFactor = isMirrored ? 2 : 1;
			int parityDrivePerRaidGroup = raidType.GetParityCountPerGroup();
			// The smallest aggregate is one data drive plus its parity drives; with RAID_DP parity
			// of 2 that is 3 drives, or 6 when mirrored.
			int smallestNonMirroredAggregate = parityDrivePerRaidGroup + 1;
			int smallestAggregateIncludingMirroring = smallestNonMirroredAggregate * mirroringFactor;
			if (driveCount >= smallestAggregateIncludingMirroring)
			{
				// Called only for its side effect so that a version parse failure surfaces here,
				// before any aggregate is yielded.
				boundPlatform.OperatingSystemReleaseRow.GetParsedOntapVersion(); // Protect other code from worrying about parsing errors.
				int drivesInLargestAggregate = limitFinder.LargestPossibleDriveCount;
				int drivesInLargestBalancedAggregate = limitFinder.LargestDeficiencyFreeDriveCount;
				int remainingDriveCount = driveCount / mirroringFactor;

				// Leftover drives fewer than one minimal aggregate are dropped rather than
				// yielded.
				while (remainingDriveCount >= smallestNonMirroredAggregate)
				{
					// Overflow beyond the largest aggregate is split off in deficiency-free
					// chunks, so later aggregates take the remainder.
					if (remainingDriveCount > drivesInLargestAggregate)
					{
						limitFinder.SelectedDriveCount = drivesInLargestBalancedAggregate;
					}
					else
					{
						limitFinder.SelectedDriveCount = remainingDriveCount;
					}
					// Subtracts what the finder actually selected, which may differ from the
					// requested count after it settles on a raid size.
					remainingDriveCount -= limitFinder.SelectedDriveCount;
					// Versions starting with "8." produce 64-bit aggregates; every other version
					// produces 32-bit ones.
					var aggrType = boundPlatform.Version.StartsWith("8.") ? AggregateType.Large64Bit : AggregateType.Standard32Bit; 
					var driveCountSummary = new DriveCountSummary(
						limitFinder.DataDrivesAtSelectedRaidSize,
						limitFinder.RaidGroupsAtSelectedRaidSize * limitFinder.ParityCountPerRaidGroup);
					if (isMirrored)
					{
						driveCountSummary.MirrorCount = driveCountSummary.LiveCount;
					}
					yield return new SingleAggregateCreationInformation(raidType, limitFinder.SelectedRaidSize,
						driveCountSummary, false, aggrType, isMirrored);
				}
			}
		}

		/// <remarks>
		/// DOCUMENT: Jawa item 19630 need free standing Sane Drive Count Engine (Part 1)
		/// </remarks>
		/// <param name="totalNeeded">How much capacity is needed.</param>
		/// <param name="raidType">Parity calculations are based on Raid Type.</param>
		/// <param name="isMirrored">True if we should populate one aggregate and remember to double it for mirroring.</param>
		public IEnumerable<SingleAggregateCreationInformation> MeetYieldRequirement(GiB totalNeeded,
			RaidType raidType = RaidType.RAID_DP, bool isMirrored = false)
		{
			// Clamped to at least 1 GiB so that a zero or negative need still yields one
			// aggregate.
			decimal totalNeeded_GiB = Math.Max(1, totalNeeded.Value);
			decimal driveYield_GiB = PerformsRAIDCalculations.PerDiskYieldAfterOverheads(driveSummary.RightSizedCapacity).Value;

			limitFinder.SelectedDriveCount = limitFinder.LargestPossibleDriveCount;
			int dataDrivesInLargestAggregate = limitFinder.DataDrivesAtSelectedRaidSize;

			limitFinder.SelectedDriveCount = limitFinder.LargestDeficiencyFreeDriveCount;
			int dataDrivesInLargestBalancedAggregate = limitFinder.DataDrivesAtSelectedRaidSize;

			decimal remainingRequirement_GiB = totalNeeded_GiB;
			while (remainingRequirement_GiB > 0)
			{
				// Rounds up, e.g. 1000 GiB needed at 300 GiB per drive gives 4 data drives.
				int dataDrivesRequiredToMeet = (int)Math.Ceiling(remainingRequirement_GiB / driveYield_GiB);
				// Needs too large for one aggregate take a full-size one now and loop again for
				// the rest.
				if (dataDrivesRequiredToMeet > dataDrivesInLargestAggregate)
				{
					if (dataDrivesRequiredToMeet <= dataDrivesInLargestBalancedAggregate)
					{
						limitFinder.SelectedDriveCount = limitFinder.LargestPossibleDriveCount;
					}
					else
					{
						limitFinder.SelectedDriveCount = limitFinder.LargestDeficiencyFreeDriveCount;
					}
				}
				else
				{
					limitFinder.SelectAsCloseAsPossibleToThisDataDriveCount(dataDrivesRequiredToMeet);
				}

				decimal aggregateYield_GiB = limitFinder.DataDrivesAtSelectedRaidSize * driveYield_GiB;
				// The loop ends once yield meets or exceeds the need, so the last aggregate may
				// overshoot.
				remainingRequirement_GiB -= aggregateYield_GiB;
				
				var driveCountSummary = new DriveCountSummary(
					limitFinder.DataDrivesAtSelectedRaidSize,
					limitFinder.RaidGroupsAtSelectedRaidSize * limitFinder.ParityCountPerRaidGroup);
				if (isMirrored)
				{
					driveCountSummary.MirrorCount = driveCountSummary.LiveCount;
				}
				yield return new SingleAggregateCreationInformation(raidType, limitFinder.SelectedRaidSize,
					driveCountSummary, false, limitFinder.SelectedAggregateType, isMirrored);
			}
		}
	}
}
