/*
 * Requires a vserver to be connected to a cluster.
 */
using GaldaLor.Synergy.Model.Things;
using System.Linq.Expressions;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    public class VServerIsConnected : ValidatesMandatoryConnection<VServer, Cluster>
    {
        public override string PropertyName { get { return "Cluster"; } }
    }
}
