/*
 * Mirrors an observable collection into an IMaintainIndex. The constructor subscribes weakly to
 * the collection's change events, loads the current items into the index and watches each item
 * that raises property changes. Collection adds, removes, replacements and resets become index
 * calls, and an item's property change makes the index reconsider that item. Every incoming event
 * is also re-raised, wrapped, through IndexedCollectionChanged. The collection is held only
 * through a WeakReference, so this object never keeps it alive.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;

namespace GaldaLor.Synergy.Core.ModelSupport
{
    /// <summary>
    /// Every field is marked non-serialized, so serialization carries neither the index, the
    /// collection nor any subscribers.
    /// </summary>
    [Serializable]
    public class NotifiesIndexOfChangesToObservableCollection : IWeakEventListener, INotifyIndexedCollectionChanged
    {
        /// <summary>
        /// When null, collection change events are ignored by Collection_CollectionChanged.
        /// </summary>
        [NonSerialized] private readonly IMaintainIndex index;
        /// <summary>
        /// Weak, so the collection can be collected while this listener lives;
        /// Item_OnPropertyChanged checks IsAlive before using it.
        /// </summary>
        [NonSerialized] private readonly WeakReference collection;
        /// <summary>
        /// The field: target puts the attribute on the event's backing delegate, so subscribers are
        /// left out of serialization.
        /// </summary>
        [field: NonSerialized] private event EventHandler<IndexedCollectionChangedEventArgs> indexedCollectionChanged;

        /// <summary>
        /// Explicit accessors forward to the private event, keeping the raising logic in
        /// OnIndexedCollectionChanged.
        /// </summary>
        public event EventHandler<IndexedCollectionChangedEventArgs> IndexedCollectionChanged
        {
            add { indexedCollectionChanged += value; }
            remove { indexedCollectionChanged -= value; }
        }

        public NotifiesIndexOfChangesToObservableCollection(INotifyCollectionChanged collection, IMaintainIndex index)
        {
            // The weak event manager holds this listener weakly, so the subscription alone does
            // not keep this object alive.
            CollectionChangedEventManager.AddListener(collection, this);

            this.index = index;
            this.collection = new WeakReference(collection);

            // The cast requires the collection to also be enumerable; every existing item is
            // watched and added to the index.
            AddNewItems((IEnumerable)collection);
        }
        
        /// <summary>
        /// Dispatches by manager type to the matching handler; true is returned for any type,
        /// including ones not handled.
        /// </summary>
        bool IWeakEventListener.ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            if (managerType == typeof (PropertyChangedEventManager))
                Item_OnPropertyChanged(sender, (PropertyChangedEventArgs)e);
            else if (managerType == typeof (CollectionChangedEventManager))
                Collection_CollectionChanged(sender, (NotifyCollectionChangedEventArgs)e);

            return true;
        }

        /// <summary>
        /// Listeners get this object as sender, with the original sender and arguments wrapped
        /// inside the event arguments.
        /// </summary>
        protected void OnIndexedCollectionChanged(object sender, EventArgs eventArgs)
        {
            if (indexedCollectionChanged != null)
            {
                var wrappingArgs = new IndexedCollectionChangedEventArgs(sender, eventArgs);
                indexedCollectionChanged(this, wrappingArgs);
            }
        }

        private void Collection_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (index == null)
                return;

            // Raised before the index is updated, so handlers see the index as it was before the
            // change.
            OnIndexedCollectionChanged(sender, e);

            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    AddNewItems(e);
                    break;
                case NotifyCollectionChangedAction.Remove:
                    RemoveOldItems(e);
                    break;
                // A move changes only positions, not membership, so the index needs nothing.
                case NotifyCollectionChangedAction.Move:
                    break;
                // Old items are removed and unwatched first, then new items are watched and
                // indexed, so an item replaced by itself stays.
                case NotifyCollectionChangedAction.Replace:
                    RemoveOldItems(e);
                    AddNewItems(e);
                    break;
                // A reset supplies no old items, so the whole index is reconsidered and item
                // subscriptions stay as they were.
                case NotifyCollectionChangedAction.Reset:
                    index.ReconsiderAll();
                    break;
            }
        }

        private void AddNewItems(NotifyCollectionChangedEventArgs e)
        {
            AddNewItems(e.NewItems);
        }

        private void AddNewItems(IEnumerable sequence)
        {
            foreach (object item in sequence)
            {
                AddNewItem(item);
            }
        }

        private void AddNewItem(object item)
        {
            StartWatching(item);
            index.Add(item);
        }

        private void RemoveOldItems(NotifyCollectionChangedEventArgs e)
        {
            foreach (object item in e.OldItems)
            {
                index.Remove(item);
                StopWatching(item);
            }
        }

        private void StartWatching(object item)
        {
            // Removing before adding means an item added twice still gets only one subscription
            // and so one event per change.
            AdjustNotificationIfPossible(item, PropertyChangedEventManager.RemoveListener);
            AdjustNotificationIfPossible(item, PropertyChangedEventManager.AddListener);
        }

        private void StopWatching(object item)
        {
            AdjustNotificationIfPossible(item, PropertyChangedEventManager.RemoveListener);
        }

        private void AdjustNotificationIfPossible(object item,
                                                  Action<INotifyPropertyChanged, IWeakEventListener, string> adjustment)
        {
            // Items without INotifyPropertyChanged are indexed but never reconsidered on their own
            // changes.
            if (item is INotifyPropertyChanged)
                adjustment((INotifyPropertyChanged)item, this, String.Empty);
        }

        private void Item_OnPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            // Weak subscriptions can outlive the collection; such late events are logged and
            // dropped.
            if (OriginalCollectionIsDead())
            {
                Trace.TraceWarning(
                    "NotifiesIndexOfChangesToObservableCollection still receiving events after collection death.");
                return;
            }

            // Events from items no longer in the collection are logged and dropped, leaving the
            // index untouched.
            if (OriginalCollectionNoLongerContainsObject(sender))
            {
                Trace.TraceWarning(
                    "NotifiesIndexOfChangesToObservableCollection still receiving events after object removal.");
                return;
            }

            // Watchers are told first, then the index decides whether the item still belongs.
            ForwardEventToOurWatchers(sender, args);
            AskIndexToPullSenderInOrKickItOutAsNecessary(sender);
        }

        private bool OriginalCollectionIsDead()
        {
            return !collection.IsAlive;
        }

        private bool OriginalCollectionNoLongerContainsObject(object sender)
        {
            // A linear scan with default equality, run on every item property change.
            var originalItems = (IEnumerable)collection.Target;
            bool originalContains = originalItems.Cast<object>().Contains(sender);
            return !originalContains;
        }

        private void ForwardEventToOurWatchers(object sender, PropertyChangedEventArgs args)
        {
            OnIndexedCollectionChanged(sender, args);
        }

        private void AskIndexToPullSenderInOrKickItOutAsNecessary(object sender)
        {
            this.index.Reconsider(sender);
        }
    }
}
