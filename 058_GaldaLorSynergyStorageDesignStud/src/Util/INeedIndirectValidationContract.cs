/*
 * Supplies the code-contracts class tied to INeedIndirectValidation through ContractClassFor.
 */
using System.Windows.Controls;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Model.Validation;
using GaldaLor.Synergy.Core.ModelSupport;
using System.Diagnostics.Contracts;

namespace GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util
{
    // contract class
    [ContractClassFor(typeof(INeedIndirectValidation))]
    abstract class INeedIndirectValidationContract : INeedIndirectValidation
    {
        #region INeedIndirectValidation Members

        /// <summary>
        /// Empty body, so the contract places no requirements on propertyName or targetChanger when
        /// a new target is requested.
        /// </summary>
        public void GetNewTarget(string propertyName, IChangeTheValidationTarget targetChanger) { }

        #endregion
    }
}
