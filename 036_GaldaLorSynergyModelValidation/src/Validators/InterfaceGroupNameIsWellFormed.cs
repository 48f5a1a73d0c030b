/*
 * Reports an interface group whose name is null, empty, has whitespace at either end or uses
 * characters other than letters, digits and underscores, each error prefixed with "Interface Group
 * name".
 */
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Core.Aspects;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    public class InterfaceGroupNameIsWellFormed : ValidatesSpecificProperty<InterfaceGroup, string>
    {
        public override string PropertyName
        {
            get { return TheNameOf<InterfaceGroup>.Name; }
        }

        protected override void ValidateProperty(string name)
        {
            name.ValidateONTAPIdentifier(s => Add.Error("Interface Group name " + s));
        }
        
    }
}
