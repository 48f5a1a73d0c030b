/*
 * Backs the cluster controller list screen; the constructor loads its XAML-defined layout and
 * nothing else.
 */
namespace GaldaLor.Synergy.StorageDesignStudio.Interface.View
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for ClusterControllerListView.xaml.
    /// </summary>
    public partial class ClusterControllerListView : UserControl
    {
        public ClusterControllerListView()
        {
            InitializeComponent();
        }
    }
}
