using System.Windows.Controls;

namespace GaldaLor.Synergy.StorageWorkBench.View
{
	/// <summary>
	/// The workspace's result summary row (SWBWorkspaceView.ResultSummaryView).
	/// </summary>
	public partial class ResultSummaryView : UserControl
	{
		public ResultSummaryView()
		{
			InitializeComponent();
		}
	}
}
