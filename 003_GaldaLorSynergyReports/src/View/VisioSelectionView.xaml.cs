/*
 * Code-behind for a WPF user control that only loads its XAML.
 */
using System.Windows.Controls;
namespace GaldaLor.Synergy.Reports.View
{
	public partial class VisioSelectionView : UserControl
	{
		public VisioSelectionView() { this.InitializeComponent(); }
	}
}
