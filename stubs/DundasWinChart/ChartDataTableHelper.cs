// Stand-in for Dundas.Charting.Utilities.ChartDataTableHelper, the sample utility shipped with
// Dundas Chart for Windows Forms that shows a table of the series values under a chart area.
using Dundas.Charting.WinControl;

namespace Dundas.Charting.Utilities
{
    public class ChartDataTableHelper
    {
        private readonly Chart chart;

        public ChartDataTableHelper(Chart chart)
        {
            this.chart = chart;
        }

        public void AddDataTable(string chartAreaName)
        {
            SetDataTable(chartAreaName, true);
        }

        public void RemoveDataTable(string chartAreaName)
        {
            SetDataTable(chartAreaName, false);
        }

        private void SetDataTable(string chartAreaName, bool show)
        {
            ChartArea area = chart.ChartAreas[chartAreaName];
            if (area != null)
            {
                area.ShowDataTable = show;
                chart.Invalidate();
            }
        }
    }
}
