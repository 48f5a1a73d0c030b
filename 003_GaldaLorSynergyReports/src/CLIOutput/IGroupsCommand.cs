/*
 * Builds the igroup creation commands for one controller, choosing the syntax by whether its
 * storage system is C-Mode. BuildCommand sets the controller and a fresh StringBuilder in fields
 * that every helper writes into, so the helpers depend on it running first. Both branches pick the
 * same igroups: those with no LUN mappings, or with at least one mapping whose LUN is
 * igroup-mapped. The seven-mode branch writes a create line, an add line per member and possibly
 * an ALUA line. The C-Mode branch writes one create line carrying all members as an initiator
 * list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Core.ModelSupport;

namespace GaldaLor.Synergy.Reports.CLIOutput
{
    public class IGroupsCommand : ICreateFilerCommand
    {
        Controller controller;
        private StringBuilder sb;

        public string BuildCommand(Controller controller)
        {
            this.controller = controller;
            sb = new StringBuilder();
            if (this.controller.StorageSystem.IsCMode) CreateIGroupCMode();
            else CreateIGroupSevenMode();

            return sb.ToString().Trim();
        }

        private IEnumerable<IGroup> GetSevenModeIGroups()
        {
            return controller.IGroups.Where(ig => ig.LunMappings.Count == 0 || 
                ig.LunMappings.Any(lm => lm.Lun.MappingStyle == Lun.LunMappingStyle.IGROUP_MAPPED_LUN));
        }

        private IEnumerable<IGroup> GetCModeIGroups()
        {
			return controller.IGroups.Where(ig => ig.LunMappings.Count == 0 ||
				ig.LunMappings.Any(lm => lm.Lun.MappingStyle == Lun.LunMappingStyle.IGROUP_MAPPED_LUN));
        }

        private void CreateIGroupSevenMode()
        {
            IEnumerable<IGroup> igroups = GetSevenModeIGroups();
            foreach (IGroup igroup in igroups)
            {
                // Only the exact string "FCP" selects -f, and any other protocol value gives -i.
                string protocol = "FCP".Equals(igroup.Protocol) ? "-f" : "-i";
                sb.AppendFormat("igroup create {0} -t {1}",
                    protocol, igroup.OSType);

                if (igroup.Portset != null)
                    sb.AppendFormat(" -a {0}", igroup.Portset.Name);
                // The name comes last, after the optional portset; e.g. FCP, OSType "linux",
                // portset "ps1" and name "db hosts" give: igroup create -f -t linux -a ps1 "db
                // hosts".
                sb.AppendFormat(" {0}", Name(igroup));
                sb.AppendLine();
                AddIGroup(igroup);
                IGroupSetALUA(igroup);
            }
        }

        /// <summary>
        /// Quotes the name only when it contains a space character, so that the name stays a single
        /// argument.
        /// </summary>
        private string Name(IGroup igroup)
        {
            return !igroup.Name.Contains(" ") ? igroup.Name : "\"" + igroup.Name + "\"";
        }

        private void AddIGroup(IGroup igroup)
        {
            foreach (string member in igroup.Members)
            {
                sb.AppendFormat("igroup add {0} {1}",
                    Name(igroup), member);
                sb.AppendLine();
            }
        }

        private void IGroupSetALUA(IGroup igroup)
        {
            // A blank line separates the ALUA setting from the add lines, and it is written only
            // for FCP igroups that support ALUA.
            if (igroup.SupportALUA && "FCP".Equals(igroup.Protocol))
            {
                sb.AppendLine();
                sb.AppendFormat("igroup set {0} alua yes",
                    Name(igroup));
                sb.AppendLine();
            }
        }

        private void CreateIGroupCMode()
        {
			IEnumerable<IGroup> igroups = GetCModeIGroups();
			foreach (IGroup igroup in igroups)
			{
				// The vserver is taken from the volume of the first mapping's LUN. When there is
				// no mapping, LUN or volume, or the volume has no vserver, a placeholder text is
				// written where the vserver name goes.
				var lmapping = igroup.LunMappings.FirstOrDefault();

				var lun = lmapping != null ? lmapping.Lun : null;
				Volume volume = null;
				if (lun != null)
				{
					volume = lun.Volume;
				}


				string vserver = null;
				if (volume == null) vserver = "IGROUP_LUNMAPPING_MISSING_VOLUME_FOR_VSERVER";
				else
				{
					var v = volume.VServer;
					vserver = (v == null) ? "VOLUME_MISSING_VSERVER" : v.Name;
				}

				string protocol = igroup.Protocol.ToLower();
				sb.AppendFormat("lun igroup create -vserver {0} -igroup {1} -protocol {2} -ostype {3} ",
                    vserver, igroup.Name, protocol, igroup.OSType);

                if (igroup.Portset != null)
                    sb.AppendFormat("-portset {0} ", igroup.Portset.Name);

                AddIGroupCMode(igroup);
                sb.AppendLine();
            }
        }

        private void AddIGroupCMode(IGroup igroup)
        {
            StringBuilder initiator = new StringBuilder();
            foreach (string member in igroup.Members)
            {
                initiator.Append(member);
                initiator.Append(",");
            }

            string init = initiator.ToString();
            // Every member was followed by a comma, so the last character is dropped; members "a"
            // and "b" give "-initiator a,b", and with no members no flag is written.
            if (!string.IsNullOrEmpty(init) && init.Contains(','))
            {
                init = init.Remove(init.Length - 1, 1);
                sb.AppendFormat("-initiator {0}", init);
            }
        }
    }
}
