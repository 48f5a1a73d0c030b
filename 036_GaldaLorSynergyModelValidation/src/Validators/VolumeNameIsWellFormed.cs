/*
 * Validates a volume name with the shared ONTAP identifier rules.
 */
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    public class VolumeNameIsWellFormed : ValidatesSpecificProperty<Volume, string>
    {
        public override string PropertyName { get { return "Name"; } }

        protected override void ValidateProperty(string name)
        {
            ONTAPIdentifierIsOK.ValidateONTAPIdentifier(name, s => Add.Error("volume name " + s));
        }
    }
}
