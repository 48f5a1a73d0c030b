namespace GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util
{
    /// <summary>
    /// Allows class instances to use the IDataErrorInfo interface but
    /// still be validated by the ModelValidatingCommand (used with a 
    /// RelayCommand).
    /// </summary>
    /// <remarks>
    /// It's a form of double dispatch: The ModelValidatingCommand will get the instance
    /// associated with the RelayCommand in question.  During the course of validation,
    /// it will check to see if the implementing object implements this interface.
    /// If so, then the validation process will call GetNewTarget() asking
    /// for the method(s) of any class on which IDataErrorInfo() should be performed.
    /// </remarks>
    public interface INeedIndirectValidation
    {
        /// <summary>
        /// Implementers call targetChanger.SetNewTarget to redirect validation of propertyName to
        /// another object.
        /// </summary>
        void GetNewTarget(string propertyName, IChangeTheValidationTarget targetChanger);
    }
}
