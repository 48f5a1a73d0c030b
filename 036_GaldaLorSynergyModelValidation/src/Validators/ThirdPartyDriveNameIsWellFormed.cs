using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    /// <summary>
    /// Validates that the name of a <see cref="ThirdPartyDrive"/> is not too large and contains only legal characters.
    /// </summary>
    public class ThirdPartyDriveNameIsWellFormed : ValidatesSpecificProperty<ThirdPartyDrive, string>
    {
        public override string PropertyName
        {
            get { return "Name"; }
        }

        protected override void ValidateProperty(string name)
        {
            // Each problem found is reported as its own error, prefixed so the message reads as a
            // sentence.
            ONTAPIdentifierIsOK.ValidateONTAPIdentifier(name, s => Add.Error("third party lun name " + s));
        }
    }
}
