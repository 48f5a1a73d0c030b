/*
 * Reports a portset name that is null, empty, padded with whitespace or uses characters other than
 * letters, digits and underscores, prefixing each error with "portset name".
 */
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Core.Aspects;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    public class PortsetNameIsWellFormed : ValidatesSpecificProperty<Portset, string>
    {
        public override string PropertyName
        {
            get { return TheNameOf<Portset>.Name; }
        }

        protected override void ValidateProperty(string name)
        {
            name.ValidateONTAPIdentifier(s => Add.Error("portset name " + s));
        }
    }
}
