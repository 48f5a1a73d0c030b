/*
 * Brings an observable collection in line with a sequence in place, raising a change for each item
 * instead of replacing the collection.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace GaldaLor.Synergy.QuickPlatformSelector.ViewModel
{
	public static class ObservableCollectionExtensionMethods
	{
		public static void UpdateFromEnumerable<T>(this ObservableCollection<T> target, IEnumerable<T> source)
		{
			// Stale items are removed first, then missing ones are appended. ToList snapshots each
			// query before the collection is modified.
			target.Where(shelf => !source.Contains(shelf)).ToList().ForEach(shelf => target.Remove(shelf));
			source.Where(shelf => !target.Contains(shelf)).ToList().ForEach(shelf => target.Add(shelf));
		}
	}
}
