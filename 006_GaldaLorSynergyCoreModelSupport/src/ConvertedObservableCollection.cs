/*
 * A live view of a source sequence with each item converted on enumeration. When the source is an
 * INotifyCollectionChanged, a change there is passed on as a Reset, so bound views enumerate again;
 * the source is watched weakly, and only while someone listens here.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;

namespace GaldaLor.Synergy.Core.ModelSupport
{
    public class ConvertedObservableCollection<TSource, TTarget> : IEnumerable<TTarget>, INotifyCollectionChanged
    {
        private readonly IEnumerable<TSource> source;
        private readonly Func<TSource, TTarget> convert;
        private NotifyCollectionChangedEventHandler collectionChanged;

        public ConvertedObservableCollection(IEnumerable<TSource> source, Func<TSource, TTarget> convert)
        {
            this.source = source;
            this.convert = convert;
        }

        public event NotifyCollectionChangedEventHandler CollectionChanged
        {
            add
            {
                var observable = source as INotifyCollectionChanged;
                if (collectionChanged == null && observable != null)
                {
                    CollectionChangedEventManager.AddHandler(observable, OnSourceCollectionChanged);
                }
                collectionChanged += value;
            }
            remove
            {
                collectionChanged -= value;
                var observable = source as INotifyCollectionChanged;
                if (collectionChanged == null && observable != null)
                {
                    CollectionChangedEventManager.RemoveHandler(observable, OnSourceCollectionChanged);
                }
            }
        }

        private void OnSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            var handler = collectionChanged;
            if (handler != null)
            {
                handler(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            }
        }

        public IEnumerator<TTarget> GetEnumerator()
        {
            return source.Select(convert).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
