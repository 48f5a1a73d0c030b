/*
 * Orders the mixed choices of a drive selection list: nulls first, then strings by string order,
 * then DriveRows by marketing capacity; any other type as x throws.
 */
using System;
using System.Collections.Generic;
using static GaldaLor.Synergy.Data.DM;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves
{
	public class ComparesPossibleDriveSelections : IComparer<object>
	{
		int IComparer<object>.Compare(object x, object y)
		{
			if (x == null) return y == null ? 0 : int.MinValue;
			if (y == null) return int.MaxValue;
			if (x is string && y is string) return ((string)x).CompareTo(y);
			// The capacity difference is truncated to int, so capacities under 1 GB apart compare
			// equal, e.g. 1.5 and 1.2 give 0.
			if (x is DriveRow && y is DriveRow) return (int)(((DriveRow)x).MarketingCapacity_GB - ((DriveRow)y).MarketingCapacity_GB);
			if (x is string) return int.MinValue;
			if (x is DriveRow) return int.MaxValue;
			throw new InvalidOperationException();
		}
	}
}
