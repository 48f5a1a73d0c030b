/*
 * Supplies the code-contracts class tied to IChangeTheValidationTarget through ContractClassFor.
 */
using System.Windows.Controls;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Model.Validation;
using GaldaLor.Synergy.Core.ModelSupport;
using System.Diagnostics.Contracts;

namespace GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util
{
    // contract class
    [ContractClassFor(typeof(IChangeTheValidationTarget))]
    abstract class IChangeTheValidationTargetContract : IChangeTheValidationTarget
    {
        #region IChangeTheValidationTarget Members

        /// <summary>
        /// Empty body, so the contract states no conditions on the new target or property name.
        /// </summary>
        public void SetNewTarget(object newTarget, string newPropertyName) { }

        #endregion
    }
}
