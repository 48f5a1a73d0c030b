namespace GaldaLor.Synergy.StorageDesignStudio.Interface.View
{
    using System.Windows;
    using System.Windows.Controls;

    using GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel;
    using GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.StorageContainers;
    using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;

    /// <summary>
    /// This is the view for the auto size component of volume details.
    /// </summary>
    public partial class VolumeAutoSizingView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the VolumeAutoSizingView class.
        /// </summary>
        public VolumeAutoSizingView()
        {
            // Loads the auto-size settings markup; the view adds no logic, so all behaviour lives
            // in the XAML and bindings.
            this.InitializeComponent();
        }
    } //end-class
}
