namespace GaldaLor.Synergy.RequirementsWorkbench.Plugin.View
{
	using System.Windows;
	using System.Windows.Controls;

	/// <summary>
	/// Interaction logic for RWBApplicationListView.xaml
	/// </summary>
	public partial class RWBApplicationListView : UserControl
	{
		/// <summary>
		/// Constructor for the RWB application list view.
		/// </summary>
		public RWBApplicationListView()
		{
			this.InitializeComponent();
		}

		private void Button_Click(object sender, RoutedEventArgs e)
		{
			// Opened on left click; the target is set first so the menu anchors to this control.
			this.ctxAddApplication.PlacementTarget = this;
			this.ctxAddApplication.IsOpen = true;
		}
	}
}
