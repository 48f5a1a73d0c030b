/*
 * Validates a cluster's Name in two ways. It runs the shared ONTAPIdentifierIsOK cluster-name
 * check, prefixing each reported problem with "cluster name ", and then adds its own rule on the
 * first character. One name can get errors from both. Only the first character is tested by the
 * added rule, so "prod-1" passes it.
 */
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Model.Things;
using System.Text.RegularExpressions;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    [Validator(
        "D59FDCAA-53CC-4A28-BFA9-5D8BA1FC9B17",
        Intent = "Verify the Cluster Name is well formed.")]
    public class ClusterNameIsWellFormed : ValidatesSpecificProperty<Cluster, string>
    {
        public override string PropertyName { get { return "Name"; } }

        protected override void ValidateProperty(string name)
        {
            ONTAPIdentifierIsOK.ValidateClusterName(name, s => Add.Error("cluster name " + s));
            // The null and empty cases are left to the shared check. For example, "1prod" fails here.
            if (!string.IsNullOrEmpty(name) && !Regex.IsMatch(name, @"^[A-Za-z].*", RegexOptions.IgnoreCase))
                Add.Error("cluster name must begin with a letter A-Z.");
        }
    }
}
