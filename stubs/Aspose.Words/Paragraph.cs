// Stand-in for the inline content of Aspose.Words (Aspose.Words for .NET): paragraphs, runs of
// text with their font, bookmark markers, pictures and (in Aspose.Words.Fields) field characters.
using Aspose.Words.Fields;

namespace Aspose.Words
{
    /// <summary>
    /// Only Normal, the nine headings and User exist here, unlike the library's long list of
    /// built-in style identifiers.
    /// </summary>
    public enum StyleIdentifier
    {
        Normal = 0, Heading1 = 1, Heading2 = 2, Heading3 = 3, Heading4 = 4, Heading5 = 5,
        Heading6 = 6, Heading7 = 7, Heading8 = 8, Heading9 = 9, User = 4094
    }

    public class ParagraphFormat
    {
        public StyleIdentifier StyleIdentifier { get; set; }
    }

    /// <summary>
    /// In Aspose.Words, Font reports the value a run inherits from its styles; here Bold and Size
    /// are plain stored values that start at false and 0.
    /// </summary>
    public class Font
    {
        public bool Bold { get; set; }

        /// <summary>Size in points; 0 when the run keeps the style's size.</summary>
        public double Size { get; set; }
    }

    public class Paragraph : CompositeNode
    {
        internal Paragraph(DocumentBase doc) : base(doc)
        {
            ParagraphFormat = new ParagraphFormat();
        }

        public override NodeType NodeType { get { return NodeType.Paragraph; } }
        public ParagraphFormat ParagraphFormat { get; private set; }
        public RunCollection Runs { get { return new RunCollection(this); } }

        public override string GetText()
        {
            return base.GetText() + (ParentNode is Tables.Cell && NextSibling == null ? "\a" : "\r");
        }

        internal override Node CloneNode(bool deep, DocumentBase doc)
        {
            var clone = (Paragraph)base.CloneNode(deep, doc);
            clone.ParagraphFormat = new ParagraphFormat { StyleIdentifier = ParagraphFormat.StyleIdentifier };
            return clone;
        }
    }

    public class Run : Node
    {
        internal Run(DocumentBase doc, string text) : base(doc)
        {
            Text = text;
            Font = new Font();
        }

        public override NodeType NodeType { get { return NodeType.Run; } }
        public string Text { get; set; }
        public Font Font { get; private set; }

        public override string GetText() { return Text ?? string.Empty; }

        internal override Node CloneNode(bool deep, DocumentBase doc)
        {
            var clone = (Run)base.CloneNode(deep, doc);
            clone.Font = new Font { Bold = Font.Bold, Size = Font.Size };
            return clone;
        }
    }

    public class BookmarkStart : Node
    {
        internal BookmarkStart(DocumentBase doc, string name) : base(doc)
        {
            Name = name;
        }

        public override NodeType NodeType { get { return NodeType.BookmarkStart; } }
        public string Name { get; set; }
    }

    public class BookmarkEnd : Node
    {
        internal BookmarkEnd(DocumentBase doc, string name) : base(doc)
        {
            Name = name;
        }

        public override NodeType NodeType { get { return NodeType.BookmarkEnd; } }
        public string Name { get; set; }
    }

    /// <summary>A picture in the text, held as PNG bytes.</summary>
    internal class ImageNode : Node
    {
        internal ImageNode(DocumentBase doc, byte[] png) : base(doc)
        {
            Png = png;
        }

        public override NodeType NodeType { get { return NodeType.Shape; } }
        internal byte[] Png { get; private set; }
    }
}

namespace Aspose.Words.Fields
{
    public abstract class FieldChar : Node
    {
        internal FieldChar(DocumentBase doc) : base(doc) { }
    }

    public class FieldStart : FieldChar
    {
        internal FieldStart(DocumentBase doc) : base(doc) { }

        public override NodeType NodeType { get { return NodeType.FieldStart; } }

        /// <summary>The field's type, read from the first word of its code.</summary>
        public FieldType FieldType { get { return new Field(this).Type; } }

        public override string GetText() { return "\u0013"; }
    }

    public class FieldSeparator : FieldChar
    {
        internal FieldSeparator(DocumentBase doc) : base(doc) { }

        public override NodeType NodeType { get { return NodeType.FieldSeparator; } }
        public override string GetText() { return "\u0014"; }
    }

    public class FieldEnd : FieldChar
    {
        internal FieldEnd(DocumentBase doc) : base(doc) { }

        public override NodeType NodeType { get { return NodeType.FieldEnd; } }
        public override string GetText() { return "\u0015"; }
    }
}
