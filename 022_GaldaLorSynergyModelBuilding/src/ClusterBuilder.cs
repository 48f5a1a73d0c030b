namespace GaldaLor.Synergy.Model.Building
{
    using System.Collections.Generic;
    using System.Linq;
    using GaldaLor.Synergy.CommonMath;
    using GaldaLor.Synergy.Model.Things;

    public static class ClusterBuilder
    {
        public static Cluster CreateCluster(ScenarioModel model)
        {
            string determineNewClusterName = DetermineNewClusterName.DetermineClusterName(model);
            var cluster = new Cluster() { Model = model, Name = determineNewClusterName
            };

            // Create the admin Vserver when the cluster is created
            cluster.CreateAdminVServer();

            return cluster;
        }

        /// <summary>
        /// Makes the admin vserver associated with the cluster.
        /// </summary>
        /// <param name="cluster">The cluster to create the admin vserver on.</param>
        public static VServer CreateAdminVServer(this Cluster cluster)
        {
            var vserver = new VServer()
            {
                Cluster = cluster,
                Name = cluster.Name,
                VserverType = VServerType.admin
            };

            // The cluster management interface is bound to the admin vserver, so recreating it
            // moves that binding.
            cluster.ManagementLIF.VServer = vserver;

            return vserver;
        }

        /// <summary>
        /// Adds  the  specified  storage  system  to the  cluster.  Also checks  for
        /// existing  constituents
        /// </summary>
        /// <param name="cluster">The  cluster to operate on.</param>
        /// <param name="system">The  storage system to add to the cluster.</param>
        public static void AddStorageSystemToCluster(this Cluster cluster, StorageSystem system)
        {
            // Adding a system to the cluster it already belongs to is a no-op, so node vservers
            // are not duplicated.
            if (system.Cluster == cluster)
            {
                return;
            }

            if (system.Cluster != null)
            {
                // The system leaves its old cluster first, so that cluster's node vservers,
                // aggregate mappings and constituents are cleaned up.
                system.Cluster.RemoveStorageSystemFromCluster(system);
            }

            // Assigned before the node vservers and the infinite-volume rebuild, both of which
            // read the new cluster.
            system.Cluster = cluster;

            foreach (var controller in system.Controllers)
            {
                cluster.CreateNodeVServer(controller);
            }

            RebuildInfiniteVolumeIfNeed(system);
        }

        /// <summary>
        /// Removes the  specified  storage  system  from  the  cluster.  Removes
        /// constituents  of infinite  volumes  that  no longer have vols to point
        /// them  at.  Existing  infinite  volumes  will  NOT get new constituents
        /// created, and when they already  have constituents  they will not be able
        /// to  create  new ones  given that the HA pair membership  changes, so we
        /// have to  go  ahead  and destroy  those  constituents.  If  any vservers
        /// map to removed aggregates, remove the aggregates from the vserver.
        /// </summary>
        /// <param name="cluster">The cluster to operate on.</param>
        /// <param name="system">The storage system to remove from the cluster.</param>
        public static void RemoveStorageSystemFromCluster(this Cluster cluster, StorageSystem system)
        {
            // Cleared first: the aggregate-mapping and constituent steps below act only when
            // system.Cluster is null.
            system.Cluster = null;

            // Ports are detached before node vservers are deleted so no interface is left pointing
            // at a port of a departed controller.
            DisconnectPortFromLiFIfNeed(system);
            RemoveAggregatesFromVserverMappingIfNeed(system);
            RemoveConstituentsIfNeed(system);
            DisconnectVolumeFromVServerIfNeed(system);

            foreach (var controller in system.Controllers)
            {
                cluster.RemoveNodeVServer(controller);
            }
        }

        /// <summary>
        /// Makes a new Vserver called the  same  thing  as the node, changes the
        /// node to own the  node  vserver, and adds the node vserver to the node.
        /// </summary>
        /// <param name="cluster">The cluster to operate on.</param>
        /// <param name="node">The node to create a node vserver for.</param>
        public static VServer CreateNodeVServer(this Cluster cluster, Controller node)
        {
            // Node vservers are matched to controllers only by name, so controller names must be
            // unique within a cluster.
            return CreateVServer(cluster, node.Name, VServerType.node);
        }
        /// <summary>
        /// Delete the node vserver associated with the specified node.
        /// </summary>
        /// <param name="cluster">The cluster to operate on.</param>
        /// <param name="node">The node to find a node vserver for.</param>
        public static void RemoveNodeVServer(this Cluster cluster, Controller node)
        {
            // Removes every node vserver with the node's name; an admin vserver with the same name
            // is kept because of the type check.
            cluster.VServers
                .Where(v => v.Name == node.Name && v.VserverType == VServerType.node)
                .DeleteAll();
        }

        /// <summary>
        /// Makes a new vserver of the specified  type and assigns it to the cluster.
        /// </summary>
        /// <param name="cluster">The cluster to operate on.</param>
        /// <param name="name">The name of the vserver.</param>
        /// <param name="type">The type of the vserver.</param>
        private static VServer CreateVServer(Cluster cluster, string name, VServerType type)
        {
            var vserver = new VServer()
            {
                Cluster = cluster,
                Name = name,
                VserverType = type
            };

            return vserver;
        }

        /// <summary>
        /// This method removes the volumes from vserver,if the system is in 7Mode.
        /// </summary>
        private static void DisconnectVolumeFromVServerIfNeed(StorageSystem system)
        {
            IEnumerable<Volume> cpnVolumes =
                        system.Controllers.SelectMany(c => c.Volumes).Where(v => v.VServer != null);

            // Only for non-cluster-mode systems; cluster-mode volumes keep their vserver.
            if (!system.IsCMode && cpnVolumes.Any())
            {
                // Copied to a list because clearing VServer can change the filtered sequence while
                // it is enumerated.
                foreach (var volume in cpnVolumes.ToList())
                {
                    volume.VServer = null;
                }
            }
        }

        /// <summary>
        /// This methods rebuilds the infinite volume constituents, when
        /// the system is not in a cluster.
        /// </summary>
        private static void RemoveConstituentsIfNeed(StorageSystem system)
        {
            IEnumerable<Volume> infiConstituents =
              system.Controllers.SelectMany(c => c.Volumes).Where(v => v.IsInfiniVolConstituent);

            // Runs only once the system has left its cluster; each infinite volume is rebuilt once
            // even when several of its constituents sit here.
            if (system.Cluster == null && infiConstituents.Any())
            {
                foreach (var infiVol in infiConstituents.Select(c => c.InfiniVol).Distinct().ToList())
                {
                    // The cast assumes every InfiniVol reference is an InfiniteVolume.
                    var builder = new InfiniteVolumeBuilder((InfiniteVolume)infiVol);
                    builder.CreateConstituents();
                }
            }
        }

        /// <summary>
        /// This method removes the Aggregates mapped to a Vserver.
        /// </summary>
        private static void RemoveAggregatesFromVserverMappingIfNeed(StorageSystem system)
        {
            if (system.Cluster == null)
            {
                var aggregates = system.Controllers.SelectMany(c => c.Aggregates);
                foreach (var aggregate in aggregates)
                {
                    // Copied because removing the aggregate name can change the mapping collection
                    // being enumerated.
                    foreach (var vserver in aggregate.VServerMappings.ToList())
                    {
                        // Mappings are keyed by aggregate name, so same-named aggregates elsewhere
                        // are affected as well.
                        vserver.MappedAggregates.Remove(aggregate.Name);
                    }
                }
            }
        }

        /// <summary>
        /// This method creates the constituents for infinite volume, when the system
        /// is into a cluster.
        /// </summary>
        private static void RebuildInfiniteVolumeIfNeed(StorageSystem system)
        {
            if (system.Cluster != null && system.Cluster.VServers.Count() > 0)
            {
                var infiniteVolumes =
                        system.Cluster.VServers.SelectMany(v => v.Volumes).Where(v => v is InfiniteVolume);

                foreach (var infiniteVolume in infiniteVolumes.ToList())
                {
                    // Only infinite volumes whose vserver has no mapped aggregates are rebuilt;
                    // those with explicit mappings keep their constituents.
                    if (infiniteVolume.VServer.MappedAggregates.Count == 0)
                    {
                        var infiBuilder = new InfiniteVolumeBuilder((InfiniteVolume)infiniteVolume);
                        infiBuilder.CreateConstituents();
                    }
                }
            }
        }

        /// <summary>
        /// This method disconnects the Port from LIFs.
        /// Since, port cannot be directly associated with Vserver,
        /// LIF is used for doing that with port. The following code
        /// is needed, while deleting the System from cluster.
        /// </summary>
        private static void DisconnectPortFromLiFIfNeed(StorageSystem system)
        {
            var easyCards = system.Controllers.SelectMany(c => c.Ports).SelectMany(p => p.LIFs);

            // Every logical interface on the system's ports loses its port, whichever vserver owns
            // it.
            foreach (var easyCard in easyCards.ToList())
            {
                easyCard.Port = null;
            }
        }
    }
}
