/*
 * Turns the onboard Fibre Channel ports of one controller into fcadmin commands that set each
 * port's mode. BuildCommand stores the controller in a field and keeps ports that are physical,
 * sit on the card in slot 0 and carry the FibreChannel flag. It sorts them by name and splits them
 * into initiators and targets. Each non-empty group becomes one line listing all its ports,
 * initiators first. On clustered storage systems that line is prefixed with "node run -node" and
 * this controller's name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.CommonMath;

namespace GaldaLor.Synergy.Reports.CLIOutput
{
    public class FCPortCommand : ICreateFilerCommand
    {
        /// <summary>
        /// Set by BuildCommand and read by both Configure methods to choose the command form and
        /// node name, so those methods depend on BuildCommand running first.
        /// </summary>
        private Controller controller;

        #region ICreateFilerCommand methods

        /// <summary>
        /// Creates the command string for the list of CLI commands for the FC Ports
        /// </summary>
        /// <param name="controller"></param>
        /// <returns></returns>
        public string BuildCommand(Controller controller)
        {
            this.controller = controller;
            StringBuilder sb = new StringBuilder();
            var fcPorts = controller.Ports.Where(p => IsOnboardFCPort(p)).OrderBy(p => p.Name);
            // The queries are lazy, so each Count() and each later enumeration runs the filter and
            // sort over controller.Ports again.
            var initiatorPorts = fcPorts.Where(port => DeterminesPortInitiatorStatus.IsCurrentlyConfiguredAsAnInitiator(port));
            var targetPorts = fcPorts.Where(port => !DeterminesPortInitiatorStatus.IsCurrentlyConfiguredAsAnInitiator(port));

            // An empty group writes no line at all, so a controller with only target ports yields
            // only the target command.
            if (initiatorPorts.Count() > 0)
            {
                ConfigureInitiatorPorts(sb, initiatorPorts);
            }

            if (targetPorts.Count() > 0)
            {
                ConfigureTargetPorts(sb, targetPorts);
            }

            return sb.ToString().Trim();
        }

        /// <summary>
        /// Determines if the port is an On-Board FC Port
        /// </summary>
        /// <param name="port"></param>
        /// <returns></returns>
        private static bool IsOnboardFCPort(IPort port)
        {
            // The cast is reached only when the type test passes, because && stops at the first
            // false operand.
            bool isOnboardFCPort =
                port is PhysicalPortBase &&
                ((PhysicalPortBase)port).Card.Slot == 0 &&
                port.Type.HasFlag(PortType.FibreChannel);

            return isOnboardFCPort;
        }
        #endregion

        #region Initiator Port methods

        /// <summary>
        /// Build the initiator port string
        /// </summary>
        /// <param name="sb"></param>
        /// <param name="initiatorPorts"></param>
        private void ConfigureInitiatorPorts(StringBuilder sb, IEnumerable<IPort> initiatorPorts)
        {
            StringBuilder ports = new StringBuilder();
            initiatorPorts.ToList().ForEach(port =>
            {
                // Each name carries its own leading space, so ports 0a and 0b give " 0a 0b" and
                // the line reads "fcadmin config -t initiator 0a 0b".
                ports.AppendFormat(" {0}", port.Name);
            });

            if (controller.StorageSystem.IsCMode)
            {
                sb.AppendLine(string.Format("node run -node {0} fcadmin config -t initiator{1}", controller.Name, ports.ToString()));
            }
            else
            {
                sb.AppendLine(string.Format("fcadmin config -t initiator{0}", ports.ToString()));
            }
        }
        #endregion

        #region Target Port methods

        /// <summary>
        /// Build the target port string
        /// </summary>
        /// <param name="sb"></param>
        /// <param name="targetPorts"></param>
        private void ConfigureTargetPorts(StringBuilder sb, IEnumerable<IPort> targetPorts)
        {
            StringBuilder ports = new StringBuilder();
            targetPorts.ToList().ForEach(port =>
            {
                ports.AppendFormat(" {0}", port.Name);
            });

            if (controller.StorageSystem.IsCMode)
            {
                sb.AppendLine(String.Format("node run -node {0} fcadmin config -t target{1}", controller.Name, ports.ToString()));
            }
            else
            {
                sb.AppendLine(String.Format("fcadmin config -t target{0}", ports.ToString()));
            }
        }
        #endregion
    }
}
