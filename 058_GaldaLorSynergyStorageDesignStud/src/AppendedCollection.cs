/*
 * Presents a source sequence followed by one extra item as a single enumerable. It also re-raises
 * the source's collection-change notifications as its own, registering with the source through the
 * weak-event manager rather than subscribing directly.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;

namespace GaldaLor.Synergy.StorageDesignStudio.UILibrary
{
    public class AppendedCollection<T> : INotifyCollectionChanged, IEnumerable<T>, IWeakEventListener
    {
        private readonly IEnumerable<T> collection;
        private readonly T objectToAppend;
        public AppendedCollection(IEnumerable<T> collection, T objectToAppend)
        {
            this.collection = collection;
            this.objectToAppend = objectToAppend;
            // The source must implement INotifyCollectionChanged, otherwise this cast throws
            // InvalidCastException.
            CollectionChangedEventManager.AddListener((INotifyCollectionChanged)collection, this);
        }

        bool IWeakEventListener.ReceiveWeakEvent(System.Type managerType, System.Object sender, System.EventArgs e)
        {
            // The source's event args are passed on unchanged. Their indices still fit, because
            // the appended item always sits after every source item.
            CollectionChanged?.Invoke(this, e as NotifyCollectionChangedEventArgs);
            return true;
        }
        public event NotifyCollectionChangedEventHandler CollectionChanged;

        IEnumerator<T> IEnumerable<T>.GetEnumerator()
        {
            // Enumeration is lazy and re-reads the source each time. For example, a source [a, b]
            // with appended x yields a, b, x.
            return collection.Concat(new[] { objectToAppend }).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() { return ((IEnumerable<T>)this).GetEnumerator(); }
    }
}
