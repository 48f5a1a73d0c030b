/*
 * Code Contracts companion for ICollectRequirementTypes, tied to it by ContractClassFor. It is
 * abstract, and each member only returns the default value of its type, so it gives the contract
 * machinery the interface's members without acting as a real collection.
 */
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.Contracts;

using GaldaLor.Synergy.Plugin.Interfaces;
using GaldaLor.Synergy.RequirementsWorkbench.Interfaces;

namespace GaldaLor.Synergy.Plugin
{
    [ContractClassFor(typeof (ICollectRequirementTypes))]
    internal abstract class ICollectRequirementTypesContract : ICollectRequirementTypes
    {
        public IRequirementsType this[string requirementTypeIdentifier]
        {

            get
            {
                return default(IRequirementsType);
            }
        }

        public IEnumerator<IRequirementsType> GetEnumerator()
        {
            return default(IEnumerator<IRequirementsType>);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return default(IEnumerator);
        }

        public IRequirementsType PluginOfLastResort
        {

            get
            {
                return default(IRequirementsType);
            }
        }
    }
}
