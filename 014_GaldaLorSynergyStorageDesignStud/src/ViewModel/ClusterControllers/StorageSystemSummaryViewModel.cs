using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.Core.ViewModelSupport;
using GaldaLor.Synergy.Model.Building;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageDesignStudio.ViewModelSupport;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.ClusterControllers
{
    /// <summary>
    /// Storage System Summary View Model
    /// </summary>
    [AutoNotifyPropertyChanged]
    public partial class StorageSystemSummaryViewModel : IHaveOnPropertyChangedMethod
    {
        /// <summary>
        /// Model
        /// </summary>
        private readonly ScenarioModel model;

        /// <summary>
        /// Main View Model
        /// </summary>
        private readonly IControlOverallNavigation mainViewModel;

        /// <summary>
        /// Storage System breadcrumb
        /// </summary>
        private BreadCrumb storageSystem;

        /// <summary>
        /// Initializes a new instance of the StorageSystemSummaryViewModel class
        /// </summary>
        /// <param name="mainViewModel">Main view mode instance</param>
        public StorageSystemSummaryViewModel(IControlOverallNavigation mainViewModel)
        {
            // The navigation object must be set before anything else, because the scenario model
            // and both summary tables are read from it.
            this.mainViewModel = mainViewModel;
            this.model = this.mainViewModel.ScenarioModel;
            // Both collections are built once, here, from the scenario model at construction time.
            // They are replaced rather than refreshed, so changes to the model made later do not
            // show until a new instance is created.
            this.UpdateHardwareSummary();
            this.UpdateConfiguredStorage();
            // The command is attached last, after the data it navigates from already exists.
            this.AttachCommand();
        }

        /// <summary>
        /// Gets Hardware Summary data
        /// </summary>
        public ObservableCollection<HardwareSummary> HardwareSummary { get; private set; }

        /// <summary>
        /// Gets Configured Storage data
        /// </summary>
        public ObservableCollection<ConfiguredStorage> ConfiguredStorage { get; private set; }

        /// <summary>
        /// Update Hardware Summary
        /// </summary>
        private void UpdateHardwareSummary()
        {
            // Initialize the HardwareSummary instance
            this.HardwareSummary = new ObservableCollection<HardwareSummary>();

            // Process each storage system
            this.model.StorageSystems.ToList().ForEach(system =>
                {
                    // Add HardwareSummary item
                    this.HardwareSummary.Add(new HardwareSummary
                    {
                        // Set storage system instance
                        StorageSystem = system,

                        // Set storage system name
                        StorageSystemName = system.DisplayName(),

                        // Set SAS (FC) 10K RPM
                        SASFC10KRPM = system.AllDrives.Where(drive => (drive.DriveClass == CommonMath.DriveType.FC_SAS) && (drive.ImportedDriveSpeed == 10.0M)).Count(),

                        // Set SAS (FC) 15K RPM
                        SASFC15KRPM = system.AllDrives.Where(drive => (drive.DriveClass == CommonMath.DriveType.FC_SAS) && (drive.ImportedDriveSpeed == 15.0M)).Count(),

                        // Set SSD
                        SSD = system.AllDrives.Where(drive => (drive.DriveClass == CommonMath.DriveType.SSD)).Count(),

                        // Set SATA
                        SATA = system.AllDrives.Where(drive => (drive.DriveClass == CommonMath.DriveType.SATA)).Count(),

                        // Set MSATA
                        MSATA = system.AllDrives.Where(drive => (drive.DriveClass == CommonMath.DriveType.MSATA)).Count(),

                        // Set RackUnits
                        RackUnits = system.BoundPlatformIfKnown != null ? system.BoundPlatformIfKnown.PlatformModelRow.RackUnits : 0,

                        // Set Spares
                        Spares = system.DetermineDriveCountAndCapacitySummary().DriveCountSummary.TotalSpareCount
                    });
                });
        }

        /// <summary>
        /// Update Configured Storage
        /// </summary>
        private void UpdateConfiguredStorage()
        {
            // Initialze the ConfiguredStorage instance
            this.ConfiguredStorage = new ObservableCollection<ConfiguredStorage>();

            // Controllers from every storage system are flattened into one list, so each row is a
            // single controller. Sizes are in TiB, rounded to three decimals, and a controller
            // with no volumes reports zero volumes, LUNs and sizes.
            this.model.StorageSystems.SelectMany<StorageSystem, Controller>(system => system.Controllers).ToList().ForEach(controller =>
                {
                    // Add ConfiguredStorage item
                    this.ConfiguredStorage.Add(new ConfiguredStorage
                    {
                        // Set Controller
                        Controller = controller,

                        // Set Controller Name
                        ControllerName = controller.Name,

                        // Set AggrCount
                        AggrCount = controller.Aggregates.Count,

                        // Set AggrSize
                        AggrSize = Math.Round((decimal)(CommonMath.Units.TiB)controller.SumUsableCapacityFromExistingAggregates(), 3),

                        // Set VolumeCount
                        VolumeCount = controller.Volumes.Count,

                        // Set VolumeSize
                        VolumeSize = Math.Round(controller.Volumes.Sum(volume => this.CalculateUsableVolumeSize(volume)), 3),

                        // Set LUNCount
                        LUNCount = controller.Volumes.SelectMany(volume => volume.Luns).Count(),

                        // Set LUNSize
                        LUNSize = Math.Round(controller.Volumes.SelectMany(volume => volume.Luns).Sum(lun => this.CalulateUsableLunSize(lun)), 3)
                    });
                });
        }

        /// <summary>
        /// Returns the usable size of a volume in TiB, that is, the provisioned size minus its
        /// snapshot reserve.
        /// </summary>
        private decimal CalculateUsableVolumeSize(Volume volume)
        {
            // The snapshot reserve percentage is taken off the provisioned size. For example, 10
            // TiB provisioned with a 20% snap reserve gives 10 * (1 - 0.2) = 8 TiB usable.
            return CommonMath.Units.SizeConverter.ConvertByteToSizeInUnit(volume.ProvisionedSize_Bytes, "TiB") * (1 - volume.SnapReserve_Pct / 100M);
        }

        /// <summary>
        /// Returns the space a LUN takes up in TiB, including its fractional reserve and the space
        /// set aside for planning.
        /// </summary>
        private decimal CalulateUsableLunSize(Lun lun)
        {
            // The fractional reserve belongs to the LUN's volume and only applies when space
            // reservation is enabled on the LUN; otherwise it contributes zero.
            var spaceReservedForLun = lun.SpaceReservationIsEnabled ? lun.Size_Bytes * lun.Volume.FractionalReserve_Pct / 100 : 0;
            var spacedReservedForPlanning = lun.Size_Bytes * lun.SpacePlanningPctOfLunSize / 100;

            // Usable LUN size is the LUN itself plus both reserves. For example, a 100-byte LUN in
            // a volume with a 50% fractional reserve, space reservation enabled and a 20% planning
            // percentage counts as 100 + 50 + 20 = 170 bytes before conversion to TiB.
            return CommonMath.Units.SizeConverter.ConvertByteToSizeInUnit(lun.Size_Bytes + spaceReservedForLun + spacedReservedForPlanning, "TiB");
        }

        /// <summary>
        /// Gets or sets Navigate To Cluster Controller Command
        /// </summary>
        public ComposableCommand NavigateToClusterControllerCmd { get; private set; }

        /// <summary>
        /// Attach Command
        /// </summary>
        private void AttachCommand()
        {
            // The command takes no parameter. The row to open is read from Selection when the
            // command runs, so Selection must be set before the command is executed.
            this.NavigateToClusterControllerCmd = new ComposableCommand(() => this.NavigateToClusterController());
        }

        /// <summary>
        /// Navigate To Cluster Controller
        /// </summary>
        private void NavigateToClusterController()
        {
            // Add Cluster Controller BreadCrumb
            this.AddClusterBreadCrumb();

            // Get ClusterControllerListViewModel instance
            var clusterControllerListViewModel = this.mainViewModel.ViewModelFactory.GetViewModel<ClusterControllerListViewModel>();

            // Navigate To New Page
            this.NavigateToNewPage(clusterControllerListViewModel);

            // Check if Selection is a HardwareSummary instance
            if (this.Selection is HardwareSummary)
            {
                // Get hardwareSummary instance
                var hardwareSummary = (HardwareSummary)this.Selection;

                // Set StorageSystem as ClusterControllerListViewModel's SelectedItem
                clusterControllerListViewModel.SelectedItem = hardwareSummary.StorageSystem;
            }
            else if (this.Selection is ConfiguredStorage)
            {
                // Get configuredStorage instance
                var configuredStorage = (ConfiguredStorage)this.Selection;

                // Set Controller's StorageSystem as ClusterControllerListViewModel's SelectedItem
                clusterControllerListViewModel.SelectedItem = configuredStorage.Controller.StorageSystem;
            }
        }

        /// <summary>
        /// Navigate to new page
        /// </summary>
        /// <param name="navigationViewModel">Base navigation view model instance</param>
        public void NavigateToNewPage(BaseNavigationViewModel navigationViewModel)
        {
            // Check if editor does not exist and therefore try to go to the editor
            if (((INavigateToEditor)this.mainViewModel).SwitchToEditor(null, false, null) == true)
            {
                // Set current view model
                this.mainViewModel.NavigationViewModel = navigationViewModel;

                // Raise CurrentNavigationView's OnPropertyChanged event
                ((IHaveOnPropertyChangedMethod)this.mainViewModel).OnPropertyChanged("CurrentNavigationView");

                // Check navigation view model's welcome view
                if (navigationViewModel.MyWelcomeView != null)
                {
                    // Show welcome view
                    navigationViewModel.ShowWelcomeView();
                }

                // Try restore the TeeView's preserved state if one was found for the new viewmodel
                this.RestoreTeeViewPreservedStateIfFound(navigationViewModel);
            }
        }

        /// <summary>
        /// Restore TeeView Preserved State If Found
        /// </summary>
        /// <param name="navigationViewModel">Base navigation view model instance</param>
        private void RestoreTeeViewPreservedStateIfFound(BaseNavigationViewModel navigationViewModel)
        {
        }

        /// <summary>
        /// Gets or sets Selection
        /// </summary>
        public object Selection { get; set; }

        /// <summary>
        /// Gets Storage System breadcrumb
        /// </summary>
        private BreadCrumb StorageSystem
        {
            // The breadcrumb is looked up lazily and cached only once it is found. If no crumb
            // with this text exists yet, the lookup runs again on the next access.
            get
            {
                // Look up the Storage System breadcrumb once
                if (this.storageSystem == null)
                {
                    // SingleOrDefault throws if more than one breadcrumb has the text "Storage
                    // System", and returns null if none does.
                    this.storageSystem = this.mainViewModel.BreadCrumbs.Where(crumb => crumb.Text.Equals("Storage System")).SingleOrDefault();
                }

                // This may be null, in which case the Cluster/Controller breadcrumb is created
                // without a parent.
                return this.storageSystem;
            }
        }

        /// <summary>
        /// Gets Cluster Controller
        /// </summary>
        public BreadCrumb ClusterController
        {
            // Each access builds a new breadcrumb instance, so two reads never return the same
            // object.
            get
            {
                // Return BreadCrumb
                return new BreadCrumb
                {
                    // Set Text
                    Text = "Cluster/Controller",

                    // Set NavigateCommand
                    NavigateCommand = new ComposableCommand(() => this.NavigateToClusterController()),

                    // Set Parent
                    Parent = this.StorageSystem
                };
            }
        }

        /// <summary>
        /// Add Cluster BreadCrumb
        /// </summary>
        private void AddClusterBreadCrumb()
        {
            // Remove BreadCrumbs
            this.mainViewModel.RemoveElementsMatchingTheParent(this.StorageSystem);

            // Add breadcrumb
            this.mainViewModel.BreadCrumbs.Add(this.ClusterController);
        }
    }
}
