/*
 * WPF user control whose content comes entirely from its XAML markup.
 */
#region Using Directives

using System.Windows.Controls;

#endregion

namespace GaldaLor.Synergy.MyPortfolio.Interface.View
{
	public partial class ProjectSummaryView : UserControl
	{
		public ProjectSummaryView ()
		{
			// Builds the child elements from the XAML; without it the control stays empty.
			InitializeComponent ();
		}
	}
}
