/*
 * Supports the NFS export list screen; the class defines no state of its own, so what it shows
 * comes from the markup its constructor loads, and its one handler hands the trees' selection to
 * the view model.
 */
namespace GaldaLor.Synergy.StorageDesignStudio.Interface.View
{
    using System.Windows;
    using System.Windows.Controls;

    using Common.ViewModel;

    using Telerik.Windows.Controls;
    using Telerik.Windows.Controls.GridView;
    using Telerik.Windows.Data;

    /// <summary>
    /// Interaction logic for NFSExportsListView.xaml.
    /// </summary>
    public partial class NFSExportsListView : UserControl
    {
        public NFSExportsListView()
        {
            InitializeComponent();
        }

        // Either tree's selection is read-only, so it is handed over here; the view model opens the editor.
        private void Tree_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ((ViewModel.AccessControls.NFSExportsListViewModel)DataContext).SelectedItem = ((RadTreeView)sender).SelectedItem;
        }
    }
}
