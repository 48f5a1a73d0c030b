/*
 * Checks a controller's ImportedSerialNumber. A null or empty value gives only a warning.
 * Otherwise three independent checks run, and each may add its own error, so one value can collect
 * several.
 */
using System.Text.RegularExpressions;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    [Validator(
        "C132106F-2ED8-491E-8E67-4D14A69107F1",
        Intent =
            "Bad path finder scenarios where controller is selected but serial number is not available or serial number is incorrect")
    ]
    public class ControllerHasAValidSerialNumberSpecified : ValidatesSpecificProperty<Controller, string>
    {
        public override string PropertyName
        {
            get { return "ImportedSerialNumber"; }
        }

        protected override void ValidateProperty(string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                //Serial number should always be numerical field
                var pattern = new Regex(@"^\d+$");
                // "^\d+$" requires one or more digits and nothing else. For example, "12A4" fails
                // here.
                if (!pattern.IsMatch(value))
                {
                    Add.Error("serial number should be numerical.");
                }
                //Serial number should not be of repeating characters
                var patternSame = new Regex(@"^(\d)\1+$");
                // The backreference matches one digit followed by at least one copy of it, as in
                // "7777". A single "7" does not match.
                if (patternSame.IsMatch(value))
                {
                    Add.Error("same serial number should not be repeated.");
                }
                // A one-character value such as "5" passes both patterns above, so only this check
                // catches it.
                if (value.Length == 1)
                {
                    Add.Error("serial number length should be greater than one.");
                }
            }
            else
            {
                Add.Warning("serial Number not specified.");
            }
        }
    }
}
