using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.View
{
    /// <summary>
    /// Interaction logic for StorageSystemDetailsView.xaml
    /// </summary>
    public partial class StorageSystemDetailsView : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="StorageSystemDetailsView"/> class.
        /// </summary>
        public StorageSystemDetailsView()
        {
            InitializeComponent();
        }

        private void PCICardTab_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // A disabled tab should not stay selected, so selection falls back to onboard ports.
            if (!PCICardTab.IsEnabled && PCICardTab.IsSelected)
            {
                OnboardPortTab.IsSelected = true;
            }
        }

        private void LicensesTab_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (IsTabVisible(LicensesTab))
            {
                SelectDefaultTab();
            }
        }

        private void FMCSwitchTab_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (IsTabVisible(FMCSwitchTab))
            {
                SelectDefaultTab();
            }
        }

        /// <summary>
        /// True when the tab is no longer Visible yet still selected, the case where callers must
        /// move the selection.
        /// </summary>
        private static bool IsTabVisible(RadTabItem tab)
        {
            return tab.Visibility != Visibility.Visible && tab.IsSelected;
        }

        private void SelectDefaultTab()
        {
            // PCI cards are preferred while that tab is enabled; otherwise onboard ports.
            SystemTabControl.SelectedItem = PCICardTab.IsEnabled ? PCICardTab : OnboardPortTab;
        }

        private void FMCSwitchCablingTab_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (IsTabVisible(FMCSwitchCablingTab))
            {
                SelectDefaultTab();
            }
        }
    }
}
