/*
 * Declares, through ValidatesMandatoryConnection, that an NFSExport's Controller property is its
 * mandatory connection.
 */
using static GaldaLor.Synergy.Data.DM;
using GaldaLor.Synergy.Model.Building;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    public class NfsExportIsConnected : ValidatesMandatoryConnection<NFSExport, Controller>
    {
        public override string PropertyName { get { return "Controller"; } }
    }
}
