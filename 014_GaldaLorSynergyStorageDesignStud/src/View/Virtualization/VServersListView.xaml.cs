using System.Windows;
using System.Windows.Controls;
using GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Virtualization;
using System.Windows.Media.Animation;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.View.Virtualization
{
    public partial class VServersListView : UserControl
    {
        /// <summary>
        /// Only builds the XAML tree; the public Vservers tree view is filled from outside.
        /// </summary>
        public VServersListView() {
            InitializeComponent();
        }

        /// <summary>
        /// The tree's selection goes to the view model, which opens the selected item's editor.
        /// </summary>
        private void Vservers_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            ((VServersListViewModel)DataContext).SelectedItem = e.NewValue;
        }
    }
}
