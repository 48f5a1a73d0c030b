/*
 * Pairs a box number with a Site location; both start unset after construction.
 */
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Reports.AsposeVisioGenerator
{
	public class FMCShelfCoordinates
	{
		public long BoxNumber { get; set; }
		public Site Location { get; set; }

		public FMCShelfCoordinates ()
		{
			
		}
	}
}
