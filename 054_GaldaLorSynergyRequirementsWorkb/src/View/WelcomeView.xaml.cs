namespace GaldaLor.Synergy.RequirementsWorkbench.Plugin.View
{
	using System.Windows;
	using System.Windows.Controls;

	/// <summary>
	/// Interaction logic for WelcomeView.xaml
	/// </summary>
	public partial class WelcomeView : UserControl
	{
		/// <summary>
		/// Constructor for the Welcome view.
		/// </summary>
		public WelcomeView()
		{
			// Creates cnvTextBlock from the markup; the field is null before this call.
			this.InitializeComponent();
		}
	}
}
