// Part of the Aspose.Words stand-in (Aspose.Words for .NET): lays the document's visible text out
// in lines and pages (each section starts a page) for the page count, the print document and the
// PDF. Field codes are hidden; a table row is one line with its cells joined by " | ".
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Aspose.Rendering;
using Aspose.Words.Fields;
using Aspose.Words.Tables;

namespace Aspose.Words.Rendering
{
    internal class TextLine
    {
        public string Text;
        public bool Bold;
        public float Size;
    }

    internal static class TextLayout
    {
        public const int LinesPerPage = 50, CharsPerLine = 95;

        /// <summary>
        /// A new page starts only with each section and after every 50 lines, and Wrap cuts text
        /// every 95 characters even inside a word, so a 120-character paragraph takes two lines;
        /// Aspose.Words paginates by measured text, so its page counts can differ.
        /// </summary>
        public static List<List<TextLine>> Pages(Document doc)
        {
            var pages = new List<List<TextLine>>();
            foreach (Section section in doc.Sections)
            {
                var page = new List<TextLine>();
                pages.Add(page);
                foreach (Node node in section.Body.Children)
                {
                    foreach (TextLine line in Lines(node))
                    {
                        if (page.Count == LinesPerPage)
                        {
                            page = new List<TextLine>();
                            pages.Add(page);
                        }
                        page.Add(line);
                    }
                }
            }
            if (pages.Count == 0) pages.Add(new List<TextLine>());
            return pages;
        }

        private static IEnumerable<TextLine> Lines(Node node)
        {
            var paragraph = node as Paragraph;
            if (paragraph != null)
            {
                var style = paragraph.ParagraphFormat.StyleIdentifier;
                bool heading = style >= StyleIdentifier.Heading1 && style <= StyleIdentifier.Heading9;
                bool bold = heading || paragraph.Runs.Cast<Run>().Any(r => r.Font.Bold);
                return Wrap(VisibleText(paragraph)).Select(t => new TextLine { Text = t, Bold = bold, Size = heading ? 13 : 10 });
            }
            var table = node as Table;
            if (table != null)
            {
                return table.Rows.Cast<Row>().SelectMany(row => Wrap(string.Join(" | ", row.Cells.Cast<Cell>()
                    .Where(c => c.CellFormat.HorizontalMerge != CellMerge.Previous)
                    .Select(c => string.Join(" ", c.Paragraphs.Cast<Paragraph>().Select(VisibleText))))))
                    .Select(t => new TextLine { Text = t, Size = 10 });
            }
            return Enumerable.Empty<TextLine>();
        }

        /// <summary>The text a reader sees: runs outside field codes.</summary>
        internal static string VisibleText(CompositeNode node)
        {
            var text = new StringBuilder();
            var inCode = new Stack<bool>();
            foreach (Node n in node.Descendants())
            {
                if (n is FieldStart) inCode.Push(true);
                else if (n is FieldSeparator && inCode.Count > 0) { inCode.Pop(); inCode.Push(false); }
                else if (n is FieldEnd && inCode.Count > 0) inCode.Pop();
                else if (n is Run && !inCode.Contains(true)) text.Append(((Run)n).Text);
                else if (n is ImageNode) text.Append("[picture]");
            }
            return text.ToString();
        }

        private static IEnumerable<string> Wrap(string text)
        {
            if (text.Length == 0) yield return text;
            for (int i = 0; i < text.Length; i += CharsPerLine)
            {
                yield return text.Substring(i, System.Math.Min(CharsPerLine, text.Length - i));
            }
        }

        public static void WritePdf(Document doc, string fileName)
        {
            var pdf = new TextPdfWriter();
            foreach (var page in Pages(doc))
            {
                pdf.AddPage(612, 792);
                for (int i = 0; i < page.Count; i++)
                {
                    pdf.Text(54, 54 + i * 13.7f, page[i].Size, page[i].Bold, page[i].Text);
                }
            }
            using (var stream = File.Create(fileName))
            {
                pdf.Save(stream);
            }
        }
    }
}
