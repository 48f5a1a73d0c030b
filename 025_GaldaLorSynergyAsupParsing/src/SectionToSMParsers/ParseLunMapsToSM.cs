/*
 * Links existing LUNs to initiator groups from XML rows. For each row with a LUN name, the igroup
 * is found or created on the sending controller and its OS type, protocol and initiator list are
 * refreshed. When the LUN exists and a map id is present, a LunMapping ties the two together. LUNs
 * are looked up, not created, so rows for LUNs absent from the scenario model produce no mapping.
 */
using System.Linq;
using System.Xml;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Asup.Parsing.SectionToSMParsers
{
	public class ParseLunMapsToSM : ParseAsupXmlSectionsToSM
	{
		public ParseLunMapsToSM(AsupToSMParser parser, string content) : base(parser, content)
		{
			foreach (var node in asupRows)
			{
				ExtractLunInformationFromNode(node);
			}
		}

		private void ExtractLunInformationFromNode(XmlNode node)
		{
			var vserver = FindTagValueFromNode("lun_vserver", node);
			var lunName = FindTagValueFromNode("lun_name", node);
			var lunVolume = FindTagValueFromNode("lun_volume", node);
			var lunQtree = FindTagValueFromNode("lun_qtree", node);
			var lunIGroupName = FindTagValueFromNode("lun_igroup_name", node);
			var lunIGroupProtocolType = FindTagValueFromNode("lun_igroup_protocol_type", node);
			var lunIGroupOSType = FindTagValueFromNode("lun_igroup_os_type", node);
			var lunInitiators = FindTagValueFromNode("lun_initiators", node);
			var lunMapId = FindTagValueFromNode("lun_map_id", node);

			if (string.IsNullOrEmpty(lunName))
			{
				return;
			}

			var lun = FindLunByRelativePath(lunName);
			// The igroup is found or created even when the LUN lookup failed.
			var igroup = FindAndCreateIGroupIfNotExist(lunIGroupName, lunIGroupProtocolType, lunIGroupOSType, lunInitiators);

			if (lun != null && igroup != null && !string.IsNullOrEmpty(lunMapId))
			{
				CreateLunMapping(lun, igroup, lunMapId);
			}
		}

		private void CreateLunMapping(Lun lun, global::GaldaLor.Synergy.Model.Things.IGroup igroup, string lunMapId)
		{
			// The map id text becomes the numeric address, e.g. "3" gives 3; the mapping is
			// reachable only through the references set here, as nothing returns it.
			LunMapping lunMapping = new LunMapping();
			lunMapping.Lun = lun;
			lunMapping.IGroup = igroup;
			lunMapping.Model = ScenarioModel;
			lunMapping.Address = System.Convert.ToInt32(lunMapId);
		}

		private global::GaldaLor.Synergy.Model.Things.IGroup FindAndCreateIGroupIfNotExist(string igroupName, string igroupProtocolType, string igroupOSType, string lunInitiators)
		{
			var igroup = SendingController.IGroups.Where((g) => { return g.Name.Equals(igroupName); }).FirstOrDefault();
			if (igroup == null)
			{
				igroup = new IGroup()
				{
					Name = igroupName,
					Controller = SendingController,
					Model = ScenarioModel
				};
			}
			// OS type and protocol are overwritten by every row naming this igroup, so the last
			// row wins.
			igroup.OSType = igroupOSType;
			igroup.Protocol = igroupProtocolType;

			// Members already present and empty entries are skipped, so rows that repeat an igroup
			// do not add their initiators again.
			foreach (var member in (lunInitiators ?? string.Empty).Split(','))
			{
				// E.g. "a, b,,a" adds "a" and "b" once each.
				var trimmed = member.Trim();
				if (trimmed.Length > 0 && !igroup.Members.Contains(trimmed))
				{
					igroup.Members.Add(trimmed);
				}
			}
			return igroup;
		}

		private Lun FindLunByRelativePath(string name)
		{
			return ScenarioModel.OfType<Lun>().Where((l) => { return l.RelativePath.Equals(name); }).FirstOrDefault();
		}
	}
}
