/*
 * Picks two representative drives for a platform model, one for DriveType.FC_SAS and one for
 * DriveType.SATA, and records their speed and capacities. The constructor filters the model's
 * bound drives through GetPotentialDrives, which keeps only drives that fit the embedded platform
 * and the requested shelf or slot count. It then orders them by right-sized capacity, largest
 * first. Fast gets the largest drive at the highest speed and SATA the largest at the lowest
 * speed, and lookups go through ContainsKey and the indexer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.CommonMath;
using Units = GaldaLor.Synergy.CommonMath.Units;
using GaldaLor.Synergy.Data;
using static GaldaLor.Synergy.Data.DM;

namespace GaldaLor.Synergy.EfficiencyPlugin.Logic
{
	/// <summary>
	/// The Drive attributes we're interested in, one for each DriveType. So much more compact than a typed datatable!
	/// </summary>
	public class DriveVitalsByType
	{
		/// <summary>
		/// Holds exactly the Fast and SATA entries once the constructor finishes.
		/// </summary>
		private Dictionary<DriveType, DriveSummary> map;

		public DriveVitalsByType(BoundPlatformOSRow boundModel, ShelfClass shelf, int drivesPerShelf)
		{
			this.map = new Dictionary<DriveType, DriveSummary>();

			// Despite the variable name, OrderByDescending puts the largest right-sized capacity
			// first, so First below picks the biggest drive at a given speed.
			IEnumerable<DriveRow> sortedPotentialModelDrivesSmallestToBiggest = GetPotentialDrives(boundModel, shelf, drivesPerShelf).OrderByDescending(d => d.RightSizedCapacity_KiB);
			if(sortedPotentialModelDrivesSmallestToBiggest.Count() == 0)
			{
				// With no candidate drive no summary can be built, so the whole hardware
				// determination fails here.
				throw new SiteHardwareDeterminationException();
			}

			var speedsFastestFirst = sortedPotentialModelDrivesSmallestToBiggest.Select(d => d.DriveSpeed).Distinct().OrderByDescending(speed => speed);

			DriveRow fastestDrive = sortedPotentialModelDrivesSmallestToBiggest.First(d => d.DriveSpeed.Equals(speedsFastestFirst.First()));
			// Uses the lowest distinct speed; when every candidate shares one speed, Fast and SATA
			// describe the same drive.
			DriveRow biggestDrive = sortedPotentialModelDrivesSmallestToBiggest.First(d => d.DriveSpeed.Equals(speedsFastestFirst.Last()));

			this.map[DriveType.FC_SAS] = new DriveSummary(
				DriveType.FC_SAS,
				fastestDrive.DriveSpeed,
				fastestDrive.MarketingCapacity_GB,
				(decimal)(Units.WrappedDecimal)(Units.GiB)(Units.KiB)fastestDrive.RightSizedCapacity_KiB,
				(decimal)(Units.WrappedDecimal)(Units.GiB)(Units.KiB)fastestDrive.HighPhysCapacity_KiB);

			this.map[DriveType.SATA] = new DriveSummary(
				DriveType.SATA,
				biggestDrive.DriveSpeed,
				biggestDrive.MarketingCapacity_GB,
				(decimal)(Units.WrappedDecimal)(Units.GiB)(Units.KiB)biggestDrive.RightSizedCapacity_KiB,
				(decimal)(Units.WrappedDecimal)(Units.GiB)(Units.KiB)biggestDrive.HighPhysCapacity_KiB);
		}

		/// <summary>
		/// Two drives count as the same when type, speed, right-sized capacity and high physical
		/// capacity all agree; other fields are ignored.
		/// </summary>
		private bool driveSpecsMatch(DriveRow drive1, DriveRow drive2)
		{
			bool sameType = drive1.DriveType == drive2.DriveType;
			bool sameSpeed = drive1.DriveSpeed == drive2.DriveSpeed;
			bool sameSize = drive1.RightSizedCapacity_KiB == drive2.RightSizedCapacity_KiB;
			bool sameHPC = drive1.HighPhysCapacity_KiB == drive2.HighPhysCapacity_KiB;

			return (sameType && sameSpeed && sameSize && sameHPC);
		}

		private IEnumerable<DriveRow> GetPotentialDrives(BoundPlatformOSRow boundModel, ShelfClass shelf, int drivesPerShelf)
		{
			// the enumerable is created lazily by yielding to the caller as we proceed. That way, if the caller doesn't request the resulting enumerable to 
			// be materialized (e.g., by sorting it into a different enumerable, multiple enumeration, etc)
			// then we don't waste cycles gathering info we won't use.

			string shelfType = shelf.ToString();
			// An Unspecified shelf means no shelf-name filter; drives are then filtered by slot
			// count, or not at all.
			bool useEmbedded = shelf.Equals(ShelfClass.Unspecified);

			foreach (BoundPlatformOSDriveRow boundDrive in boundModel.GetBoundPlatformOSDriveRows())
			{
				DriveRow potentiallyEmbeddedDrive = boundDrive.DriveRow;

				if (ExtendsPlatformModelRow.IsEmbedded(boundModel.PlatformModelRow))
				{
					// On an embedded platform, a bound drive is kept only if it matches the specs
					// of a drive in one of the platform's embedded drive-shelf bindings.
					bool theDriveInPlatform = GaldaLor.Synergy.Data.ExtendsBoundPlatformOSRow.GetEmbeddedDriveShelfBindings(boundModel).Select(dr => dr.DriveRow).Where(driveShelf => this.driveSpecsMatch(driveShelf, potentiallyEmbeddedDrive)).Count() > 0;
					if (!theDriveInPlatform)
					{
						continue;
					}
				}

				if (!useEmbedded)
				{
					BoundShelfDriveRow[] boundShelvesToDrive = potentiallyEmbeddedDrive.GetBoundShelfDriveRows();
					bool isValidDriveOfShelfType =
						(boundShelvesToDrive.Select(sr => sr.ShelfRow).Where(s => StorEffCompatibilityTracker.ShelfMatchesShelfClass(s, shelf)).Count() > 0);
					if (isValidDriveOfShelfType)
					{
						yield return potentiallyEmbeddedDrive;
					}
				}
				else
				{
					// A drivesPerShelf of 0, as EstimateSliceCount passes, skips the slot-count
					// filter and keeps every remaining drive.
					if (drivesPerShelf > 0)
					{
						BoundShelfDriveRow[] boundShelvesToDrive = potentiallyEmbeddedDrive.GetBoundShelfDriveRows();
						bool isValidBackDriveOnFoundationShelfType =
							(boundShelvesToDrive.Select(sr => sr.ShelfRow).Where(s => s.DriveSlotCount == drivesPerShelf).Count() > 0);
						if (isValidBackDriveOnFoundationShelfType)
						{
							yield return potentiallyEmbeddedDrive;
						}
					}
					else
					{
						yield return potentiallyEmbeddedDrive;
					}
				}
			}
		}

		public bool ContainsKey(DriveType type)
		{
			return this.map.ContainsKey(type);
		}

		public DriveSummary this[DriveType index]
		{
			get
			{
				// Throws KeyNotFoundException for a type not in the map; check with ContainsKey
				// first.
				return this.map[index];
			}
		}
	}
}
