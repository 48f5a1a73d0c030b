/*
 * Adds a test of whether a volume belongs to a clustered-mode design.
 */
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel
{
	public static class ExtendsVolume
	{
		#region internals

		/// <summary>
		/// True when the owning storage system reports IsCMode or the volume has a VServer. A null
		/// volume gives false.
		/// </summary>
		internal static bool IsCMode(this Volume volume)
		{
			return (volume != null && volume.Aggregate != null && volume.Aggregate.Controller != null && volume.Aggregate.Controller.StorageSystem.IsCMode ||
					volume != null && volume.VServer != null);
		}

		#endregion
	}
}
