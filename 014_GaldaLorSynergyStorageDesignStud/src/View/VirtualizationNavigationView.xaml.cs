namespace GaldaLor.Synergy.StorageDesignStudio.Interface.View
{
    using System.Windows;
    using System.Windows.Controls;

    using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;

    /// <summary>
    /// Interaction logic for VirtualizationNavigationView.xaml
    /// </summary>
    public partial class VirtualizationNavigationView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the VirtualizationNavigationView class.
        /// </summary>
        public VirtualizationNavigationView()
        {
            // Builds the virtualization navigation controls; code that touches named elements must
            // come after this call.
            this.InitializeComponent();
        }
    } //end-class
}
