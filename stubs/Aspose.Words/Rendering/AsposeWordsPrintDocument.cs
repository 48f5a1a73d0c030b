// Stand-in for Aspose.Words.Rendering.AsposeWordsPrintDocument (Aspose.Words for .NET): a
// PrintDocument that prints the document's pages as the stand-in lays them out (TextLayout),
// honouring the page range chosen in the printer settings.
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;

namespace Aspose.Words.Rendering
{
    public class AsposeWordsPrintDocument : PrintDocument
    {
        private readonly Document document;
        private List<List<TextLine>> pages;
        private int pageIndex, lastPage;

        public AsposeWordsPrintDocument(Document document)
        {
            this.document = document;
        }

        protected override void OnBeginPrint(PrintEventArgs e)
        {
            base.OnBeginPrint(e);
            pages = TextLayout.Pages(document);
            bool someRange = PrinterSettings.PrintRange == PrintRange.SomePages;
            pageIndex = someRange ? System.Math.Max(PrinterSettings.FromPage - 1, 0) : 0;
            lastPage = someRange ? System.Math.Min(PrinterSettings.ToPage, pages.Count) - 1 : pages.Count - 1;
        }

        /// <summary>
        /// Each line is drawn as plain text in a generic sans-serif font at nine tenths of its
        /// size, one fiftieth of the margin height below the line before; Aspose.Words renders the
        /// real layout, fonts and pictures.
        /// </summary>
        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            base.OnPrintPage(e);
            Rectangle bounds = e.MarginBounds;
            float lineHeight = (float)bounds.Height / TextLayout.LinesPerPage;
            var lines = pageIndex < pages.Count ? pages[pageIndex] : new List<TextLine>();
            for (int i = 0; i < lines.Count; i++)
            {
                using (var font = new System.Drawing.Font(FontFamily.GenericSansSerif, lines[i].Size * 0.9f, lines[i].Bold ? FontStyle.Bold : FontStyle.Regular))
                {
                    e.Graphics.DrawString(lines[i].Text, font, Brushes.Black, bounds.Left, bounds.Top + i * lineHeight);
                }
            }
            pageIndex++;
            e.HasMorePages = pageIndex <= lastPage;
        }
    }
}
