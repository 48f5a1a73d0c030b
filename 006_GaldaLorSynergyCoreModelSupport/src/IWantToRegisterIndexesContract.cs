using System.Diagnostics.Contracts;

namespace GaldaLor.Synergy.Core.ModelSupport {
    
    [ContractClassFor(typeof(IWantToRegisterIndexes))]
    internal abstract class IWantToRegisterIndexesContract : IWantToRegisterIndexes {
        
        public void DeclareIndexes(IHandleIndexRegistrations registry) {
            Contract.Requires<System.ArgumentNullException>(registry != null);
        }
    }
}
