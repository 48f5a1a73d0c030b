/*
 * Exercises sorted, filtered, observable collections of items. IndexOf keeps only the items that
 * pass its predicate, in the order of its comparer, and reports each insert or removal with its
 * position. MaintainsSelfRegisteredIndexes lets the objects added to it declare such indexes over
 * the other objects it holds, and it stops updating an index once the object that declared it is
 * removed. An item must be passed to Reconsider after a field that a predicate reads has changed.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using GaldaLor.Synergy.Core.ModelSupport;
using Xunit;

namespace GaldaLor.Synergy.Tests.Core
{
    public class IndexTests
    {
        class Item
        {
            public string Name;
            public object Owner;
        }

        class Owner : IWantToRegisterIndexes
        {
            public Lazy<INotifiableCollection<Item>> Items;

            public void DeclareIndexes(IHandleIndexRegistrations registry)
            {
                // Only items whose Owner is this very object, compared by reference, belong in
                // this index.
                Items = registry.DeclareIndex<Item>(this, item => item.Owner == this);
            }
        }

        /// <summary>
        /// Orders items by Name with an ordinal comparison; because of the casts, only Item objects
        /// may reach it.
        /// </summary>
        class ByName : IComparer<object>
        {
            public int Compare(object a, object b)
            {
                return string.CompareOrdinal(((Item)a).Name, ((Item)b).Name);
            }
        }

        [Fact]
        public void SelfRegisteredIndexFollowsTheModelAndEndsWithItsDeclarer()
        {
            // The factory supplies the comparer for each indexed type, and here every type gets
            // the name ordering.
            var keeper = new MaintainsSelfRegisteredIndexes(type => new ByName());
            var owner = new Owner();
            var b = new Item { Name = "b", Owner = owner };
            var a = new Item { Name = "a", Owner = owner };
            var c = new Item { Name = "c", Owner = "someone else" };
            keeper.Add(b);
            keeper.Add(owner);
            keeper.Add(a);
            keeper.Add(c);

            // Built on first read from the members present, in comparer order.
            var index = owner.Items.Value;
            Assert.Equal(new[] { a, b }, index.ToArray());
            // The index is read-only to callers, and changes reach it only through the keeper.
            Assert.Throws<NotSupportedException>(() => index.Add(c));

            var changes = new List<NotifyCollectionChangedEventArgs>();
            index.CollectionChanged += (s, e) => changes.Add(e);
            c.Owner = owner;
            // Changing c.Owner alone is not noticed. Reconsider re-runs the predicate, and c lands
            // at position 2, after a and b.
            keeper.Reconsider(c);
            keeper.Remove(a);
            Assert.Equal(new[] { b, c }, index.ToArray());
            Assert.Equal(NotifyCollectionChangedAction.Add, changes[0].Action);
            Assert.Equal(2, changes[0].NewStartingIndex);
            Assert.Equal(NotifyCollectionChangedAction.Remove, changes[1].Action);
            Assert.Equal(0, changes[1].OldStartingIndex);

            // Once the declarer leaves, its index is no longer kept.
            keeper.Remove(owner);
            keeper.Add(new Item { Name = "d", Owner = owner });
            Assert.Equal(new[] { b, c }, index.ToArray());
        }

        [Fact]
        public void IndexOfHoldsOnlyMatchingItemsAndReportsSortedPositions()
        {
            var index = new IndexOf<Item>(item => item.Owner != null, new ByName());
            var changes = new List<NotifyCollectionChangedEventArgs>();
            index.CollectionChanged += (s, e) => changes.Add(e);
            var a = new Item { Name = "a", Owner = 1 };
            var c = new Item { Name = "c", Owner = 1 };
            var b = new Item { Name = "b", Owner = 1 };

            index.Add(a);
            index.Add(c);
            index.Add(b);
            // Adding b a second time, and adding an item without an Owner, raise no event, so only
            // three changes are recorded.
            index.Add(b);
            index.Add(new Item { Name = "x" });
            Assert.Equal(new[] { a, b, c }, index.ToArray());
            // a goes to position 0 and c to 1; then b sorts between them and also goes to 1.
            Assert.Equal(new[] { 0, 1, 1 }, changes.Select(e => e.NewStartingIndex).ToArray());

            b.Owner = null;
            index.Reconsider(b);
            Assert.Equal(new[] { a, c }, index.ToArray());
            Assert.Equal(1, changes.Last().OldStartingIndex);
        }

        [Fact]
        public void IndexOfRemovesAnItemThroughAnotherInstanceThatComparesEqual()
        {
            var index = new IndexOf<Item>(item => item.Owner != null, new ByName());
            var changes = new List<NotifyCollectionChangedEventArgs>();
            index.CollectionChanged += (s, e) => changes.Add(e);
            var a = new Item { Name = "a", Owner = 1 };
            var b = new Item { Name = "b", Owner = 1 };
            index.Add(a);
            index.Add(b);

            // Lookup goes through the comparer, so a new Item with the same Name finds b and
            // removes it from position 1.
            Assert.True(index.Remove(new Item { Name = "b", Owner = 1 }));
            Assert.Equal(new[] { a }, index.ToArray());
            Assert.Equal(NotifyCollectionChangedAction.Remove, changes.Last().Action);
            Assert.Equal(1, changes.Last().OldStartingIndex);
        }
    }
}
