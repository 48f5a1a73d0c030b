/*
 * Code-behind for a details user control with no handlers; its constructor only builds the
 * XAML-defined layout.
 */
using System.Windows.Controls;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.View.Network
{
	/// <summary>
	/// Interaction logic for EthernetPortDetailsView.xaml
	/// </summary>
	public partial class EthernetPortDetailsView : UserControl
	{
		public EthernetPortDetailsView()
		{
          this.InitializeComponent();
		}
	}
}
