// Stand-in for Aspose.Words.Document (Aspose.Words for .NET): the document tree of sections,
// bodies, paragraphs and tables, with custom properties, mail merge, field update, import of
// nodes from other documents, and saving. Files are read and written as XHTML (see DocumentXml);
// Save to a .pdf name, or with PdfSaveOptions, writes the text as a PDF.
using System;
using System.IO;
using System.Linq;
using Aspose.Words.Fields;
using Aspose.Words.Properties;
using Aspose.Words.Reporting;
using Aspose.Words.Rendering;
using Aspose.Words.Saving;

namespace Aspose.Words
{
    public enum SaveFormat { Pdf }

    public enum ImportFormatMode { UseDestinationStyles }

    public abstract class DocumentBase : CompositeNode
    {
        internal DocumentBase() : base(null)
        {
            Document = this;
        }

        /// <summary>Copies a node of another document, with its children when deep, into this document.</summary>
        public Node ImportNode(Node srcNode, bool isImportChildren)
        {
            return srcNode.CloneNode(isImportChildren, this);
        }

        public Node ImportNode(Node srcNode, bool isImportChildren, ImportFormatMode importFormatMode)
        {
            return ImportNode(srcNode, isImportChildren);
        }
    }

    public class Document : DocumentBase
    {
        internal Document()
        {
            CustomDocumentProperties = new CustomDocumentProperties();
            MailMerge = new MailMerge(this);
        }

        /// <summary>Opens a document written by Save (or a template in the same XHTML form).</summary>
        public Document(string fileName) : this()
        {
            OriginalFileName = fileName;
            DocumentXml.Read(this, fileName);
        }

        public override NodeType NodeType { get { return NodeType.Document; } }
        public string OriginalFileName { get; private set; }
        public CustomDocumentProperties CustomDocumentProperties { get; private set; }
        public MailMerge MailMerge { get; private set; }
        public SectionCollection Sections { get { return new SectionCollection(this); } }
        public Section FirstSection { get { return (Section)Children.FirstOrDefault(n => n is Section); } }
        public Section LastSection { get { return (Section)Children.LastOrDefault(n => n is Section); } }

        /// <summary>Pages of the document as the print document and the PDF lay it out.</summary>
        public int PageCount { get { return TextLayout.Pages(this).Count; } }

        public void UpdateFields()
        {
            Range.UpdateFields();
        }

        /// <summary>Saves as PDF when the name ends in .pdf, else as XHTML (which Word opens, whatever the extension).</summary>
        public void Save(string fileName)
        {
            if (string.Equals(Path.GetExtension(fileName), ".pdf", StringComparison.OrdinalIgnoreCase))
                TextLayout.WritePdf(this, fileName);
            else
                DocumentXml.Write(this, fileName);
        }

        public void Save(string fileName, SaveOptions saveOptions)
        {
            if (saveOptions != null && saveOptions.SaveFormat == SaveFormat.Pdf)
                TextLayout.WritePdf(this, fileName);
            else
                Save(fileName);
        }
    }

    public class Section : CompositeNode
    {
        internal Section(DocumentBase doc) : base(doc) { }

        public override NodeType NodeType { get { return NodeType.Section; } }
        public Body Body { get { return (Body)Children.FirstOrDefault(n => n is Body); } }

        /// <summary>Appends a copy of the content of the source section's body to this section's body.</summary>
        public void AppendContent(Section sourceSection)
        {
            foreach (Node node in sourceSection.Body.Children.ToList())
            {
                Body.AppendChild(Document.ImportNode(node, true));
            }
        }
    }

    public abstract class Story : CompositeNode
    {
        internal Story(DocumentBase doc) : base(doc) { }

        public TableCollection Tables { get { return new TableCollection(this); } }
        public Paragraph LastParagraph { get { return (Paragraph)Children.LastOrDefault(n => n is Paragraph); } }
    }

    public class Body : Story
    {
        internal Body(DocumentBase doc) : base(doc) { }

        public override NodeType NodeType { get { return NodeType.Body; } }
    }

    /// <summary>The part of a document a node holds: its bookmarks and its fields.</summary>
    public class Range
    {
        private readonly Node node;

        internal Range(Node node)
        {
            this.node = node;
        }

        internal System.Collections.Generic.IEnumerable<Node> Nodes
        {
            get
            {
                var composite = node as CompositeNode;
                return composite == null ? new[] { node } : composite.Descendants();
            }
        }

        public BookmarkCollection Bookmarks { get { return new BookmarkCollection(this); } }

        /// <summary>Recalculates the fields in the range: a DOCPROPERTY field shows its custom property's value.</summary>
        public void UpdateFields()
        {
            foreach (FieldStart start in Nodes.OfType<FieldStart>().ToList())
            {
                new Field(start).Update();
            }
        }
    }

    public class Bookmark
    {
        internal Bookmark(BookmarkStart start, BookmarkEnd end)
        {
            BookmarkStart = start;
            BookmarkEnd = end;
        }

        public string Name { get { return BookmarkStart.Name; } }
        public BookmarkStart BookmarkStart { get; private set; }
        public BookmarkEnd BookmarkEnd { get; private set; }
    }

    public class BookmarkCollection : System.Collections.Generic.IEnumerable<Bookmark>
    {
        private readonly Range range;

        internal BookmarkCollection(Range range)
        {
            this.range = range;
        }

        /// <summary>Walks the bookmarks found when the walk starts, skipping any removed from the document meanwhile.</summary>
        public System.Collections.Generic.IEnumerator<Bookmark> GetEnumerator()
        {
            var starts = range.Nodes.OfType<BookmarkStart>().ToList();
            foreach (BookmarkStart start in starts)
            {
                if (!start.IsInDocument) continue;
                BookmarkEnd end = ((CompositeNode)start.Document).Descendants().OfType<BookmarkEnd>().FirstOrDefault(e => e.Name == start.Name);
                if (end != null) yield return new Bookmark(start, end);
            }
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    /// <summary>Writes into a document at a cursor.</summary>
    public class DocumentBuilder
    {
        private readonly Document document;
        private Node cursor;

        public DocumentBuilder(Document doc)
        {
            document = doc;
        }

        /// <summary>Moves the cursor just after the start of the bookmark; false when there is no such bookmark.</summary>
        public bool MoveToBookmark(string bookmarkName)
        {
            cursor = document.Descendants().OfType<BookmarkStart>().FirstOrDefault(b => b.Name == bookmarkName);
            return cursor != null;
        }

        /// <summary>Inserts the picture in the stream at the cursor (at the end of the document when none).</summary>
        public void InsertImage(Stream stream)
        {
            var png = new MemoryStream();
            stream.Position = 0;
            using (var image = System.Drawing.Image.FromStream(stream))
            {
                image.Save(png, System.Drawing.Imaging.ImageFormat.Png);
            }
            var node = new ImageNode(document, png.ToArray());
            if (cursor == null)
            {
                document.LastSection.Body.LastParagraph.AppendChild(node);
            }
            else
            {
                cursor.ParentNode.InsertAfter(node, cursor);
            }
            cursor = node;
        }
    }
}
