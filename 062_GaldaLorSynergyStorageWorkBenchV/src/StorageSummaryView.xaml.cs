using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace GaldaLor.Synergy.StorageWorkBench.View
{
	/// <summary>
	/// Shows the storage consumption summary as two charts
	/// </summary>
	public partial class StorageSummaryView : UserControl
	{
		public StorageSummaryView()
		{
			// InitializeComponent must run first: DiskAllocationChart and CapacityChart stay null
			// until it creates them.
			InitializeComponent();
			// Needed so the chart doesn't mess up the layout
			( DiskAllocationChart.DefaultView.ChartLegend as System.Windows.Controls.HeaderedItemsControl ).Header = " ";
			( CapacityChart.DefaultView.ChartLegend as System.Windows.Controls.HeaderedItemsControl ).Header = " ";
			// Each chart's DataContext is its series, bound in the XAML.
			SummaryChart.ShowDataContext(DiskAllocationChart, () => new Telerik.Windows.Controls.Charting.PieSeriesDefinition());
			SummaryChart.ShowDataContext(CapacityChart, () => new Telerik.Windows.Controls.Charting.BarSeriesDefinition());
		}
	}
}
