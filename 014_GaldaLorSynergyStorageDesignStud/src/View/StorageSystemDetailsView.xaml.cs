/*
 * Code-behind for the storage system editor that feeds each tab its own view model and keeps tab
 * selection valid. On a data context change it disposes each tab's previous local view model and
 * builds new ones from the system view model. Tab handlers move the selection off a tab that
 * becomes disabled or hidden while it is selected.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.ClusterControllers;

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

        /// <summary>
        /// The editor's view is cached and reused for each system, so the tabs get view models
        /// made for the new system each time the editor changes; the ones they had are disposed.
        /// </summary>
        private void StorageSystemDetailsView_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Any other new context, including null when detached, returns early and leaves the
            // tabs' current view models in place.
            var viewModel = e.NewValue as StorageSystemDetailsViewModel;
            if (viewModel == null)
                return;

            FrameworkElement[] tabs = { PCICardsView, OnboardPortView, LicensesTabControl, FMCSwitchPanel, FMCSwitchCablingPanel, OptionsView, CabinetPositionView };
            foreach (var tab in tabs)
            {
                // ReadLocalValue returns only a locally set context, not an inherited one; an
                // unset value is not IDisposable, so it is skipped.
                var old = tab.ReadLocalValue(DataContextProperty) as IDisposable;
                if (old != null)
                    old.Dispose();
            }

            // Old models are disposed before the new ones are assigned, so no tab keeps a disposed
            // context.
            PCICardsView.DataContext = viewModel.MakeControllerPCICardsViewModel();
            OnboardPortView.DataContext = viewModel.MakeControllerOnboardPortViewModel();
            LicensesTabControl.DataContext = viewModel.MakeControllerLicensesViewModel();
            FMCSwitchPanel.DataContext = viewModel.MakeFMCSwitchViewModel();
            FMCSwitchCablingPanel.DataContext = viewModel.MakeFMCSwitchPortMappingViewModel();
            OptionsView.DataContext = viewModel.MakeControllerOptionsViewModel();
            CabinetPositionView.DataContext = viewModel.MakeControllerCabinetPositionViewModel();
        }

        private void PCICardTab_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Runs on both enabling and disabling, but acts only when a selected tab has just been
            // disabled.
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

        private static bool IsTabVisible(RadTabItem tab)
        {
            // True only when the tab is Hidden or Collapsed and still selected; the callers then
            // move the selection away.
            return tab.Visibility != Visibility.Visible && tab.IsSelected;
        }

        private void SelectDefaultTab()
        {
            // The PCI card tab is preferred and the onboard port tab is the fallback when it is
            // disabled.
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
