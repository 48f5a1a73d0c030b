/*
 * Gathers the lic_feature and lic_code pair from each XML row into one OptionDictionary, keyed by
 * the feature name in lower case. It then assigns that dictionary to every Cluster in the scenario
 * model. The code of the "base" feature is also set as the cluster's LicenseCode.
 */
using System;
using System.Linq;
using System.Xml;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Asup.Parsing.SectionToSMParsers
{
    public class ParseClusterLicensesToSM : ParseAsupXmlSectionsToSM
    {
        /// <summary>
        /// Created lazily by the first row, and stays null when there are no rows.
        /// </summary>
        private OptionDictionary clusterLicenses;

        public ParseClusterLicensesToSM(AsupToSMParser parser, string content)
            : base(parser, content)
        {
            foreach (var node in asupRows)
            {
                ExtractClusterLicenseFromNode(node);
            }
            AssignLicensesToCluster();
        }

        private void AssignLicensesToCluster()
        {
            foreach (var cluster in Parser.ScenarioModel.OfType<Cluster>())
            {
                if (clusterLicenses.ContainsKey("base"))
                    cluster.LicenseCode = clusterLicenses["base"];
                // Every cluster receives the same dictionary instance, so a change made through
                // one cluster shows on all of them.
                cluster.Licenses = clusterLicenses;
            }
        }

        private void ExtractClusterLicenseFromNode(XmlNode node)
        {
            var serviceName = FindTagValueFromNode("lic_feature", node);
            var serviceCode = FindTagValueFromNode("lic_code", node);

            if (clusterLicenses==null)
                clusterLicenses = new OptionDictionary();

            // Lowercasing merges feature names that differ only in case. A repeated feature keeps
            // the code from its last row.
            clusterLicenses[serviceName.ToLower()] = serviceCode;                    
        }
    }
}
