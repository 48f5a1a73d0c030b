/*
 * Sets each volume's vserver from XML rows that pair a volume UUID with a vserver UUID, resolving
 * both through the parser's UUID dictionaries. Rows whose volume or vserver UUID is not already in
 * those dictionaries change nothing.
 */
using System.Xml;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Asup.Parsing.SectionToSMParsers
{
    public class ParseNodeVolumeTableToSM : ParseAsupXmlSectionsToSM
    {
        public ParseNodeVolumeTableToSM(AsupToSMParser parser, string content) : base(parser, content)
        {
            foreach (var node in asupRows)
            {
                ExtractMappingInformationFromNode(node);
            }
        }

        private void ExtractMappingInformationFromNode(XmlNode node)
        {
            var voluuid = FindTagValueFromNode("nodevolume_voluuid", node);
            var vsuiud = FindTagValueFromNode("nodevolume_vsuuid", node);

            var volume = FindVolumeByUUID(voluuid);
            var vserver = FindVserverByUUID(vsuiud);

            // An existing vserver on the volume is overwritten whenever both lookups succeed.
            if (volume != null && vserver != null)
            {
                volume.VServer = vserver;
            }
        }

        private VServer FindVserverByUUID(string vserverUUID)
        {
            // Unknown UUIDs give null instead of a failed lookup.
            if (Parser.VServerByUUID.ContainsKey(vserverUUID))
            {
                return Parser.VServerByUUID[vserverUUID];
            }
            return null;
        }

        private Volume FindVolumeByUUID(string volumeUUID)
        {
            if (Parser.VolumeByUUID.ContainsKey(volumeUUID))
            {
                return Parser.VolumeByUUID[volumeUUID];
            }
            return null;
        }
    }
}
