/*
 * Produces one "network interface create" line for each LIF on the controller's ports that belongs
 * to a VServer. CreateLIF gathers the LIFs and quotes names that contain spaces. It takes the home
 * node and port from the LIF's own port. Address, netmask and data-protocol options are appended
 * only when they have values. GetLIFRole maps the role enum to its CLI word, and GetDataProtocol
 * joins the enabled protocol flags into a comma-separated list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Reports.CLIOutput
{
    public class LIFCommand : ICreateFilerCommand
    {
        private Controller controller;

        #region ICreateFilerCommand methods

        /// <summary>
        /// Creates the command string for the list of CLI commands for the LIFs
        /// </summary>
        /// <param name="controller"></param>
        /// <returns></returns>
        public string BuildCommand(Controller controller)
        {
            this.controller = controller;
            return CreateLIF();
        }
        #endregion

        #region LIF methods

        /// <summary>
        /// Builds the CLI commands so the LIF can be created
        /// </summary>
        /// <returns></returns>
        private string CreateLIF()
        {
            StringBuilder sb = new StringBuilder();
            // LIFs without a VServer are dropped here, so each line below can read
            // lif.VServer.Name.
            var lifs = controller.Ports.SelectMany(port => port.LIFs).Where(lif => lif.VServer != null);

            foreach (LIF lif in lifs)
            {
                string lifName = lif.Name.Contains(" ") ? "\"" + lif.Name + "\"" : lif.Name;
                // The home node is the controller that owns the LIF's port, read from the LIF
                // itself rather than from the stored controller field.
                string homeNammeNode = (lif.Port.Controller as Controller).Name;
                string homePortName = lif.Port.Name;

                // Each option ends with a space so the next can be appended directly; the final
                // Trim only clears the ends of the whole text, so earlier lines keep a trailing
                // space before their line break.
                sb.AppendFormat("network interface create -vserver {0} -lif {1} -role {2} -home-node {3} -home-port {4} ", lif.VServer.Name, lifName, GetLIFRole(lif), homeNammeNode, homePortName);

                if (lif.IPAddress != null && lif.IPAddress.Length > 0)
                {
                    sb.AppendFormat("-address {0} ", lif.IPAddress);
                }

                if (lif.IPNetmask != null && lif.IPNetmask.Length > 0)
                {
                    sb.AppendFormat("-netmask {0} ", lif.IPNetmask);
                }

                // GetDataProtocol is evaluated twice, once for the test and once for the value; an
                // empty result leaves the option out.
                if (!String.IsNullOrEmpty(GetDataProtocol(lif)))
                {
                    sb.AppendFormat("-data-protocol {0} ", GetDataProtocol(lif));
                }

                sb.AppendLine();
            }

            return sb.ToString().Trim();
        }

        private string GetLIFRole(LIF lif)
        {
            switch (lif.LIFRole)
            {
                case LIF.LIFRoleType.cluster:
                    return "cluster";

                case LIF.LIFRoleType.data:
                    return "data";

                case LIF.LIFRoleType.nodeManagement:
                    return "node-mgmt";

                case LIF.LIFRoleType.clusterManagement:
                    return "cluster-mgmt";

                case LIF.LIFRoleType.intercluster:
                    return "intercluster";

                // Any other role value maps to an empty string.
                default:
                    return string.Empty;
            }
        }

        private string GetDataProtocol(LIF lif)
        {
            StringBuilder sb = new StringBuilder();
            IList<string> dataProtocols = new List<string>();

            // Protocols are listed in this fixed order whatever the flags, so NFS plus FCP always
            // gives "nfs,fcp".
            if (lif.DataProtocolNfs == true)
            {
                dataProtocols.Add("nfs");
            }

            if (lif.DataProtocolCifs == true)
            {
                dataProtocols.Add("cifs");
            }

            if (lif.DataProtocolFlexCache == true)
            {
                dataProtocols.Add("fcache");
            }

            if (lif.DataProtocolIscsi == true)
            {
                dataProtocols.Add("iscsi");
            }

            if (lif.DataProtocolFcp == true)
            {
                dataProtocols.Add("fcp");
            }

            if (lif.DataProtocolNone == true)
            {
                dataProtocols.Add("none");
            }

            foreach (string dataProtocol in dataProtocols)
            {
                sb.Append(dataProtocol);
                sb.Append(",");
            }

            var build = sb.ToString();
            // Each protocol was followed by a comma, so when anything was added the last character
            // is a surplus comma: "nfs,cifs," becomes "nfs,cifs". With no flags set, the empty
            // string is returned as is.
            if (!String.IsNullOrEmpty(build) && build.Contains(","))
            {
                build = build.Remove(build.Length - 1, 1);
            }

            return build;
        }

        #endregion
    }
}
