/*
 * Reads and sets whether a storage system is licensed for local SyncMirror, judged by two license
 * keys in each controller's license dictionary. The read is true when any controller holds either
 * key. The write adds both keys to every controller or removes both from every controller. Reads
 * go through TripWire.GetValueAndWire, using the caller's shared wire when given, otherwise a new
 * one.
 */
using System;
using System.Linq;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves
{
	public static class DeterminesAndAdjustsSyncMirrorStatus
	{
		public static bool GetSyncMirrorLicenseStatus(this StorageSystem system, TripWire sharedWire = null)
		{
			var wire = sharedWire ?? new TripWire();
			return wire.GetValueAndWire(system, s => s.Controllers)
				.Select(controller => wire.GetValueAndWire(controller, c => c.Licenses))
				.ToList()
				.Where(licenses => licenses.ContainsKey("syncmirror_local")
					|| licenses.ContainsKey("local_syncmirror"))
				.Any();
		}

		public static void SetSyncMirrorLicenseStatus(this StorageSystem system, bool isLicensedForMirroring)
		{
			if (isLicensedForMirroring)
				system.OnBothControllers(AssertLicenses);
			else
				system.OnBothControllers(StripLicenses);
		}

		private static void OnBothControllers(this StorageSystem system, Action<Controller> action)
		{
			// List.ForEach runs the action on every controller in the collection, however many
			// there are.
			system.Controllers.ToList().ForEach(action);
		}

		private static void StripLicenses(Controller controller)
		{
			controller.Licenses.Remove("syncmirror_local");
			controller.Licenses.Remove("local_syncmirror");
		}

		private static void AssertLicenses(Controller controller)
		{
			controller.AssertLicense("syncmirror_local");
			controller.AssertLicense("local_syncmirror");
		}

		private static void AssertLicense(this Controller controller, string key)
		{
			// An existing entry keeps its stored value; only a missing key is added, with null.
			if (!controller.Licenses.ContainsKey(key)) controller.Licenses[key] = null;
		}
	}
}
