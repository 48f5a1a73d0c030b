/*
 * Reads systemid and cluster-name from each XML row of the section. For each row it finds a
 * Cluster with that name in the scenario model, or creates one, and sets it on the storage system
 * of the first controller whose imported system id matches. A row with no matching controller
 * still gets a cluster created, but nothing is attached to it.
 */
using System;
using System.Linq;
using System.Xml;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Asup.Parsing.SectionToSMParsers
{
    public class ParseClusterInfoToSM : ParseAsupXmlSectionsToSM
    {
        public ParseClusterInfoToSM(AsupToSMParser parser, string clusterInfo)
            : base(parser, clusterInfo)
        {
            foreach (var node in asupRows)
            {
                ExtractClusterInformationFromNode(node);
            }
        }

        private void ExtractClusterInformationFromNode(XmlNode node)
        {
            var systemId = FindTagValueFromNode("systemid", node);
            var clusterName = FindTagValueFromNode("cluster-name", node);

            var cluster = CreateClusterIfNotExist(clusterName);
            AssignClusterToStorageSystem(systemId, cluster);
        }

        private void AssignClusterToStorageSystem(string systemId, Cluster cluster)
        {
            // The system id must match exactly, as Equals compares it case-sensitively.
            var sendingController = Parser.ScenarioModel.OfType<Controller>().Where(c => c.ImportedSystemID.Equals(systemId)).FirstOrDefault();
            if (sendingController != null)
                sendingController.StorageSystem.Cluster = cluster;
        }

        private Cluster CreateClusterIfNotExist(string clusterName)
        {
            // Names are compared with case-sensitive Equals, so names that differ only in case
            // give separate clusters.
            var cluster = FindClusterByName(clusterName);

            if (cluster == null)
            {
                cluster = new Cluster { Name = clusterName };
                cluster.Model = Parser.ScenarioModel;
            }

            return cluster;
        }

        private Cluster FindClusterByName(string clusterName)
        {
            return Parser.ScenarioModel.OfType<Cluster>().Where(c => c.Name.Equals(clusterName)).FirstOrDefault();
        }
    }
}
