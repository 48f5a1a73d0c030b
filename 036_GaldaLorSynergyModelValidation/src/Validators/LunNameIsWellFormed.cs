/*
 * Reports a LUN relative path that is null, empty, padded with whitespace or uses characters
 * outside letters, digits, underscore, dot, hyphen and curly braces.
 */
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Core.Aspects;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    public class LunNameIsWellFormed : ValidatesSpecificProperty<Lun, string>
    {
        public override string PropertyName
        {
            get { return TheNameOf<Lun>.RelativePath; }
        }

        protected override void ValidateProperty(string name)
        {
            name.ValidateLunName((s => Add.Error("Lun RelativePath " + s)));
        }
    }
}
