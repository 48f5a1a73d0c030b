/*
 * Code-behind for a welcome screen user control; it holds no logic beyond loading its XAML-defined
 * content.
 */
using System.Windows.Controls;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.View.Network
{
    /// <summary>
    /// Interaction logic for ControllerPortsWelcomeView.xaml
    /// </summary>
    public partial class ControllerPortsWelcomeView : UserControl
	{
		public ControllerPortsWelcomeView()
		{
          this.InitializeComponent();
		}
	}
}
