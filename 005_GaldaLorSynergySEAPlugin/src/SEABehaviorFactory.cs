/*
 * Connects a new SEAView to its models and commands when the plugin's view is created.
 * WireAndReturnView builds the SEAModel, sets the data contexts of the view and its sub-views, and
 * gives the view models callbacks that switch the Generate Report button. It also binds the add
 * and generate commands. The view and model are kept in static properties so those callbacks and
 * GenerateReportCommand can reach them later. Each call overwrites them, so they always refer to
 * the most recently wired view.
 */
using System;
using System.Linq;
using GaldaLor.Synergy.Core.ViewModelSupport;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.MyPortfolio.Model;
using GaldaLor.Synergy.SEA.Model;
using GaldaLor.Synergy.SEA.ReportGenerator;
using GaldaLor.Synergy.SEA.View;
using GaldaLor.Synergy.SEA.ViewModel;

namespace GaldaLor.Synergy.SEA.Plugin
{
    public static class SEABehaviorFactory
    {
        private static SEAView SEAMainView { get; set; }
        private static SEAModel Model { get; set; }

        public static void WireAndReturnView(SEAView mainView, SEAPlugin myPlugin, ScenarioModel scenarioModel, Project project, ScenarioMetadata scenarioMetadata)
        {
            // Create SEAModel containing all data that this plugin requires.
            var seaModel = new SEAModel(scenarioModel);

            // Use the sea model as the data context of the main view.
            mainView.DataContext = seaModel;

            // The grid view model can only turn the report button off, through this callback.
            var gridViewModel = new StorageSystemGridViewModel(seaModel, project, scenarioMetadata)
                                                 {
                                                     DisableGenerateReportButton = new Action(DisableGenerateReportButton)
                                                 };
            mainView.StorageSystemView.DataContext = gridViewModel;

            // The report options view model gets a callback that can turn the button either on or
            // off.
            var reportOptionsViewModel = new ReportOptionsViewModel { EnableDisableGenerateReportButton = new Action<bool>(EnableDisableGenerateReportButton) };
            mainView.ReportOptionsView.DataContext = reportOptionsViewModel;

            mainView.StorageSystemView.AddStorageSystemButton.Command = new AddStorageSystemCommand(mainView, seaModel).AddStorageSystem;
            mainView.ButtonBarView.GenerateReportButton.Command = new ComposableCommand(GenerateReportCommand);

            SEAMainView = mainView;
            Model = seaModel;
        }

        private static void DisableGenerateReportButton()
        {
            EnableDisableGenerateReportButton(false);
        }

        private static void EnableDisableGenerateReportButton(bool enable)
        {
            SEAMainView.ButtonBarView.GenerateReportButton.IsEnabled = enable;
        }

        private static void GenerateReportCommand()
        {
            double kwCost = 0;
            double thermCost = 0;
            var customer = SEAMainView.CustomerInformationView.CustomerNameTextBox.Text;
            // TryParse leaves a cost at 0 when its text is not a number, so the report is built
            // with a zero cost instead of stopping.
            double.TryParse(SEAMainView.ReportOptionsView.CostOfThermTextBox.Text, out thermCost);
            double.TryParse(SEAMainView.ReportOptionsView.CostOfKiloWattsTextBox.Text, out kwCost);
            var model = SEAMainView.StorageSystemView.DataContext as StorageSystemGridViewModel;
            GenerateReport report = new GenerateReport();
            report.StorageSystems = model.StorageSystems;
            report.CostPerKW = kwCost;
            report.CostPerTherm = thermCost;
            report.CustomerName = customer;

            GenerateFileName generateFileName = new GenerateFileName();
            // The host part of the file name comes from the first storage system, so this expects
            // the grid to hold at least one system.
            generateFileName.HostName = model.StorageSystems.FirstOrDefault().HostName;
            generateFileName.ProjectName = model.Project.Name;
            generateFileName.ScenarioMetadataName = model.Scenario.Name;
            // The report is built only after the user confirms a save location, and it is saved to
            // the chosen path.
            if (generateFileName.ShowFileDialogBox())
            {
               generateFileName.SaveReportToDisk(report.GetReport());
            }
        }
    }
}
