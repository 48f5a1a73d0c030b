namespace GaldaLor.Synergy.StorageDesignStudio.Interface.View
{
    using System.Windows;
    using System.Windows.Controls;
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
    }
}
