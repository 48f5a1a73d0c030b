/*
 * The model's index registry. It keeps every member of the model it is told about, and each member
 * that implements IWantToRegisterIndexes declares its indexes here when it is added. A declared
 * index is built on first read from the members present then, and from that point on every Add,
 * Remove and Reconsider reaches it. When a member leaves, the indexes it declared are dropped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace GaldaLor.Synergy.Core.ModelSupport
{
    public class MaintainsSelfRegisteredIndexes : IMaintainIndex, IHandleIndexRegistrations
    {
        /// <summary>
        /// Gives the comparer that orders an index of the given item type.
        /// </summary>
        public delegate IComparer<object> ComparerFetcher(Type itemType);

        private readonly ComparerFetcher comparerFetcher;
        private readonly HashSet<object> members = new HashSet<object>(new ByReference());
        private readonly List<IMaintainIndex> indexes = new List<IMaintainIndex>();

        public MaintainsSelfRegisteredIndexes(ComparerFetcher comparerFetcher)
        {
            this.comparerFetcher = comparerFetcher;
        }

        public Lazy<INotifiableCollection<T>> DeclareIndex<T>(object declarer, Predicate<T> criterion) where T : class
        {
            return new Lazy<INotifiableCollection<T>>(() => BuildIndex(declarer, criterion));
        }

        private INotifiableCollection<T> BuildIndex<T>(object declarer, Predicate<T> criterion) where T : class
        {
            var index = new IndexOf<T>(criterion, comparerFetcher(typeof(T)), declarer);
            foreach (T member in members.OfType<T>().ToList())
            {
                index.Add(member);
            }
            indexes.Add(index);
            return new ReadOnlyNotifiableCollection<T>(index);
        }

        public void Add(object member)
        {
            if (!members.Add(member))
            {
                return;
            }
            // Copies are walked because index listeners may build further indexes meanwhile.
            foreach (var index in indexes.ToList())
            {
                index.Add(member);
            }
            if (member is IWantToRegisterIndexes)
            {
                ((IWantToRegisterIndexes)member).DeclareIndexes(this);
            }
        }

        public bool Remove(object member)
        {
            if (!members.Remove(member))
            {
                return false;
            }
            indexes.RemoveAll(index => index is IHaveParent && ReferenceEquals(((IHaveParent)index).Parent, member));
            foreach (var index in indexes.ToList())
            {
                index.Remove(member);
            }
            return true;
        }

        public void Reconsider(object member)
        {
            if (!members.Contains(member))
            {
                return;
            }
            foreach (var index in indexes.ToList())
            {
                index.Reconsider(member);
            }
        }

        public void ReconsiderAll()
        {
            foreach (var index in indexes.ToList())
            {
                index.ReconsiderAll();
            }
        }

        public bool Matches(object member)
        {
            return indexes.Any(index => index.Matches(member));
        }

        public void Clear()
        {
            members.Clear();
            foreach (var index in indexes.ToList())
            {
                index.Clear();
            }
            indexes.Clear();
        }

        public bool Contains(object member)
        {
            return members.Contains(member);
        }

        public int Count
        {
            get { return members.Count; }
        }

        /// <summary>
        /// Members are told apart by reference, since a hash code may change with a new identifier.
        /// </summary>
        private class ByReference : IEqualityComparer<object>
        {
            public new bool Equals(object a, object b)
            {
                return ReferenceEquals(a, b);
            }

            public int GetHashCode(object obj)
            {
                return RuntimeHelpers.GetHashCode(obj);
            }
        }
    }
}
