/*
 * Extension methods that edit an ObservableCollection in place through Remove, Add, RemoveAt and
 * Insert, so bound views receive individual change notifications rather than a new collection.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace GaldaLor.Synergy.Common.Utility
{
    public static class ObservableCollectionExtensionMethods
    {
        /// <summary>
        /// Uses default equality through Contains; kept items stay in their current order and new
        /// items are appended at the end, so the result can differ in order from source.
        /// </summary>
        public static void UpdateFromEnumerable<T>(this ObservableCollection<T> target, IEnumerable<T> source)
        {
            // Shelves to be removed
            target.Where(shelf => !source.Contains(shelf)).ToList().ForEach(shelf => target.Remove(shelf));

            // Shelves to be added
            source.Where(shelf => !target.Contains(shelf)).ToList().ForEach(shelf => target.Add(shelf));
        }

        /// <summary>
        /// Swaps two list-items in the colllection and raises the collection-changed-event.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="collection">Collection</param>
        /// <param name="obj1">first object</param>
        /// <param name="obj2">second object</param>
        public static void Swap<T>(this ObservableCollection<T> collection, T obj1, T obj2)
        {
            if (!collection.Contains(obj1) || !collection.Contains(obj2))
                return;

            var posList = new List<int> { collection.IndexOf(obj1), collection.IndexOf(obj2) };
            if (posList[0] == posList[1])
                return;
            posList.Sort();

            var objList = new List<T> { collection[posList[0]], collection[posList[1]] };

            // Removing the higher index first keeps the lower index valid. Example: [A,B,C,D] with
            // Swap(C,A) sorts positions to 0 and 2, saves [A,C], removes to [B,D], then inserts C
            // at 0 and A at 2, giving [C,B,A,D].
            collection.RemoveAt(posList[1]);
            collection.RemoveAt(posList[0]);

            collection.Insert(posList[0], objList[1]);
            collection.Insert(posList[1], objList[0]);
        }
    }
}
