namespace GaldaLor.Synergy.StorageDesignStudio.Interface.View
{
    using System.Windows.Controls;
    using GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.StorageContainers;
    using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;
    using Telerik.Windows.Controls;

    /// <summary>
    /// This is the view for the storage container volumes.
    /// </summary>
    public partial class VolumeDetailsView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the VolumeDetailsView class.
        /// </summary>
        public VolumeDetailsView()
        {
            // Subscribed before the markup loads, so a DataContext set while the markup is built
            // also runs the checks.
            this.DataContextChanged += this.VolumeDetailsViewModelChanged;
            this.InitializeComponent();
        }

        /// <summary>
        /// Check if snaplock tab can be set for volume
        /// </summary>
        private void CheckIfSnapLockTabAllowed()
        {
            VolumeDetailsViewModel viewModel = this.DataContext as VolumeDetailsViewModel;
            if (viewModel != null)
            {
                // The markup must define an element named VolumeSettingsTabControl, or the cast
                // yields null and the next line throws.
                RadTabControl volumeSettingsTabControl = (RadTabControl)this.FindName("VolumeSettingsTabControl");
                // In C mode, tab index 5 is not kept selected and the first tab is shown instead;
                // reordering tabs in markup changes which tab this catches.
                if (viewModel.IsCMode && volumeSettingsTabControl.SelectedIndex == 5)
                {
                    volumeSettingsTabControl.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// Applies the automatic sizing mode when the automatic option is selected.
        /// </summary>
        private void CheckSizingEditor()
        {
            VolumeDetailsViewModel viewModel = this.DataContext as VolumeDetailsViewModel;

            if (viewModel == null)
            {
                return;
            }

            RadioButton rbAuto = (RadioButton)this.FindName("radioAuto");
            // IsChecked is nullable; an indeterminate state counts as not checked.
            if (rbAuto.IsChecked == true)
            {
                viewModel.SetAutomaticalMode.Execute(null);
            }
        }

        /// <summary>
        /// Handles the change event of view models.
        /// </summary>
        /// <param name="sender">The event initiator.</param>
        /// <param name="e">The event argument.</param>
        private void VolumeDetailsViewModelChanged(object sender, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            // Runs on every DataContext change; a context that is not a VolumeDetailsViewModel
            // makes both checks do nothing.
            this.CheckIfSnapLockTabAllowed();
            this.CheckSizingEditor();
        }

        /// <summary>
        /// The junction tree's selection is read-only in WPF, so the selected path is handed to the
        /// junction path view model here, which gives it to the volume.
        /// </summary>
        private void JunctionPaths_SelectedItemChanged(object sender, System.Windows.RoutedPropertyChangedEventArgs<object> e)
        {
            ((VolumeJunctionPathViewModel)((System.Windows.FrameworkElement)sender).DataContext).SelectedItem = e.NewValue;
        }
    } //// End of class
}
