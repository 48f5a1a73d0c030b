/*
 * Imports data from a file into a new scenario of the currently selected project. A JSON
 * interchange file (".tclip") goes through the JSON translator; any other file is read as
 * serialized backing storage. Each public import path first runs the Add Scenario dialog, which
 * creates the scenario and selects it. It then loads that scenario from local disk by its GUID,
 * fills its model from the file and saves it under the same GUID. The shared ProjectsListViewModel
 * supplies the selection, plugin collector, repository and storage, so the dialog must run before
 * loading, because the loader reads whatever scenario the dialog left selected.
 */
namespace GaldaLor.Synergy.MyPortfolio.Interface.ViewModel
{
    using GaldaLor.Synergy.Common.Utility;
    using GaldaLor.Synergy.Core.ModelSupport;
    using GaldaLor.Synergy.MyPortfolio.Model;
    using GaldaLor.Synergy.MyPortfolio.Model.Saver;
    using GaldaLor.Synergy.Model.Things;
    using GaldaLor.Synergy.Model.Translation;
    using GaldaLor.Synergy.MyPortfolio.Interface.Properties;
    using GaldaLor.Synergy.Resources;
    using System;
    using System.ComponentModel.Composition;
    using System.IO;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using GaldaLor.Synergy.Core.ViewModelSupport;

    [Export]
    public class ScenarioModelHelper
    {
        private ProjectsListViewModel projectsListViewModel;

        [ImportingConstructor]
        public ScenarioModelHelper(ProjectsListViewModel projectsListViewModel)
        {
            this.projectsListViewModel = projectsListViewModel;
        }

        /// <summary>
        /// Reads the whole file as text and has the translator fill the given model in place, so
        /// the caller's loaded scenario model is the one changed.
        /// </summary>
        public void Import(string importFileName, ScenarioModel model)
        {
            try
            {
                string rawJson = File.ReadAllText(importFileName);
                var importer = new TranslatesJsonModelToScenarioModel();
                importer.PopulateScenarioModelFromMinimumJsonSpecification(rawJson, model);
            } 
            catch (Exception e)
            {
                MessageBox.Show(string.Format("Unable to import json:\r\n {0}", e.Message), "Import Error");
                // Rethrowing stops the caller before it saves a half-filled model; ImportFile's
                // own catch then shows a second error box for the same failure.
                throw;
            }
        }

        /// <summary>
        /// Show the add scenario dialog box to the user.
        /// </summary>
        /// <param name="parent">Parent project.</param>
        /// <param name="scenarioViewModel">Scenario to edit, null for adding a new scenario.</param>
        /// <param name="openInEditMode">True if the dialog box is to edit an already existing scenario.
        /// False for Add a scenario.</param>
        /// <returns>the scenario added or edited, now the selected one; null when the dialog was cancelled.</returns>
        private ScenarioViewModel ShowScenarioDialogBox(ProjectViewModel parent, ScenarioViewModel scenarioViewModel, bool openInEditMode)
        {
            var addScenarioView = new AddScenarioView();
            // A null parent falls back to the selected project; with no project at all there is
            // nothing to add a scenario to, so null is returned.
            parent = projectsListViewModel.GetSelectedProjectViewIfParamIsNull(parent);
            if (parent == null)
                return null;

            parent.IsSelected = true;
            AddScenarioViewModel addScenarioViewModel;
            // A null scenario means add mode; otherwise the existing scenario is selected first
            // and handed to the dialog view model to edit.
            if (scenarioViewModel == null)
                addScenarioViewModel = new AddScenarioViewModel(parent, projectsListViewModel.pluginCollector,
                                                                        projectsListViewModel);
            else
            {
                scenarioViewModel.IsSelected = true;
                addScenarioViewModel = new AddScenarioViewModel(parent, scenarioViewModel, 
                                                                projectsListViewModel.pluginCollector, 
                                                                projectsListViewModel);
            }

            var dlg = new GaldaLor.Synergy.Common.Utility.DialogBox();
            addScenarioViewModel.ProjectsRepository = projectsListViewModel.ProjectsRepository;
            addScenarioViewModel.IsOpenedInEditMode = openInEditMode;
            // Lets the dialog view model close the dialog itself when its buttons are used.
            addScenarioViewModel.CloseDialogBox = new ComposableCommand(dlg.Close);
            addScenarioView.DataContext = addScenarioViewModel;
            string title = openInEditMode? "Edit Scenario" : "Add Scenario";
            FocusManager.SetFocusedElement(addScenarioView, addScenarioView.txtScenarioName);
            dlg.Show(addScenarioView, title,
                openInEditMode ? FrameworkIcons.EditScenario32x32 : FrameworkIcons.AddScenario32x32,
                Application.Current.MainWindow, false);
            // The result is read after Show returns; unless cancelled, the project's selected
            // scenario is returned, which the import paths rely on being the one just added.
            return addScenarioViewModel.IsCancelButtonPressed ? null : parent.SelectedScenarioView;
        }
        private ScenarioViewModel OpenAddScenarioDialogCommand(ProjectViewModel parent)
        {
            return ShowScenarioDialogBox(parent, null, false);
        }

        /// <summary>
        /// Upper-casing makes the test case-insensitive: "a.tclip" and "A.TCLIP" both match, while
        /// "a.tclip.bak" does not.
        /// </summary>
        public static bool FilenameIsToolsShareInterchange(string filename)
        {
            bool result = false;
            result = filename.ToUpperInvariant().EndsWith(".TCLIP", StringComparison.Ordinal);
            return result;
        }

        private void OpenImportJsonDialog()
        {
            // A null or empty filename means the user closed the file dialog without choosing, so
            // nothing is imported.
            string filename = Common.Utility.DialogBox.OpenFileDialog("Import Project", "Synergy Tools Model Interchange (*.tclip)|*.tclip");
            if (!string.IsNullOrEmpty(filename))
            {
                ImportFile(filename, false);
            }
        }

        /// <summary>
        /// Only ".tclip" names are handled here; any other filename returns without a message.
        /// </summary>
        public void ImportFile(string importFileName, bool promptBeforeImporting)
        {
            if (FilenameIsToolsShareInterchange(importFileName))
            {
                if (!File.Exists(importFileName))
                {
                    MessageBox.Show(Application.Current.MainWindow, Resources.ImportInvalidFileMsg, Resources.ImportInvalidFileHeading, MessageBoxButton.OK, MessageBoxImage.Hand);
                    return;
                }
                try
                {
                    bool userSaidDoIt = true;
                    if (promptBeforeImporting)
                    {
                        var project = projectsListViewModel.SelectedProjectView.Project;

                        if (project != null)
                        {
                            // The first format argument is a line break, so the resource text can
                            // place {0} wherever it needs one, with the file and project details
                            // filling the later placeholders.
                            string message = string.Format(Resources.ImportProjectMsg, "\r\n",
                                importFileName, project.Name, project.CustomerName, project.PublisherName, project.PublishedDate, project.Version);
                            userSaidDoIt = MessageBox.Show(Application.Current.MainWindow, message, Resources.ImportProjectTitle, MessageBoxButton.YesNo) == MessageBoxResult.Yes;
                        }
                        else
                        {
                            userSaidDoIt = false;
                            MessageBox.Show("Please select or create a project view and try to import again.", "Import Warning");
                        }
                    }

                    if (userSaidDoIt)
                    {
                        // Stops if the dialog was cancelled or no project was available, so
                        // nothing is loaded or saved.
                        if (OpenAddScenarioDialogCommand(null) == null)
                            return;
                        var loader = new PersistsScenariosToLocalDisk(projectsListViewModel.Storage);
                        // The GUID comes from the scenario the dialog just selected, not from
                        // anything in the file.
                        var scenarioGuid = Guid.Parse(projectsListViewModel.SelectedProjectView.SelectedScenarioView.Scenario.GUID);
                        var ms = loader.LoadScenario(scenarioGuid);
                        Import(importFileName, ms.Model);
                        // Saving happens only after Import succeeds; a failure jumps to the catch
                        // and leaves the scenario as the dialog created it.
                        ms.Saver.Save(scenarioGuid);
                    }
                }
                catch (Exception e)
                {
                    // Also catches the exception Import rethrows after showing its own message.
                    MessageBox.Show(string.Format("Unknown error attempting to import file {0}: {1}", importFileName, e.Message), "Import Error");
                }
            }
        }

        /// <summary>
        /// Recursively searches for a name no project uses, compared case-insensitively. On each
        /// clash the name is rebuilt from Util.GetIndex of the current name plus "(count)", and the
        /// search retries with count + 1, so it ends at the first unused name.
        /// </summary>
        private string CreateNewProjectName(string projectName, int count)
        {
            var anotherProjectFound = projectsListViewModel.Projects.Where(p => p.Project.Name.ToLower() == projectName.ToLower()).FirstOrDefault();
            if (anotherProjectFound != null)
            {
                projectName = Util.GetIndex(projectName) + "(" + count + ")";
                projectName = CreateNewProjectName(projectName, count + 1);
            }
            return projectName;
        }

        /// <summary>
        /// Loads the selected scenario and fills it from the file: ".tclip" files go through the
        /// JSON import, and any other file's bytes are deserialized into the scenario's storage
        /// with ScenarioModelSerializationBinder. The scenario is saved in either case.
        /// </summary>
        private void ImportSelectedScenario(string importFileName)
        {
            var loader = new PersistsScenariosToLocalDisk(projectsListViewModel.Storage);
            var scenarioGuid = Guid.Parse(projectsListViewModel.SelectedProjectView.SelectedScenarioView.Scenario.GUID);
            var ms = loader.LoadScenario(scenarioGuid);
            if (FilenameIsToolsShareInterchange(importFileName))
            {
                Import(importFileName, ms.Model);
            }
            else
            {
                var rawBytes = File.ReadAllBytes(importFileName);
                var s = ms.Storage as SimpleStorageForModels;

                s.DeserializeBackingStorage(rawBytes, new ScenarioModelSerializationBinder());
            }
            ms.Saver.Save(scenarioGuid);
        }

        /// <summary>
        /// The existence check comes before the dialog, so a missing file does not leave behind a
        /// newly added empty scenario.
        /// </summary>
        public void ImportScenario(string importFileName)
        {
            if (!File.Exists(importFileName))
            {
                MessageBox.Show(Application.Current.MainWindow, Resources.ImportInvalidFileMsg, Resources.ImportInvalidFileHeading, MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }
            // A cancelled dialog or absent project ends the import before anything is loaded.
            if (OpenAddScenarioDialogCommand(null) == null)
                return;
            ImportSelectedScenario(importFileName);
        }
    }
}
