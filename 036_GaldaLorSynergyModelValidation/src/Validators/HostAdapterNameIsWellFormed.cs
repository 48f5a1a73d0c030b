/*
 * Validates the Description of a card on a Host controller with
 * ONTAPIdentifierIsOK.ValidateHostName, and prefixes each reported problem with "card name". Cards
 * on other controllers are not checked.
 */
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    public class HostAdapterNameIsWellFormed : ValidatesSpecificProperty<Card, string>
    {
        public override string PropertyName
        {
            get { return "Description"; }
        }

        protected override void ValidateProperty( string name )
        {
            if (CurrentPart.Controller as Host != null)
            {
                ONTAPIdentifierIsOK.ValidateHostName(name, s => Add.Error("card name " + s));
            }

        }
    }
}
