using System.Windows.Controls;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.View
{
    /// <summary>
    /// Interaction logic for HostListView.xaml
    /// </summary>
    public partial class HostListView : UserControl
    {
        /// <summary>
        /// Builds the element tree declared in the matching XAML file.
        /// </summary>
        public HostListView()
        {
            this.InitializeComponent();
        }
    }
}
