/*
 * Builds sdcli disk create commands for the LUNs that belong to one host. A LUN belongs to the
 * host when the host name before the ':' in its mount point matches. Matching LUNs are sorted by
 * relative path, and each one becomes a command according to its mapping style. The targetList
 * field carries resource group names between LUNs within one BuildCommand call and is cleared at
 * the start of each call.
 */
namespace GaldaLor.Synergy.Reports.CLIOutput
{
    using System.Text;
    using System.Collections.Generic;
    using System.Linq;
    using GaldaLor.Synergy.Model.Things;
    using CommonMath.Units;
    using GaldaLor.Synergy.Core.ModelSupport;

    public class SnapDriveCommand
    {
        private Host host;

        /// <summary>
        /// Holds the resource group names already output with -n for the current host.
        /// </summary>
        private List<string> targetList = new List<string>();

        public string BuildCommand(Host host)
        {
            this.host = host;
            this.targetList = new List<string>();
            return CreateSD().Trim();
        }

        private string CreateSD()
        {
            var sb = new StringBuilder();

            // Host names are compared with string.Equals, so case must match exactly. LUNs whose
            // mount point names no host are dropped because GetHost returns null.
            host.Model.OfType<Lun>().Where(l =>
                {
                    Host lunHost = GetHost(l);
                    return lunHost != null && host.Name.Equals(lunHost.Name);
                }).OrderBy(lun => lun.RelativePath).ToList().ForEach(
                lun =>
                {
                    CreateSdCli(sb, lun);
                });

            return sb.ToString();
        }

        private void CreateSdCli(StringBuilder sb, Lun lun)
        {
            // The list holds the groups already created for this host, so the first shared LUN
            // with a group gets the -n form and later LUNs with that group get the -e form.
            string resourceGroup;
            // Mapping styles other than the two SnapDrive-for-Windows styles produce no line.
            switch (lun.MappingStyle)
            {
                case Lun.LunMappingStyle.SNAPDRIVE_FOR_WINDOWS:
                    // The size is passed in MiB. The drive comes from ConvertDriveLetter, so
                    // "hostA:/G" gives "G".
                    sb.AppendFormat("sdcli disk create -p {0} -d {1} -z {2} -dtype dedicated -I ", lun.FullPath, ConvertDriveLetter(lun.MountPoint), SizeConverter.ConvertByteToSizeInUnit(lun.Size_Bytes, "MiB"));
                    // Every iSCSI initiator of the host is listed after -I as a host name and
                    // address pair. The protocol must be exactly "iscsi".
                    host.Initiators.Where(i => i.Protocol == "iscsi").ToList().ForEach(
                        hba =>
                        {
                            sb.AppendFormat("{0} {1} ", hba.Host.Name, hba.Address);
                        });

                    sb.AppendLine();
                    break;

                case Lun.LunMappingStyle.SNAPDRIVE_FOR_WINDOWS_MSCS:
                    sb.AppendFormat("sdcli disk create -p {0} -d {1} -z {2} -dtype shared -I ", lun.FullPath, ConvertDriveLetter(lun.MountPoint), SizeConverter.ConvertByteToSizeInUnit(lun.Size_Bytes, "MiB"));
                    host.Initiators.Where(i => i.Protocol == "iscsi").ToList().ForEach(
                        hba =>
                        {
                            sb.AppendFormat("{0} {1} ", hba.Host.Name, hba.Address);
                        });
                    // A LUN with no ResourceGroup option gets neither a -n nor a -e part.
                    resourceGroup = lun.Options.ContainsKey("ResourceGroup") ? lun.Options["ResourceGroup"] : null;
                    if (resourceGroup != null)
                    {
                        if (!targetList.Contains(resourceGroup))
                        {
                            sb.AppendFormat(" -n \"{0}\" \"{1}\"", resourceGroup, resourceGroup);
                            targetList.Add(resourceGroup);
                        }
                        else
                        {
                            sb.AppendFormat(" -e \"{0}\"", resourceGroup);
                        }
                    }

                    sb.AppendLine();
                    break;
            }
        }

        private Host GetHost(Lun lun)
        {
            // The text before the first ':' is taken as the host name, e.g. "hostA:/mnt" gives
            // "hostA". A mount point without ':' gives no host. SingleOrDefault throws if
            // two hosts share the name.
            var hostName = string.IsNullOrEmpty(lun.MountPoint) || lun.MountPoint.IndexOf(":") < 0 ? null : lun.MountPoint.Substring(0, lun.MountPoint.IndexOf(":"));
            return lun.Model.OfType<Host>().SingleOrDefault(h => h.Name.Equals(hostName));
        }

        private string ConvertDriveLetter(string mount)
        {
            // A mount point without ":/" is returned unchanged, and null or empty input is
            // returned as it is.
            if (string.IsNullOrEmpty(mount) || mount.IndexOf(":/") <= -1)
            {
                return mount;
            }

            return mount.Substring(mount.IndexOf(":/") + ":/".Length);
        }
    }
}
