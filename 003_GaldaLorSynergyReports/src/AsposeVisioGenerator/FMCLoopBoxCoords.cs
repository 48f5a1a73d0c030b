/*
 * Row and column grid position, given by the constructor and writable afterwards.
 */
namespace GaldaLor.Synergy.Reports.AsposeVisioGenerator
{
	public class FMCLoopBoxCoords
	{
		public FMCLoopBoxCoords(long row, long col)
		{
			Row = row;
			Column = col;
		}
		public long Row { get; set; }
		public long Column { get; set; }
	}
}
