/*
 * Builds and checks shelf groups for a storage system. Existing shelves are turned into drive-mix
 * keys and grouped by them. Embedded and external shelves are added through StorageSystemBuilder,
 * and auto aggregates can be rebuilt afterwards. Bound platforms can be tested for support of
 * every shelf group.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using GaldaLor.Synergy.CommonMath;
using DM = GaldaLor.Synergy.Data.DM;
using GaldaLor.Synergy.Model.Building;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageWorkBench.Model
{
	public static class StorageSystemShelfGroupFactory
	{
		public static ObservableCollection<ShelfGroup> DeriveShelfGroupFromShelvesAndDrives(StorageSystem storageSystem, bool includeEmbedded = false)
		{
			// Embedded shelves are dropped unless includeEmbedded is set, as are shelves with no
			// drives or no known model. Grouping goes through ShelfConfigProxy's Equals and
			// GetHashCode, so two shelves share a group only when their proxies compare equal.
			var shelfGroups = from shelf in storageSystem.Shelves.Where(shelf => includeEmbedded || !shelf.IsEmbedded)
							  .Where(ShelfHasDrives)
							  .Where(ShelfDriveTypeIsKnown)
							  .Where(ShelfModelIsKnown)
							  let shelfConfigProxy = CreateShelfConfigProxyForExistingShelf(shelf)
							  group shelf by shelfConfigProxy into groups
							  select new ShelfGroup(groups.Key, storageSystem)
							  {
								  Shelves = new ObservableCollection<Shelf>(groups.ToList())
							  };

			// The query is deferred until this point, where it is run once and copied into the
			// returned collection.
			return new ObservableCollection<ShelfGroup>(shelfGroups);
		}

		/// <summary>
		/// Convert a Shelf to a ShelfConfigProxy
		/// </summary>
		/// <param name="shelf"></param>
		/// <returns></returns>
		public static ShelfConfigProxy CreateShelfConfigProxyForExistingShelf(Shelf shelf)
		{
			if (shelf != null)
			{
				// Each entry pairs one physical drive model with how many drives of that model the
				// shelf holds.
				var driveCounts = new System.Collections.Generic.List<System.Tuple<DM.DriveRow, int>>();

				// Example: a shelf holding drives of models A, A and B yields [(A,2),(B,1)], so
				// shelves with the same mix and shelf model produce matching proxies.
				foreach (var uniqueDriveRow in shelf.Drives.Select(d => d.PhysicalModelIfKnown).Distinct())
				{
					driveCounts.Add(new Tuple<DM.DriveRow, int>(uniqueDriveRow, shelf.Drives.Where(d => d.PhysicalModelIfKnown.Equals(uniqueDriveRow)).Count()));
				}

				return new ShelfConfigProxy(driveCounts, shelf.ShelfModelIfKnown);
			}
			// A null shelf gives a null proxy rather than an empty one.
			return null;
		}

		private static Boolean ShelfHasDrives(Shelf shelf)
		{
			return shelf.Drives.Count > 0;
		}

		private static Boolean ShelfDriveTypeIsKnown(Shelf shelf)
		{
			return true;
		}

		private static Boolean ShelfModelIsKnown(Shelf shelf)
		{
			return shelf.ShelfModelIfKnown != null;
		}

		/// <summary>
		/// Add an embedded shelf if needed and add any  and all necessary disks.
		/// If there is an existing embedded shelf, modify the existing embedded shelf and disks.
		/// </summary>
		public static void AddEmbeddedDrives(StorageSystem storageSystem, ShelfConfigProxy boundedShelfDrive, AutoAggregateBuildSetting autoAggrsetting)
		{
			if (storageSystem.Shelves != null)
			{
				// SingleOrDefault throws if more than one shelf is embedded; with none it returns
				// null and a new embedded shelf is created.
				var embeddedShelf = storageSystem.Shelves.Where(sh => sh.IsEmbedded).SingleOrDefault();
				if (embeddedShelf != null)
				{
					AddDrivesToShelf(embeddedShelf, (boundedShelfDrive.DriveRow), storageSystem);
				}
				else
				{
					AddNewShelfAndDrives(storageSystem, boundedShelfDrive, 1, true);
				}
			}
			else
			{
				AddNewShelfAndDrives(storageSystem, boundedShelfDrive, 1, true);
			}
		}

		public static ShelfGroup AddExternalShelfAndDrives(StorageSystem storageSystem, ShelfConfigProxy shelfConfigProxy, int numberOfShelves, AutoAggregateBuildSetting autoAggrSetting)
		{
			var storageSystemBuilder = new StorageSystemBuilder(storageSystem);
			// Adds numberOfShelves external shelves of the proxy's shelf model, all filled with
			// the proxy's drives. The returned reference is kept so that only these new shelves go
			// into the returned group.
			var shelvesRefrence = storageSystemBuilder.WithExternalShelves((shelfConfigProxy.ShelfRow), numberOfShelves, true, null)
							.Containing(shelfConfigProxy.DriveRow, true);

			if (autoAggrSetting.AutoAggregateBuild)
			{
				// Non-imported aggregates are removed before refilling, so the aggregate build
				// runs over the system that now includes the shelves just added.
				ExtendsModelObjectsToSupportAggregateBuild.RemoveNonImportedAggregate(storageSystem);
				var aggrBuilder = new AggregateBuilder(storageSystem);
				aggrBuilder.FillWithAggregates(autoAggrSetting.RootAggregate);
			}

			return new ShelfGroup(shelfConfigProxy, storageSystem)
			{
				Shelves = new ObservableCollection<Shelf>(shelvesRefrence.GetShelves())
			};
		}

		private static void AddNewShelfAndDrives(StorageSystem storageSystem, ShelfConfigProxy boundedShelfDrive, Int32 numberOfShelves, bool isEmbeddedShelf)
		{
			var storageSystemBuilder = new StorageSystemBuilder(storageSystem);
			// On the embedded path the proxy's ShelfRow and numberOfShelves are not used.
			if (isEmbeddedShelf)
			{
				storageSystemBuilder.WithEmbeddedShelf()
								.Containing((boundedShelfDrive.DriveRow), true);
			}
			else
			{
				storageSystemBuilder.WithExternalShelves((boundedShelfDrive.ShelfRow), numberOfShelves, true, null)
								.Containing((boundedShelfDrive.DriveRow), true);
			}
		}

		private static void AddDrivesToShelf(Shelf shelf, IEnumerable<System.Tuple<DM.DriveRow, Int32>> driveRow, StorageSystem system, int pool = 0)
		{
			// Each (drive row, count) tuple is expanded into count copies. For example,
			// [(A,2),(B,1)] becomes A, A, B, and each copy gets its own slot.
			foreach (var driveRows in driveRow.SelectMany(t => Enumerable.Repeat(t, t.Item2)))
			{
				// The slot is worked out again before each drive, from the highest slot already
				// taken on the shelf.
				var EmptySlotNumber = GetNextEmptyShelfSlotInGivenShelf(shelf);
				if (EmptySlotNumber > -1)
				{
					PhysicalDrive drive = new PhysicalDrive(driveRows.Item1);
					drive.Shelf = shelf;
					drive.StorageSystem = system;
					drive.Model = system.Model;
					drive.ShelfSlot = EmptySlotNumber;
					drive.Pool = pool;
				}
				else
				{
					// Hit when the shelf has no slot left beyond its highest used one.
					throw new ArgumentOutOfRangeException(string.Format(
						"Unable to determine slot for drive, shelf will only hold {0} drives.", shelf.MaxDriveCount));
				}
			}
		}

		private static int GetNextEmptyShelfSlotInGivenShelf(Shelf shelf)
		{
			if (shelf != null)
			{
				// A null shelf, an empty shelf, or a shelf whose drives have no slot all start at
				// slot 0.
				if (shelf.Drives.Count > 0)
				{
					int? maxDriveSlot = shelf.Drives.Select(d => d.ShelfSlot).Max();
					if (maxDriveSlot.HasValue)
					{
						//Slots are n-1 representation numbering and no need to consider z index value
						if (maxDriveSlot.Value + 1 < shelf.MaxDriveCount)
						{
							// With MaxDriveCount 24, a highest slot of 22 gives 23. A highest slot
							// of 23 gives 24, which is not below 24, so -1 is returned.
							return maxDriveSlot.Value + 1;
						}
						else
						{
							return -1;
						}
					}
				}
			}
			return 0;
		}

		private static bool ThisPlatformSupportThisDrive(DM.BoundPlatformOSRow model, DM.DriveRow drive)
		{
			// True when any drive binding of the platform refers to this drive row.
			var PlatformDrives = from bpd in model.GetBoundPlatformOSDriveRows() where (bpd.DriveRow).Equals(drive) select bpd;

			if (PlatformDrives != null && PlatformDrives.Count() > 0)
			{
				return true;
			}
			return false;
		}

		public static bool IsBoundPlatformSupportThisShelfGroup(DM.BoundPlatformOSRow boundPlatform, ShelfGroup shelfgroup)
		{
			// Every (drive row, count) in the group's proxy must have a binding on the platform.
			// That binding must match both the group's shelf row and the drive row by ==. The
			// first drive row without one makes the method return false, and a proxy with no drive
			// rows passes.
			foreach (var driveSpec in shelfgroup.Drive.DriveRow)
			{
				if (!boundPlatform.GetBoundPlatformOsShelfDriveRows()
					.Where(
						binding =>
							binding.BoundShelfDriveRow.ShelfRow == shelfgroup.Drive.ShelfRow &&
							binding.BoundShelfDriveRow.DriveRow == driveSpec.Item1).Any())
					return false;
			}

			return true;
		}

		public static bool IsBoundPlatformSupportAllShelfGroupsInSystem(DM.BoundPlatformOSRow boundPlatform, ObservableCollection<ShelfGroup> shelfGroups)
		{
			// An empty collection counts as supported. Otherwise a single unsupported group is
			// enough to return false.
			if (shelfGroups.Count > 0)
			{
				foreach (var shelfGroup in shelfGroups)
				{
					if (!IsBoundPlatformSupportThisShelfGroup(boundPlatform, shelfGroup))
					{
						return false;
					}
				}
			}
			return true;
		}
	}
}
