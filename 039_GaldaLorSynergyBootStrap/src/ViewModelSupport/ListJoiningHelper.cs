using System;
using System.Collections.Generic;
using System.Linq;

namespace GaldaLor.Synergy.Core.ViewModelSupport
{
	/// <summary>
	/// Joins phrases into an English list: "a", "a and b", "a, b and c". An empty list gives null,
	/// so callers can supply their own wording.
	/// </summary>
	public static class ListJoiningHelper
	{
		public static string ToWellFormedEnglishList(this IEnumerable<string> items)
		{
			var list = items.ToList();
			if (list.Count == 0)
			{
				return null;
			}
			if (list.Count == 1)
			{
				return list[0];
			}
			return string.Join(", ", list.Take(list.Count - 1)) + " and " + list[list.Count - 1];
		}

		/// <summary>
		/// Counts the items by description, in order of first appearance, e.g. "24 x 900GB and 12 x 2TB".
		/// </summary>
		public static string ToWellFormedEnglishListOfThisManyOfThat<T>(this IEnumerable<T> items, Func<T, string> describe)
		{
			return items
				.GroupBy(describe)
				.Select(group => string.Format("{0} x {1}", group.Count(), group.Key))
				.ToWellFormedEnglishList();
		}
	}
}
