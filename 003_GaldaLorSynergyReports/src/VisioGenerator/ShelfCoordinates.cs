/*
 * Holds a row and column pair as two settable long values.
 */
namespace GaldaLor.Synergy.Reports.VisioGenerator
{
	public class ShelfCoordinates
	{
		public long Row { get; set; }
		public long Column { get; set; }
	}
}
