using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using GaldaLor.Synergy.MyPortfolio.Model;
using GaldaLor.Synergy.MyPortfolio.Model.Saver;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.ViewModelSupport;
using GaldaLor.Synergy.MyPortfolio.Interface.Properties;
using GaldaLor.Synergy.MyPortfolio.Interface.Utility;
using GaldaLor.Synergy.MyPortfolio.Interface.View;

namespace GaldaLor.Synergy.MyPortfolio.Interface.ViewModel
{
    using Resources = GaldaLor.Synergy.MyPortfolio.Interface.Properties.Resources;

    /// <summary>
    /// This class is responsible for providing all the necessary datacontext for RestoreBackupView
    /// </summary>
    public class RestoreBackupViewModel
    {
        private ScenarioMetadata scenario;
        private String backupFile;
        private ProjectsListViewModel projectsListViewModel;
        private IStoreNamedFiles storage;
        private ProjectViewModel projectViewModel;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="scenario">This is the Scenario Model object</param>
        /// <param name="backupFile">This is the file path for the .bk file</param>
        /// <param name="projectsListViewModel">ProjectListViewModel object</param>
        /// <param name="storage">This object is needed to get the file names using IStoreNamedFiles</param>
        public RestoreBackupViewModel(ScenarioMetadata scenario, String backupFile, ProjectsListViewModel projectsListViewModel, IStoreNamedFiles storage)
        {
            this.scenario = scenario;
            this.backupFile = backupFile;
            this.projectsListViewModel = projectsListViewModel;
            this.storage = storage;
            if (scenario != null)
            {                
                // Selects the project owning the scenario before the message is built, because the
                // message reads SelectedProjectView.Name.
                SelectTheProjectForExistingScenario();
            }
            ChangeMessageAndButtonVisibility();
            AttachCommands();
        }

        #region Properties for view
        /// <summary>
        /// This property is used for displaying the message
        /// </summary>
        public String Message { get; private set; }

        /// <summary>
        /// This property is used for displaying the command for existing scenario (Duplicate)
        /// </summary>
        public ComposableCommand RestoreAndDuplicateCommand { get; private set; }
        
        /// <summary>
        /// This property is used for displaying the command for existing scenario (Overwrite)
        /// </summary>
        public ComposableCommand RestoreAndOverwriteCommand { get; private set; }

        /// <summary>
        /// This property is used for displaying the command for existing scenario (Ignore)
        /// </summary>
        public ComposableCommand IgnoreExistingCommand { get; private set; }

        /// <summary>
        /// This property is used for displaying the command for existing scenario (New)
        /// </summary>
        public ComposableCommand RestoreAndNewCommand { get; private set; }

        /// <summary>
        /// This property is used for displaying the command for Non existing scenario (Ignore)
        /// </summary>
        public ComposableCommand IgnoreNonExistingCommand { get; private set; }

        /// <summary>
        /// This property is used for closing the Restore Backup dialog box from the viewmodel
        /// </summary>
        public ComposableCommand CloseDialogBox { get; set; }

        /// <summary>
        /// This property is used for displaying the visibility of buttons associated with existing scenario
        /// </summary>
        public Visibility ExistingScenario { get; private set; }

        /// <summary>
        /// This property is used for displaying the visibility of buttons associated with non existing scenario
        /// </summary>
        public Visibility NonExistingScenario { get; private set; }
        #endregion

        /// <summary>
        /// This method is used for attaching  commands with methods
        /// </summary>
        private void AttachCommands()
        {
            RestoreAndDuplicateCommand = new ComposableCommand(RestoreAndDuplicate);
            RestoreAndOverwriteCommand = new ComposableCommand(RestoreAndOverwrite);
            IgnoreExistingCommand = new ComposableCommand(IgnoreExistingScenarios);
            RestoreAndNewCommand = new ComposableCommand(RestoreAndNew);
            IgnoreNonExistingCommand = new ComposableCommand(IgnoreNonExistingScenarios);
        }


        /// <summary>
        /// This method is used for changing the visibility of buttons and displaying the message
        /// </summary>
        private void ChangeMessageAndButtonVisibility()
        {
            // A null scenario means the backup has no matching scenario, and only the non-existing
            // buttons are shown.
            ExistingScenario = (scenario != null) ? Visibility.Visible : Visibility.Collapsed;
            NonExistingScenario = (scenario == null) ? Visibility.Visible : Visibility.Collapsed;
            // Throws if backupFile is null or invalid. For a missing file the last-write time is a
            // fixed default rather than an error.
            String lastModifiedDateAndTime = File.GetLastWriteTime(backupFile).ToString(CultureInfo.CurrentCulture);

            Message = (scenario != null) ?
                       String.Format(Resources.RestoreExistingScenarioMsg, scenario.Name,
                                     projectsListViewModel.SelectedProjectView.Name,
                                     lastModifiedDateAndTime)
                                        :
                       String.Format(Resources.RestoreNonExistingScenarioMsg, lastModifiedDateAndTime);
        }

        /// <summary>
        /// This method is used for selecting the project by checking if the scenario guid exists in the scenarios of project
        /// </summary>
        private void SelectTheProjectForExistingScenario()
        {
            // Throws NullReferenceException at the next line if no project contains a scenario
            // with this GUID.
            var expectedProject = projectsListViewModel.Projects.Where(project => project.Scenarios.FirstOrDefault(scenario => scenario.GUID == this.scenario.GUID) != null).FirstOrDefault();
            expectedProject.IsSelected = true;
        }
        #region Interface related methods
        /// <summary>
        /// This method is used for copying the backup file to scenario file and also creates a new scenario.
        /// Triggered when clicked on the button "Restore & Duplicate" and also used for Restore New
        /// </summary>
        private void RestoreAndDuplicate()
        {
            CreateNewScenarioAndRestoreBackupToIt(true);
        }

        /// <summary>
        /// This method is used for copying the backup file to scenario file and updates the persist date with current datetime
        /// Triggered when clicked on the button "Restore & Overwrite"
        /// </summary>
        private void RestoreAndOverwrite()
        {
            CopyBackupFile();
            CloseRestoreDialogBox();
        }

        /// <summary>
        /// This method is used for updating the persist date of the scenario
        /// Triggered when clicked on the button "Ignore"
        /// </summary>
        private void IgnoreExistingScenarios()
        {
            UpdateAndPersistScenarioDateTime();
            CloseRestoreDialogBox();
        }

        /// <summary>
        /// This method is used for creating a new scenario and restoring backup to it.
        /// Triggered when clicked on the button "Restore & New"
        /// </summary>
        private void RestoreAndNew()
        {
            // The project dialog gives no result, so a new project is detected by the project
            // count growing.
            int numberOfProjects = projectsListViewModel.Projects.Count;
            if (projectViewModel == null)
            {
            // Only asks for a new project the first time; once a scenario has been created,
            // projectViewModel is set and the dialog is skipped.
            projectsListViewModel.ShowProjectDialogBox(null, Application.Current.MainWindow);
            }
            int newNumberOfProjects = projectsListViewModel.Projects.Count;
            if (newNumberOfProjects > numberOfProjects || projectViewModel != null)
            {
                CreateNewScenarioAndRestoreBackupToIt(false);
            }
        }

        /// <summary>
        /// This method is used for ignoring non existing scenario
        ///  Triggered when clicked on the button "Ignore"
        /// </summary>
        private void IgnoreNonExistingScenarios()
        {
            DeleteNonExistingScenariosBackupFiles();
            CloseRestoreDialogBox();
        }

        /// <summary>
        /// This method is used for closing restore backup dialog box
        /// </summary>
        private void CloseRestoreDialogBox()
        {
            // Set by the view; when it is null, the dialog stays open.
            if (CloseDialogBox != null)
            {
                CloseDialogBox.Execute(null);
            }
        }

        /// <summary>
        /// This method is used for copying the backup file contents to scenario file
        /// </summary>
        private void CopyBackupFile()
        {
            if (File.Exists(backupFile))
            {
                // Overwrites the scenario file of the same name in the folder above the project
                // folder that holds the backup. It must run while scenario points at the target,
                // because ScenarioFileName reads it.
                File.Copy(backupFile, NewScenarioFileFullPath, true);
                UpdateAndPersistScenarioDateTime();
            }
        }

        /// <summary>
        /// This method is used for updating the scenario persist date with current date time and persisting the changes
        /// </summary>
        private void UpdateAndPersistScenarioDateTime()
        {
            // Persisting saves the whole repository, not only this scenario.
            scenario.LastUpdatedDate = DateTime.Now;
            projectsListViewModel.ProjectsRepository.PersistAll();
        }

        /// <summary>
        /// This method is used for creating a new scenario and rename the backup file to the scenario guid and
        /// copy the backup file contents to the scenario file
        /// </summary>
        /// <param name="isExistingScenario"></param>
        private void CreateNewScenarioAndRestoreBackupToIt(bool isExistingScenario)
        {
            projectViewModel = projectsListViewModel.SelectedProjectView;
            if (projectViewModel != null)
            {
                // The add-scenario dialog returns nothing, so success is detected by the scenario
                // count growing. If it is cancelled, nothing is restored and the dialog stays
                // open.
                int numberOfScenarios = projectViewModel.Scenarios.Count;
                Mediator.Instance.NotifyColleagues(ViewModelMessages.OpenAddScenarioDialogBox, projectViewModel);
                int newNumberOfScenarios = projectViewModel.Scenarios.Count;
                if (newNumberOfScenarios > numberOfScenarios)
                {
                    if (isExistingScenario)
                    {
                        // Touching the original scenario here must happen before scenario is
                        // replaced by the new one.
                        UpdateAndPersistScenarioDateTime();
                    }
                    // The newly added scenario is assumed to be the selected one, and the backup
                    // is copied into its file.
                    scenario = projectViewModel.SelectedScenarioView.Scenario;
                    CopyBackupFile();
                    if (!isExistingScenario)
                    {
                        // Resetting to null makes ScenarioFileName derive the name from the backup
                        // file again, so the orphan backups for that name are deleted.
                        scenario = null;
                        DeleteNonExistingScenariosBackupFiles();
                    }
                    CloseRestoreDialogBox();
                }
            }
        }

        /// <summary>
        /// This method is used for deleting the non existing scenarios backup files which are there in My portfolio folder
        /// </summary>
        private void DeleteNonExistingScenariosBackupFiles()
        {
            // Matches by substring, so any stored file whose name contains the scenario file name
            // is deleted.
            IEnumerable<string> backupfiles = storage.GetFileNames(true).Where(fileName => fileName.Contains(ScenarioFileName));
            backupfiles.ToList().ForEach(backupFile => File.Delete(backupFile));
        }
        #endregion


        #region private Properties
        /// <summary>
        /// This property is used for getting the MyPortfolio folder path
        /// </summary>
        private String MyPortfolioFolderPath
        {
            get
            {
                // The backup is expected two levels below the portfolio folder; scenario files
                // live at the portfolio root.
                String projectFolderPath = Directory.GetParent(backupFile).FullName;
                return Directory.GetParent(projectFolderPath).FullName;
            }
        }

        /// <summary>
        /// This property is used for storing the full file path of scenario file path
        /// </summary>
        private String NewScenarioFileFullPath
        {
            get { return Path.Combine(MyPortfolioFolderPath, ScenarioFileName); }
        }

        /// <summary>
        /// This property is used for storing the scenario Guid or file name without extension (.scn, .bk)
        /// </summary>
        private String ScenarioFileName
        {
            get
            {
                String fileName = String.Empty;
                if (scenario == null)
                {
                    String backupfileName = Path.GetFileName(backupFile);
                    // The backup file name must contain ".scn", otherwise IndexOf returns -1 and
                    // Substring throws. For example, abc.scn.bk gives abc.
                    fileName = backupfileName.Substring(0, backupfileName.IndexOf(".scn"));
                }
                else
                {
                    fileName = scenario.GUID;
                }
                return String.Format("{0}.{1}", fileName, "scn");
            }
        }
        #endregion Properties
    }
}
