using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Threading;
using System.Windows.Threading;

namespace GaldaLor.Synergy.Model.Validation {
	/// <summary>
	/// A relatively simple implementation of a WPF-friendly collection that
	/// permits cross-thread access to elements at the same time that other threads
	/// may be modifying the collection.
	/// 
	/// In WPF, only the original thread that created the collection is allowed to
	/// examine it (thus avoiding horrible timing and synchronization bugs).
	/// </summary>
	public class MessageCollection : IEnumerable<Message>, IGetValidationMessages, INotifyCollectionChanged {
		/// <summary>
		/// Change notifications are posted through this dispatcher, so handlers run on the thread
		/// that built the collection, not on the thread that added or removed.
		/// </summary>
		private readonly Dispatcher creatingDispatcher;
		private readonly ReaderWriterLock ourLock;
		/// <summary>
		/// Kept in the order Message's comparison defines, so BinarySearch can find items and give
		/// insertion points. Two messages that compare equal are treated as duplicates.
		/// </summary>
		private readonly List<Message> sortedMessages;
		private readonly MessageIndex index;

		public event NotifyCollectionChangedEventHandler CollectionChanged;

		[Obsolete("Bind directly to the object.")]
		public IEnumerable<Message> Messages { get { return this; } }

		public int Count { get { return sortedMessages.Count; } }

		public bool Add(Message message) {
			try {
				// The timeout is int.MaxValue milliseconds, about 24.8 days, so in practice the
				// call waits until the lock is free.
				ourLock.AcquireWriterLock(int.MaxValue);
				return PerformAdd(message);
			}
			finally {
				ourLock.ReleaseWriterLock();
			}
		}

		public bool Remove(Message message) {
			try {
				ourLock.AcquireWriterLock(int.MaxValue);
				return PerformRemove(message);
			}
			finally {
				ourLock.ReleaseWriterLock();
			}
		}

		/// <summary>
		/// Default constructor.
		/// Creates a new, empty collection.
		/// </summary>
		public MessageCollection() : this(Enumerable.Empty<Message>()) {
		}

		public MessageCollection(IEnumerable<Message> messages) {
			// The source is enumerated twice, once here and once for the index, so it must give
			// the same messages both times.
			this.sortedMessages = new List<Message>(messages);
			sortedMessages.Sort();

			this.creatingDispatcher = Dispatcher.CurrentDispatcher;
			this.ourLock = new ReaderWriterLock();
			index = new MessageIndex();
			foreach (Message message in messages)
				index.Add(message);
		}

		public MessageCollection GetMessagesFor(object member, string propertyName) {
			try {
				ourLock.AcquireReaderLock(int.MaxValue);
				return index.GetMessagesFor(member, propertyName);
			}
			finally {
				ourLock.ReleaseReaderLock();
			}
		}

		private bool PerformAdd(Message message) {
			// A negative result is the bitwise complement of the insertion point. For example, -3
			// means insert at index 2.
			int index = sortedMessages.BinarySearch(message);
			if (index < 0) {
				sortedMessages.Insert(~index, message);
				// The event gives the index the message now has, so a bound view can insert it at
				// the same position.
				AnnounceCollectionChange(NotifyCollectionChangedAction.Add, message, ~index);
				this.index.Add(message);
				return true;
			}
			else
				return false;
		}

		private bool PerformRemove(Message message) {
			int index = sortedMessages.BinarySearch(message);
			if (index >= 0) {
				sortedMessages.RemoveAt(index);
				AnnounceCollectionChange(NotifyCollectionChangedAction.Remove, message, index);
				this.index.Remove(message);
				return true;
			}
			else
				return false;
		}

		private void AnnounceCollectionChange(NotifyCollectionChangedAction action, Message message, int index) {
			NotifyCollectionChangedEventArgs args = new NotifyCollectionChangedEventArgs(action, message, index);
			OnCollectionChanged(args);
		}

		protected virtual void OnCollectionChanged(NotifyCollectionChangedEventArgs args) {
			if (CollectionChanged != null) {
				// Must use BeginInvoke, else the window becomes unpopulated (if
				// the messages window is located on the same display as the
				// primary application window). Don't know what else might break
				// as a result, but it seemingly won't be us.
				creatingDispatcher.BeginInvoke(CollectionChanged, this, args);
			}
		}

		public override string ToString() {
			try {
				ourLock.AcquireReaderLock(int.MaxValue);
				var texts = sortedMessages.Select(w => w.Text);
				return string.Join("\n", texts);
			}
			finally {
				ourLock.ReleaseReaderLock();
			}
		}

		#region IEnumerable implementation

		IEnumerator<Message> IEnumerable<Message>.GetEnumerator() {
			try {
				ourLock.AcquireReaderLock(int.MaxValue);
				// Enumerates a copy taken under the lock, so a later Add or Remove on
				// another thread does not disturb enumeration.
				return sortedMessages.ToList().GetEnumerator();
			}
			finally {
				ourLock.ReleaseReaderLock();
			}
		}

		IEnumerator IEnumerable.GetEnumerator() { return (this as IEnumerable<Message>).GetEnumerator(); }

		#endregion
	}
}
