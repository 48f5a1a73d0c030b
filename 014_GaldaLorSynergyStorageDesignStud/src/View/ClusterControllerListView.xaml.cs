/*
 * Backs the cluster controller list screen; the constructor loads its XAML-defined layout, and
 * the tree's selection is handed to the view model.
 */
namespace GaldaLor.Synergy.StorageDesignStudio.Interface.View
{
    using System.Windows;
    using System.Windows.Controls;
    using GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.ClusterControllers;

    /// <summary>
    /// Interaction logic for ClusterControllerListView.xaml.
    /// </summary>
    public partial class ClusterControllerListView : UserControl
    {
        public ClusterControllerListView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The tree's selection is read-only in WPF, so each change is handed to the view model,
        /// which opens the matching editor.
        /// </summary>
        private void ClusterControllerTree_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            var viewModel = DataContext as ClusterControllerListViewModel;
            if (viewModel != null)
                viewModel.SelectedItem = e.NewValue;
        }
    }
}
