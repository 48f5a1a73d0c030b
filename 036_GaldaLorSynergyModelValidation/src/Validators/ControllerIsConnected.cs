/*
 * Declares a controller's StorageSystem as a mandatory connection. The check itself comes from the
 * ValidatesMandatoryConnection base, and this class only names the property.
 */
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    [Validator(
        "B34126D9-67D4-4593-84BC-05095AD3F3A1",
        Intent = "A Controller shall have a link to a StorageSystem")]
    public class ControllerIsConnected : ValidatesMandatoryConnection<Controller, StorageSystem>
    {
        public override string PropertyName { get { return "StorageSystem"; } }
    }
}
