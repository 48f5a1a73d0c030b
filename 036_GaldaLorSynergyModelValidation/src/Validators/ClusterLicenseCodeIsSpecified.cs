/*
 * Checks a cluster's LicenseCode. A missing value warns. Otherwise the first failing rule gives
 * one error: letters only, then at most 14 characters.
 */
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Model.Things;
using System.Text.RegularExpressions;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    [Validator("DBC1B506-B58B-4160-A319-A6A4BE09646E",
        Intent = "Warn if the Cluster LicenseCode is not provided.")]
    public class ClusterLicenseCodeIsSpecified : ValidatesSpecificProperty<Cluster, string>
    {
        public override string PropertyName { get { return "LicenseCode"; } }

        protected override void ValidateProperty(string licenseCode)
        {
            // The else-if chain yields at most one message. "ABC1" fails the letters rule, and a
            // 15-letter code passes it but fails the length rule.
            if (string.IsNullOrEmpty(licenseCode))
                Add.Warning("cluster license code not specified");
            else if (!Regex.IsMatch(licenseCode, @"^[A-Za-z]*$", RegexOptions.IgnoreCase))
                Add.Error("cluster license code can only have letters");
            else if (licenseCode.Length > 14)
                Add.Error("cluster license code can have max 14 letters");      
        }
    }
}
