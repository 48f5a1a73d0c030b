/*
 * A view model that exposes a scenario's reporting and export actions as commands, each bound to a
 * private handler when the object is constructed. It holds the scenario model, project and
 * scenario metadata, and every handler reads them only when its command runs. Some handlers open a
 * dialog: they build a fresh view and view model from the three fields, set the view's
 * DataContext, and show it in a new DialogBox. Other handlers write output into a folder the user
 * picks through the shared folder-browser helper, then report the outcome with message boxes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using Microsoft.VisualBasic;
using GaldaLor.Synergy.Common;
using GaldaLor.Synergy.Common.Model;
using GaldaLor.Synergy.Common.Providers;
using GaldaLor.Synergy.Common.Utility;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.ViewModelSupport;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.MyPortfolio.Model;
using GaldaLor.Synergy.PowerpointExporter.View;
using GaldaLor.Synergy.PowerpointExporter.ViewModel;
using GaldaLor.Synergy.Reports.BOMOutput;
using GaldaLor.Synergy.Reports.CLIOutput;
using GaldaLor.Synergy.Reports.Properties;
using GaldaLor.Synergy.Reports.View;

namespace GaldaLor.Synergy.Reports.ViewModel
{
    [AutoNotifyPropertyChanged]
    public class ReportsViewModel
    {
        /// <summary>
        /// Shared by every handler and passed on unchanged to each dialog's view model and output
        /// engine.
        /// </summary>
        ScenarioModel model;
        Project project;
        ScenarioMetadata scenario;

        public ComposableCommand VisioDiagramCommand { get; private set; }
        public ComposableCommand GenerateCLIScriptsFileCommand { get; private set; }
        public ComposableCommand MoularDocumentEngineCommand { get; private set; }
        public ComposableCommand QuestionnaireCommand { get; private set; }
        public ComposableCommand PPTExportCommand { get; private set; }
        public ComposableCommand BOMExportToFileCommand { get; private set; }
        public ComposableCommand ScenarioExportToTclipCommand { get; private set; }
        public ComposableCommand CopyBOMToClipboardCommand { get; private set; }

        public ReportsViewModel(ScenarioModel model, Project project, ScenarioMetadata scenario)
        {
            this.model = model;
            this.project = project;
            this.scenario = scenario;

            // The commands capture method groups, so the handlers run against whatever the fields
            // hold when a command executes, not when it is attached.
            this.AttachCommands();
        }

        private void AttachCommands()
        {
            MoularDocumentEngineCommand = new ComposableCommand(OpenModularDocumentEngineWindow);
            VisioDiagramCommand = new ComposableCommand(ShowVisioSelectionDialog);
            PPTExportCommand = new ComposableCommand(ShowPPTDialog);
            GenerateCLIScriptsFileCommand = new ComposableCommand(GenerateCLIScriptsFile);
            QuestionnaireCommand = new ComposableCommand(OpenQuestionnaireEditor);
            BOMExportToFileCommand = new ComposableCommand(GenerateBOMTSVFile);
            ScenarioExportToTclipCommand = new ComposableCommand(SendScenarioModelToTclip);
            CopyBOMToClipboardCommand = new ComposableCommand(CopyBOMToClipboard);
        }

        private void ShowPPTDialog()
        {
            // The query is lazy and is evaluated twice, once by Count and once by ToList.
            var systemsWithMissingPlatform = model.StorageSystems.Where(s => s.BoundPlatformIfKnown == null);
            if(systemsWithMissingPlatform.Count() > 0)
            {
                string systemsName = string.Empty;
                // Each name is followed by ", ", so the systems A and B give "A, B, ".
                systemsWithMissingPlatform.ToList().ForEach(s => systemsName += s.GetStorageSystemName() + ", ");

                // Trim drops the trailing space and Trim(',') then drops the trailing comma, so
                // "A, B, " is shown as "A, B".
                Interaction.MsgBox("Product database lacks details for platform. Hence PowerPoint output " +
                                   "could not be generated for following systems: " +
                                   systemsName.Trim().Trim(new char[] { ',' }),
                                   MsgBoxStyle.OkOnly,
                                   null);
                // Returns when even one system has no bound platform, so the export dialog never
                // opens for a partly known model.
                return;
            }

            var pptView = new ExportPPTView();

            var exportViewModel = new ExportPPTViewModel(model, project, scenario);

            pptView.DataContext = exportViewModel;

            var customerDialogBox = new DialogBox();
            // Lets the export view model close its own host dialog.
            exportViewModel.CloseDialogBox = new ComposableCommand(customerDialogBox.Close);

            // Unlike the other dialogs here, this one is passed the application's main window and
            // true.
            customerDialogBox.Show(pptView, 
                "Export Data to Powerpoint", 
                Resources.Icons.GaldaLorIcon,
                Application.Current.MainWindow, 
                true);
        }

        private void OpenModularDocumentEngineWindow()
        {
            var modularDocumentEngineView = new ModularDocumentEngineView();

            var modularDocumentEngineViewModel = new ModularDocumentEngineViewModel(model, project, scenario);

            modularDocumentEngineView.DataContext = modularDocumentEngineViewModel;

            var dialogBox = new DialogBox();

            // The view model gets no close command, so this dialog is closed only by its host.
            dialogBox.Show(modularDocumentEngineView, 
                "Choose Document Modules", 
                Resources.Icons.GaldaLorIcon, 
                null, 
                false);
        }

        private void ShowVisioSelectionDialog()
        {
            var dialogBox = new DialogBox();
            var view = new VisioSelectionView();

            var viewModel = new VisioSelectionViewModel(model, project, scenario);

            view.DataContext = viewModel;

            // Hands the view's list control to the view model so it can reach that control
            // directly; this needs the view to be constructed first.
            viewModel.MyListView = view.MyListView;

            dialogBox.Show(view, 
                "Visio Selection", 
                Resources.Icons.GaldaLorIcon,
                view.Parent as Window, 
                false);
        }

        /// <summary>
        /// Returns false and warns the user when any system in the model is E-Series, which blocks
        /// CLI output for the whole model even if other systems qualify.
        /// </summary>
        private bool CheckSelectionAndDisplayDialogs()
        {
            if (model.StorageSystems.Any(s => s.IsESeries()))
            {
                Interaction.MsgBox("CLI Output cannot be generated for E-Series systems", MsgBoxStyle.OkOnly);
                return false;
            }
            return true;
        }

        private void GenerateCLIScriptsFile()
        {
            if (CheckSelectionAndDisplayDialogs() == false)
            {
                return;
            }
            try
            {
                var resultFolderPath = OpenSaveFileDialogAndChooseDirectory("CLI Output");

                // An empty path means the user cancelled or the helper already reported an error,
                // so nothing is generated.
                if (resultFolderPath.Length > 0)
                {
                    var cliScriptsEngine = new CLIScriptsEngine(model, resultFolderPath);
                    var errorCLIsWebQueryReturned = cliScriptsEngine.Generate();
                    // Generate returns true when the web query returned CLI errors. Only then is
                    // the warning shown and the folder opened; on false nothing more is shown.
                    if(errorCLIsWebQueryReturned)
                    {
                        MessageBox.Show(Resource.CLIScriptWarningMessage, "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);

                        // Open folder where CLI scripts are generated
                        Process.Start(resultFolderPath);
                    }
                }
            }
            catch (Exception e)
            {
                // The fixed text is followed by the exception's own message.
                string message = string.Format("{0} {1}", "The system cannot produce the output. Please try again. If the problem persists, please contact Synergy support team.", e.Message);
                MessageBox.Show(message, "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        private void SendScenarioModelToTclip()
        {
            try
            {
                var authenticator = new Authenticator(new AnodeCredentialProvider());
                // Uses credentials already stored for the application, so the user is not prompted
                // here.
                var applicationCredentials = authenticator.AuthenticateWithSynergyStoredCredentials();
                if (applicationCredentials.Authenticated)
                {
                    var translator = new SendTo(new TclipSendToProvider());
                    // The previous receipt is passed along with the model and credentials.
                    SendToReceipt receipt = translator.Push(model, applicationCredentials, scenario.LastSendToReceipt);
                    if (receipt.Posted)
                    {
                        // The new receipt replaces the old one only when the push was posted, so a
                        // failed send leaves the last good receipt in place.
                        scenario.LastSendToReceipt = receipt;
                        // Opens the location returned in the receipt.
                        Process.Start(receipt.SendToResourceLocation);
                    }
                    else
                    {
                        MessageBox.Show(receipt.Message, "Scenario Send Failure", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    }
                }
                else
                {
                    MessageBox.Show(applicationCredentials.Message,
                                    "Scenario Send Failure -- Authentication",
                                    MessageBoxButton.OK,
                                    MessageBoxImage.Exclamation);
                }
            }
            catch (Exception ex)
            {
                string message = string.Format("{0} {1}", "The system cannot produce the output. Please try again. If the problem persists, please contact Synergy support team.", ex.Message);
                MessageBox.Show(message, "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        private void GenerateBOMTSVFile()
        {
            try
            {
                // Despite the variable name, this is the folder the user picked, not a file.
                var resultFilePath = OpenSaveFileDialogAndChooseDirectory("Parts List Output");
                if (resultFilePath.Length > 0)
                {
                    var bomOutputEngine = new BOMOutputEngine(model, resultFilePath);
                    bomOutputEngine.Generate();

                    // Open folder where BOM is written
                    Process.Start(resultFilePath);
                }
            }
            catch (Exception e) {
                string message = string.Format("{0} {1}", "The system cannot produce the output. Please try again. If the problem persists, please contact Synergy support team.", e.Message);
                MessageBox.Show(message, "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
            }

        }

        private void CopyBOMToClipboard()
        {
            // Builds the parts list in memory through the static engine method, with no folder
            // prompt, and replaces the clipboard's text with it.
            string bomString = BOMOutputEngine.GenerateBOMString(model);
            Clipboard.SetText(bomString);

        }

        private void OpenQuestionnaireEditor()
        {
            var questionnaireOptions = new RDSQuestionaireOptions();

            // The constructor takes project, scenario and model, in a different order from the
            // other dialog view models here.
            var questionnaireViewModel = new RDSQuestionaireOptionsViewModel(project, scenario, model);

            questionnaireOptions.DataContext = questionnaireViewModel;

            var customerDialogBox = new DialogBox();
            // Lets the questionnaire view model close its own host dialog.
            questionnaireViewModel.CloseDialogBox = new ComposableCommand(customerDialogBox.Close);

            customerDialogBox.Show(questionnaireOptions, "RDS Questionnaire Editor", Resources.Icons.GaldaLorIcon, null, false);
        }
        /// <summary>
        /// Returns the folder path the user chose, or an empty string when the dialog is cancelled
        /// or fails; callers test Length and do nothing on empty.
        /// </summary>
        private string OpenSaveFileDialogAndChooseDirectory(string outputName)
        {
            try
            {
                // A Windows Forms folder browser, used in this WPF class to pick a directory
                // rather than a file.
                var fileBrowser = new System.Windows.Forms.FolderBrowserDialog();

                fileBrowser.ShowNewFolderButton = true;

                // Presets the browser to a default location built from the project, the scenario's
                // name and the kind of output.
                var suggestedFileName = Util.Util.CreateDefaultOutputLocation(project, scenario.Name, outputName);
                fileBrowser.SelectedPath = suggestedFileName;

                // Only Cancel is treated as no choice; any other result returns the selected path.
                if (fileBrowser.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                {
                    return string.Empty;
                }

                return fileBrowser.SelectedPath;
            }
            catch (Exception e)
            {                
                // The error is reported here, so a caller's own catch block never sees failures
                // from this dialog.
                string message = string.Format("{0} {1}", "The system cannot produce the output. Please try again. If the problem persists, please contact Synergy support team.", e.Message);
                MessageBox.Show(message, "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
                return string.Empty;
            }
        }
    }
}
