using System.Collections.Generic;
using System.Xml;

namespace GaldaLor.Synergy.Asup.Parsing
{
    /// <summary>
    /// This is the base for the .XML section parsers. The section is one XML document whose root
    /// element holds one child element per table row, and each row holds one child element per
    /// column (systemid, vserver, volume...). The rows are read here, before the subclass
    /// constructor walks them.
    /// </summary>
    public abstract class ParseAsupXmlSectionsToSM : ParseAsupSectionsToSM
    {
        protected readonly List<XmlNode> asupRows = new List<XmlNode>();

        protected ParseAsupXmlSectionsToSM(AsupToSMParser parser, string content)
            : base(parser, null)
        {
            var document = new XmlDocument();
            try
            {
                document.LoadXml(content);
            }
            catch (XmlException e)
            {
                throw Messenger.MakeFailureException("XML section is not well formed ({0})", e.Message);
            }

            foreach (XmlNode node in document.DocumentElement.ChildNodes)
            {
                if (node.NodeType == XmlNodeType.Element)
                    asupRows.Add(node);
            }
        }

        /// <summary>
        /// Returns the text of the row's column element, or null when the row has no such column.
        /// </summary>
        protected string FindTagValueFromNode(string tag, XmlNode node)
        {
            var column = node[tag];
            return column == null ? null : column.InnerText;
        }
    }
}
