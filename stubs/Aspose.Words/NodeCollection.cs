// Stand-in for the node collections of Aspose.Words (Aspose.Words for .NET): live views of a
// node's children (or descendants) of one type, and the NodeList that SelectNodes returns.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Aspose.Words.Tables;

namespace Aspose.Words
{
    public class NodeCollection : IEnumerable<Node>
    {
        private readonly CompositeNode container;
        private readonly NodeType? nodeType;
        private readonly bool isDeep;

        internal NodeCollection(CompositeNode container, NodeType? nodeType, bool isDeep)
        {
            this.container = container;
            this.nodeType = nodeType;
            this.isDeep = isDeep;
        }

        internal CompositeNode Container { get { return container; } }

        private List<Node> Nodes
        {
            get
            {
                IEnumerable<Node> nodes = isDeep ? container.Descendants() : container.Children;
                return nodes.Where(n => nodeType == null || n.NodeType == nodeType).ToList();
            }
        }

        public int Count { get { return Nodes.Count; } }

        /// <summary>
        /// A negative index throws here; Aspose.Words counts a negative index from the back of the
        /// collection, where -1 is the last node.
        /// </summary>
        public Node this[int index] { get { return Nodes[index]; } }

        public Node[] ToArray() { return Nodes.ToArray(); }

        public IEnumerator<Node> GetEnumerator() { return Nodes.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class SectionCollection : NodeCollection
    {
        internal SectionCollection(Document doc) : base(doc, NodeType.Section, false) { }

        public new Section this[int index] { get { return (Section)base[index]; } }

        public void Add(Node section) { Container.AppendChild(section); }

        public void RemoveAt(int index) { base[index].Remove(); }
    }

    public class ParagraphCollection : NodeCollection
    {
        internal ParagraphCollection(CompositeNode parent) : base(parent, NodeType.Paragraph, false) { }

        public new Paragraph this[int index] { get { return (Paragraph)base[index]; } }
    }

    public class RunCollection : NodeCollection
    {
        internal RunCollection(CompositeNode parent) : base(parent, NodeType.Run, false) { }

        public new Run this[int index] { get { return (Run)base[index]; } }
    }

    public class TableCollection : NodeCollection
    {
        internal TableCollection(CompositeNode parent) : base(parent, NodeType.Table, false) { }

        public new Table this[int index] { get { return (Table)base[index]; } }
    }

    public class NodeList : IEnumerable<Node>
    {
        private readonly List<Node> nodes;

        internal NodeList(List<Node> nodes)
        {
            this.nodes = nodes;
        }

        public IEnumerator<Node> GetEnumerator() { return nodes.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return nodes.GetEnumerator(); }
    }
}
