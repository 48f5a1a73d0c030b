/*
 * Wraps XmlSerializer to write objects as indented UTF-8 XML, with no declaration and no namespace
 * prefixes, into strings, files or byte arrays. It also reads them back from files or streams.
 * Members can be left out of serialization by building XmlAttributeOverrides from paired lists of
 * member names and XmlIgnore attributes. The byte and file writers share one private stream
 * writer, while the string writer repeats the same settings.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace GaldaLor.Synergy.MyPortfolio.Model.Saver.Util
{
    public sealed class Serializer
    {

        public static string SeriablizeObjectToXMLString(object obj)
        {
            var settings = new XmlWriterSettings
            {
                OmitXmlDeclaration = true,
                Indent = true,
                Encoding = Encoding.UTF8
            };

            var ns = new XmlSerializerNamespaces();
            // Adding an empty prefix and an empty namespace stops the default xsi and xsd
            // declarations on the root element.
            ns.Add(string.Empty, string.Empty);

            var stringBuilder = new StringBuilder();
            using (var xmlWriter = XmlWriter.Create(stringBuilder, settings))
            {
                // The runtime type is used, so a subclass is written with its own members.
                var serializer = new XmlSerializer(obj.GetType());
                serializer.Serialize(xmlWriter, obj, ns);
                xmlWriter.Flush();
            }
            return stringBuilder.ToString();
        }

        public static XmlAttributes CreateXmlAttribute()
        {
            return new XmlAttributes { XmlIgnore = true };
        }

        /// <summary>
        /// Overrides xml metadata for the members of the object type in question
        /// </summary>
        public static XmlAttributeOverrides CreateOverride(Type objectType, List<string> members,
                                                                  List<XmlAttributes> attributes)
        {
            XmlAttributeOverrides overrides = new XmlAttributeOverrides();
            int i = 0;
            // Members and attributes are paired by index. The members list needs at least as many
            // entries as the attributes list, and any extra members are ignored.
            foreach (XmlAttributes attribute in attributes)
            {
                overrides.Add(objectType, members[i], attribute);
                i++;
            }
            return overrides;
        }

        public static void SerializeObjectToXMLFile(object obj, string fileName,
                                                      XmlAttributeOverrides overrides)
        {
            // Create truncates an existing file, so no tail of the old document remains
            // after it.
            using (var stream = File.Open(fileName, FileMode.Create, FileAccess.Write, FileShare.ReadWrite))
            {
                SerializeObjectToXMLStream(obj, overrides, stream);
                stream.Close();
            }
        }

        public static byte[] SerializeObjectToXMLBytes(object obj, XmlAttributeOverrides overrides)
        {
            using (var stream = new MemoryStream())
            {
                SerializeObjectToXMLStream(obj, overrides, stream);

                // The helper has already flushed and disposed its XmlWriter, so the array holds
                // the complete document.
                return stream.ToArray();
            }
        }

        private static void SerializeObjectToXMLStream(object obj, XmlAttributeOverrides overrides, Stream stream)
        {
            var serializer = new XmlSerializer(obj.GetType(), overrides);
            var settings = new XmlWriterSettings
            {
                OmitXmlDeclaration = true,
                Indent = true,
                Encoding = Encoding.UTF8
            };

            var ns = new XmlSerializerNamespaces();
            ns.Add(string.Empty, string.Empty);

            // CloseOutput keeps its default, so disposing the writer leaves the caller's stream
            // open for ToArray or Close.
            using (var xmlWriter = XmlWriter.Create(stream, settings))
            {
                serializer.Serialize(xmlWriter, obj, ns);
                xmlWriter.Flush();
            }
        }

        public static T DeserializeObjectFromXmlFile<T>(string fileName)
        {

            var serializer = new XmlSerializer(typeof(T));
            using (var fStream = new StreamReader(fileName, Encoding.UTF8))
            {
                // The file is read as UTF-8 unless a byte order mark says otherwise.
                return (T)serializer.Deserialize(fStream);
            }
        }

        public static T DeserializeObjectFromStream<T>(Stream stream)
        {

            var serializer = new XmlSerializer(typeof(T));
            // UTF-8 is assumed unless a byte order mark says otherwise. Disposing the reader also
            // disposes the stream that was passed in.
            using (var fStream = new StreamReader(stream, Encoding.UTF8))
            {
                return (T)serializer.Deserialize(fStream);
            }
        }

        public static byte[] StreamFileContents(string fileName)
        {
            var fStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
            var xmlStr = new byte[fStream.Length];
            fStream.Read(xmlStr, 0, Convert.ToInt32(fStream.Length));
            fStream.Close();
            return xmlStr;
        }
    }
}
