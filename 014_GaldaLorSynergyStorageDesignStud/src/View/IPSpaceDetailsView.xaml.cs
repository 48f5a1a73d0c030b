namespace GaldaLor.Synergy.StorageDesignStudio.Interface.View
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for IPSpaceDetailsView.xaml
    /// </summary>
    public partial class IPSpaceDetailsView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the IPSpaceDetailsView class.
        /// </summary>
        public IPSpaceDetailsView()
        {
            // Loads the IP space details markup; all content and bindings come from the XAML.
            this.InitializeComponent();
        }
    }
}
