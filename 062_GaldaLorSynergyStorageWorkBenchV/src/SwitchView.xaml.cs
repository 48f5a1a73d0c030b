/*
 * Code-behind for a WPF user control; its constructor only loads the XAML content.
 */
using System.Windows.Controls;

namespace GaldaLor.Synergy.StorageWorkBench.View
{
	public partial class SwitchView : UserControl
	{
		public SwitchView()
		{
			InitializeComponent();
		}
	}
}
