/*
 * Styles chart series as 100 percent stacked bars, colors them from a fixed brand palette,
 * rebuilds chart areas with a Y-axis label format scaled to the data, and renders the chart into a
 * bitmap. FixChartAreas reads the points already in the chart, so the series must be filled before
 * it is called.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using Dundas.Charting.WinControl;

namespace GaldaLor.Synergy.EfficiencyPlugin.Reporting {
    public static class ChartHelper {
        /// <summary>
        /// StackedBar100 scales each bar so that its stacks sum to 100 percent. Series that share a
        /// StackedGroupName stack together, and a null group leaves that attribute unset.
        /// </summary>
        public static Series MakeStacked(this Series series, string groupName) {
            series.Type = SeriesChartType.StackedBar100;
            if (groupName != null) {
                series["StackedGroupName"] = groupName;
            }
            series.BorderWidth = 1;
            series.BorderColor = Color.Black;
            series.BorderStyle = ChartDashStyle.Solid;
            return series;
        }

        /// <summary>
        /// Draws through the chart's print path into a new bitmap of the given pixel size, and the
        /// caller owns the returned bitmap.
        /// </summary>
        public static Bitmap RenderBitmap(this Chart chart, Size size) {
            var bitmap = new Bitmap(size.Width, size.Height);
            using (var graphics = Graphics.FromImage(bitmap)) {
                chart.Printing.PrintPaint(graphics, new Rectangle(0, 0, size.Width, size.Height));
            }
            return bitmap;
        }

        public static IEnumerable<Color> YieldGaldaLorColors() {
            yield return Color.FromArgb(0, 103, 197);  // Royal Blue
            yield return Color.FromArgb(97, 99, 101);  // Cool Grey
            yield return Color.FromArgb(178, 180, 179);  // Light Grey
            yield return Color.FromArgb(0, 159, 218);  // Perk Blue
            yield return Color.FromArgb(88, 166, 24);  // Success Green
            yield return Color.FromArgb(249, 70, 28);  // Safety Orange
            yield return Color.FromArgb(97, 77, 125);  // Engineering Purple
            yield return Color.FromArgb(101, 85, 28);  // Aerospace Bronze
            yield return Color.FromArgb(158, 48, 57);  // Transportation Red
        }

        /// <summary>
        /// Pairs series with palette colors in order and stops when either sequence runs out, so
        /// any series after the ninth keeps its existing color.
        /// </summary>
        public static void ApplyGaldaLorColors(this SeriesCollection seriesCollection) {
            var e1 = seriesCollection.GetEnumerator();
            var e2 = YieldGaldaLorColors().GetEnumerator();
            while (e1.MoveNext() && e2.MoveNext()) {
                var series = (Series)e1.Current;
                series.Color = e2.Current;               
            }
        }

        /// <summary>
        /// Replaces all areas with one area per distinct area name used by the series. Every area
        /// gets the same format, chosen from all points in the chart.
        /// </summary>
        public static void FixChartAreas(this Chart chart) {
            chart.ChartAreas.Clear();
            var names = chart.Series.Cast<Series>().Select(s => s.ChartArea).Distinct();
            foreach (var name in names) {
                var area = new ChartArea { Name = name };
                area.AxisY.LabelStyle.Format = ChooseAxisLabelFormat(chart);
                chart.ChartAreas.Add(area);
            }
        }

        public static string ChooseAxisLabelFormat(Chart chart) {
            // Takes the largest Y value of every point across all series. Max throws
            // InvalidOperationException when the chart has no points.
            var values = chart.Series.Cast<Series>().SelectMany(s => s.Points.Cast<DataPoint>(), (s, p) => (decimal)p.YValues.Max());
            return ChooseAxisLabelFormatGivenMaximumValue(values.Max());
        }

        /// <summary>
        /// Each trailing comma in a .NET custom format divides by 1000. So 2,500,000,000 shows as
        /// 2.50B and 3,400,000 as 3.40M, while exactly 1,000,000 fails the strict test and shows as
        /// 1,000,000.
        /// </summary>
        public static string ChooseAxisLabelFormatGivenMaximumValue(decimal max) {
            if (max > 1000000000) {
                return "0,,,.00B";
            } else if (max > 1000000) {
                return "0,,.00M";
            } else {
                return "#,##0";
            }
        }

        /// <summary>
        /// Casts each label to TResult so LINQ can query the non-generic collection.
        /// </summary>
        public static IEnumerable<TResult> Cast<TResult>(this CustomLabelsCollection source) {
            foreach (TResult label in source) {
                yield return label;
            }
        }
    }
}
