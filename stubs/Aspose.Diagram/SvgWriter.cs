// Part of the Aspose.Diagram stand-in: writes a diagram's pages, one under the other, as an SVG image:
// each shape as a box at its pin with its text, each 1-D shape as a line between its ends.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security;
using System.Text;

namespace Aspose.Diagram
{
    /// <summary>
    /// Write gathers each page's shapes into flat boxes and lines through Collect, then writes them
    /// into one SVG file. Y is flipped by measuring down from the page's highest point, and each
    /// page is stacked below the previous one by its height plus the title band. Sub-shapes are
    /// offset from their group's lower left corner. Unlike Aspose.Diagram's own SVG export, which
    /// renders each shape's geometry, fill and fonts, only gray outline boxes, black lines and
    /// centred text are drawn here, and the master name appears only as a hover title.
    /// </summary>
    internal static class SvgWriter
    {
        private const double PixelsPerInch = 20;
        private const double TitleHeight = 30;

        private class Item
        {
            public double X1, Y1, X2, Y2;
            public bool IsLine;
            public string Text;
            public string Master;
        }

        internal static void Write(Diagram diagram, string fileName)
        {
            var svg = new StringBuilder();
            double top = 0, width = 0;
            foreach (Page page in diagram.Pages.Items)
            {
                var items = new List<Item>();
                foreach (Shape shape in page.Shapes.Items)
                {
                    Collect(shape, 0, 0, items);
                }
                double minX = items.Count == 0 ? 0 : items.Min(i => Math.Min(i.X1, i.X2));
                double maxY = items.Count == 0 ? 0 : items.Max(i => Math.Max(i.Y1, i.Y2));
                Func<double, string> x = v => F((v - minX) * PixelsPerInch + 10);
                Func<double, string> y = v => F(top + TitleHeight + (maxY - v) * PixelsPerInch);
                svg.AppendFormat("<text x=\"10\" y=\"{0}\" font-size=\"16\" font-weight=\"bold\">{1}</text>\n", F(top + 20), Escape(page.Name));
                foreach (Item item in items)
                {
                    if (item.IsLine)
                    {
                        svg.AppendFormat("<line x1=\"{0}\" y1=\"{1}\" x2=\"{2}\" y2=\"{3}\" stroke=\"black\" />\n", x(item.X1), y(item.Y1), x(item.X2), y(item.Y2));
                    }
                    else
                    {
                        svg.AppendFormat("<rect x=\"{0}\" y=\"{1}\" width=\"{2}\" height=\"{3}\" fill=\"none\" stroke=\"gray\"><title>{4}</title></rect>\n",
                            x(item.X1), y(item.Y2), F((item.X2 - item.X1) * PixelsPerInch), F((item.Y2 - item.Y1) * PixelsPerInch), Escape(item.Master));
                    }
                    if (!string.IsNullOrEmpty(item.Text))
                    {
                        svg.AppendFormat("<text x=\"{0}\" y=\"{1}\" font-size=\"10\" text-anchor=\"middle\">{2}</text>\n",
                            x((item.X1 + item.X2) / 2), y((item.Y1 + item.Y2) / 2), Escape(item.Text));
                    }
                }
                width = Math.Max(width, items.Count == 0 ? 0 : (items.Max(i => Math.Max(i.X1, i.X2)) - minX) * PixelsPerInch + 20);
                top += TitleHeight + (items.Count == 0 ? 0 : (maxY - items.Min(i => Math.Min(i.Y1, i.Y2))) * PixelsPerInch) + 20;
            }
            File.WriteAllText(fileName, string.Format("<svg xmlns=\"http://www.w3.org/2000/svg\" width=\"{0}\" height=\"{1}\">\n{2}</svg>\n",
                F(Math.Max(width, 200)), F(top), svg), new UTF8Encoding(false));
        }

        /// <summary>Adds the shape and its sub-shapes, placed from the lower left corner of the group that holds them.</summary>
        private static void Collect(Shape shape, double originX, double originY, List<Item> items)
        {
            var item = new Item { Text = shape.Text.Plain, Master = shape.MasterName ?? (shape.Master != null ? shape.Master.Name : null) };
            XForm1D ends = shape.XForm1D;
            if (!double.IsNaN(ends.BeginX.Inches(double.NaN)))
            {
                item.IsLine = true;
                item.X1 = originX + ends.BeginX.Inches(0);
                item.Y1 = originY + ends.BeginY.Inches(0);
                item.X2 = originX + ends.EndX.Inches(0);
                item.Y2 = originY + ends.EndY.Inches(0);
            }
            else
            {
                double pinX = originX + shape.XForm.PinX.Inches(0), pinY = originY + shape.XForm.PinY.Inches(0);
                double width = shape.XForm.Width.Inches(1), height = shape.XForm.Height.Inches(1);
                item.X1 = pinX - width / 2;
                item.X2 = pinX + width / 2;
                item.Y1 = pinY - height / 2;
                item.Y2 = pinY + height / 2;
            }
            items.Add(item);
            foreach (Shape sub in shape.Shapes.Items)
            {
                Collect(sub, item.X1, item.Y1, items);
            }
        }

        private static string F(double value)
        {
            return value.ToString("0.##", CultureInfo.InvariantCulture);
        }

        private static string Escape(string text)
        {
            return SecurityElement.Escape(text ?? string.Empty);
        }
    }
}
