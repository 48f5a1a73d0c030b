/*
 * Extension checks on a LIF: IsClusterManagementLif is true when any model element implementing
 * IHaveManagementLIF has this LIF, compared with ==, as its ManagementLIF; IsOrphaned is true when
 * its VServer is null.
 */
using System.Linq;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Validation
{
	public static class ExtendsLIF
	{
		public static bool IsClusterManagementLif( this LIF lif )
		{
			return lif
				.Model
				.OfType<IHaveManagementLIF>()
				.ToList()
				.Where( c => c.ManagementLIF == lif )
				.Any();
		}

		public static bool IsOrphaned( this LIF lif )
		{
			return lif.VServer == null;
		}
	}
}
