/*
 * Reports an error when the ThirdPartyVendor property of a third-party array is null. Only null
 * counts as unspecified, so an empty string or whitespace passes this check.
 */
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    /// <summary>
    /// Confirms that the vendor of a ThirdPartyArray is specified.
    /// </summary>
    public class ArrayVendorIsSpecified : ValidatesSpecificProperty<ThirdPartyArray, string>
    {
        public override string PropertyName
        {
            get
            {
                return "ThirdPartyVendor";
            }
        }

        protected override void ValidateProperty(string name)
        {
            if (name == null)
            {
                Add.Error("Array vendor not specified");
            }
        }

    }
}
