/*
 * Switches between two overlaid result panels by z-index as the selected tab changes, and carries
 * the summary view model for binding.
 */
using GaldaLor.Synergy.QuickPlatformSelector.Util;

namespace GaldaLor.Synergy.QuickPlatformSelector.ViewModel
{
	public class ResultsViewModel : PropertyNotifier
	{
		private int selectedTabIndex;
		private int summaryZIndex = 99;
		private int dummyZIndex = -99;

		public ResultsSummaryViewModel ResultsSummaryVM { get; set; }

		public int SelectedTabIndex
		{
			get
			{
				return selectedTabIndex;
			}
			set
			{
				// Tab 0 lifts the summary panel to 99 and tab 1 lifts the other panel. Any other
				// tab leaves both at -99. The initial field values match tab 0.
				SetProperty(ref selectedTabIndex, value, "SelectedTabIndex");
				SummaryZIndex = SelectedTabIndex == 0 ? 99 : -99;
				DummyZIndex = SelectedTabIndex == 1 ? 99 : -99;
			}
		}

		public int SummaryZIndex
		{
			get { return summaryZIndex; }
			set
			{
				SetProperty(ref summaryZIndex, value, "SummaryZIndex");
			}
		}

		public int DummyZIndex
		{
			get { return dummyZIndex; }
			set { SetProperty(ref dummyZIndex, value, "DummyZIndex"); }
		}
	}
}
