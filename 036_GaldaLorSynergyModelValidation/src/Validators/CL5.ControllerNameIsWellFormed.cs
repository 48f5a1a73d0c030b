/*
 * Validates a controller's Name with the shared ONTAPIdentifierIsOK host-name rules. Each problem
 * that check reports through the callback is recorded as a separate error prefixed with "host name
 * ".
 */
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    [Validator(
        "340E64F2-5B82-445B-8B8D-D26A0C1BC4F7",
        Intent = "Verify the controller Name is well formed.")]
    public class ControllerNameIsWellFormed : ValidatesSpecificProperty<Controller, string>
    {
        public override string PropertyName { get { return "Name"; } }

        protected override void ValidateProperty(string name)
        {
            ONTAPIdentifierIsOK.ValidateHostName(name, s => Add.Error("host name " + s));
        }
    }
}
