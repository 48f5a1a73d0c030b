/*
 * Reduces drives to one pool number: 0 or 1 when every drive shares that pool, and int.MinValue
 * when pools differ or the shared pool is outside 0 and 1. No drives gives 0, the same as pool 0.
 */
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves
{
	public static class DeterminesEffectivePool
	{
		const int NoPools = 0;
		const int MixedPools = int.MinValue;

		public static int GetEffectivePool(this ContainsDrives shelf)
		{
			return shelf.Drives.GetEffectivePool();
		}

		public static int GetEffectivePool(this IEnumerable<Drive> drives)
		{
			return drives.Select(GetEffectivePool).GetEffectivePool();
		}

		public static int GetEffectivePool(this Drive drive)
		{
			return drive.Pool.GetEffectivePool();
		}

		public static int GetEffectivePool(this IEnumerable<int> pools)
		{
			switch (pools.Distinct().Count())
			{
				case 0:
				return NoPools;
				case 1:
				// Example: pools 1, 1, 1 give 1; pools 0 and 1 give int.MinValue; pools 2, 2 pass
				// as one but fail the range check, giving int.MinValue.
				return pools.Distinct().Single().GetEffectivePool();
				default:
				return MixedPools;
			}
		}

		public static int GetEffectivePool(this int pool)
		{
			if (pool != 0 && pool != 1) return MixedPools;
			return pool;
		}
	}
}
