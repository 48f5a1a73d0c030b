/*
 * WPF user control whose layout and bindings live in its XAML.
 */
#region Using Directives

using System.Windows.Controls;

#endregion

namespace GaldaLor.Synergy.MyPortfolio.Interface.View
{
	public partial class ScenarioSummaryView : UserControl
	{
		public ScenarioSummaryView ()
		{
			// Loads the XAML-defined elements; skipping this leaves no visible content.
			InitializeComponent ();
		}
	}
}
