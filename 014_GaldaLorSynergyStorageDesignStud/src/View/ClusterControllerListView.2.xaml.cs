/*
 * Code-behind for a WPF user control; the constructor only loads its XAML.
 */
using System.Windows.Controls;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.View
{
    public partial class ClusterControllerListView : UserControl
    {
        public ClusterControllerListView()
        {
            InitializeComponent();
        }
    }
}
