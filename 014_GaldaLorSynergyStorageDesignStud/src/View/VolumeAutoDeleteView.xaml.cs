namespace GaldaLor.Synergy.StorageDesignStudio.Interface.View
{
    using System.Windows.Controls;
    using GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.StorageContainers;
    using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;
    using Telerik.Windows.Controls;

    /// <summary>
    /// This is the view for the auto delete component of volume details.
    /// </summary>
    public partial class VolumeAutoDeleteView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the VolumeAutoDeleteView class.
        /// </summary>
        public VolumeAutoDeleteView()
        {
            // Loads the auto-delete settings markup; the controls and their bindings are declared
            // there, not here.
            this.InitializeComponent();
        }
    }
}
