/*
 * Builds CIFS share and share-access commands for the volumes of one controller. Output is
 * produced only when the storage system is not in C-mode; otherwise the result is an empty string.
 * All share-add lines are written first, then an optional HOME share delete, then one access line
 * per non-default ACL entry. The controller and the HOME flag are stored as instance state by
 * BuildCommand before the property reads them.
 */
using System.Linq;
using System.Text;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Reports.CLIOutput
{
    public class CIFSCommand : ICreateFilerCommand
    {
        private Controller controller;
        private bool deleteCIFSDefaultHomeShare;

        public string BuildCommand(Controller controller)
        {
            this.controller = controller;
            // Reset on each call, so no value carries over from an earlier controller.
            deleteCIFSDefaultHomeShare = false;

            return CIFSCommandLines;
        }

        private string CIFSCommandLines
        {
            get
            {
                var sb = new StringBuilder();
				if (!controller.StorageSystem.IsCMode)
				{
	                CreateCIFSShareSevenMode(sb);
	                if (deleteCIFSDefaultHomeShare)
	                {
	                    DeleteDefaultHomeShareSevenMode(sb);
	                }
	                CreateCIFSShareAccessControlSevenMode(sb);

				}
                return sb.ToString().Trim();
            }
        }

        private void CreateCIFSShareSevenMode(StringBuilder sb)
        {
            var shares = controller.Volumes.SelectMany(v => v.CIFSShares);

            foreach (var share in shares)
            {
                var vfilerCmd = string.Empty;
                // Paths that contain spaces are wrapped in double quotes so that they stay one CLI
                // argument.
                var shareFullPath = share.FullPath.Contains(" ") ? "\"" + share.FullPath + "\"" : share.FullPath;

                if (share.Volume.VirtualFiler != null)
                {
                    // Shares on a vFiler get a "vfiler run" prefix; without one the line starts
                    // with a space that Trim removes.
                    vfilerCmd = string.Format("vfiler run {0}", share.Volume.VirtualFiler.Name);
                }

                // Trim also drops the trailing space left when the version flag is empty.
                sb.AppendLine(string.Format("{0} cifs shares -add {1} {2} {3}", vfilerCmd, share.Name, shareFullPath, CheckIfNotHigherOntapVersion()).Trim());
            }
        }

        private string CheckIfNotHigherOntapVersion()
        {
            if (!Util.Util.IsHigherONTAPVersion(controller.StorageSystem.BoundPlatformIfKnown.Version, "7.3.1.1", false))
            {
                return "-f";
            }
            return string.Empty;
        }

        private void DeleteDefaultHomeShareSevenMode(StringBuilder sb)
        {
            sb.AppendLine("cifs shares -delete HOME");
        }

        private void CreateCIFSShareAccessControlSevenMode(StringBuilder sb)
        {
            var shares = controller.Volumes.SelectMany(v => v.CIFSShares);

            foreach (var share in shares)
            {
                var vfilerCmd = string.Empty;

                if (share.Volume.VirtualFiler != null)
                {
                    vfilerCmd = string.Format("vfiler run {0}", share.Volume.VirtualFiler.Name);
                }

                // By default Everyone has Full Control
                var aclEntrys = share.AccessControlList.AclEntries.Where(acl => !(string.IsNullOrEmpty(acl.UserGroup)
                                                                                  || string.IsNullOrEmpty(acl.Rights))
                                                                                && !(acl.UserGroup.Equals("Everyone")
                                                                                     && acl.Rights.Equals("Full Control")));

                // Each remaining entry becomes its own access line, built with the same vFiler
                // prefix and Trim handling as the share lines.
                foreach (var acl in aclEntrys)
                {
                    // User or group names and rights that contain spaces are quoted, e.g. Full
                    // Control becomes "Full Control".
                    var userGroup = acl.UserGroup.Contains(" ") ? "\"" + acl.UserGroup + "\"" : acl.UserGroup;
                    var rights = acl.Rights.Contains(" ") ? "\"" + acl.Rights + "\"" : acl.Rights;

                    sb.AppendLine(string.Format("{0} cifs access {1} {2} {3}", vfilerCmd, share.Name, userGroup, rights).Trim());
                }
            }
        }
    }
}
