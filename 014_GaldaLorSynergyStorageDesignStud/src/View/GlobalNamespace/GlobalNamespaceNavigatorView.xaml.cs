using System.Windows.Controls;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.View.GlobalNamespace
{
    /// <summary>
    /// Interaction logic for GlobalNamespaceNavigatorView.xaml
    /// </summary>
    public partial class GlobalNamespaceNavigatorView : UserControl
    {
        /// <summary>
        /// InitializeComponent must run first; it creates every element declared in the XAML.
        /// </summary>
        public GlobalNamespaceNavigatorView()
        {
            InitializeComponent();
        }
    }
}
