/*
 * Holds no logic; constructing it loads the markup that defines this user control.
 */
using System.Windows.Controls;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.View
{
    public partial class ClusterControllerWelcomeView : UserControl
    {
        public ClusterControllerWelcomeView()
        {
            InitializeComponent();
        }
    }
}
