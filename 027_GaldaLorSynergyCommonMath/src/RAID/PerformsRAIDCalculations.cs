namespace GaldaLor.Synergy.CommonMath.RAID
{
	using System;
	using System.Diagnostics.CodeAnalysis;
	using System.Linq;

	using GaldaLor.Synergy.CommonMath.Units;
	using GaldaLor.Synergy.CommonMath.BuildSpec;

	using GaldaLor.Synergy.Data;
	using static GaldaLor.Synergy.Data.DM;

	/// <summary>
	/// Provides methods for calculating capacity and RAID group sizes.
	/// </summary>
	public static class PerformsRAIDCalculations
	{
		#region RaidDP or Raid-4
		[Obsolete("Call FewestLiveDrivesSatisfyingCapacityRequirementBasedOnRaidType")]
		public static DriveCountSummary FewestLiveDrivesSatisfyingCapacityRequirementWithRaidDP(
			DriveSummary driveSummary,
			GiB totalNeeded,
			BoundPlatformOSRow boundModel,
			int minimumRaidGroupCount = 1)
		{
			return FewestLiveDrivesSatisfyingCapacityRequirementBasedOnRaidType(driveSummary, totalNeeded, boundModel, RaidType.RAID_DP, minimumRaidGroupCount);
		}


		[Obsolete("Call FewestLiveDrivesSatisfyingCapacityRequirementBasedOnRaidType")]
		public static DriveCountSummary FewestLiveDrivesSatisfyingCapacityRequirementWithRaid4(
			DriveSummary driveSummary,
			GiB totalNeeded,
			BoundPlatformOSRow boundModel,
			int minimumRaidGroupCount = 1)
		{
			return FewestLiveDrivesSatisfyingCapacityRequirementBasedOnRaidType(driveSummary, totalNeeded, boundModel, RaidType.RAID_4, minimumRaidGroupCount);
		}

		[Obsolete("Call MaximumRaidSizeForThisDiskOnThisBoundModel with fdsd.DriveCapacitySummary and RaidType.RAID_DP")]
		public static int MaximumRaidDPSizeForThisDiskOnThisBoundModel(FuzzyDriveSizingDetails driveSizingDetails, BoundPlatformOSRow boundModel)
		{
			return MaximumRaidSizeForThisDiskOnThisBoundModel(driveSizingDetails.DriveCapacitySummary, boundModel, RaidType.RAID_DP);
		}


		[Obsolete("Call MaximumRaidSizeForThisDiskOnThisBoundModel with fdsd.DriveCapacitySummary and raidType")]
		private static int MaximumRaidSizeForThisDiskOnThisBoundModel(FuzzyDriveSizingDetails driveSizingDetails, BoundPlatformOSRow boundModel, RaidType raidType)
		{
			return MaximumRaidSizeForThisDiskOnThisBoundModel(driveSizingDetails.DriveCapacitySummary, boundModel, raidType);
		}

		[Obsolete("Use GetAggregateLimitType extension method on the OntapVersion")]
		public static bool EnforcesAggregateLimitsByDataDiskPreWaflYield(this BoundPlatformOSRow boundModel)
		{
			return boundModel.OperatingSystemReleaseRow.Version.StartsWith("7.3") || boundModel.OperatingSystemReleaseRow.Version.StartsWith("8");
		}
		#endregion

		#region disk size calculations
		[Obsolete("Call with fuzzyDriveSizingDetails.rightSizedCapacity.")]
		public static GiB PerDiskYieldAfterFixedOverheads(FuzzyDriveSizingDetails driveSizingDetails)
		{
			return PerDiskYieldAfterFixedOverheads(driveSizingDetails.RightSizedCapacity);
		}


		[Obsolete("Call with fuzzyDriveSizingDetails.rightSizedCapacity.")]
		public static GiB PerDiskYieldAfterOverheads(FuzzyDriveSizingDetails driveSizingDetails)
		{
			Proportion wafl = 0.9m;
			return PerDiskYieldAfterFixedOverheads(driveSizingDetails) * (decimal)wafl;
		}
		#endregion

		[Obsolete("Use GetParityDriveCount extension method on RaidTypeClass.")]
		public static int GetParityDrivePerRaidGroup(RaidType raidtype)
		{
			return raidtype.GetParityCountPerGroup();
		}

		[Obsolete("Use GetAggregateCapacityEstimate(x.DriveCapacitySummary, ...) instead.")]
		public static AggregateDriveCountAndCapacitySummary GetAggregateCapacity(FuzzyDriveSizingDetails driveSizingDetails, RaidType raidType, int raidSize, int totalDrives, Proportion snapReserved, bool isSyncMirrored, bool isHybrid)
		{
			return GetAggregateCapacityEstimate(driveSizingDetails.DriveCapacitySummary, raidType, raidSize, totalDrives, snapReserved, isSyncMirrored, isHybrid);
		}

		/// <summary>
		/// Determines the fewest number of hard drives of a specific capacity that satisfy the specified total capacity requirements.
		/// </summary>
		/// <param name="driveSummary">Represents a particular type of drive.</param>
		/// <param name="totalNeeded">The total usable capacity needed for the deployment.</param>
		/// <param name="boundModel">Specifies the platform and Operating System (OS or ONTAP) Release.</param>
		/// <param name="raidType">The kind of RAID configuration used.</param>
		/// <param name="minimumRaidGroupCount">You can ask for creation of a "minimum" number of raid groups to achieve a more parallel disk configuration.</param>
		/// <returns>The minimum physical number of hard drives required to achieve the specified capacity goals.</returns>
		public static DriveCountSummary FewestLiveDrivesSatisfyingCapacityRequirementBasedOnRaidType(DriveSummary driveSummary, GiB totalNeeded, BoundPlatformOSRow boundModel, RaidType raidType, int minimumRaidGroupCount = 1)
		{
			// Clamps the requirement to at least 1 GiB, so a zero or negative request still sizes
			// a non-empty aggregate.
			totalNeeded = (GiB)Math.Max(1m, totalNeeded.Value);

			var aggregateSpecifier = new AggregateSpecifier(boundModel, driveSummary);
			var aggregateCreationInformationList = aggregateSpecifier.MeetYieldRequirement(totalNeeded, raidType).ToList();
			// When the yield split produces fewer aggregates than requested, half the capacity is
			// sized once and the list is doubled, giving two identical aggregates whose drive
			// counts are summed.
			if (minimumRaidGroupCount > aggregateCreationInformationList.Count)
			{
				aggregateCreationInformationList = aggregateSpecifier.MeetYieldRequirement(totalNeeded / 2.0m, raidType).ToList();
				// The list now holds each half-size aggregate twice, so the total yield covers
				// totalNeeded while using two groups. This yields two groups only, even when
				// minimumRaidGroupCount is larger.
				aggregateCreationInformationList.AddRange(aggregateCreationInformationList);
			}
			var result = new DriveCountSummary(0, 0);
			foreach (var iterator in aggregateCreationInformationList)
			{
				result += iterator.DriveCountSummary;
			}
			return result;
		}


		public static int MaximumRaidSizeForThisDiskOnThisBoundModel(DriveSummary capacitySummary, BoundPlatformOSRow boundModel, RaidType raidType)
		{
			// Under a data-drive limit, parity drives do not count toward the aggregate cap, so
			// they are added on top of the data-drive maximum.
			bool useAggregateParity = boundModel.OperatingSystemReleaseRow.GetParsedOntapVersion().GetAggregateLimitType(boundModel.PlatformModelRow) == AggregateLimitType.ByDataDrives;
			if (useAggregateParity)
			{
				return raidType.GetParityCountPerGroup() + boundModel.GetMaxDataDrivesInAggregate(capacitySummary);
			}
			return boundModel.GetMaxDrivesInAggregate(capacitySummary);
		}


		public static int GetMaxDataDrivesInAggregate(this BoundPlatformOSRow boundModel, DriveSummary capacitySummary)
		{
			const int MAX_DISKS_IN_AGGR_IN_WAFL_YIELD = 16384;

			// This limit only applies when aggregates are capped by data drives; with a
			// data-and-parity cap, the caller must use GetMaxDrivesInAggregate instead.
			if (boundModel.OperatingSystemReleaseRow.GetParsedOntapVersion().GetAggregateLimitType(boundModel.PlatformModelRow) == AggregateLimitType.ByDataAndParityDrives)
			{
				throw new ArgumentOutOfRangeException("boundModel");
			}
			decimal maxDiskPerAggr = MAX_DISKS_IN_AGGR_IN_WAFL_YIELD;
			decimal diskYield = (decimal)(WrappedDecimal)PerDiskYieldAfterFixedOverheads(capacitySummary.RightSizedCapacity);
			// Divides the fixed cap by the per-drive yield and rounds down. For example, a yield
			// of 1000 gives floor(16384 / 1000) = 16 drives.
			return (int)(Math.Floor(maxDiskPerAggr / diskYield));
		}


		public static int GetMaxDrivesInAggregate(this BoundPlatformOSRow boundModel, DriveSummary capacitySummary)
		{
			const int MAX_DISKS_IN_AGGR_IN_WAFL_YIELD = 16384;

			// This is the mirror image of GetMaxDataDrivesInAggregate: it is valid only when
			// parity drives count toward the cap.
			if (boundModel.OperatingSystemReleaseRow.GetParsedOntapVersion().GetAggregateLimitType(boundModel.PlatformModelRow) == AggregateLimitType.ByDataDrives)
			{
				throw new ArgumentOutOfRangeException("boundModel");
			}
			decimal maxDiskPerAggr = MAX_DISKS_IN_AGGR_IN_WAFL_YIELD;
			// Uses the high physical capacity rather than the right-sized yield, so this count is
			// the more conservative of the two.
			decimal diskYield = (decimal)(WrappedDecimal)capacitySummary.HighPhysCapacity;
			return (int)(Math.Floor(maxDiskPerAggr / diskYield));
		}


		public static GiB PerDiskYieldAfterFixedOverheads(GiB rightSizedCapacity)
		{
			MiB operatingSystemReservation = 0.205m;
			// Converts to MiB so that the 0.205 MiB reservation is taken off in matching units
			// before converting back to GiB.
			return (GiB)((MiB)rightSizedCapacity - operatingSystemReservation);
		}


		public static GiB PerDiskYieldAfterOverheads(this GiB rightSizedCapacity)
		{
			Proportion wafl = 0.9m;
			// Keeps 90% of the fixed-overhead yield. For example, 1000 GiB yields 900 GiB, less
			// the small reservation.
			return PerDiskYieldAfterFixedOverheads(rightSizedCapacity) * (decimal)wafl;
		}


		public static int MinDoubleParityRaidGroupSizePerExpectedDisk()
		{
			return 3;
		}


		public static int MinSingleParityRaidGroupSizePerExpectedDisk(FuzzyDriveSizingDetails driveSizingDetails, PlatformModelRow platformModel)
		{
			return 2;
		}


		/// <summary>
		/// Calculates the usable aggregate capacity and number of spare drives for per RAID group.
		/// </summary>
		/// <param name="driveCapacitySummary"><see cref="DriveSummary" /> that has capacity information.</param>
		/// <param name="raidType"><see cref="RaidType" /> for the deployment.</param>
		/// <param name="raidSize">The number of disks per RAID group.</param>
		/// <param name="totalDrives">The total number of drives in the aggregate.</param>
		/// <param name="snapReserved">Percent reserved for snapshots.</param>
		/// <param name="isSyncMirrored">If <c>true</c>, the aggregate is sync mirrored.</param>
		/// <param name="isHybrid">if <c>true</c>, the aggregate is hybird.</param>
		/// <param name="aggrType"><see cref="AggregateType"/> of the deployment. If <c>VolumeGroup</c>, the right-sized capacity is allocated for user data.</param>
		/// <param name="ddpRaidSpares">DDP minimum required spare number.</param>
		/// <returns><see cref="AggregateDriveCountAndCapacitySummary" /> that contains aggregate capacity information.
		/// This result includes:  <list type="bullet">
		/// <item><description>total usable capacity of the aggregate.</description></item>
		/// <item><description>total number of drives, count of parity drives, and count of spare drives <see cref="DriveCountSummary"/>.</description></item>
		/// </list></returns>
		public static AggregateDriveCountAndCapacitySummary GetAggregateCapacityEstimate(DriveSummary driveCapacitySummary, RaidType raidType, int raidSize, int totalDrives, Proportion snapReserved, bool isSyncMirrored, bool isHybrid, AggregateType aggrType = AggregateType.Large64Bit, int? ddpRaidSpares = null)
		{
			if (isSyncMirrored)
			{
				// A mirrored aggregate holds two identical plexes, so only half the drives are
				// sized. An odd count cannot be split evenly.
				if ((totalDrives % 2) != 0)
				{
					throw new ArgumentException("Invalid Value. totalDrives has be even number if SyncMirrored is enabled.");
				}
				else
				{
					totalDrives /= 2;
				}
			}

			int minRaidGroupSize = raidType.GetMinimumRaidSizePerGroup();
			if (raidSize < minRaidGroupSize || totalDrives < minRaidGroupSize)
			{
				throw new ArgumentException("Invalid Value. totalDrives is smaller than minimum RaidGroup size.");
			}

			// A leftover smaller than a minimum group cannot form its own RAID group, so it is
			// rejected rather than dropped.
			if (totalDrives % raidSize != 0 && totalDrives % raidSize < minRaidGroupSize)
			{
				throw new ArgumentException("Invalid Value. The last raidgroup size is smaller than minimum RaidGroup size.");
			}

			// A VolumeGroup gets the full right-sized capacity, while other aggregate types lose
			// the fixed reservation and the WAFL share.
			GiB yieldPerHardDrive = aggrType == AggregateType.VolumeGroup ? driveCapacitySummary.RightSizedCapacity : PerDiskYieldAfterOverheads(driveCapacitySummary.RightSizedCapacity);
			int numberOfRaidGroups = totalDrives / raidSize;
			// A valid remainder forms one extra, smaller group. For example, 20 drives with a
			// raidSize of 16 gives 2 groups.
			if (totalDrives % raidSize >= minRaidGroupSize)
			{
				numberOfRaidGroups++;
			}

			int totalParityDisks = numberOfRaidGroups * raidType.GetParityCountPerGroup();
			int dataDriveCount;
			int spareDriveCount;

			// An explicit DDP spare count replaces the per-type reserved spares, and those spares
			// are taken out of the data drives.
			var reservedSpareCount = ddpRaidSpares ?? raidType.GetReservedSpareCountPerGroup(totalDrives);
			dataDriveCount = totalDrives - totalParityDisks - reservedSpareCount;
			spareDriveCount = reservedSpareCount;
			var aggregateSize = (GiB)(dataDriveCount * yieldPerHardDrive.Value);

			var driveCounts = new DriveCountSummary(dataDriveCount, totalParityDisks)
			{
				PolicyBasedSpareCount = 0,
				VolumeGroupSpareCount = spareDriveCount
			};
			if (isSyncMirrored)
			{
				// The mirror count covers the second plex, which matches the data and parity
				// drives of the halved total.
				driveCounts.MirrorCount = dataDriveCount + totalParityDisks;
			}

			var result = new AggregateDriveCountAndCapacitySummary()
			{
				DriveCountSummary = driveCounts,
				AggregateSize = (TiB)aggregateSize,
				FlashPoolCacheSize = (TiB)0m
			};
			// The snapshot reserve is a share of the aggregate size and is not deducted from
			// AggregateSize.
			result.SnapReserveSize = (TiB)(aggregateSize * (decimal)snapReserved);
			return result;
		}
	}
}
