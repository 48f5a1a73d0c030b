/*
 * Backs the cluster controller welcome screen and only loads its markup-defined content.
 */
namespace GaldaLor.Synergy.StorageDesignStudio.Interface.View
{
    using System.Windows.Controls;

    public partial class ClusterControllerWelcomeView : UserControl
    {
        public ClusterControllerWelcomeView()
        {
            InitializeComponent();
        }
    }
}
