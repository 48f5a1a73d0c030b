/*
 * StorageContainersView: the code creates this view, whose original source lacks both its markup and its
 * code-behind; this is its plainest working form: the containers trees bound to the view model.
 */
using System.Windows;
using System.Windows.Controls;
using GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.StorageContainers;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.View
{
    public partial class StorageContainersView : UserControl
    {
        public StorageContainersView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The tree's selection is read-only in WPF, so the selected container is handed to the view
        /// model here, which opens its editor.
        /// </summary>
        private void Containers_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            ((StorageContainersViewModel)DataContext).SelectedItem = e.NewValue;
        }
    }
}
