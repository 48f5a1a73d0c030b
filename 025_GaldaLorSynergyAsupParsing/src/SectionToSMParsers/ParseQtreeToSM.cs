/*
 * Adds qtrees from XML rows to volumes of the sending controller. Rows without a qtree name, or
 * naming a volume the controller lacks, are skipped. A qtree already present on the volume is left
 * as it is.
 */
using System;
using System.Xml;
using GaldaLor.Synergy.Model.Things;
using System.Linq;

namespace GaldaLor.Synergy.Asup.Parsing.SectionToSMParsers
{
    public class ParseQtreeToSM : ParseAsupXmlSectionsToSM
    {
        public ParseQtreeToSM(AsupToSMParser parser, string content) : base(parser, content)
        {
            foreach (var node in asupRows)
            {
                ExtractQTreeInformationFromNode(node);
            }
        }

        private void ExtractQTreeInformationFromNode(XmlNode node)
        {
            var qtreeName = FindTagValueFromNode("qtree", node);

			if (string.IsNullOrEmpty(qtreeName))
			{
				return;
			}

            var vserver = FindTagValueFromNode("vserver", node);
            var volume = FindTagValueFromNode("volume", node);
            var securityStyle = FindTagValueFromNode("security-style", node);

            CreateQTreeIfNotExist(volume, qtreeName, securityStyle);
        }

        private Qtree CreateQTreeIfNotExist(string volumeName, string qtreeName, string securityStyle)
        {
            // Volumes are matched by exact name among the sending controller's volumes only.
            var volSM = SendingController.Volumes.Where((v) => { return v.Name.Equals(volumeName); }).FirstOrDefault();
            if (volSM == null)
            {
                return null;
            }

            // An existing qtree keeps its old security style; only a new qtree gets the row's
            // value.
            var qtSM = volSM.Qtrees.Where((q) => { return q.Name.Equals(qtreeName); }).FirstOrDefault();
            if (qtSM == null)
            {
                qtSM = new Qtree()
                {
                    Volume = volSM,
                    Name = qtreeName,
                    SecurityStyle = securityStyle
                };
            }

            return qtSM;
        }
    }
}
