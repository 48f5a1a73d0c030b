/*
 * Reports an error when the ThirdPartyModel property of a third-party array is null. Only null
 * counts as unspecified, so an empty string passes this check.
 */
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    /// <summary>
    /// Confirms that the model of a ThirdPartyArray is specified.
    /// </summary>
    public class ArrayModelIsSpecified : ValidatesSpecificProperty<ThirdPartyArray, string>
    {
        public override string PropertyName
        {
            get
            {
                return "ThirdPartyModel";
            }
        }

        protected override void ValidateProperty(string name)
        {
            if (name == null)
            {
                Add.Error("Array model not specified");
            }
        }
    }
}
