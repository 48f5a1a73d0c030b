// Part of the Aspose.Words and Aspose.Slides stand-ins (this file is linked into both): writes
// the text the stand-in documents hold as a plain PDF file (Helvetica text on pages), which is
// what their Save(..., Pdf) produces in place of the libraries' own renderers.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace Aspose.Rendering
{
    internal class TextPdfWriter
    {
        private class Page
        {
            public float Width, Height;
            public readonly StringBuilder Content = new StringBuilder();
        }

        private readonly List<Page> pages = new List<Page>();

        public void AddPage(float width, float height)
        {
            pages.Add(new Page { Width = width, Height = height });
        }

        /// <summary>Writes text on the last page; y is measured from the top of the page, in points.</summary>
        public void Text(float x, float y, float size, bool bold, string text)
        {
            Page page = pages[pages.Count - 1];
            var escaped = new StringBuilder();
            foreach (char c in text ?? string.Empty)
            {
                if (c == '\\' || c == '(' || c == ')') escaped.Append('\\');
                // Characters above 255 come out as '?' and control characters as spaces, since the
                // pages use only the standard Helvetica fonts with no font embedded; Aspose.Words'
                // and Aspose.Slides' own PDF output keeps Unicode text.
                escaped.Append(c < 32 ? ' ' : c > 255 ? '?' : c);
            }
            page.Content.AppendFormat(CultureInfo.InvariantCulture, "BT /{0} {1:0.##} Tf {2:0.##} {3:0.##} Td ({4}) Tj ET\n",
                bold ? "F2" : "F1", size, x, page.Height - y - size, escaped);
        }

        public void Save(Stream stream)
        {
            var encoding = Encoding.GetEncoding(28591);
            var offsets = new List<long>();
            var output = new MemoryStream();
            var objects = new List<string>
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                null,
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica-Bold /Encoding /WinAnsiEncoding >>"
            };
            var kids = new StringBuilder();
            foreach (Page page in pages)
            {
                int pageObject = objects.Count + 1;
                kids.AppendFormat("{0} 0 R ", pageObject);
                objects.Add(string.Format(CultureInfo.InvariantCulture,
                    "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 {0:0.##} {1:0.##}] /Resources << /Font << /F1 3 0 R /F2 4 0 R >> >> /Contents {2} 0 R >>",
                    page.Width, page.Height, pageObject + 1));
                string content = page.Content.ToString();
                objects.Add(string.Format("<< /Length {0} >>\nstream\n{1}endstream", encoding.GetByteCount(content), content));
            }
            objects[1] = string.Format("<< /Type /Pages /Kids [{0}] /Count {1} >>", kids, pages.Count);

            byte[] header = encoding.GetBytes("%PDF-1.4\n");
            output.Write(header, 0, header.Length);
            for (int i = 0; i < objects.Count; i++)
            {
                offsets.Add(output.Position);
                byte[] bytes = encoding.GetBytes(string.Format("{0} 0 obj\n{1}\nendobj\n", i + 1, objects[i]));
                output.Write(bytes, 0, bytes.Length);
            }
            long xref = output.Position;
            var trailer = new StringBuilder();
            trailer.AppendFormat("xref\n0 {0}\n0000000000 65535 f \n", objects.Count + 1);
            foreach (long offset in offsets) trailer.AppendFormat("{0:0000000000} 00000 n \n", offset);
            trailer.AppendFormat("trailer\n<< /Size {0} /Root 1 0 R >>\nstartxref\n{1}\n%%EOF\n", objects.Count + 1, xref);
            byte[] tail = encoding.GetBytes(trailer.ToString());
            output.Write(tail, 0, tail.Length);
            output.WriteTo(stream);
        }
    }
}
