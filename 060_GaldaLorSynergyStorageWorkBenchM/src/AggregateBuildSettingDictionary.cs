/*
 * Lets a Guid-keyed map of AutoAggregateBuildSetting values round-trip through XmlSerializer by
 * implementing IXmlSerializable. WriteXml emits one item element per entry, with a key element
 * holding the serialized Guid and a value element holding the serialized setting. ReadXml loads
 * the incoming subtree into an XmlDocument, finds the first UserWantsAutoAggrBuildForSystem
 * element, and parses each item child back into an entry.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Linq;
using System;

namespace GaldaLor.Synergy.StorageWorkBench.Model
{
    public class AggregateBuildSettingDictionary<TKey, TValue> : Dictionary<Guid, AutoAggregateBuildSetting> , IXmlSerializable
    {
        public XmlSchema GetSchema()
        {
            // No schema is supplied; XmlSerializer works from ReadXml and WriteXml alone.
            return null;
        }

        public void ReadXml(XmlReader xmlReader)
        {
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.Load(xmlReader);
            // The element paths below mirror what WriteXml produces: XmlSerializer names the Guid
            // element guid and the setting element after its class, with one child per property.
            XmlNode xmlNode = xmlDocument.SelectSingleNode("//UserWantsAutoAggrBuildForSystem");
            foreach (XmlNode node in xmlNode.SelectNodes("item"))
            {
                Guid key = Guid.Parse(node.SelectNodes("key/guid").Item(0).InnerText);
                AutoAggregateBuildSetting value = new AutoAggregateBuildSetting
                {
                    AutoAggregateBuild = bool.Parse(node.SelectNodes("value/AutoAggregateBuildSetting/AutoAggregateBuild").Item(0).InnerText),
                    RootAggregate = bool.Parse(node.SelectNodes("value/AutoAggregateBuildSetting/RootAggregate").Item(0).InnerText)
                };
                // Add throws if the same Guid appears twice. Entries already in the dictionary are
                // kept, because it is not cleared before reading.
                this.Add(key, value);
            }
        }

        public void WriteXml(XmlWriter xmlWriter)
        {
            XmlSerializer guid = new XmlSerializer(typeof(Guid));
            XmlSerializer aggregateSettings = new XmlSerializer(typeof(AutoAggregateBuildSetting));
            // Entries are written in dictionary enumeration order, each as item/key/value.
            this.ToList().ForEach(kvp =>
                {
                    xmlWriter.WriteStartElement("item");
                    xmlWriter.WriteStartElement("key");
                    guid.Serialize(xmlWriter, kvp.Key);
                    xmlWriter.WriteEndElement();
                    xmlWriter.WriteStartElement("value");
                    aggregateSettings.Serialize(xmlWriter, kvp.Value);
                    xmlWriter.WriteEndElement();
                    xmlWriter.WriteEndElement();
                }
            );
        }
    }
}
