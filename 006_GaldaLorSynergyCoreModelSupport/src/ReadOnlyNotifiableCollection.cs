/*
 * Presents another INotifiableCollection as a read-only view. Count, enumeration, Contains and
 * CopyTo pass straight to the wrapped collection, and every mutator throws NotSupportedException.
 * Change notifications from the wrapped collection are raised again with this view as the sender.
 * The view keeps no items of its own, so it always reflects the wrapped collection's current
 * contents.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;

using GaldaLor.Synergy.Core.Interfaces;

namespace GaldaLor.Synergy.Core.ModelSupport {
  [Serializable] public class ReadOnlyNotifiableCollection<T> : INotifiableCollection<T>, IHaveParent {

    /// <summary>
    /// Both fields are left out of serialization, so a deserialized copy has no wrapped collection
    /// and no subscribers.
    /// </summary>
    [NonSerialized] private readonly INotifiableCollection<T> collection;
    [NonSerialized] private NotifyCollectionChangedEventHandler collectionChanged;

    public ReadOnlyNotifiableCollection (INotifiableCollection<T> collection) {
      this.collection = collection;
      // A null collection fails here with NullReferenceException.
      this.collection.CollectionChanged += Index_CollectionChanged;
    }

    public object Parent {
      get {
        // Forwarded only when the wrapped collection implements IHaveParent. Otherwise the view
        // reports null.
        return (collection is IHaveParent) ? ((IHaveParent)collection).Parent : null;
      }
    }

    public int Count { get { return this.collection.Count; } }

    public event NotifyCollectionChangedEventHandler CollectionChanged {
      add { this.collectionChanged += value; }
      remove { this.collectionChanged -= value; }
    }

    public IEnumerator<T>  GetEnumerator () { return this.collection.GetEnumerator(); }
    IEnumerator IEnumerable.GetEnumerator () { return ((IEnumerable)this.collection).GetEnumerator(); }

    /// <summary>
    /// The sender is replaced by the view so handlers see the read-only wrapper, while the event
    /// arguments pass on unchanged.
    /// </summary>
    private void Index_CollectionChanged (object sender, NotifyCollectionChangedEventArgs e) {
      if (collectionChanged != null) collectionChanged(this, e);
    }

    public void Add (T item) { throw new NotSupportedException(); }
    public void Clear () { throw new NotSupportedException(); }
    public bool Contains (T item) { return this.collection.Contains(item); }
    public void CopyTo (T[] array, int arrayIndex) { this.collection.CopyTo(array, arrayIndex); }
    public bool IsReadOnly { get { return true; } }
    public bool Remove (T item) { throw new NotSupportedException(); }
  }
}
