/*
 * Builds the drive-picker choices and drive add, delete and replace operations for one third-party
 * drive set that is shown as a single shelf, so only the drive count and drive capacity can be
 * changed. The choices are the set's distinct drive capacity summaries, largest first, plus an
 * "empty" or "mixed" marker when there are none or several. Count and capacity changes delete
 * drives, then re-add drives with the chosen capacity until the saved count is reached. Each
 * delete or add runs inside its own undo wrapper.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.CommonMath.Units;
using GaldaLor.Synergy.Core.ViewModelSupport;
using GaldaLor.Synergy.Model.Building;
using GaldaLor.Synergy.Resources;
using GaldaLor.Synergy.Core.ModelSupport;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves {
	public class ThirdPartyShelfGroup : ShelfGroup, IComparer<Aggregate>, IComparer<GB> {
		/// <summary>
		/// 1,048,576,000 bytes per GB, which fits in an int. The product below is computed as a
		/// long.
		/// </summary>
		private static readonly int bytePerGB = 1024*1024*1000;
		private readonly ThirdPartyDriveSet driveSet;
		/// <summary>
		/// The effective pool is read once in the constructor, so drives added later use the value
		/// from construction time.
		/// </summary>
		private readonly int pool;

		public ThirdPartyShelfGroup(ThirdPartyDriveSet driveSet)
			: base(driveSet.StorageSystem, "thirdparty") {
			this.driveSet = driveSet;

			DriveCountAdjustmentEnabled = true;
			DriveCountMaximum = 2000;
			/* Since ExternalShelves are always only a single shelf, we set Shelf Count adjustment to false */
			ShelfCountAdjustmentEnabled = false;
			// The pool is set before InitializeObject, so it is ready for any drive work that
			// initialization triggers.
			pool = DeterminesEffectivePool.GetEffectivePool(driveSet);

			InitializeObject();
		}

		protected override IEnumerable<object> GetPossibleDriveSelections() {

			var drives =
				from d in driveSet.Drives
				select d.CapacitySummary into c
				where c != null
				select c;
			// The sort uses this class's IComparer<GB>, which orders by GB.Value. Descending order
			// puts the largest capacity first, and GetCapacityForNewDrives relies on that.
			var distinctDrives = drives.Distinct().OrderByDescending(c => c.RawMarketingCapacity, this);
			var driveSelections = from d in distinctDrives select (object)d;
			int count = driveSelections.Count();
			// With no drives the list is "empty" plus a default SSD summary, so a DriveSummary is
			// always available. With one capacity the list is just that summary. With several
			// capacities "mixed" comes first, so it becomes the initial selection.
			switch (count) {
				case 0:
					return new object[] { "empty", new DriveSummary(DriveType.SSD, 50m, 1000m, 938.77m, 938.77m) };
				case 1:
					return driveSelections;
				default:
					return new object[] { "mixed" }.Concat(driveSelections);
			}
		}

		protected override object GetInitialDriveSelection() {
			return GetPossibleDriveSelections().First();
		}

		protected override void ChangeShelfCount(int newShelfCount) {
			throw new InvalidOperationException();
		}

		protected override void ChangeShelvesToMatchSelection(object shelfSelection) {
			throw new InvalidOperationException();
		}

		protected override void ChangeDrivesToMatchSelection(object driveSelection) {
			DriveSummary capacity = driveSelection as DriveSummary;
			if (capacity == null) {
				throw new InvalidOperationException();
			}

			/* Save the current drive count before the drives are deleted
			 * and it is lost.
			 */
			int driveCount = Drives.Count();

			// These are the drives whose capacity is not equal to the chosen one. The chosen
			// capacity is held by both the drives kept and the drives added, so the final count
			// matches the saved driveCount.
			List<ThirdPartyDrive> selectedDrives =
				(from d in driveSet.Drives
				 where d.CapacitySummary != capacity
				 select d).ToList();

			string driveChange = string.Format("replace {0} third party {1} with those of capacity {2}",
				selectedDrives.Count,
				PluralizationHelper.ToWellPluralizedString(selectedDrives.Count, "drive"),
				capacity);

			using (GetUndoWrapper(driveChange)) {
				ExtendsEnumerationsOfModelObjects.DeleteAll(selectedDrives);
				AddDrivesUntilCountMatches(driveCount);
			}
		}

		protected override void ChangeDriveCount(int newDriveCount) {
			// At most one of the two calls acts, because only one of the differences can be
			// positive.
			DeleteDrivesUntilCountMatches(newDriveCount);
			AddDrivesUntilCountMatches(newDriveCount);
		}

		private void DeleteDrivesUntilCountMatches(int newDriveCount) {
			int driveCount = Drives.Count();
			int driveDelete = driveCount - newDriveCount;

			if (driveDelete > 0) {
				string operationDescription = ShelfGroup.DescribeOperation("delete", driveDelete, "third party drives");

				using (GetUndoWrapper(operationDescription)) {
					// Drives with no aggregate sort first, because of the Aggregate comparer.
					// OrderBy is stable, so drives that compare equal keep their original order
					// when the first driveDelete are taken.
					ExtendsEnumerationsOfModelObjects.DeleteAll(Shelves.SelectMany(s => s.Drives).OrderBy(d => d.Aggregate, this).Take(driveDelete));
				}
			}
		}

		private void AddDrivesUntilCountMatches(int newDriveCount) {
			int driveCount = Drives.Count();
			int driveAdd = newDriveCount - driveCount;

			if (driveAdd <= 0) {
				return;
			}

			DriveSummary availableCapacity = GetCapacityForNewDrives();
			int poolForNewDrives = GetPoolForNewDrives();

			string operationDescription = ShelfGroup.DescribeOperation("add", driveAdd, "drive");

			// The cast drops any fractional GB. For example, 938.77 becomes 938, and 938 ×
			// 1,048,576,000 = 983,564,288,000 bytes.
			long size_bytes = (((long)availableCapacity.RawMarketingCapacity.Value) * bytePerGB);

			using (GetUndoWrapper(operationDescription)) {
				for (int i = 0; i < driveAdd; i++) {
					ThirdPartyDrive drive = new ThirdPartyDrive();
					// The name is computed for each drive in turn, before that drive is attached
					// to driveSet.
					drive.Name = DetermineNewThirdPartyLunName.DetermineLunName(driveSet);
					drive.CapacitySummary = availableCapacity;
					drive.Pool = poolForNewDrives;
					drive.DriveSet = driveSet;
					drive.Size_Bytes = size_bytes;
				}
			}
		}

		protected DriveSummary GetCapacityForNewDrives() {
			// When the selection is the "mixed" or "empty" marker, the fallback is the first
			// summary in the list. That is the largest capacity, or the default summary when the
			// set has no drives.
			if (DriveSelection is DriveSummary) {
				return (DriveSummary)DriveSelection;
			}

			// one of the selections better be a DriveSummary if the
			// DriveSelection isn't a DriveSummary.
			return (from c in PossibleDriveSelections.OfType<DriveSummary>() select c).First();
		}

		private int GetPoolForNewDrives() {
			// A negative effective pool is replaced by pool 0 for new drives.
			if (pool < 0) {
				return 0;
			}
			return pool;
		}

		protected override bool ShelfMatches(ContainsDrives shelf) {
			return object.ReferenceEquals(shelf, driveSet);
		}

		protected override Color GetBorderColor() {
			return GaldaLorColors.Orange;
		}

		int IComparer<Aggregate>.Compare(Aggregate x, Aggregate y) {
			// aggregates are not distinguished, so all non-null ones are equal
			if (object.ReferenceEquals(x, null) && object.ReferenceEquals(y, null)) {
				return 0;
			}
			if (object.ReferenceEquals(x, null)) {
				return int.MinValue;
			}
			if (object.ReferenceEquals(y, null)) {
				return int.MaxValue;
			}
			return 0;
		}

		int IComparer<GB>.Compare(GB a, GB b) {
			if (a.Value > b.Value) {
				return 1;
			}
			if (a.Value < b.Value) {
				return -1;
			}
			return 0;
		}
	}
}
