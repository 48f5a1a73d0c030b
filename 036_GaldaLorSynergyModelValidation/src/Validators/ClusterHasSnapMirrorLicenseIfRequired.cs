using System;
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    public class ClusterHasSnapMirrorLicenseIfRequired : ValidatesSpecificType<Cluster>
    {
        protected override void Validate(Cluster cluster)
        {
            var licences = GetValueAndAddTargets(c => c.Licenses);
            var relationships = new List<SnapshotReplicationRelationship>();
            // Relationships are gathered from every controller of every storage system in the
            // cluster.
            cluster.StorageSystems.ToList().ForEach(s =>
            {
                s.Controllers.ToList().ForEach(c => relationships.AddRange(c.SnapshotReplicationRelationships));
            });
            
            //ignore LS types, LS snapmirrors are allowed without license. use OfType<>() to 
            //get both types of relationship (LS and DP), then filter for DP only relationships
            if (relationships.OfType<SnapMirror>().Where(s => s.RelationshipType.Equals("LS") != true).Any())
            {
                // A missing licence collection counts the same as one without "snapmirror_dp".
                if (licences == null || !licences.ContainsKey("snapmirror_dp"))
                {
                    Add.Error($"missing license: cluster {cluster} needs snapmirror");
                }
            }
            else
            {
                Add.Debug($"cluster does not require snapmirror license");
            }
        }
    }
}
