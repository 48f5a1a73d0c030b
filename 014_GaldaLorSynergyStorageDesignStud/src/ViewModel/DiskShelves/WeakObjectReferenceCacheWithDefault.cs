/*
 * Maps key objects, matched by reference identity, to values without keeping the keys alive. Every
 * read and write first drops entries whose key has been collected. A missing key returns the
 * default given at construction. The setter replaces any existing entry for the key, so at most
 * one live entry per key exists, which the getter's Single depends on.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves {
	public class WeakObjectReferenceCacheWithDefault<TKey, TEntry> {
		private List<Tuple<WeakReference, TEntry>> cache;
		private readonly TEntry defaultResult;

		public WeakObjectReferenceCacheWithDefault(TEntry defaultResult) {
			cache = new List<Tuple<WeakReference, TEntry>>();
			this.defaultResult = defaultResult;
		}

		public TEntry this[TKey key] {
			get {
				CleanCache();
				TEntry entry =
					(from entryTuple in cache
					 where entryTuple.Item1.IsAlive && object.ReferenceEquals(entryTuple.Item1.Target, key)
					 select (entryTuple.Item2)).DefaultIfEmpty(defaultResult).Single();
				return entry;
			}
			set {
				CleanCache();
				cache = (from entryTuple in cache
						 where entryTuple.Item1.IsAlive && object.ReferenceEquals(entryTuple.Item1.Target, key) == false
						 select entryTuple).ToList();
				cache.Add(new Tuple<WeakReference, TEntry>(new WeakReference(key), value));
			}
		}

		private void CleanCache() {
			cache = (from entryTuple in cache
					 where entryTuple.Item1.IsAlive
					 select entryTuple).ToList();
		}
	}
}
