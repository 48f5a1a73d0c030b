using System.Windows.Controls;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.View.Network
{
    /// <summary>
    /// Interaction logic for ControllerPortsNavigationView.xaml
    /// </summary>
    public partial class ControllerPortsNavigationView : UserControl
    {
        /// <summary>
        /// InitializeComponent creates the XAML elements; nothing declared in markup exists before
        /// it runs.
        /// </summary>
        public ControllerPortsNavigationView()
        {
            InitializeComponent();
        }
    }
}
