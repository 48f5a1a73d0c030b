// Part of the Visio interop stand-in: writes a document's pages, one under the other, as an SVG image:
// each shape as a box at its pin with its text, each connector or line as a line between its ends
// (an end glued to a shape goes to that shape's centre).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security;
using System.Text;

namespace Microsoft.Office.Interop.Visio
{
    /// <summary>
    /// Draws every shape without a BeginX cell as an outline rectangle taken from its pin, width
    /// and height (1 inch where unset), and every connector as one straight line, with a glued end
    /// drawn to the glued shape's centre; Visio's own SVG export instead draws each shape's real
    /// geometry, fill and line style and the connector's actual path.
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

        internal static void Write(Document document, string fileName)
        {
            var svg = new StringBuilder();
            double top = 0, width = 0;
            foreach (Page page in document.Pages.Items)
            {
                var items = new List<Item>();
                foreach (Shape shape in page.Shapes)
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
            var item = new Item { Text = shape.Text, Master = shape.Master != null ? shape.Master.NameU : string.Empty };
            if (shape.CellTable.ContainsKey("BeginX"))
            {
                item.IsLine = true;
                End(shape, "Begin", originX, originY, out item.X1, out item.Y1);
                End(shape, "End", originX, originY, out item.X2, out item.Y2);
            }
            else
            {
                double pinX = originX + shape.Measure("PinX", 0), pinY = originY + shape.Measure("PinY", 0);
                double width = shape.Measure("Width", 1), height = shape.Measure("Height", 1);
                item.X1 = pinX - width / 2;
                item.X2 = pinX + width / 2;
                item.Y1 = pinY - height / 2;
                item.Y2 = pinY + height / 2;
            }
            items.Add(item);
            foreach (Shape sub in shape.SubShapes)
            {
                Collect(sub, item.X1, item.Y1, items);
            }
        }

        private static void End(Shape shape, string end, double originX, double originY, out double x, out double y)
        {
            Shape glued = shape.get_CellsU(end + "X").GluedTo;
            if (glued != null)
            {
                var items = new List<Item>();
                Collect(glued, Origin(glued.Parent, true), Origin(glued.Parent, false), items);
                x = (items[0].X1 + items[0].X2) / 2;
                y = (items[0].Y1 + items[0].Y2) / 2;
                return;
            }
            x = originX + shape.Measure(end + "X", 0);
            y = originY + shape.Measure(end + "Y", 0);
        }

        /// <summary>The page position of a group's lower left corner (0 for shapes on the page itself).</summary>
        private static double Origin(Shape group, bool horizontal)
        {
            if (group == null)
            {
                return 0;
            }
            string pin = horizontal ? "PinX" : "PinY", size = horizontal ? "Width" : "Height";
            return Origin(group.Parent, horizontal) + group.Measure(pin, 0) - group.Measure(size, 1) / 2;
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
