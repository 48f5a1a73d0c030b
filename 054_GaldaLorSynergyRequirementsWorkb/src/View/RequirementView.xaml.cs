namespace GaldaLor.Synergy.RequirementsWorkbench.Plugin.View
{
	using System.Windows;
	using System.Windows.Controls;

	/// <summary>
	///  Interaction logic for the requirement view.
	/// </summary>
	public partial class RequirementView : UserControl
	{
		/// <summary>
		/// Constructor for requirement view control.
		/// </summary>
		public RequirementView()
		{
			// Loads the markup from RequirementView.xaml; this view adds no other behaviour.
			this.InitializeComponent();
		}
	}
}
