namespace GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util
{
    /// <summary>
    /// Used with INeedIndirectValidation to allow a class instance being validated 
    /// to defer to a property getter to pick the class containing the actual
    /// property IDataErrorInfo methods.
    /// </summary>
    public interface IChangeTheValidationTarget
    {
        /// <summary>
        /// The property named here is the one checked on newTarget.
        /// </summary>
        void SetNewTarget(object newTarget, string newPropertyName);
    }
}
