/*
 * Links constituent volumes to their infinite volume. For each XML row in the section, it reads
 * the msid and role and looks the msid up in Parser.ConstituentsByMSID. For each hit, it sets the
 * volume's InfiniVol and ConstituentRole. ParseVolumeToSM fills that map, so only MSIDs it
 * recorded are updated and other rows are ignored.
 */
using System;
using System.Xml;
using System.Linq;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Core.ModelSupport;

namespace GaldaLor.Synergy.Asup.Parsing.SectionToSMParsers
{
    public class ParseRepositoryConstituentToSM : ParseAsupXmlSectionsToSM
    {
        public ParseRepositoryConstituentToSM(AsupToSMParser parser, string constituents)
            : base(parser, constituents)
        {
            // All rows are processed in the constructor, so the model is updated as soon as this
            // parser is built.
            foreach (XmlNode node in asupRows)
            {
                ExtractConstituentInfoFromNode(node);
            }
        }

        private void ExtractConstituentInfoFromNode(XmlNode node)
        {
            string msid = FindTagValueFromNode("msid", node);
            string role = FindTagValueFromNode("role", node);

            Volume constituent = Parser.ConstituentsByMSID.ContainsKey(msid) ? Parser.ConstituentsByMSID[msid] : null;

            if (constituent != null)
            {
                // The infinite volume is chosen by matching vserver name. The first match wins,
                // and with no match InfiniVol is set to null.
                var infiniteVolume = Parser.ScenarioModel.OfType<InfiniteVolume>().Where(
                                        iv => iv.VServer.Name.Equals(constituent.VServer.Name)).FirstOrDefault();

                constituent.InfiniVol = infiniteVolume;
                constituent.ConstituentRole = GetConstituentRole(role);
            }
        }

        /// <summary>
        /// Only "data" and "namespace" are recognized, compared case-sensitively. Everything else,
        /// including empty input, maps to NotConstituent.
        /// </summary>
        private ConstituentRoleType GetConstituentRole(string role)
        {
            if (!string.IsNullOrEmpty(role))
            {
                switch (role)
                {
                    case "data":
                        return ConstituentRoleType.Data;
                    case "namespace":
                        return ConstituentRoleType.Namespace;
                    default:
                        return ConstituentRoleType.NotConstituent;
                }
            }

            return ConstituentRoleType.NotConstituent;
        }
    }
}
