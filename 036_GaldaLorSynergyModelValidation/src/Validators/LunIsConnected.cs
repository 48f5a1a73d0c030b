/*
 * Declares, through ValidatesMandatoryConnection, that a Lun's Volume property is its mandatory
 * connection.
 */
using static GaldaLor.Synergy.Data.DM;
using GaldaLor.Synergy.Model.Building;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    public class LunIsConnected : ValidatesMandatoryConnection<Lun, Volume>
    {
        public override string PropertyName { get { return "Volume"; } }
    }
}
