/*
 * Builds option-setting commands for one controller. For systems that are not C-Mode, each option
 * with a value becomes its own options line. For C-Mode systems, the seven autosupport keys are
 * folded into flags of a single autosupport modify command for the node, and every other key is
 * dropped.
 */
namespace GaldaLor.Synergy.Reports.CLIOutput
{
    using System.Linq;
    using System.Text;
    using GaldaLor.Synergy.Model.Things;
    using GaldaLor.Synergy.Reports.CLIOutput;

    public class ControllerOptionsCommand : ICreateFilerCommand
    {
        private Controller controller;

        public string BuildCommand(Controller controller)
        {
            this.controller = controller;
            if (this.controller.StorageSystem.IsCMode)
            {
                // The C-Mode path always returns at least the command head with the node name. So
                // every C-Mode controller gets this line in its file, even when none of the
                // options match.
                return CreateOptionsClusterMode;
            }

            return CreateOptions;
        }

        private string CreateOptions
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                this.controller.Options.ToList().ForEach(
                    option =>
                    {
                        if (!string.IsNullOrEmpty(option.Value))
                        {
                            // Example: key "autosupport.enable" with value "on" gives "options
                            // autosupport.enable on".
                            sb.AppendLine(string.Format("options {0} {1}", option.Key, option.Value));
                        }
                    });

                return sb.ToString().Trim();
            }
        }

        private string CreateOptionsClusterMode
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                // Each flag is appended with a trailing space, and the final Trim removes the last
                // one. Flags appear in the order of Options, not in the order of the switch.
                sb.Append(string.Format("system node autosupport modify -node {0} ", controller.Name));

                controller.Options.ToList().ForEach(
                    option =>
                    {
                        if (!string.IsNullOrEmpty(option.Value))
                        {
                            // Example: autosupport.enable=on and autosupport.to=admin on node n1
                            // give "system node autosupport modify -node n1 -state on -to admin".
                            // Values are copied as they are.
                            switch (option.Key)
                            {
                                case "autosupport.enable":
                                    sb.Append(string.Format("-state {0} ", option.Value));
                                    break;
                                case "autosupport.from":
                                    sb.Append(string.Format("-from {0} ", option.Value));
                                    break;
                                case "autosupport.to":
                                    sb.Append(string.Format("-to {0} ", option.Value));
                                    break;
                                case "autosupport.mailhost":
                                    sb.Append(string.Format("-mail-hosts {0} ", option.Value));
                                    break;
                                case "autosupport.support.enable":
                                    sb.Append(string.Format("-support {0} ", option.Value));
                                    break;
                                case "autosupport.support.proxy":
                                    sb.Append(string.Format("-proxy-url {0} ", option.Value));
                                    break;
                                case "autosupport.support.transport":
                                    sb.Append(string.Format("-transport {0} ", option.Value));
                                    break;
                            }
                        }
                    });

                return sb.ToString().Trim();
            }
        }
    }
}
