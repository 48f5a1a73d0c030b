using System.Windows;
using System.Windows.Controls;
using GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.View
{
    /// <summary>
    /// Interaction logic for StackSubNavigatorView.xaml
    /// </summary>
    public partial class StackSubNavigatorView : UserControl
    {
        public StackSubNavigatorView()
        {
            // StackDevices is public through x:FieldModifier, so code outside this view can reach
            // the tree.
            InitializeComponent();
        }

        /// <summary>
        /// The tree's selection is read-only in WPF, so the selected stack or shelf is handed to the
        /// view model here.
        /// </summary>
        private void StackDevices_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            ((StackSubNavigator)DataContext).SelectedItem = e.NewValue;
        }
    }
}
