/*
 * Code-behind for a WPF user control; its content and bindings all come from the XAML it loads.
 */
using System.Windows.Controls;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.View
{
    /// <summary>
    /// Interaction logic for HostDetailsView.xaml
    /// </summary>
    public partial class HostDetailsView : UserControl
    {
        public HostDetailsView()
        {
            this.InitializeComponent();
        }
    }
}
