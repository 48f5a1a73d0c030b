/*
 * Keeps a sorted, observable set of the objects that satisfy a predicate and raises
 * CollectionChanged with each item's sorted position. Add and Remove change the set, Reconsider
 * re-tests one object whose state may have changed, and ReconsiderAll drops every held object that
 * no longer matches. Positions come from FindItemIndex, a linear walk in sort order, so every add
 * or remove costs O(N) beyond the set's own O(log N). The IMaintainIndex members accept plain
 * objects and pass those of type T on to the typed ones.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;

#pragma warning disable 67

namespace GaldaLor.Synergy.Core.ModelSupport
{

    /// <summary>
    /// Base class for all indexes.
    /// </summary>
    [Serializable]
    public class IndexOf<T> : INotifiableCollection<T>, IMaintainIndex, IHaveParent
        where T : class
    {
        /// <summary>
        /// Need a SortedSet to make index independent of the actual
        /// objects to avoid the problem with business logic that alters
        /// the objects in ways that change their GetHashCode value.
        /// 
        /// Hashsets and sorted sets are supposed to look upon fields that don't 
        /// change, but business rules, especially for derived fields, may assign
        /// new values completely unexpectedly.
        /// 
        /// Note that equals does not match e1 < e2; it's a distinct contract
        /// that sorted sets don't seem to honor, or at least I didn't really
        /// understand what I was doing. This isn't an IList<T>, and I didn't
        /// want to override .Sort(...) on lists, which don't come with an IComparer<T>
        /// member anyway.
        /// </summary>
        [NonSerialized]         
        private readonly SortedSet<T> contents;

        /// <summary>
        /// The criterion is stored unchecked; a null one throws NullReferenceException on the first
        /// Add, Matches or Reconsider.
        /// </summary>
        [NonSerialized]         
        private readonly Predicate<T> matches;

        [NonSerialized]         
        private readonly object parent;

        /// <summary>
        /// Without a comparer, SortedSet uses Comparer&lt;T&gt;.Default, so T must implement
        /// IComparable&lt;T&gt; or IComparable or the set throws once two items are compared. The
        /// comparer also decides identity: an item that compares 0 to a held one counts as already
        /// present.
        /// </summary>
        public IndexOf(Predicate<T> criterion, IComparer<T> comparer = null, object parent = null)
        {
            matches = criterion;
            this.parent = parent;
            if (comparer != null)
            {
                contents = new SortedSet<T>(comparer);
            }
            else
            {
                contents = new SortedSet<T>();
            }
        }

        /// <summary>
        /// Free slot for callers; after binary serialization it is the only state kept, since the
        /// other three fields are marked NonSerialized and come back null.
        /// </summary>
        public object Tag { get; set; }

        #region IHaveParent Members

        public object Parent
        {
            get { return parent; }
        }

        #endregion

        /// <summary>
        /// Returns the number of items in the index.
        /// </summary>
        public int Count
        {
            get { return contents.Count; }
        }

        public bool Matches(T item)
        {
            return matches(item);
        }

        /// <summary>
        /// Idempotent on already present objects.
        /// Don't fire index changed event unless object is not there and not present.
        /// </summary>
        public virtual void Add(T item)
        {
            // Returns early for an item already held or not matching, so a repeated Add raises no
            // event.
            if (Contains(item) || !matches(item))
            {
                return;
            }
            AddNonPresentMatchingItem(item);
        }


        /// <summary>
        /// Removes an object from the index.
        /// Passing on both an object and its exact index may help mitigate GetHashCode issues,
        /// but it seems that business logic regularly makes 'corpse' indexes sick very often.
        /// </summary>
        /// <returns>True if the item was found, false if not, indicating index inconsistency.</returns>
        public virtual bool Remove(T item)
        {
            if (Contains(item))
            {
                RemovePresentItem(item);
                return true;
            }
            return false;
        }

        private void AddNonPresentMatchingItem(T item)
        {
            contents.Add(item);
            // The position is taken after insertion, e.g. adding B to {A, C} yields {A, B, C} and
            // an Add event at index 1.
            int index = FindItemIndex(item);
            OnCollectionChanged(NotifyCollectionChangedAction.Add, item, index);
        }

        /// <summary>
        /// This business with finding the index as opposed to the very index access is expensive.
        /// Why would anyone not want to know the index?
        /// </summary>
        private int FindItemIndex(T item)
        {
            // enumerate elements, find my element, return its idx

            // the OPTIMAL algorithm is O(log N) because of the well known sorted qualities
            // of the sortered set - but getting the index of the item without any
            // indication of the index of the neigbour is O(N), so we gain nothing.

            int idx = 0;
            // Walks the set in sort order and compares with the set's comparer, so an object that
            // compares equal to a held one is found at that one's position; otherwise
            // KeyNotFoundException results.
            foreach (T obj in this)
            {
                if (contents.Comparer.Compare(obj, item) == 0)
                {
                    return idx;
                }
                idx++;
            }
            throw new KeyNotFoundException();
        }

        private void RemovePresentItem(T item)
        {
            // The position must be read before removal, since afterwards the item is no longer in
            // the walk.
            int index = FindItemIndex(item);
            contents.Remove(item);
            OnCollectionChanged(NotifyCollectionChangedAction.Remove, item, index);
        }

        public void Reconsider(T item)
        {
            // Unlike Add, this decides both ways: a held item that stopped matching is removed, an
            // absent one that now matches is added, and otherwise nothing happens.
            if (Contains(item))
            {
                if (!Matches(item))
                {
                    RemovePresentItem(item);
                }
            }
            else
            {
                if (Matches(item))
                {
                    AddNonPresentMatchingItem(item);
                }
            }
        }

        public void ReconsiderAll()
        {
            // ToList copies first because removing from a SortedSet while enumerating it throws.
            // Nothing is added here; each removal raises its own event at the current position,
            // e.g. with {A, B, C} where B and C fail, B goes at index 1 and then C at index 1.
            List<T> corpses = this.Where(item => !matches(item)).ToList();
            corpses.ForEach(corpse => Remove(corpse));
        }

        public IEnumerator<T> GetEnumerator()
        {
            // NEVER make a code assembly layer reliant on indexing, it's inefficient for
            // invariants and unnatural for comparers, so we hide it.
            // Plus index changes are expensive.
            return contents.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return ((IEnumerable) contents).GetEnumerator();
        }

        /// <summary>
        /// Raised synchronously, so handlers run before Add, Remove, Reconsider or Clear returns
        /// and see the set already changed.
        /// </summary>
        public event NotifyCollectionChangedEventHandler CollectionChanged;

        protected void OnCollectionChanged(NotifyCollectionChangedAction action, T item, int index)
        {
            FireCollectionChanged(new NotifyCollectionChangedEventArgs(action, item, index));
        }

        protected void OnCollectionChanged(NotifyCollectionChangedAction action, T item)
        {
            FireCollectionChanged(new NotifyCollectionChangedEventArgs(action, item));
        }

        protected void OnCollectionChanged(NotifyCollectionChangedAction action)
        {
            FireCollectionChanged(new NotifyCollectionChangedEventArgs(action));
        }

        private void FireCollectionChanged(NotifyCollectionChangedEventArgs args)
        {
            if (CollectionChanged != null) CollectionChanged(this, args);
        }

        public void Clear()
        {
            contents.Clear();
            // Reset carries no items, so listeners must rebuild from the now empty set.
            OnCollectionChanged(NotifyCollectionChangedAction.Reset);
        }

        public bool Contains(T item)
        {
            return contents.Contains(item);
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            contents.CopyTo(array, arrayIndex);
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        #region Actually redundant - THIS NOTHING OF GENERICS! JUST THAT I WANT THE COMPILED INTERFACE
        // These exist just for the runtime to call since it resolves a runtime
        // reference to the interface method and the object can't have sams sig
        // methods with both Add(object) and Add(T).

        void IMaintainIndex.Add(object item)
        {
            // Objects of another type and null are ignored here and in the members below, which
            // return false for them.
            if (item is T) Add((T)item);
        }

        bool IMaintainIndex.Remove(object item)
        {
            return item is T && Remove((T)item);
        }

        void IMaintainIndex.Reconsider(object item)
        {
            if (item is T) Reconsider((T)item);
        }

        bool IMaintainIndex.Matches(object item)
        {
            return item is T && Matches((T)item);
        }

        bool IMaintainIndex.Contains(object item)
        {
            return item is T && Contains((T)item);
        }
        #endregion

    }
}
