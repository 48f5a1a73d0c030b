namespace GaldaLor.Synergy.RequirementsWorkbench.Plugin.View
{
	using System.Windows;
	using System.Windows.Controls;

	/// <summary>
	/// Interaction logic for RWBApplicationDetailsView.xaml
	/// </summary>
	public partial class RWBApplicationDetailsView : UserControl
	{
		/// <summary>
		/// Constructor for the RWB application details view.
		/// </summary>
		public RWBApplicationDetailsView()
		{
			// Loads RWBApplicationDetailsView.xaml; must run before anything touches elements
			// declared in the markup.
			this.InitializeComponent();
		}
	}
}
