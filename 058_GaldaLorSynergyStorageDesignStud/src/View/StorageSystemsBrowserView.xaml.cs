using System.Windows;
using System.Windows.Controls;

namespace GaldaLor.Synergy.StorageDesignStudio.UILibrary.View
{
    /// <summary>
    /// Interaction logic for StorageSystemsBrowserView.xaml
    /// </summary>
    public partial class StorageSystemsBrowserView : UserControl
    {
        public StorageSystemsBrowserView()
        {
            // InitializeComponent must run first; the view's XAML content only exists after this
            // call.
            InitializeComponent();
        }

        // The tree's selection is read-only, so it is handed to the view model, which enables OK.
        private void StorageTree_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ((ViewModel.StorageSystemsBrowserViewModel)DataContext).SelectedItem = ((Telerik.Windows.Controls.RadTreeView)sender).SelectedItem;
        }
    }
}
