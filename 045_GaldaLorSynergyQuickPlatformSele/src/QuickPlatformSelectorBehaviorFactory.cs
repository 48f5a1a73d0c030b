/*
 * Builds and connects the Quick Platform Selector screen. WireAndReturnView creates a shared
 * dirty-state manager, then BindViewDataContextAndEvents makes one view model per subview and sets
 * each as that subview's DataContext. It also links the view models to each other through
 * BindEvents calls and feeds them to a GathersEverything instance, whose Inputs changes mark the
 * scenario dirty and toggle whether the host may save. After that, the MyPortfolio copy actions
 * and the host's SaveState and AddSystems events are hooked to the button bar. Any state the host
 * already holds is loaded last, once every DataContext the loader casts is in place.
 */
using System;
using System.Windows.Controls;
using GaldaLor.Synergy.Core.ViewModelSupport;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.CommonMath.Units;
using GaldaLor.Synergy.QuickPlatformSelector.Model;
using GaldaLor.Synergy.QuickPlatformSelector.View;
using GaldaLor.Synergy.QuickPlatformSelector.ViewModel;
using com.galdalor.pelnevan.synergy.pluginAPI;
namespace GaldaLor.Synergy.QuickPlatformSelector
{
    public static class QuickPlatformSelectorBehaviorFactory
    {
        
        /// <summary>
        /// The view model instances are shared: selectOptionsViewModel, for example, is a
        /// DataContext, an event source for other parts and two providers of the gatherer, so
        /// replacing one instance means updating every binding below.
        /// </summary>
        static private void BindViewDataContextAndEvents
        (QPSView mainView, ButtonBarViewModel buttonBarViewModel, ExportPluginDataToFile exportPluginDataToFile, IManageDirtyState dirtyStateManager, QuickPlatformSelectorPlugin myPlugin)
        {
            var selectOptionsViewModel = new SelectOptionsViewModel();
            var storageRequirementViewModel = new StorageRequirementViewModel();
            var determinator =new DeterminesConformingSystemsByStoragePoolSizeAndBuildOptions();
            var selectPlatformViewModel = new SelectPlatformViewModel {Determinator = determinator, PluginContext = myPlugin.PluginOwner, Model = myPlugin.ScenarioModel};
            var selectDiskViewModel = new SelectDiskViewModel();
            var resultsSummaryViewModel = new ResultsSummaryViewModel(); 
            var selectLicensesViewModel = new SelectLicensesViewModel();
            mainView.ResultsView.DataContext = new ResultsViewModel();
            mainView.ResultsView.ResultsSummaryView.DataContext = resultsSummaryViewModel;
            mainView.SelectPlatformView.DataContext = selectPlatformViewModel;
            mainView.SelectDiskView.DataContext = selectDiskViewModel;
            mainView.SelectLicensesView.DataContext = selectLicensesViewModel;
            mainView.SelectOptionsView.DataContext = selectOptionsViewModel;
            mainView.StorageRequirementsView.DataContext = storageRequirementViewModel;
            mainView.ButtonBarView.DataContext = buttonBarViewModel;
            // Gives the view a loader built on the same dirty-state manager the button bar uses,
            // so a load clears that shared state.
            mainView.LoadsDataFromMyPortfolio = new LoadsDataFromMyPortfolio(dirtyStateManager).LoadData;
            
            
            var poolSizeDeterminator = new DeterminesTheStoragePoolSize();
            // The pool-size determinator is bound here, before selectPlatformViewModel binds to
            // it.
            poolSizeDeterminator.BindEvents(storageRequirementViewModel, selectOptionsViewModel);

            

           
            selectPlatformViewModel.BindEvents(poolSizeDeterminator, selectDiskViewModel, selectOptionsViewModel);
           
            selectOptionsViewModel.BindEvents(selectDiskViewModel);
            
            IGatheredEverything gatherer = new GathersEverything
            {
                BasicCapacityProvider = storageRequirementViewModel,
                BuildOptionsProvider = selectOptionsViewModel,
                CapacityOptionsProvider = selectOptionsViewModel,
                DiskEtcProvider = selectDiskViewModel,
                StoragePoolRequirementProvider = poolSizeDeterminator,
                ModelAndHeadRoomProvider = selectPlatformViewModel,
                SelectedLicenseProvider = selectLicensesViewModel
            };
            buttonBarViewModel.BindEvents(gatherer);
            // Every Inputs change marks the state dirty, and saving is offered to the host only
            // while the gathered inputs hold a selected model.
            gatherer.PropertyChanged += (sender, args) =>
                                            {
                                                if (args.PropertyName.Equals("Inputs")) 
                                                {
                                                    dirtyStateManager.Set();
                                                    if (gatherer.Inputs.SelectedModel == null)
                                                    {
                                                        myPlugin.PluginOwner.ReportPluginSavingState(false);
                                                    }
                                                    else
                                                    {
                                                        myPlugin.PluginOwner.ReportPluginSavingState(true);
                                                    }
                                                }
                                            };
            resultsSummaryViewModel.BindEvents(gatherer);
            buttonBarViewModel.ExportDataToFile = exportPluginDataToFile.ExportDataToFile;
            buttonBarViewModel.PrintFile = exportPluginDataToFile.Print;
            var platformCorrector = new CorrectsLicenseOptions();
            // CorrectsLicenseOptions listens to four view models at once: storage, licenses, disk
            // and options.
            platformCorrector.BindEvents(storageRequirementViewModel, selectLicensesViewModel, selectDiskViewModel, selectOptionsViewModel);
        }


        public static void WireAndReturnView(QPSView mainView, QuickPlatformSelectorPlugin myPlugin)
        {
            IManageDirtyState dirtyStateManager = new ManagesDirtyState();
            // Starts unsavable; the gatherer handler turns saving on once a model is selected.
            myPlugin.PluginOwner.ReportPluginSavingState(false);
            var buttonBarViewModel = new ButtonBarViewModel(dirtyStateManager);
            var exportPluginDataToFile = new ExportPluginDataToFile(myPlugin);

            BindViewDataContextAndEvents(mainView, buttonBarViewModel, exportPluginDataToFile, dirtyStateManager, myPlugin);
            // This root node for MyPortfolio copies is built separately from the node created when
            // loading existing state.
            var myPortfolioDataRootNode = MyPortfolioNodeFactory.Instance.createDataRootNode(myPlugin);
            var copiesPluginDataToMyPortfolio = new CopiesPluginDataToMyPortfolio(myPlugin, myPortfolioDataRootNode);
            
            buttonBarViewModel.CopyDataToMyPortfolio = copiesPluginDataToMyPortfolio.CopyDataToMyPortfolio;
            buttonBarViewModel.AddSystemsToModelAndGetFailedAction = copiesPluginDataToMyPortfolio.AddSystemsToModelAndGetFailed;

            // Host-initiated save and add-systems requests both go through the button bar, and
            // AddSystems reports failure back through the event args.
            myPlugin.PluginOwner.SaveState += (s, e) => buttonBarViewModel.SavePlugin();
            myPlugin.PluginOwner.AddSystems += (s, e) => {e.Failed = buttonBarViewModel.AddSystemsToModelAndGetFailed();};

            CheckIfPluginDataExistsAndLoad(mainView, myPlugin);
        }


        private static void CheckIfPluginDataExistsAndLoad(QPSView mainView, QuickPlatformSelectorPlugin myPlugin)
        {
            var serializedPluginState = myPlugin.PluginOwner.SerializedPluginState;
            // Null or empty host state means a new scenario: nothing is loaded and the view keeps
            // its defaults.
            if (!string.IsNullOrEmpty(serializedPluginState))
            {
                // The as cast gives null if the factory returns another node type, and that null
                // is passed on to the view.
                var myportfolioDataRootNode = MyPortfolioNodeFactory.Instance.createNode(serializedPluginState) as MyPortfolioDataRootNode;
                mainView.cloneFromData(myportfolioDataRootNode);
            }
        }
    }
}
