/*
 * Code-behind for a WPF user control whose constructor does nothing but build the XAML-defined
 * content.
 */
using System.Windows.Controls;
using System.Windows.Threading;
using GaldaLor.Synergy.StorageWorkBench.ViewModel;
using Telerik.Windows.Controls;

namespace GaldaLor.Synergy.StorageWorkBench.View
{
	public partial class SwitchDetailView : UserControl
	{
		public SwitchDetailView()
		{
			InitializeComponent();
		}
	}
}
