/*
 * Writes one "ipspace create" line for each IP space on the controller, sorted by name, with the
 * space's port names appended. BuildCommand stores the controller before reading the CreateIPSpace
 * property, which depends on that field.
 */
using System.Linq;
using System.Text;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Reports.CLIOutput
{
    public class IPSpaceCommand : ICreateFilerCommand
    {
        Controller controller;

        public string BuildCommand(Controller controller)
        {
            this.controller = controller;
            return CreateIPSpace.Trim();
        }

        private string CreateIPSpace
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                controller.IPSpaces.OrderBy(ipspace => ipspace.Name).ToList()
                    .ForEach(ipspace =>
                    {
                        // AssignIPSpace puts a space before each port name, and each line is
                        // trimmed on its own; ports "e0a" and "e0b" on "ips1" give "ipspace create
                        // ips1 e0a e0b".
                        sb.AppendLine(string.Format("ipspace create {0}{1}", 
                            ipspace.Name, AssignIPSpace(ipspace)).Trim());
                    });
                return sb.ToString();
            }
        }

        private string AssignIPSpace(IPSpace ipspace)
        {
            StringBuilder ports = new StringBuilder();
            ipspace.Ports.ToList().ForEach(port => ports.AppendFormat(" {0}", port.Name));
            return ports.ToString();
        }
    }
}
