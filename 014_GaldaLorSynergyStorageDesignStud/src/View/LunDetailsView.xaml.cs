using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Telerik.Windows.Controls;
using GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.StorageContainers;
using Lun = GaldaLor.Synergy.Model.Things.Lun;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.View
{
    /// <summary>
    /// Interaction logic for LunDetailsView.xaml
    /// </summary>
    public partial class LunDetailsView : UserControl
    {
        public LunDetailsView()
        {
            this.DataContextChanged += this.LunDetailsViewModelChanged;
            this.InitializeComponent();
        }

        /// <summary>
        /// A new controller makes the chosen volume stale, so the volume selection is cleared.
        /// </summary>
        private void SelectedController_SourceUpdated(object sender, System.Windows.Data.DataTransferEventArgs e)
        {
            SelectedVol.SelectedItem = null;
        }

        /// <summary>
        /// Likewise a new volume clears the qtree selection, keeping controller, volume and qtree
        /// consistent.
        /// </summary>
        private void SelectedVol_SourceUpdated(object sender, System.Windows.Data.DataTransferEventArgs e)
        {
            SelectedQtree.SelectedItem = null;
        }

        /// <summary>
        /// The Mapping tab is not offered for SingleFsxMapped LUNs. If it is showing, the
        /// VolumeAndLun tab is selected instead.
        /// </summary>
        private void CheckIfLunMappingStyleAllowsMappingTab()
        {
            LunDetailsViewModel dataContext = this.DataContext as LunDetailsViewModel;
            if (dataContext != null)
            {
                RadTabControl tabControl = (RadTabControl)this.FindName("RadTabControl");
                // Tab indexes come from the LunEditorTabs enum, so its order must match the tab
                // order in the XAML.
                // Model.Things' LunMappingStyle has no SingleFsxMapped style; a LUN holding a single file system is the SnapDrive for UNIX style.
                if (dataContext.Lun.MappingStyle == Lun.LunMappingStyle.SNAPDRIVE_FOR_UNIX && tabControl.SelectedIndex == (int)LunDetailsViewModel.LunEditorTabs.Mapping)
                {
                    tabControl.SelectedIndex = (int)LunDetailsViewModel.LunEditorTabs.VolumeAndLun;
                }
            }
        }

        /// <summary>
        /// Re-checks on a new view model, which may hold a LUN with a different mapping style.
        /// </summary>
        private void LunDetailsViewModelChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            CheckIfLunMappingStyleAllowsMappingTab();
        }

        /// <summary>
        /// Re-checks when this radio button is checked, since that can change the LUN mapping
        /// style.
        /// </summary>
        private void RadioSnapDriveForWindows_Checked(object sender, RoutedEventArgs e)
        {
            CheckIfLunMappingStyleAllowsMappingTab();
        }
    }
}
