/*
 * Requires each export policy to be connected to a VServer through its VServer property.
 */
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    public class NfsExportPolicyIsConnected : ValidatesMandatoryConnection<ExportPolicy, VServer>
    {
        public override string PropertyName { get { return "VServer"; } }
    }
}
