/*
 * Code-behind for a WPF user control that adds no behaviour beyond its markup.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Data;
using GaldaLor.Synergy.StorageWorkBench.ViewModel;

namespace GaldaLor.Synergy.StorageWorkBench.View
{
	public partial class SWBWorkspaceView : UserControl
	{
		public SWBWorkspaceView()
		{
			InitializeComponent();
		}
	}
}
