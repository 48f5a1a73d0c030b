using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    /// <summary>
    /// Validates that the array name of a <see cref="ThirdPartyArray"/> is specified.
    /// </summary>
    public class ArrayNameIsSpecified : ValidatesSpecificProperty<ThirdPartyArray, string>
    {
        public override string PropertyName
        {
            get { return "Name"; }
        }

        protected override void ValidateProperty(string name)
        {
            // Null and empty both count as unspecified; a name of only spaces passes.
            if (string.IsNullOrEmpty(name))
            {
                Add.Error("Array name not specified");
            }
        }
    }
}
