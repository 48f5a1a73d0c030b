/*
 * Code-behind for a WPF user control; the constructor only loads its markup.
 */
using System.Windows.Controls;

namespace GaldaLor.Synergy.StorageWorkBench.View
{
	public partial class ShelfSummaryView : UserControl
	{
		public ShelfSummaryView()
		{
			InitializeComponent();
		}
	}
}
