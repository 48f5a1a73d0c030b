/*
 * Checks how controllers are spread over a cluster's storage systems. An empty cluster is an
 * error, as is an odd total above one; a single node is allowed. Otherwise, having more than one
 * storage system with exactly one controller is an error.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Model.Validation.Validators;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    public class ClusterNodesNumberIsEvenExceptSingleNodeCluster : ValidatesSpecificProperty<Cluster, INotifiableCollection<StorageSystem>>
    {
        public override string PropertyName
        {
            get { return "StorageSystems"; }
        }

        protected override void ValidateProperty(INotifiableCollection<StorageSystem> storageSystems)
        {
            foreach (var system in storageSystems)
            {
                GetValueAndAddTargets(system, s => s.Controllers);
            }
            IEnumerable<Controller> controllers = storageSystems.SelectMany(s => s.Controllers);
            if (controllers.Count() == 0)
            {
                Add.Error("No node configured in cluster");
                return;
            }
            if (controllers.Count() > 1 && controllers.Count() % 2 > 0) //must be even number for HA pairs
            {
                Add.Error("Number of nodes in a cluster must be even number except Single-Node cluster");
                return;
            }
            // Example: two systems with one controller each total 2, which is even, yet they still
            // fail here; one single-controller system on its own passes.
            if (storageSystems.Where(s => s.Controllers.Count == 1).Count() > 1) // more than 1 standalone system is not valid
            {
                Add.Error("Standalone system in a cluster must upgrade to HA pair");
            }
        }
    }
}
