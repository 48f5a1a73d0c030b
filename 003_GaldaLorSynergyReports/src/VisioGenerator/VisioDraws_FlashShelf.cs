/*
 * Plain data holders: FMCLoopBoxCoords takes a row and column in its constructor, and
 * FMCShelfCoordinates pairs a box number with a Site.
 */
using Microsoft.Office.Interop.Visio;
using System.Windows;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Reports.VisioGenerator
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

	public class FMCShelfCoordinates
	{
		public long BoxNumber { get; set; }
		public Site Location { get; set; }
	}
}
