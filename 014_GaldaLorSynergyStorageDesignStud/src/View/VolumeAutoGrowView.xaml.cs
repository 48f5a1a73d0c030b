namespace GaldaLor.Synergy.StorageDesignStudio.Interface.View
{
    using System.Windows.Controls;
    using GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.StorageContainers;
    using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;
    using Telerik.Windows.Controls;

    /// <summary>
    /// This is the view for the auto grow component of volume details.
    /// </summary>
    public partial class VolumeAutoGrowView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the VolumeAutoGrowView class.
        /// </summary>
        public VolumeAutoGrowView()
        {
            // Builds the auto-grow settings controls from markup; named elements are available
            // only once this call returns.
            this.InitializeComponent();
        }
    } //end-class
}
