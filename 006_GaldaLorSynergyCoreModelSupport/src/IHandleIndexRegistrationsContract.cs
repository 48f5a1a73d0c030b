/*
 * Contract class for IHandleIndexRegistrations; DeclareIndex states no precondition or
 * postcondition, so its body exists only to compile and binds implementations to nothing.
 */
using System;
using System.Diagnostics.Contracts;

namespace GaldaLor.Synergy.Core.ModelSupport {

    [ContractClassFor(typeof(IHandleIndexRegistrations))]
    internal abstract class IHandleIndexRegistrationsContract 
        : IHandleIndexRegistrations {

        public Lazy<INotifiableCollection<T>> DeclareIndex<T>(object declarer, Predicate<T> criterion) where T : class {
            return null;
        }
    }

}
