namespace GaldaLor.Synergy.StorageDesignStudio.Interface.View
{
    using System.Windows;
    using System.Windows.Controls;
    using GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Virtualization;
    using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;

    /// <summary>
    /// Interaction logic for VFilersNavigationView.xaml
    /// </summary>
    public partial class VFilersNavigationView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the VFilersNavigationView class.
        /// </summary>
        public VFilersNavigationView()
        {
            // Loads the filer navigation markup; named elements exist only once this call has run.
            this.InitializeComponent();
        }

        /// <summary>
        /// The tree's selection goes to the view model, which opens the selected item's editor.
        /// </summary>
        private void VFilers_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            ((VFilersNavigationViewModel)DataContext).SelectedItem = e.NewValue;
        }
    }
}
