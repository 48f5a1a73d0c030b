using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;


namespace GaldaLor.Synergy.Model.Things
{
    public static class ExtendsVServer
    {  
        /// <summary>
        /// Get a list of cDOT aggregates for a particular VServer. If the VServer
        /// does not have any mapped aggregates, all aggregates in cluster will be returned.
        /// </summary>
        /// <param name="vserver">VServer</param>
        /// <returns>Enumerable list of aggregates.</returns>
        public static IEnumerable<Aggregate> GetVServerAggregateList(this VServer vserver)
        {
            // Get every aggregate in cluster
            IEnumerable<Aggregate> aggregates = (from s in vserver.Cluster.StorageSystems
                       from c in s.Controllers
                       from a in c.Aggregates
                       select a);

            // Determine if VServer has mapped aggregates. If it does, use those instead.
            if (vserver.MappedAggregates.Count > 0)
            {
                // The match is by aggregate name, so a mapped name with no aggregate of that name
                // in the cluster is skipped, and several aggregates sharing a mapped name are all
                // kept.
                return aggregates.Where(a => vserver.MappedAggregates.Contains(a.Name));
            }

            // No mapping means no restriction: every aggregate in the cluster is returned,
            // including when the cluster has no storage systems, which yields an empty sequence.
            return aggregates;
        }

        /// <summary>
        /// Finds the controllers that a VServer is homed on.
        /// </summary>
        /// <param name="vserver">VServer</param>
        /// <returns>Enumerable list of all controllers</returns>
        public static IEnumerable<Controller> FindAllNodes(this VServer vserver)
        {
            // Several aggregates on one controller collapse to that single controller, so the
            // result holds one entry per controller.
            return vserver.GetVServerAggregateList()
                .Select(a => a.Controller)
                .Distinct();
        }

        /// <summary>
        /// Determines whether an Infinite Volume can be added.
        /// </summary>
        /// <param name="vserver">VServer</param>
        /// <returns>Whether an Infinite Volume can be added.</returns>
        public static bool CanAddInfiniteVolume(this VServer vserver)
        {
            // A null VServer answers false. The root volume is exempt, so a VServer holding only
            // its root volume still allows an Infinite Volume.
            return vserver != null
                && !(vserver.Volumes.Any(v => v.Type == Volume.VolumeType.FlexVol && !ReferenceEquals(v, v.VServer.RootVolume)));
        }

        /// <summary>
        /// Determines whether a FlexVol can be added.
        /// </summary>
        /// <param name="vserver">VServer</param>
        /// <returns>Whether a FlexVol can be added.</returns>
        public static bool CanAddFlexVolume(this VServer vserver)
        {
            // A null VServer answers false, and a single Infinite Volume already present blocks
            // any FlexVol.
            return vserver != null
                && !(vserver.Volumes.Any(v => v is InfiniteVolume));
        }
    }
}
