/*
 * Backs the controller licence screen by building one editor view model per known licence key and
 * exposing two commands to the view. Delete clears one licence in place and keeps its row. The
 * loaded command receives the view element, looks up its grid by name and resizes the columns so
 * the licence key column takes the spare width.
 */
using System.Collections.ObjectModel;
using System.Windows;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.Core.ViewModelSupport;
using GaldaLor.Synergy.Model.Things;
using Telerik.Windows.Controls;
using GaldaLor.Synergy.QuickPlatformSelector.Model;
using System.Linq;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.ClusterControllers
{
    [AutoNotifyPropertyChanged]
    public class ControllerLicensesViewModel
    {
        /// <summary>
        /// Shared by every licence editor built in SetUpLicenses.
        /// </summary>
        private readonly Controller controller;

        #region Members
        public ObservableCollection<ControllerLicenseEditorViewModel> Licenses { get; private set; }
        public ComposableCommand DeleteCommand { get; private set; }
        public ComposableCommand ControllerLicensesView_Loaded { get; private set; }
        #endregion

        #region Constructor
        public ControllerLicensesViewModel(Controller controller)
        {
            this.controller = controller;
            Licenses = new ObservableCollection<ControllerLicenseEditorViewModel>();
            AttachCommands();
            SetUpLicenses();
        }
        #endregion

        #region Initialization
        void AttachCommands()
        {
            DeleteCommand = new ComposableCommand(Delete);
            ControllerLicensesView_Loaded = new ComposableCommand(HandleViewLoadedEvent);
        }
        void SetUpLicenses()
        {
            // One row per entry in License.Keys in that order, so every known licence is listed
            // whether or not the controller holds it.
            foreach (string key in new DefaultLicenseOptionFactory().LicenseOptions.Select(option => option.LicenseIdentifier))
            {
                Licenses.Add(new ControllerLicenseEditorViewModel(controller, key));
            }
        }
        #endregion

        #region Execution
        /// <summary>
        /// Anything that is null or not a licence editor is ignored. A matching licence is blanked
        /// and unchecked rather than removed, so its row stays in Licenses.
        /// </summary>
        void Delete(object license)
        {
            if (license != null)
            {
                if (license is ControllerLicenseEditorViewModel)
                {
                    ControllerLicenseEditorViewModel licenseViewModel = (license as ControllerLicenseEditorViewModel);
                    licenseViewModel.LicenseKey = string.Empty;
                    licenseViewModel.IsChecked = false;
                }
            }
        }

        /// <summary>
        /// Does nothing unless the parameter is a FrameworkElement whose name scope holds a
        /// RadGridView called ControllerLicensesGridView.
        /// </summary>
        void HandleViewLoadedEvent(object param)
        {
            FrameworkElement fe = param as FrameworkElement;
            if (fe != null)
            {
                RadGridView gridView = fe.FindName("ControllerLicensesGridView") as RadGridView;
                if (gridView != null) AdjustTheGridViewColumnWidths(gridView);
            }
        }

        /// <summary>
        /// Dummy widths must come first. Every column then changes width on each load, even one
        /// already at its final value.
        /// </summary>
        void AdjustTheGridViewColumnWidths(RadGridView gridView)
        {
            SetDummyColumnWidths(gridView);
            SetRealColumnWidths(gridView);
        }

        void SetDummyColumnWidths(RadGridView gridView)
        {
            foreach (var column in gridView.Columns)
            {
                if (column.Name == "ControllerLicensesGridViewLicenseKeyColumn")
                {
                    // Key column gets 9999 pixels and the rest 1 pixel, as a temporary layout
                    // only.
                    column.Width = new GridViewLength(9999, GridViewLengthUnitType.Pixel);
                }
                else
                {
                    column.Width = new GridViewLength(1, GridViewLengthUnitType.Pixel);
                }
            }
        }

        void SetRealColumnWidths(RadGridView gridView)
        {
            foreach (var column in gridView.Columns)
            {
                if (column.Name == "ControllerLicensesGridViewLicenseKeyColumn")
                {
                    // The key column takes 1 star, meaning all width left after the Auto columns.
                    // With a single column, as in the XAML, it fills the whole grid.
                    column.Width = new GridViewLength(1, GridViewLengthUnitType.Star);
                }
                else
                {
                    column.Width = new GridViewLength(0, GridViewLengthUnitType.Auto);
                }
            }
        }
        #endregion
    }
}
