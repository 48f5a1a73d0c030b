// Part of the Aspose.Slides stand-in (Aspose.Slides for .NET): the file form of a presentation.
// A presentation is an XHTML page that a browser shows (and Office opens as a web page):
//   <div class="slide master"> then one <div class="slide"> per slide, each holding shapes
//   <div class="shape" data-kind="Shape|Rectangle|PictureFrame|Table|Connector" data-x data-y
//        data-width data-height data-alt="alternative text" [data-textholder="true"] [data-text="none"]>
//   with <p data-depth data-align><span data-size data-bold data-color>text</span></p> paragraphs,
//   a <table><tr><td><p>…</p></td></tr></table> for tables and an <img src="data:…"/> for pictures.
// Positions are in slide units (576 to the inch; 6 to a pixel on the page). Templates use the same form.
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using Aspose.Rendering;

namespace Aspose.Slides
{
    /// <summary>
    /// Read turns the XHTML page back into document properties, a master and slides, and Write
    /// emits the same form. CloneSlide copies each shape by writing it with WriteShape to a memory
    /// stream and reading it back with ReadShape. Because of that, the copy shares no objects with
    /// the source, and each picture is added again to the target presentation's Pictures under a
    /// new id. Unlike the library, which reads and writes binary PPT files, every file here is this
    /// XHTML form, including templates.
    /// </summary>
    internal static class PresentationXml
    {
        private const string Xhtml = "http://www.w3.org/1999/xhtml";
        private static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        #region Reading

        public static void Read(Presentation presentation, string fileName)
        {
            var doc = new XmlDocument { XmlResolver = null };
            using (var reader = XmlReader.Create(fileName, new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore }))
            {
                doc.Load(reader);
            }
            var props = presentation.DocumentProperties;
            foreach (XmlElement meta in Elements(doc.DocumentElement, "meta"))
            {
                string value = meta.GetAttribute("content");
                switch (meta.GetAttribute("name"))
                {
                    case "Author": props.Author = value; break;
                    case "Category": props.Category = value; break;
                    case "Comments": props.Comments = value; break;
                    case "Company": props.Company = value; break;
                    case "Subject": props.Subject = value; break;
                    case "Title": props.Title = value; break;
                }
            }
            foreach (XmlElement div in Elements(doc.DocumentElement, "div").Where(d => HasClass(d, "slide")))
            {
                var slide = new Slide(presentation);
                foreach (XmlElement shape in div.ChildNodes.OfType<XmlElement>().Where(e => HasClass(e, "shape")))
                {
                    slide.Shapes.Add(ReadShape(shape, presentation));
                }
                if (HasClass(div, "master")) presentation.MainMaster = slide;
                else presentation.Slides.Insert(presentation.Slides.Count, slide);
            }
        }

        public static Shape ReadShape(Stream stream, Presentation presentation)
        {
            var doc = new XmlDocument();
            doc.Load(stream);
            return ReadShape(doc.DocumentElement, presentation);
        }

        private static Shape ReadShape(XmlElement e, Presentation presentation)
        {
            Shape shape;
            switch (e.GetAttribute("data-kind"))
            {
                case "Rectangle":
                    var rectangle = new Rectangle();
                    ReadLine(e, rectangle.LineFormat);
                    shape = rectangle;
                    break;
                case "Connector":
                    var connector = new Connector();
                    ReadLine(e, connector.LineFormat);
                    connector.Type = e.GetAttribute("data-type") == "Bent" ? ConnectorType.Bent : ConnectorType.Straight;
                    connector.SetPoints(new Point(Int(e, "data-x1"), Int(e, "data-y1")), new Point(Int(e, "data-x2"), Int(e, "data-y2")));
                    shape = connector;
                    break;
                case "PictureFrame":
                    var frame = new PictureFrame();
                    XmlElement img = Elements(e, "img").FirstOrDefault();
                    string src = img == null ? string.Empty : img.GetAttribute("src");
                    int comma = src.IndexOf(',');
                    if (src.StartsWith("data:") && comma > 0)
                    {
                        frame.PictureId = presentation.Pictures.Add(new Picture(Convert.FromBase64String(src.Substring(comma + 1))));
                    }
                    shape = frame;
                    break;
                case "Table":
                    var table = new Table();
                    foreach (XmlElement tr in Elements(e, "tr"))
                    {
                        table.Rows.Add(tr.ChildNodes.OfType<XmlElement>().Where(td => td.LocalName == "td").Select(td =>
                        {
                            var cell = new Cell();
                            ReadParagraphs(td, cell.TextFrame.Paragraphs);
                            cell.ColSpan = td.GetAttribute("data-merged") == "true" ? 0 : Math.Max(1, Int(td, "colspan"));
                            cell.RowSpan = td.GetAttribute("data-merged") == "true" ? 0 : Math.Max(1, Int(td, "rowspan"));
                            return cell;
                        }).ToList());
                    }
                    shape = table;
                    break;
                default:
                    shape = new Shape();
                    break;
            }
            if (!(shape is Connector))
            {
                shape.X = Int(e, "data-x");
                shape.Y = Int(e, "data-y");
                shape.Width = Int(e, "data-width");
                shape.Height = Int(e, "data-height");
            }
            shape.AlternativeText = e.GetAttribute("data-alt");
            if (e.GetAttribute("data-textholder") == "true")
            {
                var holder = new TextHolder();
                ReadParagraphs(e, holder.Paragraphs);
                shape.Placeholder = holder;
            }
            else if (!(shape is Table || shape is PictureFrame || shape is Connector) && e.GetAttribute("data-text") != "none")
            {
                shape.TextFrame = new TextFrame(shape);
                shape.TextFrame.AnchorText = e.GetAttribute("data-anchor") == "Middle" ? AnchorText.Middle : AnchorText.Top;
                shape.TextFrame.WrapText = e.GetAttribute("data-wrap") != "false";
                shape.TextFrame.FitShapeToText = e.GetAttribute("data-fit") == "true";
                ReadParagraphs(e, shape.TextFrame.Paragraphs);
            }
            return shape;
        }

        private static void ReadParagraphs(XmlElement parent, Paragraphs paragraphs)
        {
            foreach (XmlElement p in parent.ChildNodes.OfType<XmlElement>().Where(x => x.LocalName == "p"))
            {
                var paragraph = new Paragraph
                {
                    Depth = (short)Int(p, "data-depth"),
                    Alignment = p.GetAttribute("data-align") == "Center" ? TextAlignment.Center : TextAlignment.Left
                };
                foreach (XmlElement span in p.ChildNodes.OfType<XmlElement>().Where(x => x.LocalName == "span"))
                {
                    var portion = new Portion(span.InnerText) { FontBold = span.GetAttribute("data-bold") == "true" };
                    if (span.HasAttribute("data-size")) portion.FontHeight = (short)Int(span, "data-size");
                    if (span.HasAttribute("data-color")) portion.FontColor = ColorTranslator.FromHtml(span.GetAttribute("data-color"));
                    paragraph.Portions.Add(portion);
                }
                paragraphs.Add(paragraph);
            }
        }

        private static void ReadLine(XmlElement e, LineFormat line)
        {
            line.ShowLines = e.GetAttribute("data-line") != "none";
            if (e.HasAttribute("data-line-color")) line.ForeColor = ColorTranslator.FromHtml(e.GetAttribute("data-line-color"));
            if (e.HasAttribute("data-line-width")) line.Width = double.Parse(e.GetAttribute("data-line-width"), Inv);
        }

        private static System.Collections.Generic.IEnumerable<XmlElement> Elements(XmlElement root, string name)
        {
            return root.GetElementsByTagName(name).OfType<XmlElement>();
        }

        private static bool HasClass(XmlElement e, string name)
        {
            return e.GetAttribute("class").Split(' ').Contains(name);
        }

        private static int Int(XmlElement e, string attribute)
        {
            int value;
            return int.TryParse(e.GetAttribute(attribute), NumberStyles.Integer, Inv, out value) ? value : 0;
        }

        #endregion

        #region Writing

        public static void Write(Presentation presentation, string fileName)
        {
            // The library's Presentation.Write writes a binary PPT file. This one writes an
            // indented XHTML page with the master first and then each slide in order, which Read
            // parses back.
            using (var writer = XmlWriter.Create(fileName, new XmlWriterSettings { Indent = true, OmitXmlDeclaration = true }))
            {
                writer.WriteStartElement("html", Xhtml);
                writer.WriteStartElement("head");
                writer.WriteStartElement("meta");
                writer.WriteAttributeString("http-equiv", "Content-Type");
                writer.WriteAttributeString("content", "text/html; charset=utf-8");
                writer.WriteEndElement();
                var props = presentation.DocumentProperties;
                writer.WriteStartElement("title");
                writer.WriteString(props.Title ?? string.Empty);
                writer.WriteFullEndElement();
                WriteMeta(writer, "Author", props.Author);
                WriteMeta(writer, "Category", props.Category);
                WriteMeta(writer, "Comments", props.Comments);
                WriteMeta(writer, "Company", props.Company);
                WriteMeta(writer, "Subject", props.Subject);
                WriteMeta(writer, "Title", props.Title);
                writer.WriteElementString("style", string.Format(Inv,
                    ".slide{{position:relative;width:{0}px;height:{1}px;border:1px solid #999;margin:12px;overflow:hidden}}" +
                    ".shape{{position:absolute}} p{{margin:0}} table{{border-collapse:collapse;width:100%}} td{{border:1px solid #666}}",
                    Presentation.SlideWidth / 6, Presentation.SlideHeight / 6));
                writer.WriteEndElement();
                writer.WriteStartElement("body");
                WriteSlide(writer, presentation.MainMaster, "slide master");
                foreach (Slide slide in presentation.Slides) WriteSlide(writer, slide, "slide");
                writer.WriteEndElement();
                writer.WriteEndElement();
            }
        }

        public static void WriteShape(Shape shape, Stream stream)
        {
            var writer = XmlWriter.Create(stream, new XmlWriterSettings { OmitXmlDeclaration = true, CloseOutput = false });
            WriteShape(writer, shape);
            writer.Flush();
        }

        public static Slide CloneSlide(Slide source, Presentation presentation)
        {
            var clone = new Slide(presentation);
            foreach (Shape shape in source.Shapes)
            {
                var stream = new MemoryStream();
                WriteShape(shape, stream);
                stream.Position = 0;
                clone.Shapes.Add(ReadShape(stream, presentation));
            }
            return clone;
        }

        private static void WriteMeta(XmlWriter writer, string name, string value)
        {
            if (value == null) return;
            writer.WriteStartElement("meta");
            writer.WriteAttributeString("name", name);
            writer.WriteAttributeString("content", value);
            writer.WriteEndElement();
        }

        private static void WriteSlide(XmlWriter writer, Slide slide, string cssClass)
        {
            writer.WriteStartElement("div", Xhtml);
            writer.WriteAttributeString("class", cssClass);
            foreach (Shape shape in slide.Shapes) WriteShape(writer, shape);
            writer.WriteFullEndElement();
        }

        private static void WriteShape(XmlWriter writer, Shape shape)
        {
            writer.WriteStartElement("div", Xhtml);
            writer.WriteAttributeString("class", "shape");
            writer.WriteAttributeString("data-kind", shape is Rectangle ? "Rectangle" : shape is Connector ? "Connector"
                : shape is PictureFrame ? "PictureFrame" : shape is Table ? "Table" : "Shape");
            writer.WriteAttributeString("data-x", shape.X.ToString(Inv));
            writer.WriteAttributeString("data-y", shape.Y.ToString(Inv));
            writer.WriteAttributeString("data-width", shape.Width.ToString(Inv));
            writer.WriteAttributeString("data-height", shape.Height.ToString(Inv));
            if (shape.AlternativeText != null) writer.WriteAttributeString("data-alt", shape.AlternativeText);
            LineFormat line = shape is Rectangle ? ((Rectangle)shape).LineFormat : shape is Connector ? ((Connector)shape).LineFormat : null;
            if (line != null)
            {
                if (!line.ShowLines) writer.WriteAttributeString("data-line", "none");
                writer.WriteAttributeString("data-line-color", ColorTranslator.ToHtml(line.ForeColor));
                writer.WriteAttributeString("data-line-width", line.Width.ToString(Inv));
            }
            var style = new StringBuilder(string.Format(Inv, "left:{0}px;top:{1}px;", shape.X / 6, shape.Y / 6));
            if (shape.Width > 0 && shape.Height > 0) style.AppendFormat(Inv, "width:{0}px;height:{1}px;", shape.Width / 6, shape.Height / 6);
            if (shape is Rectangle && line.ShowLines) style.AppendFormat(Inv, "border:{0}px solid {1};", Math.Max(1, (int)line.Width), ColorTranslator.ToHtml(line.ForeColor));
            writer.WriteAttributeString("style", style.ToString());

            if (shape.Placeholder is TextHolder)
            {
                writer.WriteAttributeString("data-textholder", "true");
                WriteParagraphs(writer, ((TextHolder)shape.Placeholder).Paragraphs);
            }
            else if (shape.TextFrame != null)
            {
                if (shape.TextFrame.AnchorText == AnchorText.Middle) writer.WriteAttributeString("data-anchor", "Middle");
                if (!shape.TextFrame.WrapText) writer.WriteAttributeString("data-wrap", "false");
                if (shape.TextFrame.FitShapeToText) writer.WriteAttributeString("data-fit", "true");
                WriteParagraphs(writer, shape.TextFrame.Paragraphs);
            }
            else if (!(shape is Table || shape is PictureFrame || shape is Connector))
            {
                writer.WriteAttributeString("data-text", "none");
            }

            if (shape is Connector)
            {
                var c = (Connector)shape;
                writer.WriteAttributeString("data-type", c.Type.ToString());
                writer.WriteAttributeString("data-x1", c.Begin.X.ToString(Inv));
                writer.WriteAttributeString("data-y1", c.Begin.Y.ToString(Inv));
                writer.WriteAttributeString("data-x2", c.End.X.ToString(Inv));
                writer.WriteAttributeString("data-y2", c.End.Y.ToString(Inv));
                writer.WriteStartElement("svg", "http://www.w3.org/2000/svg");
                writer.WriteAttributeString("width", "100%");
                writer.WriteAttributeString("height", "100%");
                writer.WriteStartElement("polyline", "http://www.w3.org/2000/svg");
                int x1 = (c.Begin.X - c.X) / 6, y1 = (c.Begin.Y - c.Y) / 6, x2 = (c.End.X - c.X) / 6, y2 = (c.End.Y - c.Y) / 6;
                writer.WriteAttributeString("points", c.Type == ConnectorType.Bent
                    ? string.Format(Inv, "{0},{1} {0},{3} {2},{3}", x1, y1, x2, y2)
                    : string.Format(Inv, "{0},{1} {2},{3}", x1, y1, x2, y2));
                writer.WriteAttributeString("fill", "none");
                writer.WriteAttributeString("stroke", ColorTranslator.ToHtml(c.LineFormat.ForeColor));
                writer.WriteEndElement();
                writer.WriteEndElement();
            }
            else if (shape is PictureFrame)
            {
                Picture picture = shape.Presentation == null ? null : shape.Presentation.Pictures[((PictureFrame)shape).PictureId];
                if (picture != null)
                {
                    writer.WriteStartElement("img", Xhtml);
                    writer.WriteAttributeString("src", "data:image/png;base64," + Convert.ToBase64String(picture.Data));
                    writer.WriteAttributeString("style", "width:100%;height:100%");
                    writer.WriteEndElement();
                }
            }
            else if (shape is Table)
            {
                writer.WriteStartElement("table", Xhtml);
                foreach (var row in ((Table)shape).Rows)
                {
                    writer.WriteStartElement("tr", Xhtml);
                    foreach (Cell cell in row)
                    {
                        writer.WriteStartElement("td", Xhtml);
                        if (cell.ColSpan == 0)
                        {
                            writer.WriteAttributeString("data-merged", "true");
                            writer.WriteAttributeString("style", "display:none");
                        }
                        if (cell.ColSpan > 1) writer.WriteAttributeString("colspan", cell.ColSpan.ToString(Inv));
                        if (cell.RowSpan > 1) writer.WriteAttributeString("rowspan", cell.RowSpan.ToString(Inv));
                        WriteParagraphs(writer, cell.TextFrame.Paragraphs);
                        writer.WriteFullEndElement();
                    }
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
            writer.WriteFullEndElement();
        }

        private static void WriteParagraphs(XmlWriter writer, Paragraphs paragraphs)
        {
            foreach (Paragraph paragraph in paragraphs)
            {
                writer.WriteStartElement("p", Xhtml);
                writer.WriteAttributeString("data-depth", paragraph.Depth.ToString(Inv));
                writer.WriteAttributeString("data-align", paragraph.Alignment.ToString());
                writer.WriteAttributeString("style", string.Format(Inv, "margin-left:{0}em;text-align:{1}",
                    paragraph.Depth * 2, paragraph.Alignment == TextAlignment.Center ? "center" : "left"));
                foreach (Portion portion in paragraph.Portions)
                {
                    writer.WriteStartElement("span", Xhtml);
                    writer.WriteAttributeString("data-size", portion.FontHeight.ToString(Inv));
                    if (portion.FontBold) writer.WriteAttributeString("data-bold", "true");
                    writer.WriteAttributeString("data-color", ColorTranslator.ToHtml(portion.FontColor));
                    writer.WriteAttributeString("style", string.Format(Inv, "font-size:{0}pt;color:{1}{2}",
                        portion.FontHeight * 0.75, ColorTranslator.ToHtml(portion.FontColor), portion.FontBold ? ";font-weight:bold" : string.Empty));
                    writer.WriteString(portion.Text ?? string.Empty);
                    writer.WriteFullEndElement();
                }
                writer.WriteFullEndElement();
            }
        }

        /// <summary>One PDF page per slide, with each shape's text at the shape's place (8 slide units to the point).</summary>
        public static void WritePdf(Presentation presentation, string fileName)
        {
            var pdf = new TextPdfWriter();
            // Only the slides in Slides become pages, so MainMaster's shapes never reach the PDF.
            // The library's PDF export also shows master content and draws shapes, lines and
            // pictures, but here each page holds nothing but text.
            foreach (Slide slide in presentation.Slides)
            {
                pdf.AddPage(Presentation.SlideWidth / 8f, Presentation.SlideHeight / 8f);
                foreach (Shape shape in slide.Shapes)
                {
                    float y = shape.Y / 8f;
                    if (shape is Table)
                    {
                        var table = (Table)shape;
                        // Columns are given equal widths, the shape's width divided by
                        // ColumnsNumber, and each row is a fixed 12 points lower. Cell borders,
                        // merged spans and real column widths are not drawn, unlike the library's
                        // table rendering.
                        float columnWidth = shape.Width / 8f / Math.Max(1, table.ColumnsNumber);
                        foreach (var row in table.Rows)
                        {
                            for (int c = 0; c < row.Count; c++)
                                pdf.Text(shape.X / 8f + c * columnWidth, y, 9, false, row[c].TextFrame.Text.Replace("\r", " "));
                            y += 12;
                        }
                        continue;
                    }
                    Paragraphs paragraphs = shape.Placeholder is TextHolder ? ((TextHolder)shape.Placeholder).Paragraphs
                        : shape.TextFrame != null ? shape.TextFrame.Paragraphs : null;
                    if (paragraphs == null) continue;
                    foreach (Paragraph paragraph in paragraphs)
                    {
                        float size = paragraph.Portions.Select(p => (float)p.FontHeight).DefaultIfEmpty(18).Max() * 0.75f;
                        pdf.Text(shape.X / 8f + paragraph.Depth * 12, y, size, paragraph.Portions.Any(p => p.FontBold), paragraph.Text);
                        y += size * 1.2f;
                    }
                }
            }
            using (var stream = File.Create(fileName))
            {
                pdf.Save(stream);
            }
        }

        #endregion
    }
}
