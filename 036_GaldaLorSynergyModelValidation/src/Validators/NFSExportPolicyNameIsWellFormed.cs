/*
 * Validates an export policy name with the cluster-name identifier rules, and prefixes each
 * reported problem with "export policy name ".
 */
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    public class NFSExportPolicyNameIsWellFormed : ValidatesSpecificProperty<ExportPolicy, string>
    {
        public override string PropertyName { get { return "Name"; } }
       
        protected override void ValidateProperty(string name)
        {
            // Each message from the rule check becomes its own error.
            ONTAPIdentifierIsOK.ValidateClusterName(name, (s) => Add.Error("export policy name " + s));
        }


        public override string ToString()
        {
            return "export policy name is well formed";
        }
    }
}
