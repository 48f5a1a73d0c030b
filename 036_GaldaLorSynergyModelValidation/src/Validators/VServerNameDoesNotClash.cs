/*
 * Checks vserver names for duplicates within the vserver's own cluster.
 */
using GaldaLor.Synergy.Model.Things;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Linq;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    public class VServerNameDoesNotClash : ValidatesSpecificPropertyForClashing<VServer, string>
    {
        public override string PropertyName { get { return "Name"; } }

        protected override IEnumerable<VServer> FindPotentiallyClashingParts()
        {
            // A vserver with no cluster has no candidates, so it can never clash.
            if (CurrentPart.Cluster == null)
                return Enumerable.Empty<VServer>();

            return CurrentPart.Cluster.VServers;
        }
    }
}
