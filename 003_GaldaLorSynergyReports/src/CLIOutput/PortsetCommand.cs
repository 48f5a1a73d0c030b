/*
 * Writes portset create commands and the port assignments for them. In 7-mode each portset on the
 * controller becomes one line that lists its members inline. In clustered mode portsets are
 * gathered from every VServer in the storage system's cluster. Each gets a create line, plus a
 * "portset add" line when it has LIF mappings. AssignPorts builds the member list from the
 * portset's owner: "node:port" pairs for a controller, LIF names for a VServer.
 */
using System;
using System.Linq;
using System.Text;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Reports.CLIOutput
{
    public class PortsetCommand : ICreateFilerCommand
    {
        /// <summary>
        /// Set by BuildCommand before the CreatePortset property reads it to choose the mode and
        /// the source of portsets.
        /// </summary>
        Controller controller;

        #region ICreateFilerCommand methods

        /// <summary>
        /// Creates the command string for the list of CLI commands for the Portsets
        /// </summary>
        /// <param name="controller"></param>
        /// <returns></returns>
        public string BuildCommand(Controller controller)
        {
            this.controller = controller;
            return CreatePortset.Trim();
        }
        #endregion

        #region Porset methods

        /// <summary>
        /// Builds the CLI commands so the Porset can be created
        /// </summary>
        /// <returns></returns>
        private string CreatePortset
        {
            get
            {
                return controller.StorageSystem.IsCMode ? CreateClusterModePortest : CreateSevenModePortset;
            }
        }

        private string CreateSevenModePortset
        {
            get
            {
                StringBuilder sb = new StringBuilder();

                controller.Portsets.ToList().ForEach(portset =>
                {
                    // Any type other than FCP gets "-i", matching the "iscsi" protocol used in the
                    // clustered form.
                    string portType = portset.Type == PortsetType.FCP ? "-f" : "-i";
                    // A portset ps1 of type FCP with port e0a on node1 gives "portset create -f
                    // ps1 node1:e0a".
                    sb.AppendLine(string.Format("portset create {0} {1}{2}", portType, portset.Name, AssignPorts(portset)).Trim());
                });

                return sb.ToString();
            }
        }

        private string CreateClusterModePortest
        {
            get
            {
                StringBuilder sb = new StringBuilder();

                // Without a cluster the clustered output is empty. With one, portsets come from
                // every VServer of the cluster, not only those tied to this controller.
                if (controller.StorageSystem.Cluster != null)
                {
                    var portsets = controller.StorageSystem.Cluster.VServers.SelectMany(vserver => vserver.Portsets).ToList();

                    portsets.ForEach(portset =>
                    {
                        var portType = portset.Type == PortsetType.FCP ? "fcp" : "iscsi";
                        sb.AppendLine(string.Format("portset create -vserver {0} -portset {1} -protocol {2}", (portset.Controller as VServer).Name, portset.Name, portType));

                        if (portset.LifMappings.Count > 0)
                        {
                            AssignPortsForCMode(sb, portset);
                        }
                    });
                }

                return sb.ToString();
            }
        }

        private void AssignPortsForCMode(StringBuilder sb, Portset portset)
        {
            // The member list from AssignPorts begins with a space, so it attaches directly after
            // "-port-name".
            sb.AppendLine(string.Format("portset add -vserver {0} -portset {1} -port-name{2}", (portset.Controller as VServer).Name, portset.Name, AssignPorts(portset)));
        }

        private string AssignPorts(Portset portset)
        {
            StringBuilder ports = new StringBuilder();

            if (portset.Controller is Controller)
            {
                // Controller-owned portsets list their ports sorted by port name, each as owning
                // controller and port joined by a colon; LIF mappings keep their stored order.
                var portMappings = portset.PortMappings.OrderBy(mapping => mapping.Port.Name).ToList();

                portMappings.ForEach(portMapping =>
                    {
                        ports.AppendFormat(" {0}:{1}", portMapping.Port.Controller.Name, portMapping.Port.Name);
                    }
                );
            }
            else if (portset.Controller is VServer)
            {
                var lifMappings = portset.LifMappings.ToList();

                lifMappings.ForEach(lifMapping =>
                    {
                        ports.AppendFormat(" {0}", lifMapping.Lif.Name);
                    }
                );
            }

            // A portset owned by anything other than a Controller or VServer yields an empty
            // member list.
            return ports.ToString();
        }
        #endregion
    }
}
