/*
 * Checks two users of the per-year series factories. One is the tab-separated text they produce
 * for pasting into a spreadsheet; the other is a chart control that draws one series per vendor
 * from an engine.
 */
using System;
using System.Linq;
using Dundas.Charting.WinControl;
using GaldaLor.Synergy.EfficiencyPlugin.Interface.Workbench.Graphs.Controls;
using GaldaLor.Synergy.EfficiencyPlugin.Logic.Reports.Specific;
using Xunit;

namespace GaldaLor.Synergy.Tests.Efficiency
{
    public class SeriesTests
    {
        [Fact]
        public void ClipboardTextForExcelHasTheYearsAndOneRowPerVendor()
        {
            var engine = EfficiencyEngineTests.EngineWithTwoWorkloads();

            // The split drops empty lines, so the indexes below count only lines that have text.
            string[] lines = new FourYearShelfCount().GetClipboardTextForExcel(engine).Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);

            Assert.Equal("Name:\tShelves", lines[0]);
            // The years run from now to the end of year three, four columns in all.
            Assert.Equal("\t\tNow\tEOY1\tEOY2\tEOY3", lines[2]);
            Assert.StartsWith("Shelves GaldaLor\tGaldaLor\t", lines[3]);
            Assert.StartsWith("Shelves GaldaLor (un-opt)\tGaldaLor (un-opt)\t", lines[4]);
            Assert.Equal(5, lines.Length);
        }
    
        [Fact]
        public void ChartControlShowsTheFactorysSeriesForEachVendor()
        {
            var engine = EfficiencyEngineTests.EngineWithTwoWorkloads();

            using (var control = new SeriesFactoryChartControl(new FourYearStorageSystemCount()) { EfficiencyEngine = engine })
            {
                Chart chart = control.Controls.OfType<Chart>().Single();
                Assert.Equal("Storage System Count, By Year", control.Title);
                Assert.Equal(new[] { "Storage systems GaldaLor", "Storage systems GaldaLor (un-opt)" }, chart.Series.Cast<Series>().Select(s => s.Name).ToArray());
                // Each series has four points, one per year column from now to the end of year
                // three.
                Assert.Equal(4, chart.Series[0].Points.Count);
            }
        }
    }
}
