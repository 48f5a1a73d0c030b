/*
 * Extension methods that build an IndexOf<T> over a collection that raises change notifications,
 * filtered by a predicate and ordered by a comparer. All overloads funnel into the four-argument
 * one. That overload creates the index and stores in its Tag the object linking the source
 * collection to the index, so the link stays reachable for as long as the index is. When no
 * comparer is given, items are ordered by BelongsToModel.Identifier.
 */
using System.Collections.Specialized;

namespace GaldaLor.Synergy.Core.ModelSupport
{
    public static class DerivesIndexesFromModelIndexes
    {

        public static IndexOf<T> DeriveIndex<T>(this INotifiableCollection<T> originalCollection,
            System.Predicate<T> criterion, object forOwner)
            where T : class
        {
            return DeriveIndex(originalCollection as INotifyCollectionChanged, criterion, forOwner);

        }

        public static IndexOf<T> DeriveIndex<T>(this INotifyCollectionChanged originalCollection,
            System.Predicate<T> criterion, object forOwner)
            where T : class
        {
            var comparer = new BelongsToModelComparer ();
            return DeriveIndex (originalCollection, criterion, forOwner, comparer);
        
        }

        public static IndexOf<T> DeriveIndex<T>(this INotifyCollectionChanged originalCollection,
            System.Predicate<T> criterion, object forOwner, System.Collections.Generic.IComparer<object> comparer)
            where T : class
        {
            var indexOf = new IndexOf<T>(criterion, comparer, forOwner);
            indexOf.Tag = new NotifiesIndexOfChangesToObservableCollection (originalCollection, indexOf);
            return indexOf;
        }

        /// <summary>
        /// Puts nulls first: Compare(null, x) gives -1, Compare(x, null) gives 1, and two nulls
        /// give 0. Non-null items must be BelongsToModel or the casts throw.
        /// </summary>
        private class BelongsToModelComparer : System.Collections.Generic.IComparer<object>
        {
            public int Compare (object a, object b)
            {
                if (a == null && b == null)
                    return 0;

                if (a == null)
                    return -1;

                if (b == null)
                    return 1;

                return ((BelongsToModel)a).Identifier.CompareTo (((BelongsToModel)b).Identifier);
            }
        }
    }
}
