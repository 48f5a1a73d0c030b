namespace GaldaLor.Synergy.StorageDesignStudio.Interface.View.ThirdPartyStorage
{
    using System.Windows;
    using System.Windows.Controls;

    using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;

    /// <summary>
    /// Interaction logic for ThirdPartyStorageNavigationView.xaml
    /// </summary>
    public partial class ThirdPartyStorageNavigationView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the ThirdPartyStorageNavigationView class.
        /// </summary>
        public ThirdPartyStorageNavigationView()
        {
            // Creates the navigation controls from the markup; nothing in this class may use named
            // elements before this.
            this.InitializeComponent();
        }

        /// <summary>
        /// The tree's selection is read-only, so it is handed to the view model, which opens the editor.
        /// </summary>
        private void ArraysTree_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ((ViewModel.ThirdPartyStorage.ThirdPartyStorageNavigationViewModel)DataContext).SelectedItem = ((Telerik.Windows.Controls.RadTreeView)sender).SelectedItem;
        }
    } //end-class
}
