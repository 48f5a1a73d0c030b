using System.Windows;
using System.Windows.Controls;
using GaldaLor.Synergy.StorageWorkBench.ViewModel;
using Telerik.Windows;
using Telerik.Windows.Controls;

namespace GaldaLor.Synergy.StorageWorkBench.View
{
	/// <summary>
	/// A view that displays storage-specific (OS, Disks, Aggregates, etc) information
	/// </summary>
	public partial class StorageView : UserControl
	{
		public StorageView()
		{
			// Creates the child views, exposed as public fields and null until this call.
			InitializeComponent();
		}
	}
}
