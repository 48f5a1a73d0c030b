// Stand-in drawing for Dundas Chart for Windows Forms: paints titles, legend, axes and the
// series of each chart area (columns, stacked columns, 100% stacked bars, pies) with System.Drawing.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Dundas.Charting.WinControl
{
    internal static class ChartPainter
    {
        private static readonly Color[] DefaultPalette =
        {
            Color.SteelBlue, Color.DarkOrange, Color.ForestGreen, Color.Firebrick, Color.MediumPurple,
            Color.SaddleBrown, Color.HotPink, Color.Gray, Color.Olive, Color.DarkCyan
        };

        public static void Paint(Chart chart, Graphics g, Rectangle bounds)
        {
            g.FillRectangle(new SolidBrush(chart.BackColor), bounds);
            var font = chart.Font ?? SystemFonts.DefaultFont;
            var series = chart.Series.ToList();
            var colors = series.Select((s, i) => ColorOf(chart, s, i)).ToList();
            Rectangle area = bounds;
            area.Inflate(-8, -8);

            foreach (var title in chart.Titles.Where(t => !string.IsNullOrEmpty(t.Text)))
            {
                var size = g.MeasureString(title.Text, title.Font);
                float x = AlignLeft(title.Alignment) ? area.X : area.X + (area.Width - size.Width) / 2;
                g.DrawString(title.Text, title.Font, new SolidBrush(title.Color), x, area.Y);
                area = Rectangle.FromLTRB(area.Left, area.Top + (int)size.Height + 2, area.Right, area.Bottom);
            }

            bool pie = series.Count > 0 && series[0].Type == SeriesChartType.Pie;
            // Legend.Docking, EquallySpacedItems and MaxAutoSize are not read here: the legend
            // always runs along the bottom in three columns, whereas Dundas Chart places and sizes
            // it by those settings.
            if (chart.Legends.Count > 0)
            {
                var items = pie
                    ? series[0].Points.Select((p, i) => Tuple.Create(p.AxisLabel ?? p.Label ?? p.YValues[0].ToString(), PaletteColor(chart, i))).ToList()
                    : series.Select((s, i) => Tuple.Create(s.Name, colors[i])).ToList();
                int lineHeight = font.Height + 2;
                int top = area.Bottom - lineHeight * ((items.Count + 2) / 3);
                for (int i = 0; i < items.Count; i++)
                {
                    int x = area.X + (i % 3) * area.Width / 3, y = top + (i / 3) * lineHeight;
                    g.FillRectangle(new SolidBrush(items[i].Item2), x, y + 2, 10, 10);
                    g.DrawString(items[i].Item1 ?? string.Empty, font, Brushes.Black, x + 14, y);
                }
                area = Rectangle.FromLTRB(area.Left, area.Top, area.Right, top - 4);
            }

            var areas = chart.ChartAreas.Count > 0 ? chart.ChartAreas.ToList() : new List<ChartArea> { new ChartArea() };
            int height = Math.Max(1, area.Height / areas.Count);
            for (int a = 0; a < areas.Count; a++)
            {
                var plot = new Rectangle(area.X, area.Y + a * height, area.Width, height);
                var inArea = series.Where(s => s.ChartArea == areas[a].Name || areas.Count == 1).ToList();
                if (areas[a].ShowDataTable && inArea.Count > 0)
                {
                    plot = PaintDataTable(g, font, inArea, plot);
                }
                // The first series in an area decides how the whole area is drawn, so series of
                // mixed types in one area are all drawn as that one type; Dundas Chart draws each
                // series by its own chart type.
                if (inArea.Count > 0 && inArea[0].Type == SeriesChartType.Pie)
                {
                    PaintPie(chart, g, inArea[0], plot);
                }
                else
                {
                    PaintBars(g, font, areas[a], inArea, inArea.Select(s => colors[series.IndexOf(s)]).ToList(), plot);
                }
            }
        }

        private static bool AlignLeft(ContentAlignment alignment)
        {
            return alignment == ContentAlignment.MiddleLeft || alignment == ContentAlignment.TopLeft || alignment == ContentAlignment.BottomLeft;
        }

        private static Color ColorOf(Chart chart, Series s, int index)
        {
            return s.Color.IsEmpty ? PaletteColor(chart, index) : s.Color;
        }

        private static Color PaletteColor(Chart chart, int index)
        {
            var palette = chart.PaletteCustomColors != null && chart.PaletteCustomColors.Length > 0 ? chart.PaletteCustomColors : DefaultPalette;
            return palette[index % palette.Length];
        }

        private static void PaintPie(Chart chart, Graphics g, Series s, Rectangle plot)
        {
            double total = s.Points.Sum(p => Math.Max(0, p.YValues[0]));
            int d = Math.Min(plot.Width, plot.Height) - 4;
            if (total <= 0 || d <= 0) return;
            var circle = new Rectangle(plot.X + (plot.Width - d) / 2, plot.Y + (plot.Height - d) / 2, d, d);
            float start = -90;
            for (int i = 0; i < s.Points.Count; i++)
            {
                float sweep = (float)(Math.Max(0, s.Points[i].YValues[0]) / total * 360);
                g.FillPie(new SolidBrush(PaletteColor(chart, i)), circle, start, sweep);
                start += sweep;
            }
        }

        /// <summary>
        /// Axis.Interval and MajorGrid are never read, so no grid lines are drawn and only the
        /// maximum is labelled on the Y axis, unlike Dundas Chart, which draws grid lines and
        /// interval labels; series ShadowOffset and BorderStyle are ignored too.
        /// </summary>
        private static void PaintBars(Graphics g, Font font, ChartArea area, List<Series> series, List<Color> colors, Rectangle plot)
        {
            int labelWidth = 50;
            var axis = Rectangle.FromLTRB(plot.Left + labelWidth, plot.Top + 4, plot.Right - 4, plot.Bottom - font.Height - 4);
            if (axis.Width <= 0 || axis.Height <= 0) return;
            g.DrawLine(Pens.Black, axis.Left, axis.Bottom, axis.Right, axis.Bottom);
            g.DrawLine(Pens.Black, axis.Left, axis.Top, axis.Left, axis.Bottom);
            int count = series.Count == 0 ? 0 : series.Max(s => s.Points.Count);
            if (count == 0) return;

            bool horizontal = series[0].Type == SeriesChartType.StackedBar100;
            bool stacked = series[0].Type != SeriesChartType.Column;
            // Series in different stacked groups stand side by side; series of one group stack.
            var groups = series.Select(s => stacked ? (s["StackedGroupName"] ?? string.Empty) : s.Name).Distinct().ToList();
            // Negative Y values count as zero here, so they draw no bar and add nothing to a
            // stack, while Dundas Chart draws negative columns below the zero line.
            Func<int, int, double> value = (s, p) => p < series[s].Points.Count ? Math.Max(0, series[s].Points[p].YValues[0]) : 0;
            Func<int, string, double> groupTotal = (p, grp) => Enumerable.Range(0, series.Count)
                .Where(s => (stacked ? (series[s]["StackedGroupName"] ?? string.Empty) : series[s].Name) == grp).Sum(s => value(s, p));
            double max = horizontal ? 100 : !double.IsNaN(area.AxisY.Maximum) ? area.AxisY.Maximum
                : Enumerable.Range(0, count).SelectMany(p => groups.Select(grp => groupTotal(p, grp))).DefaultIfEmpty(0).Max();
            if (max <= 0) max = 1;
            g.DrawString(max.ToString(area.AxisY.LabelStyle.Format ?? "G"), font, Brushes.Black, plot.Left, axis.Top);

            float slot = (float)(horizontal ? axis.Height : axis.Width) / count;
            float barSize = slot * 0.8f / groups.Count;
            for (int p = 0; p < count; p++)
            {
                var label = series.Select(s => p < s.Points.Count ? s.Points[p].AxisLabel : null).FirstOrDefault(l => l != null) ?? (p + 1).ToString(area.AxisX.LabelStyle.Format ?? "G");
                if (horizontal) g.DrawString(label, font, Brushes.Black, plot.Left, axis.Top + slot * p + slot / 2 - font.Height / 2);
                else g.DrawString(label, font, Brushes.Black, axis.Left + slot * p, axis.Bottom + 2);
                for (int grp = 0; grp < groups.Count; grp++)
                {
                    double scale = horizontal ? 100 / Math.Max(groupTotal(p, groups[grp]), double.Epsilon) : 1;
                    double offset = 0;
                    for (int s = 0; s < series.Count; s++)
                    {
                        if ((stacked ? (series[s]["StackedGroupName"] ?? string.Empty) : series[s].Name) != groups[grp]) continue;
                        float from = (float)(offset * scale / max), to = (float)((offset + value(s, p)) * scale / max);
                        offset += value(s, p);
                        float pos = slot * p + slot * 0.1f + barSize * grp;
                        RectangleF bar = horizontal
                            ? new RectangleF(axis.Left + from * axis.Width, axis.Top + pos, (to - from) * axis.Width, barSize)
                            : new RectangleF(axis.Left + pos, axis.Bottom - to * axis.Height, barSize, (to - from) * axis.Height);
                        g.FillRectangle(new SolidBrush(colors[s]), bar);
                        if (series[s].BorderWidth > 0 && !series[s].BorderColor.IsEmpty)
                            g.DrawRectangle(new Pen(series[s].BorderColor, series[s].BorderWidth), bar.X, bar.Y, bar.Width, bar.Height);
                        string text = p < series[s].Points.Count ? series[s].Points[p].Label : null;
                        if (!string.IsNullOrEmpty(text)) g.DrawString(text, font, Brushes.Black, bar.X, bar.Y - font.Height);
                    }
                }
            }
        }

        /// <summary>Draws one line per series with its values under the plot and returns the plot left above it.</summary>
        private static Rectangle PaintDataTable(Graphics g, Font font, List<Series> series, Rectangle plot)
        {
            int lineHeight = font.Height + 2;
            int top = plot.Bottom - lineHeight * series.Count;
            for (int i = 0; i < series.Count; i++)
            {
                string line = series[i].Name + ":  " + string.Join("   ", series[i].Points.Select(p => p.YValues[0].ToString("N0")));
                g.DrawString(line, font, Brushes.Black, plot.Left, top + i * lineHeight);
            }
            return Rectangle.FromLTRB(plot.Left, plot.Top, plot.Right, top - 2);
        }
    }
}
