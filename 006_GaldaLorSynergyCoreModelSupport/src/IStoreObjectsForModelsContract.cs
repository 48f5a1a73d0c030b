/*
 * Contract class for IStoreObjectsForModels, covering lookup by string identifier, add, remove,
 * persisting everything and enumeration as objects. No member states a precondition or
 * postcondition, so each body only returns a default.
 */
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.Contracts;

namespace GaldaLor.Synergy.Core.ModelSupport
{

    [ContractClassFor(typeof(IStoreObjectsForModels))]
    internal abstract class IStoreObjectsForModelsContract : IStoreObjectsForModels {

        public object GetById(string identifier) {
            return default(object);
        }

        public void Add(object domainObject) {
        }

        public void Remove(object domainObject) {
        }

        public void PersistAll() {
        }

        public IEnumerator<object> GetEnumerator() {
            return default(IEnumerator<object>);
        }

        IEnumerator IEnumerable.GetEnumerator() {
            return default(IEnumerator);
        }
    }

}
