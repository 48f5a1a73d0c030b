/*
 * Checks a CIFS share name against the shared ONTAP identifier rules, turning any problem they
 * report into an error prefixed with "cifsshare name".
 */
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    public class CifsNameIsWellFormed : ValidatesSpecificProperty<CIFSShare, string>
    {
        public override string PropertyName
        {
            get { return "Name"; }
        }

        protected override void ValidateProperty(string name)
        {
            ONTAPIdentifierIsOK.ValidateCIFSName(name, s => Add.Error($"cifsshare name {s}"));
        }
    }
}
