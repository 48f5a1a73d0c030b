/*
 * Applies each XML LUN row to the scenario model. The LUN is found by relative path or created,
 * its OS type, size and space reservation are set, and it is linked to its volume, vserver and
 * qtree. The volume is resolved before the qtree because the qtree lookup compares against
 * lun.Volume.
 */
using System;
using System.Linq;
using System.Xml;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Core.ModelSupport;

namespace GaldaLor.Synergy.Asup.Parsing.SectionToSMParsers
{
    public class ParseLUNToSM : ParseAsupXmlSectionsToSM
    {
		public ParseLUNToSM(AsupToSMParser parser, string lunInfo) : base(parser, lunInfo)
		{
			foreach (var node in asupRows)
			{
				ExtractLunInformationFromNode(node);
			}
		}

		private void ExtractLunInformationFromNode(XmlNode node)
		{
			var lunName = FindTagValueFromNode("lun_name", node);
			var vserver = FindTagValueFromNode("lun_vserver", node);

			var lunVolume = FindTagValueFromNode("lun_volume", node);
			var lunQtree = FindTagValueFromNode("lun_qtree", node);

			var osType = FindTagValueFromNode("lun_os_type", node);
			var spacereserve = FindTagValueFromNode("lun_space_reserve", node);

			var lunSize = FindTagValueFromNode("lun_size", node);

			var lun = FindorCreateLunByRelativePath(lunName);

			lun.OSType = osType;
			// An empty size gives 0; otherwise the text is read as a 64-bit byte count, e.g.
			// "1048576" gives 1048576.
			lun.Size_Bytes = string.IsNullOrEmpty(lunSize) ? 0 : System.Convert.ToInt64(lunSize);

			SetLunSpaceReservationIfFound(lun, spacereserve);

			if (!string.IsNullOrEmpty(lunVolume))
			{
				lun.Volume = ParserHelper.FindVolumeByName(lunVolume);
				// A vserver is set only on a found volume that has none, so an existing
				// volume-to-vserver link is kept.
				if (!string.IsNullOrEmpty(vserver) && lun.Volume != null && lun.Volume.VServer == null)
				{
					lun.Volume.VServer = FindVserver(vserver);
				}
			}

			if (!string.IsNullOrEmpty(lunQtree))
			{
				// Qtrees are matched by name within the LUN's volume.
				lun.Qtree = FindQtreeByName(lunQtree, lun.Volume);
			}
		}

		private VServer FindVserver(string vserver)
		{
			return ScenarioModel.OfType<VServer>().Where((v) => v.Name.Equals(vserver)).FirstOrDefault();
		}

		private Qtree FindQtreeByName(string qtree, Volume volume)
		{
			// When lun.Volume is null, only qtrees whose Volume is also null can match.
			return ScenarioModel.OfType<Qtree>().Where((q) => { return q.Name.Equals(qtree) && q.Volume == volume; }).FirstOrDefault();
		}

		private Lun FindorCreateLunByRelativePath(string name)
		{
			var lun = ScenarioModel.OfType<Lun>().Where((l) => { return l.RelativePath.Equals(name); }).FirstOrDefault();

			if (lun == null)
			{
				// New LUNs take SendingController.Model as their model.
				lun = new Lun()
				{
					RelativePath = name,
					Model = SendingController.Model
				};
			}

			return lun;
		}

		private void SetLunSpaceReservationIfFound(Lun lun, string value)
		{
			if (string.IsNullOrEmpty(value))
			{
				return;
			}

			// Matching is case-sensitive; any non-empty value other than "enabled", e.g.
			// "Enabled", sets reservation to false.
			switch (value)
			{
				case "enabled":
					{
						lun.SpaceReservationIsEnabled = true;
						break;
					}
				case "disabled":
					{
						lun.SpaceReservationIsEnabled = false;
						break;
					}
				default:
					{
						lun.SpaceReservationIsEnabled = false;
						break;
					}
			}
		}
	}
}
