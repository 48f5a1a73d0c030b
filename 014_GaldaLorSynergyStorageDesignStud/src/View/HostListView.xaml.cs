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

        /// <summary>
        /// The tree's selection is read-only, so it is handed to the view model, which opens the editor.
        /// </summary>
        private void HostsTree_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ((ViewModel.Hosts.HostListViewModel)DataContext).SelectedItem = ((Telerik.Windows.Controls.RadTreeView)sender).SelectedItem;
        }
    }
}
