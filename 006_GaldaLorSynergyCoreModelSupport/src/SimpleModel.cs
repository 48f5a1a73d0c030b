/*
 * Keeps domain objects in a supplied store, gives each added BelongsToModel object this model as
 * its Model, and raises CollectionChanged after each addition or removal. Because objects and the
 * model call back into each other, Add and Remove each remember the object in progress and return
 * at once when re-entered for that same object. Storing and notification therefore happen once per
 * call chain.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Collections.Specialized;
using System.Linq;
using GaldaLor.Synergy.Core.Aspects;

namespace GaldaLor.Synergy.Core.ModelSupport
{
    public class SimpleModel : IModel
    {
        /// <summary>
        /// Each holds the one object whose Add or Remove is running, and is null otherwise.
        /// </summary>
        private object objectBeingAdded;
        private object objectBeingRemoved;

        protected IStoreObjectsForModels Storage { get; private set; }

        public SimpleModel(IStoreObjectsForModels storage)
        {
            this.Storage = storage;
        }

        [field: NonSerialized]
        public event NotifyCollectionChangedEventHandler CollectionChanged;

        public IEnumerable<T> GetAllOf<T>()
        {
            return Storage.OfType<T>();
        }

        public T GetById<T>(string identifier)
        {
            // The stored object is cast to T, so asking for the wrong type throws
            // InvalidCastException.
            return (T)Storage.GetById(identifier);
        }

        public virtual void Add(object domainObject)
        {
            if (ReferenceEquals(domainObject, this.objectBeingAdded))
            {
                return;
            }
            // Set before assigning Model, because that assignment calls Add again for the same
            // object.
            this.objectBeingAdded = domainObject;
            if (domainObject is BelongsToModel)
            {
                SetModelPropertyOnMember((BelongsToModel)domainObject);
            }
            Storage.Add(domainObject);
            OnCollectionChanged(NotifyCollectionChangedAction.Add, domainObject);
            this.objectBeingAdded = null;
        }

        private void SetModelPropertyOnMember(BelongsToModel member)
        {
            if (member.Model == null) // If member model field is non-null, it must already be in the model, so it should not be set
            {
               member.Model = this;
            }
        }

        public virtual void Remove(object domainObject)
        {
            if (ReferenceEquals(domainObject, this.objectBeingRemoved))
            {
                return;
            }
            this.objectBeingRemoved = domainObject;

            // The object leaves storage first. Clearing its Model afterwards re-enters Remove,
            // which the guard turns into a no-op, and the object's own field is then cleared.
            Storage.Remove(domainObject);
            if (domainObject is BelongsToModel)
            {
                var belongsToModel = (BelongsToModel)domainObject;
                if (belongsToModel.Model != null)
                {
                    belongsToModel.Model = null;
                }
            }
            OnCollectionChanged(NotifyCollectionChangedAction.Remove, domainObject);
            this.objectBeingRemoved = null;
        }

        protected void OnCollectionChanged(NotifyCollectionChangedAction action, object domainObject)
        {
            // No event arguments are built when nothing is subscribed.
            if (this.CollectionChanged != null)
            {
                var eventArgs = new NotifyCollectionChangedEventArgs(action, domainObject);
                this.CollectionChanged(this, eventArgs);
            }
        }

        public IEnumerator<object> GetEnumerator()
        {
            return Storage.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }        
    }
}
