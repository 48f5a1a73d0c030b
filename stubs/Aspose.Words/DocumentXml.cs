// Part of the Aspose.Words stand-in (Aspose.Words for .NET): the file form of a document, an
// XHTML page that a browser shows and Word opens (whatever the extension):
//   <head> <meta name="custom:Name" content="value"/> per custom property </head>
//   <body> <div class="section"> per section, holding <p> (or <h1>…<h6>; data-style="Heading1" etc.)
//   paragraphs and <table><tr><td><p>…</p></td></tr></table> tables. Inside a paragraph:
//   <span [data-bold="true"] [data-size="11"]>text</span> runs; fields as
//   <span class="fieldstart"/> <span class="fieldcode">MERGEFIELD Name</span> <span class="fieldsep"/>
//   <span>«Name»</span> <span class="fieldend"/>, or in short <span class="field" data-code="MERGEFIELD Name">«Name»</span>;
//   bookmarks as <a class="bookmarkstart" data-name="X"/> … <a class="bookmarkend" data-name="X"/>;
//   pictures as <img src="data:image/png;base64,…"/>. Templates use the same form.
using System;
using System.Globalization;
using System.Linq;
using System.Xml;
using Aspose.Words.Fields;
using Aspose.Words.Tables;

namespace Aspose.Words
{
    /// <summary>
    /// Converts a document tree to and from the XHTML file form shown above. Read parses the page
    /// with XmlDocument and turns each "custom:" meta tag into a custom property. It turns each
    /// section div, or the whole body when there is none, into a Section holding one Body, then
    /// recurses through tables, paragraphs and inline spans. Write walks the same tree back out in
    /// the form that Read parses.
    /// </summary>
    internal static class DocumentXml
    {
        private const string Xhtml = "http://www.w3.org/1999/xhtml";
        private const string CustomPrefix = "custom:";

        #region Reading

        /// <summary>
        /// Parses only this XHTML form, whereas Aspose.Words detects a file's format from its
        /// content and also opens DOC, DOCX and RTF files.
        /// </summary>
        public static void Read(Document doc, string fileName)
        {
            var xml = new XmlDocument { XmlResolver = null, PreserveWhitespace = true };
            using (var reader = XmlReader.Create(fileName, new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore }))
            {
                xml.Load(reader);
            }
            foreach (XmlElement meta in xml.GetElementsByTagName("meta").OfType<XmlElement>())
            {
                string name = meta.GetAttribute("name");
                if (name.StartsWith(CustomPrefix)) doc.CustomDocumentProperties.Add(name.Substring(CustomPrefix.Length), meta.GetAttribute("content"));
            }
            XmlElement body = xml.GetElementsByTagName("body").OfType<XmlElement>().First();
            var sections = Children(body).Where(e => e.LocalName == "div" && HasClass(e, "section")).ToList();
            if (sections.Count == 0) sections.Add(body);
            foreach (XmlElement div in sections)
            {
                var section = new Section(doc);
                var storyBody = new Body(doc);
                section.AppendChild(storyBody);
                ReadBlocks(doc, div, storyBody);
                doc.AppendChild(section);
            }
        }

        private static void ReadBlocks(Document doc, XmlElement parent, CompositeNode into)
        {
            foreach (XmlElement e in Children(parent))
            {
                if (e.LocalName == "table")
                {
                    var table = new Table(doc);
                    foreach (XmlElement tr in e.GetElementsByTagName("tr").OfType<XmlElement>())
                    {
                        var row = new Row(doc);
                        foreach (XmlElement td in Children(tr).Where(x => x.LocalName == "td" || x.LocalName == "th"))
                        {
                            var cell = new Cell(doc);
                            if (td.GetAttribute("data-merge") == "previous") cell.CellFormat.HorizontalMerge = CellMerge.Previous;
                            else if (td.HasAttribute("colspan")) cell.CellFormat.HorizontalMerge = CellMerge.First;
                            if (Children(td).Any(x => IsParagraph(x) || x.LocalName == "table")) ReadBlocks(doc, td, cell);
                            else cell.AppendChild(ReadParagraph(doc, td));
                            row.AppendChild(cell);
                        }
                        table.AppendChild(row);
                    }
                    into.AppendChild(table);
                }
                else if (IsParagraph(e))
                {
                    into.AppendChild(ReadParagraph(doc, e));
                }
            }
        }

        private static bool IsParagraph(XmlElement e)
        {
            return e.LocalName == "p" || (e.LocalName.Length == 2 && e.LocalName[0] == 'h' && char.IsDigit(e.LocalName[1]));
        }

        private static Paragraph ReadParagraph(Document doc, XmlElement e)
        {
            var paragraph = new Paragraph(doc);
            StyleIdentifier style;
            if (e.LocalName.StartsWith("h")) paragraph.ParagraphFormat.StyleIdentifier = (StyleIdentifier)(e.LocalName[1] - '0');
            if (Enum.TryParse(e.GetAttribute("data-style"), out style)) paragraph.ParagraphFormat.StyleIdentifier = style;
            ReadInline(doc, e, paragraph);
            return paragraph;
        }

        private static void ReadInline(Document doc, XmlElement parent, Paragraph paragraph)
        {
            foreach (XmlNode x in parent.ChildNodes)
            {
                var e = x as XmlElement;
                if (e == null)
                {
                    if (x is XmlText || x is XmlWhitespace || x is XmlSignificantWhitespace) paragraph.AppendChild(new Run(doc, x.Value));
                    continue;
                }
                if (HasClass(e, "fieldstart")) paragraph.AppendChild(new FieldStart(doc));
                else if (HasClass(e, "fieldsep")) paragraph.AppendChild(new FieldSeparator(doc));
                else if (HasClass(e, "fieldend")) paragraph.AppendChild(new FieldEnd(doc));
                else if (HasClass(e, "field"))
                {
                    paragraph.AppendChild(new FieldStart(doc));
                    paragraph.AppendChild(new Run(doc, " " + e.GetAttribute("data-code") + " "));
                    paragraph.AppendChild(new FieldSeparator(doc));
                    paragraph.AppendChild(ReadRun(doc, e));
                    paragraph.AppendChild(new FieldEnd(doc));
                }
                else if (HasClass(e, "bookmarkstart")) paragraph.AppendChild(new BookmarkStart(doc, e.GetAttribute("data-name")));
                else if (HasClass(e, "bookmarkend")) paragraph.AppendChild(new BookmarkEnd(doc, e.GetAttribute("data-name")));
                else if (e.LocalName == "img")
                {
                    string src = e.GetAttribute("src");
                    int comma = src.IndexOf(',');
                    if (comma > 0) paragraph.AppendChild(new ImageNode(doc, Convert.FromBase64String(src.Substring(comma + 1))));
                }
                else if (e.LocalName == "span" || e.LocalName == "b" || e.LocalName == "strong")
                {
                    if (Children(e).Any()) ReadInline(doc, e, paragraph);
                    else paragraph.AppendChild(ReadRun(doc, e));
                }
            }
        }

        private static Run ReadRun(Document doc, XmlElement e)
        {
            var run = new Run(doc, e.InnerText);
            run.Font.Bold = e.GetAttribute("data-bold") == "true" || e.LocalName == "b" || e.LocalName == "strong";
            double size;
            if (double.TryParse(e.GetAttribute("data-size"), NumberStyles.Float, CultureInfo.InvariantCulture, out size)) run.Font.Size = size;
            return run;
        }

        private static System.Collections.Generic.IEnumerable<XmlElement> Children(XmlElement e)
        {
            return e.ChildNodes.OfType<XmlElement>();
        }

        private static bool HasClass(XmlElement e, string name)
        {
            return e.GetAttribute("class").Split(' ').Contains(name);
        }

        #endregion

        #region Writing

        /// <summary>
        /// Writes XHTML under any file name, whereas Aspose.Words Document.Save picks the save
        /// format, such as DOCX or DOC, from the extension.
        /// </summary>
        public static void Write(Document doc, string fileName)
        {
            using (var writer = XmlWriter.Create(fileName, new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                writer.WriteStartElement("html", Xhtml);
                writer.WriteStartElement("head");
                writer.WriteStartElement("meta");
                writer.WriteAttributeString("http-equiv", "Content-Type");
                writer.WriteAttributeString("content", "text/html; charset=utf-8");
                writer.WriteEndElement();
                writer.WriteStartElement("title");
                writer.WriteString(System.IO.Path.GetFileNameWithoutExtension(fileName));
                writer.WriteFullEndElement();
                foreach (var property in doc.CustomDocumentProperties)
                {
                    writer.WriteStartElement("meta");
                    writer.WriteAttributeString("name", CustomPrefix + property.Name);
                    writer.WriteAttributeString("content", Convert.ToString(property.Value, CultureInfo.InvariantCulture));
                    writer.WriteEndElement();
                }
                writer.WriteElementString("style",
                    "body{font-family:Calibri,Arial,sans-serif;font-size:11pt} .fieldcode{display:none} table{border-collapse:collapse} " +
                    "td{border:1px solid #666;vertical-align:top;padding:2px 4px} .section+.section{page-break-before:always;border-top:1px dashed #999}");
                writer.WriteEndElement();
                writer.WriteStartElement("body");
                foreach (Section section in doc.Sections)
                {
                    writer.WriteStartElement("div");
                    writer.WriteAttributeString("class", "section");
                    if (section.Body != null) WriteBlocks(writer, section.Body);
                    writer.WriteFullEndElement();
                }
                writer.WriteEndElement();
                writer.WriteEndElement();
            }
        }

        private static void WriteBlocks(XmlWriter writer, CompositeNode parent)
        {
            foreach (Node node in parent.Children)
            {
                if (node is Paragraph) WriteParagraph(writer, (Paragraph)node);
                else if (node is Table) WriteTable(writer, (Table)node);
            }
        }

        private static void WriteTable(XmlWriter writer, Table table)
        {
            writer.WriteStartElement("table");
            foreach (Row row in table.Rows)
            {
                writer.WriteStartElement("tr");
                var cells = row.Cells.Cast<Cell>().ToList();
                for (int i = 0; i < cells.Count; i++)
                {
                    writer.WriteStartElement("td");
                    if (cells[i].CellFormat.HorizontalMerge == CellMerge.Previous)
                    {
                        writer.WriteAttributeString("data-merge", "previous");
                        writer.WriteAttributeString("style", "display:none");
                    }
                    else if (cells[i].CellFormat.HorizontalMerge == CellMerge.First)
                    {
                        int span = 1 + cells.Skip(i + 1).TakeWhile(c => c.CellFormat.HorizontalMerge == CellMerge.Previous).Count();
                        writer.WriteAttributeString("colspan", span.ToString(CultureInfo.InvariantCulture));
                    }
                    WriteBlocks(writer, cells[i]);
                    writer.WriteFullEndElement();
                }
                writer.WriteFullEndElement();
            }
            writer.WriteFullEndElement();
        }

        private static void WriteParagraph(XmlWriter writer, Paragraph paragraph)
        {
            var style = paragraph.ParagraphFormat.StyleIdentifier;
            bool heading = style >= StyleIdentifier.Heading1 && style <= StyleIdentifier.Heading6;
            writer.WriteStartElement(heading ? "h" + (int)style : "p");
            if (style != StyleIdentifier.Normal && !heading) writer.WriteAttributeString("data-style", style.ToString());
            int codeDepth = 0;
            foreach (Node node in paragraph.Children)
            {
                if (node is FieldStart) { codeDepth++; WriteMarker(writer, "span", "fieldstart", null); }
                else if (node is FieldSeparator) { codeDepth = Math.Max(0, codeDepth - 1); WriteMarker(writer, "span", "fieldsep", null); }
                else if (node is FieldEnd) WriteMarker(writer, "span", "fieldend", null);
                else if (node is BookmarkStart) WriteMarker(writer, "a", "bookmarkstart", ((BookmarkStart)node).Name);
                else if (node is BookmarkEnd) WriteMarker(writer, "a", "bookmarkend", ((BookmarkEnd)node).Name);
                else if (node is ImageNode)
                {
                    writer.WriteStartElement("img");
                    writer.WriteAttributeString("src", "data:image/png;base64," + Convert.ToBase64String(((ImageNode)node).Png));
                    writer.WriteEndElement();
                }
                else if (node is Run)
                {
                    var run = (Run)node;
                    writer.WriteStartElement("span");
                    if (codeDepth > 0) writer.WriteAttributeString("class", "fieldcode");
                    if (run.Font.Bold) writer.WriteAttributeString("data-bold", "true");
                    if (run.Font.Size > 0) writer.WriteAttributeString("data-size", run.Font.Size.ToString(CultureInfo.InvariantCulture));
                    if (run.Font.Bold || run.Font.Size > 0)
                    {
                        writer.WriteAttributeString("style", (run.Font.Bold ? "font-weight:bold;" : string.Empty) +
                            (run.Font.Size > 0 ? "font-size:" + run.Font.Size.ToString(CultureInfo.InvariantCulture) + "pt" : string.Empty));
                    }
                    writer.WriteString(run.Text ?? string.Empty);
                    writer.WriteFullEndElement();
                }
            }
            writer.WriteFullEndElement();
        }

        private static void WriteMarker(XmlWriter writer, string element, string cssClass, string name)
        {
            writer.WriteStartElement(element);
            writer.WriteAttributeString("class", cssClass);
            if (name != null) writer.WriteAttributeString("data-name", name);
            writer.WriteFullEndElement();
        }

        #endregion
    }
}
