/*
 * Code-behind for a navigation user control with no handlers; construction only loads the layout
 * defined in XAML.
 */
using System.Windows.Controls;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.View.Network
{
	/// <summary>
	/// Interaction logic for INetworkMappingNavigationView.xaml
	/// </summary>
	public partial class INetworkMappingNavigationView : UserControl
	{
		public INetworkMappingNavigationView()
		{
          this.InitializeComponent();
		}
	}
}
