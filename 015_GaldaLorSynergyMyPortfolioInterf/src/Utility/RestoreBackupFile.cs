/*
 * Scans the stored backup files and opens a recovery dialog for each backup it considers worth
 * restoring. A backup whose name contains a known scenario's GUID is offered only if it was
 * written after that scenario's LastUpdatedDate, and only the newest such backup is offered.
 * Backups that match no known scenario are grouped by the name before ".scn", and the newest file
 * of each group is offered without a scenario. Each offer binds a new RestoreBackupViewModel to a
 * RestoreBackupView shown in a DialogBox, and the dialog's Close is handed to the view model as
 * its close command.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Windows;
using System.Windows.Controls;
using GaldaLor.Synergy.Common;
using GaldaLor.Synergy.Common.Utility;
using GaldaLor.Synergy.Core.ViewModelSupport;
using GaldaLor.Synergy.MyPortfolio.Interface.View;
using GaldaLor.Synergy.MyPortfolio.Interface.ViewModel;
using GaldaLor.Synergy.MyPortfolio.Model;
using GaldaLor.Synergy.MyPortfolio.Model.Saver;
using GaldaLor.Synergy.Resources;

namespace GaldaLor.Synergy.MyPortfolio.Interface.Utility {
    public class RestoreBackupFile {
        #region Private Fields

        private ProjectsListViewModel projectsListViewModel;
        /// <summary>
        /// Holds only the view model of the most recently opened dialog; each prompt replaces it.
        /// </summary>
        private RestoreBackupViewModel restoreBackupViewModel;
        private IStoreNamedFiles storage;

        #endregion Private Fields

        #region Constructors

        public RestoreBackupFile(ProjectsListViewModel projectsListViewModel, IStoreNamedFiles storage) {
            this.projectsListViewModel = projectsListViewModel;
            this.storage = storage;
        }

        #endregion Constructors

        #region Public Methods

        /// <summary>
        /// Known scenarios are checked before orphaned backups, which sets the order in which
        /// dialogs appear.
        /// </summary>
        public void CheckForBackup() {
            CheckBackupForExistigScenarios();

            CheckBackupForNonExistingScenarios();
        }

        #endregion Public Methods

        #region Private Methods

        private void CheckBackupForExistigScenarios() {
            Scenarios.ToList().ForEach(scenario => {
                CheckLastUpdatedTimeForEachScenarioIfBackupExists(scenario);
            });
        }

        private void CheckLastUpdatedTimeForEachScenarioIfBackupExists(ScenarioMetadata scenario) {
            // A file belongs to the scenario whenever its name contains the scenario's GUID as a
            // substring.
            var scenarioBackupFiles = storage.GetFileNames(true).Where(fileName => fileName.Contains(scenario.GUID));

            if (scenarioBackupFiles != null && scenarioBackupFiles.Count() > 0) {
                var backupFiles = scenarioBackupFiles.OrderByDescending(file => File.GetLastWriteTime(file));

                // The list is sorted newest first, so this picks the newest backup written after
                // the last update. For example, with backups at 10:00 and 12:00 and
                // LastUpdatedDate 11:00, the 12:00 backup is offered; with LastUpdatedDate 13:00,
                // nothing is offered.
                var latestBackupFile = backupFiles.Where(file => File.GetLastWriteTime(file) > scenario.LastUpdatedDate).FirstOrDefault();

                if (latestBackupFile != null) {
                    PromptTheUserInCaseValidBackupFound(scenario, latestBackupFile);
                }
            }
        }

        private void CheckBackupForNonExistingScenarios() {
            var scenarioBackupFiles = new List<string>();

            storage.GetFileNames(true).ToList().ForEach(backupFile => {
                // A file is orphaned when no scenario in any project has a GUID contained in its
                // name.
                var scenarioById = Scenarios.Where(scenario => backupFile.Contains(scenario.GUID)).FirstOrDefault();

                if (scenarioById == null) {
                    scenarioBackupFiles.Add(backupFile);
                }
            });

            if (scenarioBackupFiles != null && scenarioBackupFiles.Count() > 0) {
                CheckforLastUpdatedTimeInTheBackupFiles(scenarioBackupFiles);
            }
        }

        private void CheckforLastUpdatedTimeInTheBackupFiles(IEnumerable<string> scenarioBackupFiles) {
            // Only names ending in ".scn" are kept, keyed by the text before the first ".scn". For
            // example, "abc.scn" gets the key "abc".
            var backupFilesByGroup = scenarioBackupFiles.Where(fileName => fileName.EndsWith(".scn")).
                GroupBy(fileName => fileName.Substring(0, fileName.IndexOf(".scn")));

            backupFilesByGroup.ToList().ForEach(backupFiles => {
                // There is no scenario date to compare against, so the newest file in the group is
                // offered.
                var backupFileToRestore = backupFiles.OrderByDescending(file => File.GetLastWriteTime(file)).FirstOrDefault();

                if (backupFileToRestore != null) {
                    // A null scenario tells the view model that the backup has no matching
                    // scenario.
                    PromptTheUserInCaseValidBackupFound(null, backupFileToRestore);
                }
            });
        }

        private void PromptTheUserInCaseValidBackupFound(ScenarioMetadata scenario, string backupFile) {
            var restoreBackupView = new RestoreBackupView();

            restoreBackupViewModel = new RestoreBackupViewModel(scenario, backupFile, projectsListViewModel, storage);

            restoreBackupView.DataContext = restoreBackupViewModel;

            var dialogBox = new DialogBox();

            dialogBox.HideClose = true;

            // The dialog is closed through the view model's CloseDialogBox command, which wraps
            // dialogBox.Close.
            restoreBackupViewModel.CloseDialogBox = new ComposableCommand(dialogBox.Close);

            dialogBox.Show(restoreBackupView, "GaldaLor Synergy Scenario Recovery", Icons.GaldaLorIcon, Application.Current.MainWindow, false);
        }

        /// <summary>
        /// Flattens the scenarios of every project. The query runs again on each access, so it
        /// reflects the repository's current contents.
        /// </summary>
        private IEnumerable<ScenarioMetadata> Scenarios {
            get { return projectsListViewModel.ProjectsRepository.Projects.SelectMany(project => project.Scenarios); }
        }

        #endregion Private Methods
    }
}
