/*
 * Updates a storage system's dependent objects when its cluster membership changes. Removal clears
 * the cluster and then unlinks LIFs, vserver aggregate mappings, infinite volume constituents and
 * vserver volumes in turn. Adding rebuilds infinite volume constituents, first against no cluster
 * when the system is leaving another cluster, then against the new cluster.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.Model.Building;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.ClusterControllers
{
    public static class HandleSystemClusterPropertyChange
    {
        public static void RemoveSystemFromCluster(StorageSystem system)
        {
            // The cluster must be cleared first, because the aggregate and constituent steps act
            // only when Cluster is null.
            system.Cluster = null;
            DisconnectPortFromLiFIfNeed(system);
            RemoveAggregatesFromVserverMappingIfNeed(system);
            RemoveConstituentsIfNeed(system);
            DisconnectVolumeFromVServerIfNeed(system);
        }

        public static void AddSystemIntoCluster(StorageSystem system, Cluster cluster)
        {
            // Reassigning the same cluster does nothing, so no constituents are rebuilt.
            if (system.Cluster == cluster)
            {
                return;
            }

            if (system.Cluster != null)
            {
                // Clearing the cluster before the constituent step makes that step's null check
                // pass.
                system.Cluster = null;
                RemoveConstituentsIfNeed(system);
            }

            system.Cluster = cluster;
            RebuildInfiniteVolumeIfNeed(system);
        }

        private static void DisconnectVolumeFromVServerIfNeed(StorageSystem system)
        {
            var volumesHaveVServer = system.Controllers.SelectMany(c => c.Volumes).Where(v => v.VServer != null);
            // Volume vservers are cleared only on systems that are not CMode. ToList takes the
            // matches before the loop changes VServer, the value the filter tests.
            if (!system.IsCMode && volumesHaveVServer.Any())
            {
                foreach (Volume volume in volumesHaveVServer.ToList())
                {
                    volume.VServer = null;
                }
            }
        }

        private static void RemoveConstituentsIfNeed(StorageSystem system)
        {
            var volumesConstituent = system.Controllers.SelectMany(c => c.Volumes).Where(v => v.IsInfiniVolConstituent);
            if (system.Cluster == null  && volumesConstituent.Any())
            {
                // Distinct rebuilds each infinite volume once; for example, three constituents of
                // one infinite volume lead to one CreateConstituents call.
                foreach (InfiniteVolume inVolume in volumesConstituent.Select(c => c.InfiniVol).Distinct().ToList())
                {
                    var infiniteVolumeBuilder = new InfiniteVolumeBuilder(inVolume);
                    infiniteVolumeBuilder.CreateConstituents();
                }
            }
        }

        private static void RemoveAggregatesFromVserverMappingIfNeed(StorageSystem system)
        {
            if (system.Cluster == null)
            {
                var aggregates = system.Controllers.SelectMany(c => c.Aggregates);
                foreach (Aggregate aggregate in aggregates)
                {
                    // Aggregates are removed from each mapped vserver by name, iterating a copy of
                    // the mappings.
                    foreach (VServer vServer in aggregate.VServerMappings.ToList())
                    {
                        vServer.MappedAggregates.Remove(aggregate.Name);
                    }
                }
            }
        }

        private static void RebuildInfiniteVolumeIfNeed(StorageSystem system)
        {
            // Only infinite volumes that belong to the new cluster's vservers are considered.
            if (system.Cluster != null && system.Cluster.VServers.Count() > 0)
            {
                IEnumerable<Volume> volumes = system.Cluster.VServers.SelectMany(v => v.Volumes).Where(v => v is InfiniteVolume);
                
                foreach (Volume volume in volumes.ToList())
                {
                    // Constituents are rebuilt only when the volume's vserver has no mapped
                    // aggregates.
                    if (volume.VServer.MappedAggregates.Count == 0)
                    {
                        var infiniteVolumeBuilder = new InfiniteVolumeBuilder((InfiniteVolume)volume);
                        infiniteVolumeBuilder.CreateConstituents();
                    }
                }
            }
        }

        private static void DisconnectPortFromLiFIfNeed(StorageSystem system)
        {
            var lifs = system.Controllers.SelectMany(c => c.Ports).SelectMany(p => p.LIFs);
            // Every LIF on every port of every controller is detached, whatever cluster state the
            // system has.
            foreach (LIF lif in lifs.ToList())
            {
                lif.Port = null;
            }
        }
    }
}
