/*
 * Code-behind for a WPF user control that does nothing beyond loading the content declared in its
 * XAML.
 */
using System.Windows.Controls;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.View
{
    /// <summary>
    /// Interaction logic for HostsNavigationView.xaml
    /// </summary>
    public partial class HostsNavigationView : UserControl
    {
        public HostsNavigationView()
        {
            this.InitializeComponent();
        }
    }
}
