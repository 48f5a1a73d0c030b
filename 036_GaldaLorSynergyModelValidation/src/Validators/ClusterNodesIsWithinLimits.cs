/*
 * Checks a cluster's node count against limits taken from the storage systems' bound platforms;
 * every controller of every storage system counts as a node. GetMaxNumberOfNodes returns a NAS
 * limit and a SAN limit, and the larger of the two is the hard limit. Going over the hard limit is
 * an error, while going over only one of the two limits is a warning, with NAS checked first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.Core.ModelSupport;
using static GaldaLor.Synergy.Data.DM;
using GaldaLor.Synergy.Model.Validation.Validators;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    public class ClusterNodesIsWithinLimits : ValidatesSpecificProperty<Cluster, INotifiableCollection<StorageSystem>>
    {
        public override string PropertyName
        {
            get { return "StorageSystems"; }
        }

        protected override void ValidateProperty(INotifiableCollection<StorageSystem> value)
        {
            GetValueAndAddTargets(c => c.Name);
            foreach (var system in value)
            {
                GetValueAndAddTargets(system, s => s.Controllers);
                GetValueAndAddTargets(system, s => s.BoundPlatformIfKnown);
            }

            var maxNodes = GetMaxNumberOfNodes();
            var nodesInCluster = value.SelectMany(s => s.Controllers).Count();
            var max = Math.Max(maxNodes.Item1, maxNodes.Item2);
            // Example: a NAS limit of 24 and a SAN limit of 12 give a hard limit of 24; 30 nodes
            // is an error, and 16 nodes is a SAN warning.
            if (nodesInCluster > max)
            {
                Add.Error("node count exceeds cluster max node limit: " + max);
            }
            else if (nodesInCluster > maxNodes.Item1)
            {
                Add.Warning("node count exceeds NAS cluster max node limit: " + maxNodes.Item1);
            }
            else if (nodesInCluster > maxNodes.Item2 && maxNodes.Item2 > 0)
            {
                Add.Warning("node count exceeds SAN cluster max node limit: " + maxNodes.Item2);
            }
        }

        private Tuple<int, int> GetMaxNumberOfNodes()
        {
            IEnumerable<BoundPlatformOSRow> boundPlatformNAS = CurrentPart.StorageSystems.Select(s => s.BoundPlatformIfKnown).Where(bpo => bpo != null && bpo.MaxNodesPerCluster_NAS > 0);
            // Each limit is the lowest positive value among the known bound platforms, so the most
            // restrictive platform sets it; with none known, or none positive, it is 24.
            var maxNodes_NAS = boundPlatformNAS.Count() > 0 ? boundPlatformNAS.Distinct().Min(bpo => bpo.MaxNodesPerCluster_NAS) : 24;
            IEnumerable<BoundPlatformOSRow> boundPlatformSAN = CurrentPart.StorageSystems.Select(s => s.BoundPlatformIfKnown).Where(bpo => bpo != null && bpo.MaxNodesPerCluster_SAN > 0);
            var maxNodes_SAN = boundPlatformSAN.Count() > 0 ? boundPlatformSAN.Distinct().Min(bpo => bpo.MaxNodesPerCluster_SAN) : 24;
            return Tuple.Create(maxNodes_NAS, maxNodes_SAN);
        }
    }
}
