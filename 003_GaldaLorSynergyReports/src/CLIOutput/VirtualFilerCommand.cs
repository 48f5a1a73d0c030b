/*
 * Builds a block of vfiler CLI commands for every virtual filer on a controller. BuildCommand
 * stores the controller in a field, and the CreateVfiler property reads that field, so
 * BuildCommand must run first. For each vfiler the code writes a create line, then an optional add
 * line for its extra volumes and qtrees, then allow and disallow lines for its protocol flags. The
 * whole text is trimmed, so the last line ends with no newline.
 */
using System.Linq;
using System.Text;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Reports.CLIOutput;

namespace GaldaLor.Synergy.Reports.CLIOutput
{
    public class VirtualFilerCommand : ICreateFilerCommand
    {
        /// <summary>
        /// Set only by BuildCommand and read by CreateVfiler; it holds the controller from the last
        /// call.
        /// </summary>
        private Controller controller;

        public string BuildCommand(Controller controller)
        {
            this.controller = controller;
            return CreateVfiler.Trim();
        }

        private string CreateVfiler
        {
            get
            {
                var sb = new StringBuilder();
                
                controller.VirtualFilers.ToList().ForEach(
                    delegate(VirtualFiler vfiler)
                        {
								// A vfiler with no IPSpace gets the literal "default-ipspace" as
								// its -s value.
								string defaultIPSpace = vfiler.IPSpace == null ? "default-ipspace" : vfiler.IPSpace.Name;
                                // Null root storage gives an empty path. A Volume gives its
                                // ShortPath. Anything else is cast to Qtree and given as
                                // volume/qtree, e.g. "vol1/q1", so the create line ends in
                                // /vol/vol1/q1.
                                string rootStorage = vfiler.RootStorage == null ? string.Empty :
												(vfiler.RootStorage is Volume) ? ((Volume)vfiler.RootStorage).ShortPath :
													string.Format("{0}/{1}", ((Qtree)vfiler.RootStorage).Volume.ShortPath, ((Qtree)vfiler.RootStorage).ShortPath);
                                sb.AppendLine(string.Format("vfiler create {0} -n -s {1} -i {2} /vol/{3}",
                                    vfiler.Name,
                                    defaultIPSpace,
                                    vfiler.IPAddress,
                                    rootStorage));
                                // The order matters: the vfiler must be created before paths are
                                // added and protocols are set on it.
                                AddPaths(sb, vfiler);
                                AllowProtocols(sb, vfiler);
                                DisallowProtocols(sb, vfiler);
                        });

                return sb.ToString();
            }
        }

        /// <summary>
        /// Adds every volume and qtree of the vfiler except its root storage, since that was
        /// already given in the create line. No line is written when nothing but the root is left.
        /// </summary>
        private void AddPaths(StringBuilder sb, VirtualFiler vfiler)
        {
            if (vfiler.Volumes.Where(vol => !vol.Equals(vfiler.RootStorage)).Count() > 0
                || vfiler.Qtrees.Where(qtree => !qtree.Equals(vfiler.RootStorage)).Count() > 0)
            {
                sb.AppendFormat("vfiler add {0}", vfiler.Name);
                // Volumes come first, then qtrees, each as its own " /vol/..." argument on one
                // line, e.g. "vfiler add vf1 /vol/vol2 /vol/vol1/q1".
                vfiler.Volumes.Where(volume => !volume.Equals(vfiler.RootStorage)).ToList().ForEach(volume => sb.AppendFormat(" /vol/{0}", volume.ShortPath));
                vfiler.Qtrees.Where(qtree => !qtree.Equals(vfiler.RootStorage)).ToList().ForEach(delegate(Qtree qtree)
                    {
                        string qtreePath = string.Format("{0}/{1}", qtree.Volume.ShortPath, qtree.ShortPath);
		                sb.AppendFormat(" /vol/{0}", qtreePath);
                    });
                sb.AppendLine();
            }
        }

        /// <summary>
        /// Writes one allow line when at least one protocol flag is true. For example, cifs and nfs
        /// allowed gives "vfiler allow vf1 proto=cifs proto=nfs".
        /// </summary>
        private void AllowProtocols(StringBuilder sb, VirtualFiler vfiler)
        {
            if (vfiler.AllowCifsProtocol
                || vfiler.AllowFtpProtocol
                || vfiler.AllowHttpProtocol
                || vfiler.AllowIscsiProtocol
                || vfiler.AllowNfsProtocol
                || vfiler.AllowRshProtocol)
            {
                sb.AppendLine(string.Format("vfiler allow {0}{1}", vfiler.Name, AppendAllowedProtocols(vfiler)).Trim());
            }
        }

        /// <summary>
        /// Writes one disallow line when at least one flag is false. A vfiler with some protocols
        /// on and some off therefore gets both an allow line and a disallow line.
        /// </summary>
        private void DisallowProtocols(StringBuilder sb, VirtualFiler vfiler)
        {
            if (!vfiler.AllowCifsProtocol
                || !vfiler.AllowFtpProtocol
                || !vfiler.AllowHttpProtocol
                || !vfiler.AllowIscsiProtocol
                || !vfiler.AllowNfsProtocol
                || !vfiler.AllowRshProtocol)
            {
                sb.AppendLine(string.Format("vfiler disallow {0}{1}", vfiler.Name, AppendDisallowedProtocols(vfiler)).Trim());
            }
        }

        /// <summary>
        /// The protocols always come in the fixed order cifs, http, ftp, iscsi, nfs, rsh, whatever
        /// the order of the checks above.
        /// </summary>
        private string AppendAllowedProtocols(VirtualFiler vfiler)
        {
            var sb = new StringBuilder();
            sb.Append(FormatAllowDisallow(vfiler.AllowCifsProtocol, "cifs"));
            sb.Append(FormatAllowDisallow(vfiler.AllowHttpProtocol, "http"));
            sb.Append(FormatAllowDisallow(vfiler.AllowFtpProtocol, "ftp"));
            sb.Append(FormatAllowDisallow(vfiler.AllowIscsiProtocol, "iscsi"));
            sb.Append(FormatAllowDisallow(vfiler.AllowNfsProtocol, "nfs"));
            sb.Append(FormatAllowDisallow(vfiler.AllowRshProtocol, "rsh"));
            return sb.ToString();
        }

        /// <summary>
        /// Same order as the allow list, with each flag negated, so a protocol shows up in exactly
        /// one of the two lists.
        /// </summary>
        private string AppendDisallowedProtocols(VirtualFiler vfiler)
        {
            var sb = new StringBuilder();
            sb.Append(FormatAllowDisallow(!vfiler.AllowCifsProtocol, "cifs"));
            sb.Append(FormatAllowDisallow(!vfiler.AllowHttpProtocol, "http"));
            sb.Append(FormatAllowDisallow(!vfiler.AllowFtpProtocol, "ftp"));
            sb.Append(FormatAllowDisallow(!vfiler.AllowIscsiProtocol, "iscsi"));
            sb.Append(FormatAllowDisallow(!vfiler.AllowNfsProtocol, "nfs"));
            sb.Append(FormatAllowDisallow(!vfiler.AllowRshProtocol, "rsh"));
            return sb.ToString();
        }

        /// <summary>
        /// Returns " proto=" plus the key when the flag is true, e.g. " proto=ftp", and an empty
        /// string otherwise. The leading space lets the results be joined straight onto the vfiler
        /// name.
        /// </summary>
        private string FormatAllowDisallow(bool param, string key)
        {
            var sb = new StringBuilder();
            string protocol = " proto=";
            if (param)
            {
                sb.Append(protocol);
                sb.Append(key);
            }
            return sb.ToString();
        }
    }
}
