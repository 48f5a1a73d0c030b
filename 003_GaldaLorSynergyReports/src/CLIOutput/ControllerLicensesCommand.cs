/*
 * Turns a controller's licenses into one add command per license that has a non-empty value, using
 * the C-Mode form when the storage system is C-Mode and the other form otherwise.
 */
namespace GaldaLor.Synergy.Reports.CLIOutput
{
    using System.Linq;
    using System.Text;
    using GaldaLor.Synergy.Model.Things;
    using GaldaLor.Synergy.Reports.CLIOutput;

    public class ControllerLicensesCommand : ICreateFilerCommand
    {
        private Controller controller;
        private bool isCMode;

        public string BuildCommand(Controller controller)
        {
            this.controller = controller;
            isCMode = this.controller.StorageSystem.IsCMode;
            return CreateLicenses;
        }

        private string CreateLicenses
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                // Licenses with a null or empty value are skipped. Trim drops the final line
                // break, so a controller with no usable licenses gives empty text and no block in
                // the file.
                this.controller.Licenses.ToList().ForEach(
                    license =>
                    {
                        if (!string.IsNullOrEmpty(license.Value))
                        {
                            string cmd = isCMode ? "system license add -license-code {0}" : "license add {0}";
                            sb.AppendLine(string.Format(cmd, license.Value));
                        }
                    });

                return sb.ToString().Trim();
            }
        }
    }
}
