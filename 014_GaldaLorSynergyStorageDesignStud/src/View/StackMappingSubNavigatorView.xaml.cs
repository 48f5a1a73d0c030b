using System.Windows;
using System.Windows.Controls;
using GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves;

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

        /// <summary>
        /// The tree's selection is read-only in WPF, so the selected system, stack, module or port is
        /// handed to the view model here.
        /// </summary>
        private void StackMapping_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            ((ShelfMappingListViewModel)DataContext).SelectedItem = e.NewValue;
        }
    }
}
