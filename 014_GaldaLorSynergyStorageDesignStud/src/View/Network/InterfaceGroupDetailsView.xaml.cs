/*
 * Code-behind for a details user control that adds no behaviour; its constructor only loads the
 * XAML-defined layout.
 */
using System.Windows.Controls;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.View.Network
{
	/// <summary>
	/// Interaction logic for InterfaceGroupDetailsView.xaml
	/// </summary>
	public partial class InterfaceGroupDetailsView : UserControl
	{
		public InterfaceGroupDetailsView()
		{
          this.InitializeComponent();
		}
	}
}
