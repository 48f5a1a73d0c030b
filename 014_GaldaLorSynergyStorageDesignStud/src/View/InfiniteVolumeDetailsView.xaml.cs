/*
 * Code-behind for a WPF user control that, each time its data context becomes an
 * InfiniteVolumeDetailsViewModel, selects the first tab of its Telerik tab control, so a newly
 * shown volume starts on that tab.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.StorageContainers;
namespace GaldaLor.Synergy.StorageDesignStudio.Interface.View
{
    /// <summary>
    /// Interaction logic for InfiniteVolumeDetailsView.xaml
    /// </summary>
    public partial class InfiniteVolumeDetailsView : UserControl
    {
        public InfiniteVolumeDetailsView()
        {
            this.DataContextChanged += this.VolumeDetailsViewModelChanged;
            this.InitializeComponent();
        }

        private void VolumeDetailsViewModelChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            InfiniteVolumeDetailsViewModel dataContext = this.DataContext as InfiniteVolumeDetailsViewModel;
            // Any other data context, including null, leaves the selected tab as it is.
            if (dataContext != null)
            {
                // Set the volumeEditor tabs so that they always open first to the Volume tab
                RadTabControl volumeTabs = (RadTabControl)this.FindName("VolumeSettingsTabControl");
                volumeTabs.SelectedIndex = 0;
            }
        }
    }
}
