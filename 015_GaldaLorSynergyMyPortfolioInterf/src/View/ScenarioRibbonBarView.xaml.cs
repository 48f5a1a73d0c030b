/*
 * WPF user control with no logic beyond loading its XAML markup.
 */
#region Using Directives

using System.Windows.Controls;

#endregion

namespace GaldaLor.Synergy.MyPortfolio.Interface.View
{
	public partial class ScenarioRibbonBarView : UserControl
	{
		public ScenarioRibbonBarView ()
		{
			// Creates the elements declared in the XAML before the control is shown.
			InitializeComponent ();
		}
	}
}
