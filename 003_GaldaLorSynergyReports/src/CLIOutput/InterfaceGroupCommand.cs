/*
 * Builds interface group creation commands for one controller, using the C-Mode form when its
 * storage system is C-Mode and the other form otherwise. BuildCommand resets the shared
 * StringBuilder field, one of the two Create methods appends lines to it, and the trimmed text is
 * returned. Ports of other types are ignored by each path's OfType filter.
 */
namespace GaldaLor.Synergy.Reports.CLIOutput
{
    using System.Linq;
    using System.Text;
    using GaldaLor.Synergy.Model.Things;
    using GaldaLor.Synergy.Reports.CLIOutput;

    public class InterfaceGroupCommand : ICreateFilerCommand
    {
        private Controller controller;

        private StringBuilder sb;

        public string BuildCommand(Controller controller)
        {
            this.controller = controller;
            sb = new StringBuilder();
            if (this.controller.StorageSystem.IsCMode)
            {
                CreateInterfaceGroupCMode();
            }
            else
            {
                CreateInterfaceGroupSevenMode();
            }

            return sb.ToString().Trim();
        }

        /// <summary>
        /// Member ports are added after the ifgrp create line for the same group.
        /// </summary>
        private void CreateInterfaceGroupCMode()
        {
            // Enum values that match none of the listed cases fall back to "sequential" for the
            // distribution function and "multimode_lacp" for the mode.
            var ports = this.controller.Ports.OfType<InterfaceGroup>();
            foreach (var port in ports)
            {
                string distrFunc = port.DistributionFunctionType == InterfaceGroup.InterfaceGroupDistributionFunctionType.IP ? "ip" :
                                   port.DistributionFunctionType == InterfaceGroup.InterfaceGroupDistributionFunctionType.Mac ? "mac" :
                                   port.DistributionFunctionType == InterfaceGroup.InterfaceGroupDistributionFunctionType.Port ? "port" : "sequential";

                string mode = port.Mode == InterfaceGroup.InterfaceGroupMode.SingleMode ? "singlemode" :
                              port.Mode == InterfaceGroup.InterfaceGroupMode.MultiMode ? "multimode" : "multimode_lacp";

                sb.AppendFormat("network port ifgrp create -node {0} -ifgrp {1} -distr-func {2} -mode {3}", this.controller.Name, port.Name, distrFunc, mode);
                sb.AppendLine();

                // An interface group with no base ports still gets its create line, with no
                // add-port lines after it.
                foreach (var basePort in port.BasePorts)
                {
                    sb.AppendFormat("network port ifgrp add-port -node {0} -ifgrp {1} -port {2} ", this.controller.Name, port.Name, basePort.Name);
                    sb.AppendLine();
                }
            }
        }

        private void CreateInterfaceGroupSevenMode()
        {
            // Only VIF ports are read on this path, so InterfaceGroup ports are not output for
            // these systems.
            var ports = this.controller.Ports.OfType<VIF>();
            StringBuilder linksBuilder;
            string mode;

            foreach (var port in ports)
            {
                linksBuilder = new StringBuilder();
                foreach (var basePort in port.BasePorts)
                {
                    linksBuilder.AppendFormat("{0} ", basePort.Name);
                }

                // Example: VIF vif0 in LACP mode with base ports e0a and e0b gives "ifgrp create
                // lacp vif0 e0a e0b". Any mode other than single or multi maps to lacp.
                mode = port.Mode == VIF.VIFMode.SingleMode ? "single" : port.Mode == VIF.VIFMode.MultiMode ? "multi" : "lacp";
                sb.AppendFormat("ifgrp create {0} {1} {2}", mode, port.Name, linksBuilder.ToString().Trim());
                sb.AppendLine();
            }
        }
    }
}
