/*
 * Reduces drives to one part number label for display: "empty" with no drives, "mixed" when drives
 * differ, else the shared label. Third-party drives count as "LUN"; physical drives use their
 * known model's part number, then their imported identifier, then "unknown". For a shelf, the last
 * label is kept in a weak per-shelf cache that defaults to "empty", so an emptied shelf still
 * reports its previous label.
 */
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves
{
	public static class DeterminesEffectiveDriveModel
	{
		static readonly WeakObjectReferenceCacheWithDefault<ContainsDrives, string> PreviousEffectivePartNumbers =
			new WeakObjectReferenceCacheWithDefault<ContainsDrives, string>("empty");

		public static string GetEffectiveDrivePartNumber(this ContainsDrives shelf)
		{
			// Example: a shelf of model A drives reports A; after all its drives are removed it
			// still reports A.
			if (shelf.Drives.Count == 0) return PreviousEffectivePartNumbers[shelf];
			var result = GetEffectivePartNumber(shelf.Drives);
			PreviousEffectivePartNumbers[shelf] = result;
			return result;
		}

		public static string GetEffectivePartNumber(this IEnumerable<Drive> drives)
		{
			if (drives.Count() == 0) return "empty";
			// Example: drives labelled A, A and LUN give two distinct labels, so "mixed".
			var uniqueList = drives.Select(GetEffectivePartNumber).Distinct();
			if (uniqueList.Count() > 1) return "mixed";
			return uniqueList.Single();
		}

		public static string GetEffectivePartNumber(this Drive drive)
		{
			var thirdParty = drive as ThirdPartyDrive;
			if (thirdParty != null) return thirdParty.GetEffectivePartNumber();
			var physical = drive as PhysicalDrive;
			if (physical != null) return physical.GetEffectivePartNumber();
			return "unknown";
		}

		public static string GetEffectivePartNumber(this ThirdPartyDrive drive)
		{
			return "LUN";
		}

		public static string GetEffectivePartNumber(this PhysicalDrive drive)
		{
			// Covers a direct call with a null drive, which the Drive overload never passes here.
			if (drive == null) return "unknown";
			if (drive.PhysicalModelIfKnown != null) return drive.PhysicalModelIfKnown.PartNumber;
			if (!string.IsNullOrEmpty(drive.ImportedModelIdentifier)) return drive.ImportedModelIdentifier;
			return "unknown";
		}
	}
}
