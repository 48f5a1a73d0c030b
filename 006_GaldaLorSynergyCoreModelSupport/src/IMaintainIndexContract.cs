/*
 * Contract class for IMaintainIndex, tied by ContractClassFor; no member states a Requires or
 * Ensures, so each body only returns a default and places no condition on implementers such as
 * IndexOf<T>.
 */
using System.Diagnostics.Contracts;

namespace GaldaLor.Synergy.Core.ModelSupport {

    [ContractClassFor(typeof(IMaintainIndex))]
    internal abstract class IMaintainIndexContract : IMaintainIndex {

        public void Add(object item) {
        }

        public bool Remove(object item) {
            return default(bool);
        }

        public void Reconsider(object item) {
        }

        public bool Contains(object item) {
            return default(bool);
        }

        public bool Matches(object item) {
            return default(bool);
        }

        public int Count {
            get { return default(int); }
        }

        public void Clear() {
        }

        public void ReconsiderAll() {
        }
    }
}
