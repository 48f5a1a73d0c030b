/*
 * Adds up a sequence of GiB by converting each one to decimal, then wraps the total as GiB; an
 * empty sequence gives zero.
 */
using System.Collections.Generic;
using System.Linq;

namespace GaldaLor.Synergy.CommonMath.Units
{
	public static class ProvidesSumExtensionMethodToEnumerablesOfUnits
	{
		public static GiB Sum( this System.Collections.Generic.IEnumerable<GiB> capacities )
		{
			return ( GiB ) capacities.Select( c => ( decimal ) ( WrappedDecimal ) c ).Sum();
		}
	}
}
