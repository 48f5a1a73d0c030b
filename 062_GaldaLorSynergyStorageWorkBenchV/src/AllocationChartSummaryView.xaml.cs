using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace GaldaLor.Synergy.StorageWorkBench.View
{
    public partial class AllocationChartSummaryView : UserControl
    {
        /// <summary>
        /// Legend headers are set after InitializeComponent, once the named charts exist.
        /// </summary>
        public AllocationChartSummaryView()
        {
            InitializeComponent();

            // A single space rather than an empty header keeps the legend near the chart.
            DiskAllocationChart.DefaultView.ChartLegend.Header = " "; //moves legend closer to chart
            CapacityChart.DefaultView.ChartLegend.Header = " "; //moves legend closer to chart
            // Each chart's DataContext is its series, bound in the XAML.
            SummaryChart.ShowDataContext(DiskAllocationChart, () => new Telerik.Windows.Controls.Charting.PieSeriesDefinition());
            SummaryChart.ShowDataContext(CapacityChart, () => new Telerik.Windows.Controls.Charting.BarSeriesDefinition());
        }
    }
}
