/*
 * Code-behind for the network navigation view; it only loads its XAML layout.
 */
using System.Windows.Controls;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.View
{
    /// <summary>
    /// Interaction logic for NetworkNavigationView.xaml
    /// </summary>
    public partial class NetworkNavigationView : UserControl
    {
        public NetworkNavigationView()
        {
            InitializeComponent();
        }
    }
}
