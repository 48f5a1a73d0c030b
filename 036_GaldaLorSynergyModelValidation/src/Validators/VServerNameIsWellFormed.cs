/*
 * Validates a vserver name with the shared host-name rules rather than the identifier rules.
 */
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    public class VServerNameIsWellFormed : ValidatesSpecificProperty<VServer, string>
    {
        public override string PropertyName { get { return "Name"; } }

        protected override void ValidateProperty(string name)
        {
            ONTAPIdentifierIsOK.ValidateHostName(name, s => Add.Error("vServer name " + s));
        }
    }
}
