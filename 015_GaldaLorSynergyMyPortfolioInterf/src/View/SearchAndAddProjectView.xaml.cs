using System.Windows.Controls;

namespace GaldaLor.Synergy.MyPortfolio.Interface.View
{
	/// <summary>
	/// Interaction logic for SearchAndAddProjectView.xaml
	/// </summary>
	public partial class SearchAndAddProjectView : UserControl
	{
		public SearchAndAddProjectView()
		{
			// SearchText is null until this runs, so read it only afterwards.
			InitializeComponent();
		}
	}
}
