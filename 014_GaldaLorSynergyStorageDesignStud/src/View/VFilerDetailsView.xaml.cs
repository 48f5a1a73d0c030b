namespace GaldaLor.Synergy.StorageDesignStudio.Interface.View
{
    using System.Windows.Controls;

    using GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel;
    using GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Virtualization;
    using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;

    /// <summary>
    /// Interaction logic for VFilerDetailsView.xaml
    /// </summary>
    public partial class VFilerDetailsView : UserControl
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the VFilerDetailsView class.
        /// </summary>
        public VFilerDetailsView()
        {
            // Builds the virtual filer details controls from markup; any handler using named
            // elements must run after this call.
            this.InitializeComponent();
        }
        #endregion Constructor
    }
}
