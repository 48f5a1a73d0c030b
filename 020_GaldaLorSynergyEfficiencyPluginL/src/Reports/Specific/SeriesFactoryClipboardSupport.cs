/*
 * Produces tab-separated text from a series factory so it can be pasted into a spreadsheet. The
 * builder writes the whole text in its constructor: a Name line and a Title line, then a header
 * row of point labels taken from the first series, then one row per series with its name, its
 * group and its point values.
 */
using System.Linq;
using System.Text;
using GaldaLor.Synergy.EfficiencyPlugin.Reporting;

namespace GaldaLor.Synergy.EfficiencyPlugin.Logic.Reports.Specific
{
    public static class SeriesFactoryClipboardSupport
    {
        public static string GetClipboardTextForExcel(this ISeriesFactory graph, EfficiencyEngine engine)
        {
            var builder = new ExcelClipboardTextBuilder(graph, engine);
            return builder.ToString();
        }

        public class ExcelClipboardTextBuilder
        {
            private StringBuilder sb;
            private ISeriesFactory graph;
            private EfficiencyEngine engine;
           
            public ExcelClipboardTextBuilder(ISeriesFactory graph, EfficiencyEngine engine)
            {
                this.sb = new StringBuilder();
                this.graph = graph;
                this.engine = engine;

                BuildClipboardText();
            }

            public override string ToString()
            {
                return sb.ToString();
            }

            private void BuildClipboardText()
            {
                AppendRowsForGraphInformation();
                AppendRowsForLabelsAndPoints();
            }

            private void AppendRowsForGraphInformation()
            {
                AppendFormattedLine("Name:\t{0}", graph.Name);
                AppendFormattedLine("Title:\t{0}", graph.Title);
            }

            private void AppendRowsForLabelsAndPoints()
            {
                var series = graph.GetSeries(engine);

                // The labels come from the first series only, so every series is expected to share
                // those labels; GetSeries must return at least one series or First() throws.
                var firstSeries = series.Take(1).First();
                AppendSeriesLabelsRow(firstSeries);

                foreach (var s in series)
                {
                    AppendSeriesRow(s);
                }
            }

            private void AppendSeriesLabelsRow(SeriesDefinition series)
            {
                // The header starts with two empty cells (the single tab plus the tab before the
                // first label), so labels line up above the point columns that follow each series
                // row's name and group; for example, labels Y0 and Y1 give "\t\tY0\tY1".
                sb.Append("\t");
                foreach (var label in series.Labels)
                {
                    sb.AppendFormat("\t{0}", label);
                }
                sb.AppendLine();
            }

            private void AppendSeriesRow(SeriesDefinition series)
            {
                sb.AppendFormat("{0}\t{1}", series.Name, series.Group);
                foreach (var point in series.Points)
                {
                    // Each point is written with n0, whole numbers with group separators, so
                    // 1200.4 becomes "1,200" in an en-US culture.
                    sb.AppendFormat("\t{0:n0}", point);
                }
                sb.AppendLine();
            }

            private void AppendFormattedLine(string format, params object[] args)
            {
                sb.AppendLine(string.Format(format, args));
            }
        }
    }
}
