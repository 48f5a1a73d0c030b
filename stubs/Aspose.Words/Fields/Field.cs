// Stand-in for Aspose.Words.Fields (Aspose.Words for .NET): a field as its start, code,
// separator, result and end nodes, its type from the code, and the result update for DOCPROPERTY.
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Aspose.Words.Fields
{
    /// <summary>
    /// Only these four field types are told apart here, and a code with any other first word reads
    /// as FieldNone; Aspose.Words defines many more field types.
    /// </summary>
    public enum FieldType { FieldNone, FieldMergeField, FieldDocProperty, FieldTOC }

    public class Field
    {
        internal Field(FieldStart start)
        {
            Start = start;
            int depth = 0;
            var code = new StringBuilder();
            for (Node node = start.NextPreOrder(start.Document); node != null; node = node.NextPreOrder(start.Document))
            {
                if (node is FieldStart) depth++;
                else if (node is FieldSeparator && depth == 0 && Separator == null) Separator = (FieldSeparator)node;
                else if (node is FieldEnd && depth-- == 0) { End = (FieldEnd)node; break; }
                else if (node is Run && depth == 0 && Separator == null) code.Append(((Run)node).Text);
            }
            Code = code.ToString().Trim();
        }

        public FieldStart Start { get; private set; }
        internal FieldSeparator Separator { get; private set; }
        internal FieldEnd End { get; private set; }
        internal string Code { get; private set; }

        internal FieldType Type
        {
            get
            {
                switch (Word(0).ToUpperInvariant())
                {
                    case "MERGEFIELD": return FieldType.FieldMergeField;
                    case "DOCPROPERTY": return FieldType.FieldDocProperty;
                    case "TOC": return FieldType.FieldTOC;
                    default: return FieldType.FieldNone;
                }
            }
        }

        /// <summary>The field's argument: the merge field or property name.</summary>
        internal string Name { get { return Word(1).Trim('"'); } }

        private string Word(int index)
        {
            string[] words = Code.Split(new[] { ' ', '\t' }, System.StringSplitOptions.RemoveEmptyEntries);
            return index < words.Length ? words[index] : string.Empty;
        }

        /// <summary>
        /// Only a DOCPROPERTY field that has an end, and whose name matches a custom property, gets
        /// a new result, and every other field keeps its old result; in Aspose.Words, Field.Update
        /// recomputes the results of most field types, and DOCPROPERTY also reads built-in
        /// properties.
        /// </summary>
        internal void Update()
        {
            if (Type == FieldType.FieldDocProperty && End != null)
            {
                var doc = Start.Document as Document;
                var property = doc == null ? null : doc.CustomDocumentProperties[Name];
                if (property != null) SetResult(System.Convert.ToString(property.Value));
            }
        }

        /// <summary>Replaces the result between the separator and the end with one run of text.</summary>
        private void SetResult(string text)
        {
            if (Separator == null)
            {
                Separator = new FieldSeparator(Start.Document);
                End.ParentNode.InsertBefore(Separator, End);
            }
            List<Node> old = Between(Separator, End);
            Run format = old.OfType<Run>().FirstOrDefault();
            var run = format == null ? new Run(Start.Document, text) : (Run)format.CloneNode(false, Start.Document);
            run.Text = text;
            foreach (Node node in old) node.Remove();
            End.ParentNode.InsertBefore(run, End);
        }

        /// <summary>Puts the node in the field's place, removing the whole field.</summary>
        internal void ReplaceWith(Node node)
        {
            List<Node> nodes = Between(Start, End);
            Start.ParentNode.InsertBefore(node, Start);
            Start.Remove();
            foreach (Node n in nodes) n.Remove();
            if (End != null) End.Remove();
        }

        /// <summary>The outermost nodes strictly between two nodes in document order.</summary>
        private static List<Node> Between(Node first, Node last)
        {
            var nodes = new List<Node>();
            for (Node node = first.NextPreOrder(first.Document); node != null && node != last; node = node.NextPreOrder(first.Document))
            {
                if (!nodes.Any(n => IsAncestor(n, node)) && !IsAncestor(node, last)) nodes.Add(node);
            }
            return nodes;
        }

        private static bool IsAncestor(Node node, Node of)
        {
            for (Node parent = of.ParentNode; parent != null; parent = parent.ParentNode)
                if (parent == node) return true;
            return false;
        }

        internal static IEnumerable<Field> MergeFields(CompositeNode container)
        {
            return container.Descendants().OfType<FieldStart>().Select(s => new Field(s)).Where(f => f.Type == FieldType.FieldMergeField).ToList();
        }
    }
}
