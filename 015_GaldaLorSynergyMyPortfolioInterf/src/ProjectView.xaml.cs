using System.Windows.Controls;

namespace GaldaLor.Synergy.MyPortfolio.Interface
{
	/// <summary>
	/// Partial class for ProjectView.xaml
	/// </summary>
	public partial class ProjectView : UserControl
	{
		public ProjectView ()
		{
			// Until this runs, ProjectName, ScenarioListView and the other named fields are null.
			this.InitializeComponent ();
		}
	} // end class
} // end namespace
