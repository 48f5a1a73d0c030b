/*
 * Declares Volume as the mandatory connection checked for each CIFS share.
 */
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    public class CifsShareIsConnected : ValidatesMandatoryConnection<CIFSShare, Volume>
    {
        public override string PropertyName { get { return "Volume"; } }
    }
}
