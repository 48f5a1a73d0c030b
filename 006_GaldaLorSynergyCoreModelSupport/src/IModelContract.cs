/*
 * Contract class for IModel, the typed lookup, add, remove and change-notifying enumeration of
 * domain objects; no member states a precondition or postcondition, so every body only returns a
 * default.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics.Contracts;

namespace GaldaLor.Synergy.Core.ModelSupport {
    [ContractClassFor(typeof(IModel))]
    internal abstract class IModelContract : IModel {

        public IModelContract() {
            // No handler can be attached before the constructor body runs, so this raise never
            // executes.
            if (CollectionChanged != null) {
                CollectionChanged(this, null);
            }
        }

        public IEnumerable<T> GetAllOf<T>() {
            return default(IEnumerable<T>);
        }

        public T GetById<T>(string identifier) {
            return default(T);
        }

        public void Add(object domainObject) {
        }

        public void Remove(object domainObject) {
        }

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        public IEnumerator<object> GetEnumerator() {
            return default(IEnumerator<object>);
        }

        IEnumerator IEnumerable.GetEnumerator() {
            return default(IEnumerator);
        }
    }

}
