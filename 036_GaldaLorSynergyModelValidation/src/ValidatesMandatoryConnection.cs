/*
 * Reports an error when a part's parent connection is null, unless a subclass's Skip returns true,
 * and adds a debug note on success.
 */
using System;

namespace GaldaLor.Synergy.Model.Validation
{
    public abstract class ValidatesMandatoryConnection<TModelPart, TParent> : ValidatesSpecificProperty<TModelPart, TParent>
        where TModelPart : class
    {
        protected sealed override void ValidateProperty(TParent parent)
        {
            if (null == parent && !Skip())
            {
                Add.Error(GetMessage("is not"));
            }
        }

        protected sealed override void DeclareSuccess()
        {
            Add.Debug(GetMessage("is"));
        }

        private static string GetMessage(string status)
        {
            // For a TModelPart named Initiator and status "is not", the text reads "initiator is
            // not connected".
            var partName = typeof(TModelPart).Name.ToLower();
            var message = string.Format("{0} {1} connected", partName , status);
            return message;
        }

        protected virtual bool Skip()
        {
            return false;
        }
    }

}
