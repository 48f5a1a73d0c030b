/*
 * Produces the cluster setup line for one controller. The first controller of its cluster, in
 * storage-system then controller order, gets a cluster create line with the cluster's license code
 * and name. Every other controller gets a cluster join line with the IP address of the cluster
 * management LIF. A controller outside any cluster gets empty text, so nothing is written for it.
 */
namespace GaldaLor.Synergy.Reports.CLIOutput
{
    using System.Collections.Generic;
    using System.Linq;

    using GaldaLor.Synergy.Model.Things;
    using GaldaLor.Synergy.Reports.CLIOutput;

    public class ClusterCommand : ICreateFilerCommand
    {
        /// <summary>
        /// BuildCommand sets this before either property is read, and both properties format their
        /// text from it.
        /// </summary>
        private Cluster cluster;

        public string BuildCommand(Controller controller)
        {
            if (controller.StorageSystem.Cluster != null)
            {
                cluster = controller.StorageSystem.Cluster;
                IEnumerable<Controller> controllers = cluster.StorageSystems.SelectMany(system => system.Controllers);
                if (controllers.FirstOrDefault() == controller)
                {
                    return CreateCluster;
                }
                else
                {
                    return JoinCluster;
                }
            }

            return string.Empty;
        }

        private string CreateCluster
        {
            get
            {
                string output = string.Format("cluster create -license {0} -clustername {1}", cluster.LicenseCode, cluster.Name);
                return output;
            }
        }

        private string JoinCluster
        {
            get
            {
                string output = string.Format("cluster join -clusteripaddr {0}", cluster.ManagementLIF.IPAddress);
                return output;
            }
        }
    }
}
