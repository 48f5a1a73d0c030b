namespace GaldaLor.Synergy.StorageWorkBench.ViewModel
{
   using System;
   using System.Collections.Generic;
   using System.Collections.ObjectModel;
   using System.ComponentModel;
   using System.Diagnostics;
   using System.Linq;
   using Core.Aspects;
   using Core.Interfaces;
   using Core.ViewModelSupport;
   using Data;
   using static Data.DM;
   using GaldaLor.Synergy.Model.Building;
   using GaldaLor.Synergy.Model.Things;
   using CommonMath;
   using CommonMath.RAID;
   using Model;
   using Util;
   using System.Collections.Specialized;
   using System.Windows;

   /// <summary>
   /// The view model for the workspace.  This workspace contains
   /// the initial system, enumerates all of the drive trays 
   /// available, and holds the result (which will be filled by the
   /// "user" view model.
   /// </summary>
   [AutoNotifyPropertyChanged]
   public partial class SWBWorkspaceViewModel : IHaveOnPropertyChangedMethod
   {
      /// <summary>
      /// The platform used when a new storage system is added.
      /// </summary>
      public PlatformModelRow selectedPlatform;

      /// <summary>
      /// Init a new instance of the <see cref="SWBWorkspaceViewModel"/> class.
      /// </summary>
      /// <param name="scenarioModel"></param>
      public SWBWorkspaceViewModel(ScenarioModel scenarioModel, StorageWorkbenchSettings setting)
      {
         this.ScenarioModel = scenarioModel;
         this.MySWBSetting = setting;
         this.SummaryReporter = new DetermineReportSummary(scenarioModel);
         this.ResultSummary = new ResultSummaryViewModel(scenarioModel);
         this.SwitchDetailViewModel = new SwitchDetailViewModel(scenarioModel);

         this.SelectedSystems = new ObservableCollection<StorageViewModel>();
         // The handler is attached before the existing systems are loaded, so removals made later
         // keep SelectedSystems and the summary in step.
         this.ScenarioModel.StorageSystems.CollectionChanged += OnStorageSystemRepositoryChanged;
         this.LoadAllStorageSystemsFromScenarioModel();

         // add the "Add system" action command
         this.AddSelectedSupportedPlatform = new ComposableCommand(DoAddSelectedSupportedPlatform);
         this.SupportedESeriesSystems = this.GetESeriesSystems();
         this.ExpandCollpaseAllProject = new ComposableCommand(this.ExpandCollapseProjects);

         #region Product Line List

         this.ProductLines = new ObservableCollection<string>();
         this.ProductLines.Add("FAS");
         this.ProductLines.Add("V-Series");
         this.ProductLines.Add("E-Series");
         //If there is an VSeries system in depolyment, then disable FAS system seektion
         //Otherwise, disable VSeries System in deployment
         this.SelectedProductLine = this.ProductLines.First(f => ProductLineEnabledConverter.ProductLineEnabled(this.StorageSystems, f));

         #endregion

         // Must follow SelectedProductLine; the platform list is built from it directly because
         // the PropertyChanged handler is not attached yet.
         this.PopulateSupportedPlatforms();
         ((INotifyPropertyChanged)this).PropertyChanged += this.PropertyChanged;

         // Runs after the platform groups exist so the suffix list matches the preselected group.
         this.PopulateSuffixes();
      }

      /// <summary>
      /// Method to check if there is no storage system in Scenario
      /// </summary>
      /// <returns>Bool value represents identify if a storage system count is 0</returns>
      private bool NoStorageSystems()
      {
         return SelectedSystems.Count == 0;
      }

      /// <summary>
      /// Method to check storage system count 0, if so add a default storage system
      /// </summary>
      private void CheckAndAndDefaultIfNoStorageSystemsInScenario()
      {
         // A default FAS system is added only when the workspace shows no systems at all.
         if (this.NoStorageSystems())
         {
            Stopwatch watcher = Stopwatch.StartNew();
            this.AddDefaultStorageSystemIfThereIsNoOne();

            watcher.Stop();
         }
      }

      private bool ScenarioModelHasMetroClusterSystems()
      {
         // Throws if any system has no bound platform, since BoundPlatformIfKnown is dereferenced
         // for every system.
         return this.ScenarioModel.StorageSystems.Any(s => ExtendsPlatformModelRow.IsMetroCluster(s.BoundPlatformIfKnown.PlatformModelRow));
      }

      /// <summary>
      /// Load StorageSystem from ScenaioModel
      /// </summary>
      private void LoadAllStorageSystemsFromScenarioModel()
      {
         this.ScenarioModel.StorageSystems.ToList().ForEach(
            s =>
               {
                  if (s.Controllers != null)
                  {
                     s.Controllers.ToList().ForEach(
                        c =>
                           {
                              // Controllers loaded without a name, either null or empty, get a
                              // generated one from the scenario; existing names are kept.
                              if (c.Name == null || c.Name.Length == 0)
                              {
                                 c.Name = DetermineNewControllerName.DetermineControllerName(this.ScenarioModel);
                              }
                           });
                  }

                  StorageViewModel storageViewModel = new StorageViewModel(s, this);
                  this.SelectedSystems.Add(storageViewModel);
               });
      }

      /// <summary>
      /// Add a <see cref="StorageSystem"/> when a platform is selected.
      /// </summary>
      public void AddNewStorageSystemBasedOnSelectedPlatform()
      {
         // With no platform selected, nothing is added and no message is shown.
         if (this.selectedPlatform != null)
         {
            //V-Series is not fully supported yet, show an information message
            if (this.selectedPlatform.IsVSeriesSystem() && !IsContinueIfVSeries())
            {
               return;
            }

            StorageSystem system = CreateInitialSystemWithControllersOnly();

            // Only the new view model is added here; the StorageSystem itself is created in the
            // scenario by the builder.
            this.SelectedSystems.Add(new StorageViewModel(system, this));
         }
      }

      public void AddDefaultStorageSystemIfThereIsNoOne()
      {
         this.AddDefaultFAS();
      }

      public void AddDefaultFAS()
      {
         //find the latest FAS system excluding MetroCluster and EOA;
         this.selectedPlatform = GaldaLorSupportedPlatform.GetLastestFASSystemExcludingMetroClusterAndEOASystem();

         this.AddNewStorageSystemBasedOnSelectedPlatform();
      }

      /// <summary>
      /// Handles the "Add" button on the Worksheet window.
      /// </summary>
      public void DoAddSelectedSupportedPlatform()
      {
         // The Add button uses the selected suffix row, not the platform group, as the platform to
         // build.
         this.selectedPlatform = this.SelectedSuffix;
         this.AddNewStorageSystemBasedOnSelectedPlatform();
      }

      /// <summary>
      /// Gets an observable collection of <see cref="StorageViewModel"/>
      /// for the "Result" sections of the Webcrosser window.
      /// </summary>
      public ObservableCollection<StorageViewModel> SelectedSystems { get; set; }

      public IEnumerable<StorageSystem> StorageSystems
      {
         get
         {
            if (this.ScenarioModel == null) return null;
            return this.ScenarioModel.StorageSystems;
         }
      }

      /// <summary>
      /// Gets an observable collection of <see cref="string"/>
      /// for the product line combo box.  Since this combo box has limited entries that never
      /// change, for now we keep them them here.
      /// </summary>
      public ObservableCollection<string> ProductLines { get; private set; }

      /// <summary>
      /// Get or set the "selected" string from the product line combobox.
      /// </summary>
      public string SelectedProductLine
      {
         get { return this.selectedProductLine; }
         // The notice the woven aspect raises; the constructor's handler rebuilds the platforms on it.
         set { this.selectedProductLine = value; this.OnPropertyChanged("SelectedProductLine"); }
      }
      private string selectedProductLine;

      /// <summary>
      /// Gets an observable collection of <see cref="PlatformModelRow"/>
      /// for the Webcrosser combobox; this contains only the platform
      /// for display.  Since the platform actually groups the suffixes,
      /// the complete list is returned when the complete platform is
      /// selected.
      /// </summary>
      public ObservableCollection<IGrouping<string, PlatformModelRow>> SupportedPlatforms { get; private set; }

      /// <summary>
      /// Gets or sets the selected platform group of the Webcrosser combobox.
      /// Since the platform actually groups the suffixes, the complete list
      /// is returned when the complete platform is selected.
      /// </summary>
      [AlsoNotifyForDerivedProperties(new[] { "Suffixes" })]
      public IGrouping<string, PlatformModelRow> SelectedSupportedPlatform
      {
         get { return this.selectedSupportedPlatform; }
         set { this.selectedSupportedPlatform = value; this.OnPropertyChanged("SelectedSupportedPlatform"); }
      }
      private IGrouping<string, PlatformModelRow> selectedSupportedPlatform;

      public ObservableCollection<PlatformModelRow> Suffixes { get; private set; }


      /// <summary>
      /// Gets or sets the selected <see cref="PlatformModelRow"/>
      /// of the Webcrosser combobox; this is one of the suffixes
      /// available in the <see cref="Suffixes"/> property.
      /// </summary>
      public PlatformModelRow SelectedSuffix
      {
         get { return this.selectedSuffix; }
         set { this.selectedSuffix = value; this.OnPropertyChanged("SelectedSuffix"); }
      }
      private PlatformModelRow selectedSuffix;

      /// <summary>
      /// Gets an observable collection of <see cref="PlatformModelRow"/>
      /// for the Webcrosser combobox; this contains only the platform
      /// for display.  Since the platform actually groups the suffixes,
      /// the complete list is returned when the complete platform is
      /// selected.
      /// </summary>
      public ObservableCollection<IGrouping<string, PlatformModelRow>> SupportedESeriesSystems { get; private set; }

      public ScenarioModel ScenarioModel { get; private set; }

      /// <summary>
      /// The selected system in the workspace's deployment treeview.  This is not
      /// available until that control is databound.
      /// </summary>
      public StorageViewModel SelectedSystem { get; private set; }

      /// <summary>
      /// Get the result of summary.
      /// </summary>
      public ResultSummaryViewModel ResultSummary { get; private set; }

      /// <summary>
      /// Get the instance of switch detail view model.
      /// </summary>
      public SwitchDetailViewModel SwitchDetailViewModel { get; private set; }

      /// <summary>
      /// Get the command for expand/collapse all projects in the system.
      /// </summary>
      public ComposableCommand ExpandCollpaseAllProject { get; private set; }

      /// <summary>
      /// Gets or sets the workbench settings.
      /// </summary>
      public StorageWorkbenchSettings MySWBSetting { get; set; }

      public DetermineReportSummary SummaryReporter { get; private set; }

      public ComposableCommand AddFasHaPair { get; private set; }

      public ComposableCommand AddFasStandalone { get; private set; }

      public ComposableCommand AddESeries { get; private set; }

      public ComposableCommand AddSelectedSupportedPlatform { get; private set; }

      #region Event Handler for Calculating Summary

      public void OnStorageSystemRepositoryChanged(object sender, NotifyCollectionChangedEventArgs args)
      {
         if (args.Action == NotifyCollectionChangedAction.Remove)
         {
            foreach (var oldItem in args.OldItems)
            {
               var system = (StorageSystem)oldItem;
               // SingleOrDefault throws if two view models wrap the same system, so each
               // StorageSystem may have at most one StorageViewModel.
               var storageViewModel = this.SelectedSystems.Where(s => s.SelectedSystem == system).SingleOrDefault();
               if (storageViewModel != null)
               {
                  this.SelectedSystems.Remove(storageViewModel);
               }

               // The removed system's summary is dropped for every removed item, even one with no
               // view model, before the totals are rebuilt once for the whole batch.
               this.SummaryReporter.RemoveSystemSummary(system);
            }

            // Only removals rebuild the capacity summary; adds, replaces and resets just raise the
            // StorageSystems notification below.
            this.ResultSummary.BuildResult(this.SummaryReporter.GetAllSystemDriveCountAndCapacity());
         }

         // Raised for every change so bindings on StorageSystems, including the product line
         // enabling rules, are re-evaluated.
         this.OnPropertyChanged("StorageSystems");
      }
      #endregion

      #region Private Method
      /// <summary>
      /// Creates a new system for the selected platform with named controllers;
      /// MetroCluster controllers get the local_syncmirror license and E-Series
      /// systems default to RAID-DP.
      /// </summary>
      /// <returns></returns>
      public StorageSystem CreateInitialSystemWithControllersOnly()
      {
         // Of all OS releases bound to the platform, the one with the highest version is used. An
         // empty result leaves boundedPlatformOs null, which the IsMetroCluster check below
         // dereferences.
         var boundedPlatformOs = GaldaLorSupportedPlatform.GetBoundedPlatformOSRows(this.selectedPlatform, true)
                                                         .OrderByDescending(bp => bp.OperatingSystemReleaseRow.Version)
                                                         .FirstOrDefault();

         StorageSystem system = new StorageSystemBuilder().CreateSystem(this.ScenarioModel, boundedPlatformOs).StorageSystem;

         foreach (Controller controller in system.Controllers)
         {
            // Each controller gets the next name from the scenario, so names are decided in the
            // order the builder lists the controllers.
            controller.Name = DetermineNewControllerName.DetermineControllerName(this.ScenarioModel);

            if (boundedPlatformOs.PlatformModelRow.IsMetroCluster())
            {
               controller.Licenses["local_syncmirror"] = "yes";
            }
         }

         // E-Series systems start with RAID-DP as the default RAID type in their own RAID policy.
         if (system.IsESeries())
         {
            RaidPolicy raidPlicy = system.GetSystemSpecificPolicy<RaidPolicy>();
            raidPlicy.DefaultRaidType = RaidType.RAID_DP;
         }

         return system;
      }

      //V-Series is not fully supported yet, show an information message
      public static bool IsContinueIfVSeries()
      {
         // Returns true for OK and also if the dialog is closed any other way; only Cancel stops
         // the add.
         MessageBoxResult messageBox = MessageBox.Show("Third party LUNs are not supported for V-Series now. You can only size GaldaLor drives with v-series in this release! Click OK to continue add/edit this system or click cancel it. ", "V-Series support limitation", MessageBoxButton.OKCancel);
         if (messageBox == MessageBoxResult.Cancel)
         {
            return false;
         }
         return true;
      }

      private void ExpandCollapseProjects(object isExpandAll)
      {
         this.SelectedSystems.ToList().ForEach(
                 delegate(StorageViewModel sv)
                 {
                    // The command parameter must compare equal to the string "true" to expand; any
                    // other value collapses. A null parameter throws.
                    sv.IsExpanded = isExpandAll.Equals("true") ? true : false;
                    // The notification name is passed exactly as written and must match what the
                    // StorageViewModel bindings listen for.
                    sv.OnPropertyChanged("IsExpaned");
                 }
                 );
      }

      private void PopulateSupportedPlatforms()
      {
         switch (this.SelectedProductLine)
         {
            case "FAS":
               this.SupportedPlatforms = new ObservableCollection<IGrouping<string, PlatformModelRow>>(
                  StorageWorkBenchSupported.GetSupportedPlatforms()
                         .Where(p => !p.IsVSeriesSystem())
                         .GroupBy(p => p.PlatformName));

               // FAS preselects the group whose name matches the latest FAS platform excluding
               // MetroCluster and EOA systems; if none matches, the selection becomes null and
               // PopulateSuffixes clears SelectedSuffix.
               this.SelectedSupportedPlatform = this.SupportedPlatforms.FirstOrDefault(p => p.Key == GaldaLorSupportedPlatform.GetLastestFASSystemExcludingMetroClusterAndEOASystem().PlatformName);
               break;

            case "V-Series":
               // Unlike FAS, no default family is looked up here; the last group of the V-Series
               // platform list is preselected.
               this.SupportedPlatforms = new ObservableCollection<IGrouping<string, PlatformModelRow>>(
                    StorageWorkBenchSupported.GetSupportedPlatforms()
                              .Where(p => p.IsVSeriesSystem())
                              .GroupBy(p => p.PlatformName));

               this.SelectedSupportedPlatform = this.SupportedPlatforms.LastOrDefault();
               break;

            case "E-Series":
               // E-Series reuses the list built once in the constructor, so GetESeriesSystems must
               // run before this method.
               this.SupportedPlatforms = this.SupportedESeriesSystems;
               this.SelectedSupportedPlatform = this.SupportedPlatforms.FirstOrDefault();
               break;

            default:
               // An unknown product line clears the list; SelectedSupportedPlatform keeps its
               // previous value.
               this.SupportedPlatforms = null;
               break;
         }
         this.OnPropertyChanged("SupportedPlatforms");
      }

      private ObservableCollection<IGrouping<string, PlatformModelRow>> GetESeriesSystems()
      {
         return new ObservableCollection<IGrouping<string, PlatformModelRow>>(GaldaLorSupportedPlatform.GetSupportedESeriesSystems().GroupBy(p => p.PlatformName));
      }

      private void PopulateSuffixes()
      {
         if (this.SelectedSupportedPlatform != null)
         {
            // The suffixes are the model rows in the selected platform group, copied into a new
            // collection.
            this.Suffixes = new ObservableCollection<PlatformModelRow>(this.SelectedSupportedPlatform);
            PlatformModelRow latestFas = GaldaLorSupportedPlatform.GetLastestFASSystemExcludingMetroClusterAndEOASystem();
            // When the group is the latest FAS family, the suffix is preselected by reference
            // equality with that row; if the row is not in this group, SelectedSuffix stays null.
            if (this.SelectedSupportedPlatform.Key.Equals(latestFas.PlatformName))
            {
               this.SelectedSuffix = this.Suffixes.FirstOrDefault(p => p == latestFas);
            }
            else
            {
               this.SelectedSuffix = this.Suffixes.FirstOrDefault();
            }
         }
         else
         {
            this.SelectedSuffix = null;
         }
         this.OnPropertyChanged("Suffixes");
      }

      #endregion

      #region IHaveOnPropertyChangedMethod Members
      public void PropertyChanged(object sender, PropertyChangedEventArgs e)
      {
         if (e.PropertyName == "SelectedProductLine")
         {
            // Changing the product line rebuilds the platform list, and the new platform selection
            // in turn repopulates the suffixes.
            this.PopulateSupportedPlatforms();
            return;
         }

         if (e.PropertyName == "SelectedSupportedPlatform")
         {
            this.PopulateSuffixes();
            return;
         }
      }
      #endregion
   }
}
