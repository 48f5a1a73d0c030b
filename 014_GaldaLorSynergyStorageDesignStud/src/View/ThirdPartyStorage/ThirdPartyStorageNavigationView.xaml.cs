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
    } //end-class
}
