/*
 * Declares, through ValidatesMandatoryConnection, that a RaidGroup's Aggregate property is its
 * mandatory connection.
 */
using static GaldaLor.Synergy.Data.DM;
using GaldaLor.Synergy.Model.Building;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    public class RaidGroupIsConnected : ValidatesMandatoryConnection<RaidGroup, Aggregate>
    {
        public override string PropertyName { get { return "Aggregate"; } }
    }
}
