/*
 * Merges XAML resource dictionaries, given as relative pack paths, into an application's resources
 * in the order given. A single shared Worker loads each path with Application.LoadComponent. The
 * same Worker also serves as the equality comparer. It treats two dictionaries as equal when their
 * key-based hashes match, so a freshly loaded copy of a dictionary that is already merged is not
 * added a second time.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;

namespace GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util
{
    /// <summary>
    /// Static class containing helpers for loading resource dictionaries into an app
    /// </summary>
    public static class ResourceDictionaryStuffer
    {
        /// <summary>
        /// Equality here looks only at key count and key hashes, never at values. Two different
        /// dictionaries that define the same keys therefore count as duplicates, and only the first
        /// one is merged.
        /// </summary>
        internal class Worker : IEqualityComparer<ResourceDictionary>
        {
            public void LoadResources(Application app, string resourceDictionaryPath)
            {
                var resourceDictionaryUri = new Uri(resourceDictionaryPath, UriKind.Relative);
                var resourceDictionary = (ResourceDictionary)Application.LoadComponent(resourceDictionaryUri);
                // Each LoadComponent call yields its own object, so reference equality would not
                // notice an earlier merge. That is why this comparer is passed to Contains.
                if (!app.Resources.MergedDictionaries.Contains(resourceDictionary, this))
                    app.Resources.MergedDictionaries.Add(resourceDictionary);
            }

            bool IEqualityComparer<ResourceDictionary>.Equals(ResourceDictionary x, ResourceDictionary y)
            {
                var comparer = (IEqualityComparer<ResourceDictionary>)this;
                return comparer.GetHashCode(x) == comparer.GetHashCode(y);
            }

            int IEqualityComparer<ResourceDictionary>.GetHashCode(ResourceDictionary dict)
            {
                // Key hashes are sorted before they are combined, so key enumeration order does
                // not matter. Example: with 2 keys hashing to 5 and 3, the start is 23+2=25, then
                // 25*29+3=728, then 728*29+5=21117.
                int hash = 23 + dict.Count.GetHashCode();
                var keyHashes = from object key in dict.Keys select key.GetHashCode() into h orderby h select h;
                foreach (var h in keyHashes)
                    unchecked
                    {
                        hash *= 29;
                        hash += h;
                    }
                return hash;
            }
        }

        private static readonly Worker WorkerInstance;

        static ResourceDictionaryStuffer()
        {
            WorkerInstance = new Worker();
        }

        /// <summary>
        /// Paths are loaded one after another. A path that fails to load throws and stops the
        /// remaining paths from being processed.
        /// </summary>
        public static void LoadResources(this Application app, IEnumerable<string> resourceDictionaryPaths)
        {
            foreach (var path in resourceDictionaryPaths)
            {
                WorkerInstance.LoadResources(app, path);
            }
        }
    }
}
