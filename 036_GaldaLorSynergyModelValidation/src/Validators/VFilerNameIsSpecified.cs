/*
 * Validates a vfiler name with the shared ONTAP identifier rules, prefixing each rule's failure
 * text with "VFiler name ".
 */
using GaldaLor.Synergy.Model.Things;
using System.Linq.Expressions;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    public class VFilerNameIsSpecified : ValidatesSpecificProperty<VirtualFiler, string>
    {
        public override string PropertyName { get { return "Name"; } }

        protected override void ValidateProperty(string name)
        {
            ONTAPIdentifierIsOK.ValidateONTAPIdentifier(name, s => Add.Error("VFiler name " + s));
        }

        public override string ToString()
        {
            return "vfiler name is specified";
        }
    }
}
