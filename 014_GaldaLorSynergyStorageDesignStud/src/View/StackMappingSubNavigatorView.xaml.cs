using System.Windows.Controls;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.View
{
    /// <summary>
    /// Interaction logic for StackMappingSubNavigatorView.xaml
    /// </summary>
    public partial class StackMappingSubNavigatorView : UserControl
    {
        /// <summary>
        /// InitializeComponent loads the XAML markup; bindings and named elements work only
        /// afterward.
        /// </summary>
        public StackMappingSubNavigatorView()
        {
            InitializeComponent();
        }
    }
}
