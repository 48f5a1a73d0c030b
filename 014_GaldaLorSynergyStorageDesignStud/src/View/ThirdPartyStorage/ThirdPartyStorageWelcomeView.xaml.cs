namespace GaldaLor.Synergy.StorageDesignStudio.Interface.View.ThirdPartyStorage
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for ThirdPartyStorageWelcomeView.xaml
    /// </summary>
    public partial class ThirdPartyStorageWelcomeView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the ThirdPartyStorageWelcomeView class.
        /// </summary>
        public ThirdPartyStorageWelcomeView()
        {
            // Loads the welcome screen markup; the view has no other setup than this call.
            this.InitializeComponent();
        }
    } //end-class
}
