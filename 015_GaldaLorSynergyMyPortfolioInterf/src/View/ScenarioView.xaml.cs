using System.Windows.Controls;

namespace GaldaLor.Synergy.MyPortfolio.Interface.View
{
	/// <summary>
	/// Interaction logic for ScenarioView.xaml
	/// </summary>
	public partial class ScenarioView : UserControl
	{
		public ScenarioView()
		{
			// Loads the XAML. Renaming this class means updating x:Class to match.
			InitializeComponent();
		}
	} // end class
} // end namespace
