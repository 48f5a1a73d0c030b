using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.View.Network
{
    /// <summary>
    /// Interaction logic for HostNetworkAdapters.xaml
    /// </summary>
    public partial class HostNetworkAdapters : UserControl
    {
        /// <summary>
        /// InitializeComponent builds the control from XAML; named elements are unavailable before
        /// it runs.
        /// </summary>
        public HostNetworkAdapters()
        {
            InitializeComponent();
        }
    }
}
