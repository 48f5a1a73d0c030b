namespace GaldaLor.Synergy.StorageDesignStudio.Interface.View.Virtualization
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for MappedStorageToVFilerWelcomeView.xaml
    /// </summary>
    public partial class MappedStorageToVFilerWelcomeView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the MappedStorageToVFilerWelcomeView class.
        /// </summary>
        public MappedStorageToVFilerWelcomeView()
        {
            // Loads the markup for the mapped storage welcome screen; no further setup follows.
            this.InitializeComponent();
        }
    }
}
