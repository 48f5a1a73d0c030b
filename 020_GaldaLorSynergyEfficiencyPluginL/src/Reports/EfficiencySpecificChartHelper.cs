/*
 * Loads a chart with the series an ISeriesFactory makes from the engine, one chart series per
 * series definition, placed on the chart's first area.
 */
using Dundas.Charting.WinControl;
using GaldaLor.Synergy.EfficiencyPlugin.Logic.Reports.Specific;
using GaldaLor.Synergy.EfficiencyPlugin.Reporting;

namespace GaldaLor.Synergy.EfficiencyPlugin.Logic.Reports
{
    public static class EfficiencySpecificChartHelper
    {
        public static void LoadViaSeriesFactory(Chart chart, ISeriesFactory factory, EfficiencyEngine engine)
        {
            foreach (SeriesDefinition definition in factory.GetSeries(engine))
            {
                Series series = definition.CreateSeries();
                if (chart.ChartAreas.Count > 0)
                {
                    series.ChartArea = chart.ChartAreas[0].Name;
                }
                chart.Series.Add(series);
            }
        }
    }
}
