/*
 * Applies the shared ONTAP identifier rules to a VIF name, then separately requires its first
 * character to be a letter.
 */
using GaldaLor.Synergy.Model.Things;
using System.Linq.Expressions;
using System.Text.RegularExpressions;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    public class VifNameIsWellFormed : ValidatesSpecificProperty<VIF, string>
    {
        public override string PropertyName { get { return "Name"; } }
        protected override void ValidateProperty(string name)
        {
            ONTAPIdentifierIsOK.ValidateONTAPIdentifier(name, s => Add.Error("vif name " + s));
 
            // A null name is tested as empty, so it fails here too. Example: "e0a" passes, "1vif"
            // errors.
            if (!Regex.IsMatch(name ?? string.Empty, @"^[A-Za-z].*", RegexOptions.IgnoreCase))
                Add.Error("vif name must begin with a letter A-Z.");
        }
    }
}
