/*
 * Code-behind with no logic of its own; the constructor only calls InitializeComponent to build
 * the XAML content.
 */
using System.Windows.Controls;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.View.Network
{
	/// <summary>
	/// Interaction logic for HostAdapterDetailsView.xaml
	/// </summary>
	public partial class HostAdapterDetailsView : UserControl
	{
		public HostAdapterDetailsView()
		{
          this.InitializeComponent();
		}
	}
}
