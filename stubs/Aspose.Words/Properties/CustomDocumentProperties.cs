// Stand-in for Aspose.Words.Properties (Aspose.Words for .NET): the document's custom properties,
// which DOCPROPERTY fields show.
using System.Collections.Generic;
using System.Linq;

namespace Aspose.Words.Properties
{
    public class DocumentProperty
    {
        internal DocumentProperty(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; private set; }
        public object Value { get; set; }
    }

    public class CustomDocumentProperties : IEnumerable<DocumentProperty>
    {
        private readonly List<DocumentProperty> list = new List<DocumentProperty>();

        /// <summary>The property of that name (case-insensitive), or null.</summary>
        public DocumentProperty this[string name]
        {
            get { return list.FirstOrDefault(p => string.Equals(p.Name, name, System.StringComparison.OrdinalIgnoreCase)); }
        }

        public bool Contains(string name)
        {
            return this[name] != null;
        }

        /// <summary>
        /// Only string values can be added here; Aspose.Words also has Add overloads for numbers,
        /// dates and booleans.
        /// </summary>
        public DocumentProperty Add(string name, string value)
        {
            var property = new DocumentProperty(name, value);
            list.Add(property);
            return property;
        }

        public IEnumerator<DocumentProperty> GetEnumerator() { return list.GetEnumerator(); }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return list.GetEnumerator(); }
    }
}
