// Stand-in for the node tree of Aspose.Words (Aspose.Words for .NET): Node and CompositeNode with
// parent, siblings, pre-order walking, child lookup by type and "//TypeName" selection.
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Aspose.Words
{
    /// <summary>
    /// Aspose.Words defines many more node types, such as headers, footers and comments, each with
    /// its own numeric value, so these positions are not its values.
    /// </summary>
    public enum NodeType
    {
        Document, Section, Body, Paragraph, Run, Table, Row, Cell,
        FieldStart, FieldSeparator, FieldEnd, BookmarkStart, BookmarkEnd, Shape
    }

    public abstract class Node
    {
        internal Node(DocumentBase doc)
        {
            Document = doc;
        }

        public abstract NodeType NodeType { get; }
        public DocumentBase Document { get; internal set; }
        public CompositeNode ParentNode { get; internal set; }
        public virtual bool IsComposite { get { return false; } }

        public Node NextSibling
        {
            get
            {
                if (ParentNode == null) return null;
                int i = ParentNode.Children.IndexOf(this);
                return i + 1 < ParentNode.Children.Count ? ParentNode.Children[i + 1] : null;
            }
        }

        public Node PreviousSibling
        {
            get
            {
                if (ParentNode == null) return null;
                int i = ParentNode.Children.IndexOf(this);
                return i > 0 ? ParentNode.Children[i - 1] : null;
            }
        }

        public Range Range { get { return new Range(this); } }

        public void Remove()
        {
            if (ParentNode != null)
            {
                ParentNode.Children.Remove(this);
                ParentNode = null;
            }
        }

        public CompositeNode GetAncestor(NodeType ancestorType)
        {
            CompositeNode node = ParentNode;
            while (node != null && node.NodeType != ancestorType) node = node.ParentNode;
            return node;
        }

        /// <summary>The next node in pre-order within the root, or null.</summary>
        public Node NextPreOrder(Node rootNode)
        {
            var composite = this as CompositeNode;
            if (composite != null && composite.Children.Count > 0) return composite.Children[0];
            Node node = this;
            while (node != null && node != rootNode)
            {
                if (node.NextSibling != null) return node.NextSibling;
                node = node.ParentNode;
            }
            return null;
        }

        /// <summary>The previous node in pre-order within the root, or null.</summary>
        public Node PreviousPreOrder(Node rootNode)
        {
            if (this == rootNode) return null;
            Node node = PreviousSibling;
            if (node == null) return ParentNode;
            while (node is CompositeNode && ((CompositeNode)node).Children.Count > 0)
            {
                var children = ((CompositeNode)node).Children;
                node = children[children.Count - 1];
            }
            return node;
        }

        /// <summary>The node's text with Word's control characters (paragraph \r, cell \a, field \u0013 \u0014 \u0015).</summary>
        public virtual string GetText()
        {
            return string.Empty;
        }

        internal virtual Node CloneNode(bool deep, DocumentBase doc)
        {
            var clone = (Node)MemberwiseClone();
            clone.ParentNode = null;
            clone.Document = doc;
            return clone;
        }

        internal bool IsInDocument
        {
            get
            {
                Node node = this;
                while (node.ParentNode != null) node = node.ParentNode;
                return node is DocumentBase;
            }
        }
    }

    public abstract class CompositeNode : Node
    {
        internal List<Node> Children = new List<Node>();

        internal CompositeNode(DocumentBase doc) : base(doc) { }

        public override bool IsComposite { get { return true; } }
        public bool HasChildNodes { get { return Children.Count > 0; } }
        public Node FirstChild { get { return Children.FirstOrDefault(); } }
        public NodeCollection ChildNodes { get { return new NodeCollection(this, null, false); } }

        public Node AppendChild(Node newChild)
        {
            return Insert(Children.Count, newChild);
        }

        public Node PrependChild(Node newChild)
        {
            return Insert(0, newChild);
        }

        /// <summary>
        /// A refChild that is null or not a child gives index -1, so Insert takes the new child
        /// from its old parent and then throws; Aspose.Words appends the node at the end when
        /// refChild is null, and here InsertAfter with null prepends, as Aspose.Words does.
        /// </summary>
        internal Node InsertBefore(Node newChild, Node refChild)
        {
            return Insert(Children.IndexOf(refChild), newChild);
        }

        internal Node InsertAfter(Node newChild, Node refChild)
        {
            return Insert(Children.IndexOf(refChild) + 1, newChild);
        }

        /// <summary>
        /// The type and document of the child are not checked; Aspose.Words throws when the node
        /// comes from another document or is a kind the parent cannot hold, such as a Run put
        /// straight into a Body.
        /// </summary>
        private Node Insert(int index, Node newChild)
        {
            if (newChild.ParentNode == this && Children.IndexOf(newChild) < index) index--;
            newChild.Remove();
            newChild.ParentNode = this;
            Children.Insert(index, newChild);
            return newChild;
        }

        public void RemoveAllChildren()
        {
            foreach (Node child in Children) child.ParentNode = null;
            Children.Clear();
        }

        public NodeCollection GetChildNodes(NodeType nodeType, bool isDeep)
        {
            return new NodeCollection(this, nodeType, isDeep);
        }

        /// <summary>Selects nodes by an XPath-like expression; "//TypeName" (all nodes of a type) is understood.</summary>
        public NodeList SelectNodes(string xpath)
        {
            string name = xpath.TrimStart('/');
            return new NodeList(Descendants().Where(n => n.NodeType.ToString() == name).ToList());
        }

        internal IEnumerable<Node> Descendants()
        {
            foreach (Node child in Children.ToList())
            {
                yield return child;
                var composite = child as CompositeNode;
                if (composite != null)
                {
                    foreach (Node node in composite.Descendants()) yield return node;
                }
            }
        }

        public override string GetText()
        {
            var text = new StringBuilder();
            foreach (Node child in Children) text.Append(child.GetText());
            return text.ToString();
        }

        internal override Node CloneNode(bool deep, DocumentBase doc)
        {
            var clone = (CompositeNode)base.CloneNode(deep, doc);
            clone.Children = new List<Node>();
            if (deep)
            {
                foreach (Node child in Children) clone.AppendChild(child.CloneNode(true, doc));
            }
            return clone;
        }
    }
}
