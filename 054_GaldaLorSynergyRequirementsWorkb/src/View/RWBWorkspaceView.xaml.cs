namespace GaldaLor.Synergy.RequirementsWorkbench.Plugin.View
{
	using System.Windows.Controls;

	/// <summary>
	/// Interaction logic for RWBWorkspaceView.xaml
	/// </summary>
	public partial class RWBWorkspaceView : UserControl
	{
		/// <summary>
		/// Constructor for the RWB workspace view.
		/// </summary>
		public RWBWorkspaceView()
		{
			// Loads RWBWorkspaceView.xaml; this view has no other code-behind.
			this.InitializeComponent();
		}
	}
}
