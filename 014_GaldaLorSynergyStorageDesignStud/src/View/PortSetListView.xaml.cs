/*
 * Backs the port set list screen; the class defines no state, and its one handler hands the
 * trees' selection to the view model.
 */
namespace GaldaLor.Synergy.StorageDesignStudio.Interface.View
{
    using System.Windows;
    using System.Windows.Controls;

    using GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel;

    using Telerik.Windows.Controls;
    using Telerik.Windows.Controls.GridView;

    /// <summary>
    /// Interaction logic for PortSetListView.xaml.
    /// </summary>
    public partial class PortSetListView : UserControl
    {
        public PortSetListView()
        {
            InitializeComponent();
        }

        // Either tree's selection is read-only, so it is handed over here; the view model opens the editor.
        private void Tree_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ((ViewModel.AccessControls.PortsetListViewModel)DataContext).SelectedItem = ((RadTreeView)sender).SelectedItem;
        }
    }
}
