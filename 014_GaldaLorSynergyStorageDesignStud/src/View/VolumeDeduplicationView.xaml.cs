namespace GaldaLor.Synergy.StorageDesignStudio.Interface.View
{
    using System.Windows.Controls;
    using GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.StorageContainers;
    using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;
    using Telerik.Windows.Controls;

    /// <summary>
    /// This is the view for the deduplication component of volume settings.
    /// </summary>
    public partial class VolumeDeduplicationView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the VolumeDeduplicationView class.
        /// </summary>
        public VolumeDeduplicationView()
        {
            // Builds the deduplication settings controls from markup; named elements exist only
            // once this call has returned.
            this.InitializeComponent();
        }
    } //end-class
}
