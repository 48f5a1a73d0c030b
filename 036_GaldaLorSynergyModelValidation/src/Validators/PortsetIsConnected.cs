/*
 * Declares, through ValidatesMandatoryConnection, that a Portset's Controller property is its
 * mandatory IHavePortset connection.
 */
using static GaldaLor.Synergy.Data.DM;
using GaldaLor.Synergy.Model.Building;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    public class PortsetIsConnected : ValidatesMandatoryConnection<Portset, IHavePortset>
    {
        public override string PropertyName { get { return "Controller"; } }
    }
}
