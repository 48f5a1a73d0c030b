namespace GaldaLor.Synergy.StorageDesignStudio.Interface.View.Virtualization
{
    using System.Windows;
    using System.Windows.Controls;

    using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;

    /// <summary>
    /// Interaction logic for MappedStorageToVFilerNavigationView.xaml
    /// </summary>
    public partial class MappedStorageToVFilerNavigationView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the MappedStorageToVFilerNavigationView class.
        /// </summary>
        public MappedStorageToVFilerNavigationView()
        {
            // Builds the mapped storage navigation controls from markup; named elements are
            // available only after this call.
            this.InitializeComponent();
        }
    }
}
