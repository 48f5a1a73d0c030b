/*
 * Row and column pair with no constructor; both default to zero.
 */
using GaldaLor.Synergy.Model;

namespace GaldaLor.Synergy.Reports.AsposeVisioGenerator
{
	public class ShelfCoordinates
	{
		public long Row { get; set; }
		public long Column { get; set; }
		
	
	}
}
