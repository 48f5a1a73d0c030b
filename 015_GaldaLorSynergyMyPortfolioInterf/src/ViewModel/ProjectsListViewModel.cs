/*
 * Keeps the in-memory list of project view models for a MEF-composed portfolio screen and carries
 * out project, scenario and attachment actions requested through mediator messages, commands and
 * drag-and-drop. The list is built lazily from the projects repository the first time Projects is
 * read. Every change to the model ends in PersistAll, which saves the repository and broadcasts a
 * size update. Imports run in a fixed order: open the archive, ask for a password if needed, unzip
 * the project, resolve GUID and name clashes, write attachments, add the project, then write its
 * scenario files into storage. Exports and publishes zip a project, optionally with a password,
 * and a publish can go on to a recipients dialog that uploads in the background.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Ionic.Zip;
using GaldaLor.Synergy.Common.Utility;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.Core.ViewModelSupport;
using GaldaLor.Synergy.BootStrap;
using GaldaLor.Synergy.Metrics;
using GaldaLor.Synergy.MyPortfolio.Interface.Properties;
using GaldaLor.Synergy.MyPortfolio.Interface.Utility;
using GaldaLor.Synergy.MyPortfolio.Interface.View;
using GaldaLor.Synergy.MyPortfolio.Model;
using GaldaLor.Synergy.MyPortfolio.Model.Saver;
using GaldaLor.Synergy.MyPortfolio.Model.Saver.Util;
using GaldaLor.Synergy.Plugin;
using GaldaLor.Synergy.Resources;
using PostSharp;
using Telerik.Windows.Controls.DragDrop;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;

namespace GaldaLor.Synergy.MyPortfolio.Interface.ViewModel
{
    using Resources = GaldaLor.Synergy.MyPortfolio.Interface.Properties.Resources;

    /// <summary>
    /// Main viewmodel
    /// </summary>
    [Export]
    [AutoNotifyPropertyChanged]
    public partial class ProjectsListViewModel
    {
        #region private fields
        /// <summary>
        /// Backing field for SelectedProjectView; read directly by SelectedProjectSize so that the
        /// size lookup does not go through the setter's fallback logic.
        /// </summary>
        private ProjectViewModel selectedProjectView;
        private IManageScenarioWindows scenarioWindowOpener;
        private IStoreNamedFiles storage;
        /// <summary>
        /// Per-user application data root; combined with fileFolder to form the folder used for
        /// published archives and for extracting the two entries of the alternate import format.
        /// </summary>
        private string specialFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
        /// <summary>
        /// Starts and ends with a backslash, so specialFolder + fileFolder is a folder path ending
        /// in a separator and file names can be appended to it directly without Path.Combine.
        /// </summary>
        private string fileFolder = @"\GaldaLor, Inc\GaldaLor Synergy\EL2\";
        /// <summary>
        /// Null until first read through the Projects getter, which fills it from the repository;
        /// code inside this class reads Projects rather than this field so the lazy build always
        /// runs first.
        /// </summary>
        private ObservableCollection<ProjectViewModel> projects;
        /// <summary>
        /// Folder holding MyPortfolio.xml and the per-scenario .scn files; read once in the
        /// constructor and used to stop those files from being attached or overwritten by an
        /// export.
        /// </summary>
        private string myPortfolioPath;
        /// <summary>
        /// Root under which imported attachments are written, one subfolder per project name.
        /// </summary>
        private string myPortfolioAttachmentsFolderPath;
        private UpdateProjectRecipentViewModel updateProjectRecipentViewModel;
        /// <summary>
        /// Kept between calls so ShowRecipentsDialogBox can refuse to open a second recipients
        /// dialog while an earlier upload is still busy.
        /// </summary>
        private BackgroundWorker fileUploader;
        #endregion
        #region public fields
        /// <summary>
        /// Handed to every project, scenario and dialog view model this class creates.
        /// </summary>
        public ICollectPlugins pluginCollector;
        #endregion
        #region fields with OnPropertyChanged/AutoProperties
        public ComposableCommand OpenAddProjectDialog { get; private set; }
        public ComposableCommand OpenImportProjectDialog { get; private set; }
        public ComposableCommand ExpandCollpaseAllProject { get; private set; }
        /// <summary>
        /// Bound to the drag-and-drop handler; its parameter is expected to be a DragDropParameter
        /// whose dragged item is a scenario view model.
        /// </summary>
        public ComposableCommand DropCommand { get; private set; }
        /// <summary>
        /// User email address
        /// </summary>
        public string Email { get; set; }
        /// <summary>
        /// Source of the Project models shown in Projects; Add and Remove on it are paired with
        /// matching changes to Projects so the two stay in step.
        /// </summary>
        public IPersistProjects ProjectsRepository { get; private set; }
        public IManageScenarioWindows ScenarioWindowOpener
        {
            get
            {
                return scenarioWindowOpener;
            }
        }
        /// <summary>
        /// All the projects that we have
        /// </summary>
        public ObservableCollection<ProjectViewModel> Projects
        {
            // Reading this property is what triggers the first build of the collection from the
            // repository.
            get
            {
                CreateProjectViewModelsCollectionIfNecessary();

                return projects;
            }
            // Replaces the collection outright; a null assignment makes the next read rebuild it
            // from the repository.
            set
            {
                projects = value;
            }
        }
        public ProjectViewModel SelectedProjectView
        {
            get { return selectedProjectView; }
            // Two mediator messages go out on every set, even when the value is unchanged:
            // ProjectSelected carries whether a project is now selected, and ShowProjectDetail
            // carries the project itself, which may be null.
            set
            {
                // Clearing the selection while projects exist selects the first project instead,
                // so a null selection only sticks when the list is empty.
                if(value == null && Projects.Count() > 0)
                {
                    selectedProjectView = Projects.FirstOrDefault();
                }
                else
                {
                    selectedProjectView = value;
                }

                Mediator.Instance.NotifyColleagues(ViewModelMessages.ProjectSelected, selectedProjectView == null ? false : true);
                Mediator.Instance.NotifyColleagues(ViewModelMessages.ShowProjectDetail, selectedProjectView);
            }
        }
        public int NoOfProjects
        {
            get
            {
                // Reading the count goes through the Projects getter, so it can build the
                // collection from the repository.
                return Projects.Count();
            }
        }
        #endregion
        #region other fields
        /// <summary>
        /// Storage interface
        /// </summary>
        public IStoreNamedFiles Storage
        {
            get
            {
                return storage;
            }
        }

        /// <summary>
        /// Fields that are changed
        /// </summary>
        public Dictionary<AddProjectViewModel, Dictionary<string, string>> ChangedFields { get; set; }
        #endregion
        #region constructor
        /// <summary>
        /// MEF calls this constructor; the storage argument is matched by the contract name
        /// MyPortfolioFileStorage, so another IStoreNamedFiles export will not be chosen here.
        /// </summary>
        [ImportingConstructor]
        public ProjectsListViewModel(IPersistProjects projectsRepository, IManageScenarioWindows scenarioWindowOpener, ICollectPlugins pluginCollector, [Import("MyPortfolioFileStorage", typeof(IStoreNamedFiles))]IStoreNamedFiles storage, [Import]IKnowWhereToSaveMyPortfolio myPortfolioLocation)
        {
            this.scenarioWindowOpener = scenarioWindowOpener;
            ProjectsRepository = projectsRepository;
            this.pluginCollector = pluginCollector;
            this.storage = storage;
            // Both folder paths are read once from the location service and are not refreshed
            // later.
            this.myPortfolioPath = myPortfolioLocation.MyPortfolioFolderPath;
            this.myPortfolioAttachmentsFolderPath = myPortfolioLocation.MyPortfolioAttachmentsFolderPath;
            // Subscriptions are made before the commands exist; the handlers only run once a
            // message is sent, so this order does not matter during construction.
            RegisterMediatorMessages();
            AttachCommands();
        }

        /// <summary>
        /// Wraps each repository Project in a ProjectViewModel that points back to this list, then
        /// marks the first one selected. For an empty repository the collection is created empty
        /// and nothing is selected.
        /// </summary>
        private void CreateProjectViewModelsCollectionIfNecessary()
        {
            if (projects == null)
            {
                IEnumerable<ProjectViewModel> projectViewModels = from model in ProjectsRepository.Projects select new ProjectViewModel(model, pluginCollector, this);

                projects = new ObservableCollection<ProjectViewModel>(projectViewModels);

                if (Projects.Count() > 0)
                {
                    // Sets the flag on the project view model itself; the SelectedProjectView
                    // setter is not involved here.
                    Projects.ElementAtOrDefault(0).IsSelected = true;
                }
            }
        }
        #endregion
        #region commands
        private void AttachCommands()
        {
            OpenAddProjectDialog = new ComposableCommand(OpenAddProjectDialogCommand);
            OpenImportProjectDialog = new ComposableCommand(ImportProject);
            ExpandCollpaseAllProject = new ComposableCommand(ExpandCollapseAllProjects);
            DropCommand = new ComposableCommand((param) => DropSystem(param));
        }

        /// <summary>
        /// Acts only when the drag status is DropComplete. The target project comes from what the
        /// scenario was dropped on: a scenario's parent project, a project row, or the list itself.
        /// A null parameter or one that is not a DragDropParameter throws at the DragStatus read.
        /// </summary>
        private void DropSystem(object param)
        {
            bool _isTrue = false;
            var _param = param as DragDropParameter;
            // A null result here, from a dragged item that is not a scenario view model, makes
            // every branch below skip its work.
            var _draggedItem = _param.DraggedItem as ScenarioViewModel;
            if (_param.DragStatus == Telerik.Windows.Controls.DragDrop.DragStatus.DropComplete)
            {
                if (_param.DroppedItem is ScenarioViewModel)
                {
                    var _scenarioVM = _param.DroppedItem as ScenarioViewModel;
                    if (_draggedItem != null && _scenarioVM.ParentViewModel != null)
                    {
                        // When the dragged scenario is already in the target project, it is
                        // re-added to its current parent, a message names it as already existing
                        // in that project, and the method returns without persisting.
                        if (_scenarioVM.ParentViewModel.Scenarios.Contains(_draggedItem))
                        { _draggedItem.ParentViewModel.AddScenarioViewModel(_draggedItem); _isTrue = true; }

                        if (_isTrue)
                        {
                            _draggedItem.ParentViewModel.AddScenarioViewModel(_draggedItem);
                            // Post.Cast reaches the OnPropertyChanged method added by the
                            // AutoNotifyPropertyChanged aspect, letting code raise change
                            // notification for a property name.
                            Post.Cast<ProjectsListViewModel, IHaveOnPropertyChangedMethod>(this).OnPropertyChanged("NoOfScenarios");
                            MessageBox.Show(Application.Current.MainWindow, _draggedItem.Name + " Scenario already exists in " + _scenarioVM.ParentViewModel.Name + " Project.", "Redundent Scenario");
                            return;
                        }
                        // Moving a scenario deselects its old project, repoints the scenario's
                        // parent, adds it to the new project and selects that project; the new
                        // parent must be set before AddScenarioViewModel so the scenario records
                        // its new owner.
                        _draggedItem.ParentViewModel.IsSelected = false;
                        _draggedItem.ParentViewModel = _scenarioVM.ParentViewModel;
                        _scenarioVM.ParentViewModel.AddScenarioViewModel(_draggedItem);
                        _draggedItem.ParentViewModel.IsSelected = true;
                        // Persists through the target project's own list view model reference
                        // rather than this instance.
                        _scenarioVM.ParentViewModel.ProjectListViewModel.PersistAll();
                        Post.Cast<ProjectsListViewModel, IHaveOnPropertyChangedMethod>(this).OnPropertyChanged("NoOfScenarios");
                    }
                }

                else if (_param.DroppedItem is ProjectViewModel)
                {
                    var _projectVM = _param.DroppedItem as ProjectViewModel;
                    if (_draggedItem != null && _projectVM != null)
                    {
                        // Dropping onto the project that already holds the scenario re-adds it to
                        // that project and persists, then stops before the move steps below.
                        if (_projectVM.Scenarios.Contains(_draggedItem))
                        { _draggedItem.ParentViewModel.AddScenarioViewModel(_draggedItem); _draggedItem.ParentViewModel.ProjectListViewModel.PersistAll(); return; }

                        _draggedItem.ParentViewModel.IsSelected = false;
                        _draggedItem.ParentViewModel = _projectVM;
                        _projectVM.AddScenarioViewModel(_draggedItem);
                        _draggedItem.ParentViewModel.IsSelected = true;
                        _projectVM.ProjectListViewModel.PersistAll();
                    }
                }
                else if (_param.DroppedItem is ProjectsListViewModel)
                {
                    // Dropping onto the list itself re-adds the scenario to its current project
                    // and persists; no move happens.
                    if (_draggedItem != null)
                    { ProjectViewModel _vmodel = _draggedItem.ParentViewModel; _vmodel.AddScenarioViewModel(_draggedItem); _vmodel.ProjectListViewModel.PersistAll(); Post.Cast<ProjectsListViewModel, IHaveOnPropertyChangedMethod>(this).OnPropertyChanged("NoOfScenarios"); }
                }
            }
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Each handler casts the message payload to the type it expects, so a payload of another
        /// type throws InvalidCastException inside the mediator call. ExportProject receives the
        /// payload's string form, which later decides between export and publish.
        /// </summary>
        private void RegisterMediatorMessages()
        {
            Mediator.Instance.Register(x => OpenAddProjectDialogCommand(), ViewModelMessages.OpenAddProjectDialogBox);
            Mediator.Instance.Register(x => DeleteProject((ProjectViewModel)x), ViewModelMessages.ProjectDeleted);
            Mediator.Instance.Register(x => OpenAddScenarioDialogCommand((ProjectViewModel)x), ViewModelMessages.OpenAddScenarioDialogBox);
            Mediator.Instance.Register(x => OpenImportScenarioDialogCommand((ProjectViewModel)x), ViewModelMessages.OpenImportScenarioDialogBox);
            Mediator.Instance.Register(x => OpenEditScenarioDialogBox((ScenarioViewModel)x), ViewModelMessages.OpenEditScenarioDialogBox);
            Mediator.Instance.Register(x => LoadScenario((ScenarioViewModel)x), ViewModelMessages.LoadScenario);
            Mediator.Instance.Register(x => DeleteScenario((ScenarioViewModel)x), ViewModelMessages.ScenarioDeleted);
            Mediator.Instance.Register(x => DuplicateScenario((ScenarioViewModel)x), ViewModelMessages.DuplicateScenario);
            Mediator.Instance.Register(x => ExportScenario((ScenarioViewModel)x), ViewModelMessages.ExportScenario);
            Mediator.Instance.Register(x => OpenAddAttachmentDialogCommand((ProjectViewModel)x), ViewModelMessages.OpenAddAttachmentDialogBox);
            Mediator.Instance.Register(x => DeleteAttachment((AttachmentViewModel)x), ViewModelMessages.AttachmentDeleted);
            Mediator.Instance.Register(x => ExportProject(x.ToString()), ViewModelMessages.ExportProject);
            Mediator.Instance.Register(x => ImportProject(), ViewModelMessages.ImportProject);
            Mediator.Instance.Register(x => ExpandCollapseAllProjects(x), ViewModelMessages.ExpandAllProjects);
        }
        #endregion
        #region Commands
        /// <summary>
        /// The argument's string form must parse as a boolean ("True" or "false" in any case);
        /// anything else makes bool.Parse throw before any project changes. Only projects whose
        /// state differs are touched.
        /// </summary>
        public void ExpandCollapseAllProjects(object expand)
        {
            bool isExpanded = bool.Parse(expand.ToString());
            foreach (var p in Projects)
            {
                if(p.IsExpanded != isExpanded)
                p.IsExpanded = isExpanded;
            }
        }
        public void AddProjectViewModel(ProjectViewModel projectViewModel)
        {
            Projects.Add(projectViewModel);
        }
        #endregion
        #region ProjectViewModel
        /// <summary>
        /// Check ProjectViewModel, if null set it to selected project
        /// </summary>
        /// <param name="projectViewModel"></param>
        /// <returns></returns>
        public ProjectViewModel GetSelectedProjectViewIfParamIsNull(ProjectViewModel projectViewModel)
        {
            if (projectViewModel == null && SelectedProjectView != null)
            {
                projectViewModel = SelectedProjectView;
            }
            return projectViewModel;
        }
        /// <summary>
        /// If the selected project reports unsaved changes (the check is given true), no
        /// add-project view is shown.
        /// </summary>
        private void OpenAddProjectDialogCommand()
        {
            if (SelectedProjectView != null && SelectedProjectView.DoesExistUnsavedProjects(true))
            {
                return;
            }

            ShowProjectDialogBox(null, null);
        }

        /// <summary>
        /// With an owner window, a new add-project view and view model go into a separate dialog.
        /// Without one, ShowProjectDetail is broadcast and focus moves to the project name box of
        /// the add-project view embedded in the main window, whose content must be a
        /// MyPortfolioView.
        /// </summary>
        public void ShowProjectDialogBox(ProjectViewModel projectViewModel, Window owner)
        {
            if (owner != null)
            {
                AddProjectView addProjectView = new AddProjectView();
                AddProjectViewModel addProjectViewModel = new AddProjectViewModel(projectViewModel, pluginCollector, this, true, myPortfolioAttachmentsFolderPath);
                addProjectView.DataContext = addProjectViewModel;
                FocusManager.SetFocusedElement(addProjectView, addProjectView.txtProjectName);
                DialogBox dialogBox = new DialogBox();
                // The view model closes the dialog through this command, so the dialog must exist
                // before it is wired.
                addProjectViewModel.CloseDialogBox = new ComposableCommand(dialogBox.Close);
                dialogBox.Show(addProjectView, "Add Project", FrameworkIcons.AddProject32X32, owner, false);
            }
            else
            {
                Mediator.Instance.NotifyColleagues(ViewModelMessages.ShowProjectDetail, true);
                AddProjectView addProjectView = (Application.Current.MainWindow.Content as MyPortfolioView).AddProjectView;
                FocusManager.SetFocusedElement(Application.Current.MainWindow, addProjectView.txtProjectName);
            }
        }

        /// <summary>
        /// After confirmation, any open scenario windows for the project are closed, the project
        /// leaves both the view collection and the repository, and the result is persisted before
        /// selection messages go out.
        /// </summary>
        private void DeleteProject(ProjectViewModel projectViewModel)
        {
            projectViewModel = GetSelectedProjectViewIfParamIsNull(projectViewModel);
            if (projectViewModel == null)
            {
                return;
            }

            // The index is taken before removal so a neighbour can be selected afterwards.
            int index = Projects.IndexOf(projectViewModel);
            MessageBoxResult result = MessageBox.Show(Application.Current.MainWindow, string.Format(Resources.DeleteProjectConfirmationMsg, projectViewModel.Name), Resources.DeleteProjectConfirmationMsgHeading, MessageBoxButton.YesNo);
            if (result == MessageBoxResult.Yes)
            {
                projectViewModel.Scenarios.ToList().ForEach(svm => scenarioWindowOpener.Close(svm.Scenario, this));
                Projects.Remove(projectViewModel);
                ProjectsRepository.Remove(projectViewModel.Project);
                PersistAll();
                Mediator.Instance.NotifyColleagues(ViewModelMessages.ProjectSelected, false);

                if (Projects.Count() > 0)
                {
                    // Selects the project just before the deleted one, or the first if the deleted
                    // one was first. For example, deleting index 3 selects index 2, and deleting
                    // index 0 selects the new index 0.
                    int selectedProjectIndex = (index - 1) < 0 ? 0 : (index - 1);
                    Projects[selectedProjectIndex].IsSelected = true;
                    Mediator.Instance.NotifyColleagues(ViewModelMessages.ProjectSelected, true);
                }
                else
                {
                    // With no projects left, scenario and attachment selection are both reported
                    // cleared as well.
                    Mediator.Instance.NotifyColleagues(ViewModelMessages.ScenarioSelected, false);
                    Mediator.Instance.NotifyColleagues(ViewModelMessages.AttachmentSelected, false);
                }
                Mediator.Instance.NotifyColleagues(ViewModelMessages.ProjectCountChanged, null);
            }
        }

        /// <summary>
        /// One dialog serves add and edit. A null scenario builds an add view model; otherwise the
        /// scenario is selected and passed in for editing. The parent falls back to the selected
        /// project, and with no parent at all no dialog is shown.
        /// </summary>
        private void ShowScenarioDialogBox(ProjectViewModel parent, ScenarioViewModel scenarioViewModel, bool openInEditMode)
        {
            AddScenarioView addScenarioView = new AddScenarioView();
            parent = GetSelectedProjectViewIfParamIsNull(parent);
            if (parent == null)
            {
                return;
            }
            // Selecting the parent first keeps the project list in step with the project the
            // dialog is about to change.
            parent.IsSelected = true;

            AddScenarioViewModel addScenarioViewModel;
            if (scenarioViewModel == null)
            {
                addScenarioViewModel = new AddScenarioViewModel(parent, pluginCollector, this);
            }
            else
            {
                scenarioViewModel.IsSelected = true;
                addScenarioViewModel = new AddScenarioViewModel(parent, scenarioViewModel, pluginCollector, this);
            }
            DialogBox dialogBox = new DialogBox();
            addScenarioViewModel.ProjectsRepository = ProjectsRepository;
            addScenarioViewModel.IsOpenedInEditMode = openInEditMode;
            addScenarioViewModel.CloseDialogBox= new ComposableCommand(dialogBox.Close);
            addScenarioView.DataContext = addScenarioViewModel;
            string title = openInEditMode ? "Edit Scenario" : "Add Scenario";
            FocusManager.SetFocusedElement(addScenarioView, addScenarioView.txtScenarioName);
            dialogBox.Show(addScenarioView, title, openInEditMode ? FrameworkIcons.EditScenario32x32 : FrameworkIcons.AddScenario32x32, Application.Current.MainWindow, false);
        }

        private void ShowImportScenario(ProjectViewModel parent)
        {
            parent = GetSelectedProjectViewIfParamIsNull(parent);

            if (parent == null)
            {
                return;
            }
            parent.IsSelected = true;
            // The filter allows both scenario files and tools sharing files; a cancelled dialog
            // gives an empty name and nothing is imported.
            string importFileName = DialogBox.OpenFileDialog("Import Scenario", "Synergy Scenario File (*.scn)|*.scn|Synergy Tools Sharing File (*.tclip)|*.tclip");
            if (!string.IsNullOrEmpty(importFileName))
            {
                ImportScenario(importFileName, parent, false);
            }
        }
        #endregion
        #region ScenarioViewModel
        private void OpenAddScenarioDialogCommand(ProjectViewModel parent)
        {
            ShowScenarioDialogBox(parent, null, false);
        }

        private void OpenImportScenarioDialogCommand(ProjectViewModel parent)
        {
            ShowImportScenario(parent);
        }

        #endregion
        #region AttachmentViewModel
        /// <summary>
        /// Rejects an empty choice, a file that is part of the portfolio store itself, and a name
        /// already used by another attachment in the project; only otherwise is the attachment
        /// added and persisted.
        /// </summary>
        private void OpenAddAttachmentDialogCommand(ProjectViewModel parent)
        {
            parent = GetSelectedProjectViewIfParamIsNull(parent);
            if (parent == null)
            {
                return;
            }
            parent.IsSelected = true;

            string filename = DialogBox.OpenFileDialog("Attach File", "All Files (*.*)|*.*");
            if (filename == null || filename == String.Empty)
            {
                return;
            }
            else
            {
                if (CheckAttachmentIsMyPortfolioFile(filename))
                {
                    return;
                }

                Attachment attachment = new Attachment();
                attachment.FilePath = filename;
                // The view model is built before the duplicate check because the check reads the
                // parent and file name from it.
                AttachmentViewModel attachmentViewModel = new AttachmentViewModel(attachment, parent);
                if(CheckAttachmentNameExists(attachmentViewModel))
                {
                    return;
                }
                parent.AddAttachmentViewModel(attachmentViewModel);
                PersistAll();
            }
        }
        private bool CheckAttachmentNameExists(AttachmentViewModel attachmentViewModel)
        {
            Attachment attachment = attachmentViewModel.Attachment;
            // A match needs the same file name with a different GUID, so the attachment being
            // checked never counts as its own duplicate. The comparison is case-sensitive and
            // culture-based.
            if(attachmentViewModel.ParentViewModel != null && attachmentViewModel.ParentViewModel.Attachments.Where(a => string.Compare(a.Attachment.FileName, attachment.FileName) == 0 && a.Attachment.GUID != attachment.GUID).FirstOrDefault() != null)
            {
                MessageBox.Show(Application.Current.MainWindow, Resources.AttachmentNameExistMsg, 
                    Resources.AttachmentNameExistMsgBoxHeading, MessageBoxButton.OK, MessageBoxImage.Hand);
                return true;
            }
            return false;
        }

        private bool CheckAttachmentIsMyPortfolioFile(string filename)
        {
            // Returns true, after showing a warning, when the file is the portfolio XML or a .scn
            // file directly inside the portfolio folder.
            bool result = FilenameIsMyPortfolioXmlFile(filename) || FilenameIsAScenarioFileInMyPortfolio(filename);
            if (result)
            {
                MessageBox.Show(Application.Current.MainWindow, Resources.AttachmentIsMyPortfolioFileMsg, 
                    Resources.AttachmentIsMyPortfolioFileTitle, MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            return result;
        }

        /// <summary>
        /// Check ScenarioViewModel, if null set it to selected Scenario
        /// </summary>
        /// <param name="scenarioViewModel"></param>
        /// <returns></returns>
        private ScenarioViewModel GetSelectedScenarioIfParamIsNull(ScenarioViewModel scenarioViewModel)
        {
            if (scenarioViewModel == null)
            {
                ProjectViewModel projectViewModel = GetSelectedProjectViewIfParamIsNull(null);
                if (projectViewModel != null)
                {
                    // Takes the first scenario marked selected in the selected project; with none
                    // marked, the result stays null and the caller does nothing.
                    scenarioViewModel = projectViewModel.Scenarios.Where(s => s.IsSelected).FirstOrDefault();
                }
            }
            return scenarioViewModel;
        }

        /// <summary>
        /// Check AttachmentViewModel, if null set it to selected Attachment
        /// </summary>
        /// <param name="attachmentViewModel"></param>
        /// <returns></returns>
        private AttachmentViewModel GetSelectedAttachmentIfParamIsNull(AttachmentViewModel attachmentViewModel)
        {
            if (attachmentViewModel == null)
            {
                ProjectViewModel projectViewModel = GetSelectedProjectViewIfParamIsNull(null);
                if (projectViewModel != null)
                {
                    attachmentViewModel = projectViewModel.Attachments.Where(a => a.IsSelected).FirstOrDefault();
                }
            }
            return attachmentViewModel;
        }
        #endregion
        #region Scenario
        /// <summary>
        /// With no scenario given or selected, nothing opens; otherwise the edit dialog is opened
        /// against the scenario's own parent project.
        /// </summary>
        private void OpenEditScenarioDialogBox(ScenarioViewModel scenarioViewModel)
        {
            scenarioViewModel = GetSelectedScenarioIfParamIsNull(scenarioViewModel);
            if (scenarioViewModel == null)
            {
                return;
            }
            ShowScenarioDialogBox(scenarioViewModel.ParentViewModel, scenarioViewModel, true);
        }

        private void LoadScenario(ScenarioViewModel scenarioViewModel)
        {
            scenarioViewModel = GetSelectedScenarioIfParamIsNull(scenarioViewModel);
            if (scenarioViewModel == null)
            {
                return;
            }

            // Opens the scenario in a scenario window; the null second argument is passed through
            // to the window manager unchanged.
            scenarioWindowOpener.Show(scenarioViewModel.Scenario, null, this);
        }

        /// <summary>
        /// After confirmation, the scenario leaves its project and its window closes, then its
        /// files are deleted from storage by GUID match: at most one main file, since
        /// SingleOrDefault throws if two names match, and every tools file that matches. Persisting
        /// comes last.
        /// </summary>
        private void DeleteScenario(ScenarioViewModel scenarioViewModel)
        { 
            scenarioViewModel = GetSelectedScenarioIfParamIsNull(scenarioViewModel);
            if (scenarioViewModel == null)
            {
                return;
            }
            MessageBoxResult result = MessageBox.Show(Application.Current.MainWindow, string.Format(Resources.DeleteScenarioConfirmationMsg, scenarioViewModel.Name), Resources.DeleteScenarioConfirmationMsgBoxHeading, MessageBoxButton.YesNo);
            if (result == MessageBoxResult.Yes)
            {
                ProjectViewModel parent = scenarioViewModel.ParentViewModel;
                parent.RemoveScenarioViewModel(scenarioViewModel);
                scenarioWindowOpener.Close(scenarioViewModel.Scenario, this);
                //delete the scenario file
                var _currentFile = storage.GetFileNames(false);
                // A file belongs to the scenario when its full name contains the scenario GUID
                // anywhere.
                var _filePath = _currentFile.Where(fileName => fileName.Contains(scenarioViewModel.GUID)).SingleOrDefault();
                if (_filePath != null)
                {
                    File.Delete(_filePath);
                }
                //delete toolscenariofile
                var _fileTools = storage.GetFileNames(true);
                var _filePathTool = _fileTools.Where(fileName => fileName.Contains(scenarioViewModel.GUID));
                if (_filePathTool != null)
                {
                    _filePathTool.ToList().ForEach(file => { File.Delete(file); });
                }
                PersistAll();

                /// Because if you delete a scenario, the number does not get updated
                Post.Cast<ProjectViewModel, IHaveOnPropertyChangedMethod>(parent).OnPropertyChanged("NoOfScenarios");

                Mediator.Instance.NotifyColleagues(ViewModelMessages.ScenarioSelected, false);
            }
        }

        /// <summary>
        /// The confirmation text differs depending on whether the attachment file still exists on
        /// disk; either way, Yes removes the attachment from its project and persists.
        /// </summary>
        private void DeleteAttachment(AttachmentViewModel attachmentViewModel)
        {
            attachmentViewModel = GetSelectedAttachmentIfParamIsNull(attachmentViewModel);
            if (attachmentViewModel == null)
            {
                return;
            }
            MessageBoxResult result = File.Exists(attachmentViewModel.FilePath) ? MessageBox.Show(Application.Current.MainWindow, string.Format(Resources.DeleteAttachmentConfirmationMsg, attachmentViewModel.AttachmentName), Resources.DeleteAttachmentConfirmationMsgHeading, MessageBoxButton.YesNo) : MessageBox.Show(Application.Current.MainWindow, string.Format(Resources.DeleteAttachmentNoFileConfirmationMsg, attachmentViewModel.AttachmentName), Resources.DeleteAttachmentConfirmationMsgHeading, MessageBoxButton.YesNo); 
            if (result == MessageBoxResult.Yes)
            {
                ProjectViewModel project = attachmentViewModel.ParentViewModel;
                project.RemoveAttachmentViewModel(attachmentViewModel);
                PersistAll();

                /// Because if you delete an attachment, the number does not get updated
                Post.Cast<ProjectViewModel, IHaveOnPropertyChangedMethod>(project).OnPropertyChanged("NoOfAttachments");

                Mediator.Instance.NotifyColleagues(ViewModelMessages.AttachmentSelected, false);
            }
        }

        /// <summary>
        /// The copy goes to the currently selected project, which can differ from the scenario's
        /// own parent. When no projects exist, the add-project view is opened first, and with no
        /// selection afterwards nothing is copied.
        /// </summary>
        private void DuplicateScenario(ScenarioViewModel scenarioViewModel)
        {
            scenarioViewModel = GetSelectedScenarioIfParamIsNull(scenarioViewModel);
            if (scenarioViewModel == null)
            {
                return;
            }
            var _proj = scenarioViewModel.ParentViewModel;
            if (Projects.Count == 0)
            {
                OpenAddProjectDialogCommand();
            }

            ProjectViewModel project = SelectedProjectView;

            if (project != null)
            {
                // The clone gets its own GUID, used below to name the copied scenario file; the
                // name passed to CreateNewScenarioName starts from a count of 1.
                var _scenario = (ScenarioMetadata)scenarioViewModel.Scenario.Clone();
                _scenario.Name = project.CreateNewScenarioName(_scenario.Name, project.Project, 1);
                project.AddScenarioViewModel(new ScenarioViewModel(_scenario, project, pluginCollector));
                PersistAll();

                var _currentFile = storage.GetFileNames(false);
                var _filePath = _currentFile.Where(fileName => fileName.Contains(scenarioViewModel.GUID)).SingleOrDefault();

                if (_filePath != null)
                {
                    var directory = Path.GetDirectoryName(_filePath);
                    var _extension = Path.GetExtension(_filePath);
                    // The copy keeps the original file's extension but takes the new GUID as its
                    // name, so the duplicate's file is found by the same GUID-in-name rule as any
                    // other scenario.
                    var newfilename = Path.Combine(directory, _scenario.GUID + _extension);
                    File.Copy(_filePath, newfilename);
                }
                Post.Cast<ProjectViewModel, IHaveOnPropertyChangedMethod>(project).OnPropertyChanged("NoOfScenarios");
                Mediator.Instance.NotifyColleagues(ViewModelMessages.ScenarioSelected, true);
            }
        }

        /// <summary>
        /// Copies the scenario's stored file to a path the user picks. When no projects exist, the
        /// add-project view is opened first, and the filename check is made against the selected
        /// project.
        /// </summary>
        private void ExportScenario(ScenarioViewModel scenarioViewModel)
        {
            scenarioViewModel = GetSelectedScenarioIfParamIsNull(scenarioViewModel);
            if (scenarioViewModel == null)
            {
                return;
            }
            var _scenarioProj = scenarioViewModel.ParentViewModel;
            if (Projects.Count == 0)
            {
                OpenAddProjectDialogCommand();
            }
            ProjectViewModel _project = SelectedProjectView;
            if (_project != null)
            {
                var _currentFile = storage.GetFileNames(false);
                var _filePath = _currentFile.Where(fileName => fileName.Contains(scenarioViewModel.GUID)).SingleOrDefault();
                if (_filePath != null)
                {
                    var directoryName = Path.GetDirectoryName(_filePath);
                    var extension = Path.GetExtension(_filePath);

                    string exportedFileName = null;
                    bool exportedFileNameIsAllowed = false;
                    // The save dialog repeats until the name passes the check; a cancelled dialog
                    // yields an empty name, which passes, ends the loop and skips the copy.
                    while (!exportedFileNameIsAllowed)
                    {
                        exportedFileName = DialogBox.ShowSaveDialog("Export Scenario", String.Empty, "Synergy Scenario File (*.scn)|*.scn|Synergy Tools Sharing File (*.tclip)|*.tclip", "scn");
                        exportedFileNameIsAllowed = EnsureThatTheExportedProjectFilenameIsOkay(_project.Project, exportedFileName);
                    }

                    if (!String.IsNullOrEmpty(exportedFileName))
                    {
                        // Any existing file at the chosen path is deleted first, so File.Copy does
                        // not fail on an existing target.
                        if (File.Exists(exportedFileName))
                            File.Delete(exportedFileName);

                        File.Copy(_filePath, exportedFileName);
                    }
                }
            }
        }
        #endregion
        #region Project import/export
        /// <summary>
        /// The payload's string form containing "Publish" selects the publish wording here and the
        /// publish path later. Choosing Yes asks for a password and stops on an empty one; the
        /// export goes ahead only when the two entries matched or the user chose No.
        /// </summary>
        public void ExportProject(object param)
        {
            var passwordprompt = MessageBox.Show(Application.Current.MainWindow,
                param.ToString().Contains("Publish") ? Resources.PasswordPromptPublishMsg : Resources.PasswordPromptMsg,
                Resources.PasswordPromptHeading, MessageBoxButton.YesNo, MessageBoxImage.Question);
            string password = string.Empty;
            PasswordCreationViewModel passwordCreationViewModel = null;
            if (passwordprompt == MessageBoxResult.Yes)
            {
                passwordCreationViewModel = GetPasswordforExport();
                password = passwordCreationViewModel.Password;
                if (string.IsNullOrEmpty(password))
                {
                    return;
                }
            }
            // The export works on the first project marked selected, not on SelectedProjectView;
            // with none marked, ShowAttachmentDialogBox does nothing.
            var selectedProject = Projects.Where(p => p.IsSelected).FirstOrDefault();
            if (((passwordCreationViewModel != null && passwordCreationViewModel.IsPasswordMatch) || passwordprompt == MessageBoxResult.No))
            {
                ShowAttachmentDialogBox(selectedProject, password, param, true);
            }
        }

        /// <summary>
        /// A project with attachments shows the selection dialog; one without gets
        /// IsAttachmentDialogClosed set to false so a publish can still reach the recipients step.
        /// AttachmentsToExport is made non-null before the save step.
        /// </summary>
        public void ShowAttachmentDialogBox(ProjectViewModel project, string password, object param, bool projectInitiate)
        {
            if (project != null)
            {
                if (project.Attachments.Count > 0)
                {
                    GetAttachmentsforExport(project, param, projectInitiate);
                }
                else
                {
                    project.IsAttachmentDialogClosed = false;
                }

                if (project.Project.AttachmentsToExport == null)
                {
                    project.Project.AttachmentsToExport = new List<Attachment>();
                }

                ShowExportFileSaveDialogBox(password, param);
            }
        }

        /// <summary>
        /// Publishing hides the OK and Cancel buttons and shows the alternate button panel instead.
        /// The results are read right after Show returns: the closed flag goes to the project, and
        /// AttachmentsToExport becomes the checked attachments, or an empty list when none were
        /// selected.
        /// </summary>
        private List<Attachment> GetAttachmentsforExport(ProjectViewModel project, object param, bool projectInitiate)
        {
            List<Attachment> attachmentsToExport = new List<Attachment>();
            DialogBox dialogBox = new DialogBox();
            AttachmentListViewModel attachmentListViewModel = new AttachmentListViewModel(project, projectInitiate);
            AttachmentListView attachmentListView = new AttachmentListView();

            if (param.ToString().Contains("Publish"))
            {
                attachmentListView.btnCancel.Visibility = Visibility.Collapsed;
                attachmentListView.btnOk.Visibility = Visibility.Collapsed;
                attachmentListView.ButttonPanel.Visibility = Visibility.Visible;
            }
            else
            {
                attachmentListView.btnCancel.Visibility = Visibility.Visible;
                attachmentListView.btnOk.Visibility = Visibility.Visible;
                attachmentListView.ButttonPanel.Visibility = Visibility.Collapsed;
            }

            attachmentListView.DataContext = attachmentListViewModel;
            attachmentListViewModel.CloseDialogBox = new ComposableCommand(dialogBox.Close);
            attachmentListViewModel.CancelDialogBox = new ComposableCommand(dialogBox.DialogCancelled);
            dialogBox.Show(attachmentListView, "Select Attachments", Icons.GaldaLorIcon, Application.Current.MainWindow, false);
            project.IsAttachmentDialogClosed = attachmentListViewModel.IsClosed;
            if (attachmentListViewModel.IsAttachmentSelected)
            {
                List<AttachmentViewModel> attachmentsIncluded = attachmentListViewModel.AttachmentViewModels.Where(avm => avm.AttachmentChecked).ToList();
                attachmentsIncluded.ForEach(avm => attachmentsToExport.Add(avm.Attachment));
                project.Project.AttachmentsToExport = attachmentsToExport;
            }
            else
            {
                project.Project.AttachmentsToExport = attachmentsToExport;
            }
            return attachmentsToExport;
        }

        /// <summary>
        /// Publishing writes without a dialog to the application data folder as the selected
        /// project's GUID plus ".spz", creating the folder if needed. A plain export loops on a
        /// save dialog until the name is accepted, and an empty name means nothing is written.
        /// </summary>
        private void ShowExportFileSaveDialogBox(string password, object param)
        {
            string exportedFileName = string.Empty;
            ProjectViewModel selectedProject = Projects.Where(p => p.IsSelected).FirstOrDefault();
            if (param.ToString().Contains("Publish"))
            {
                if (!Directory.Exists(specialFolder + fileFolder))
                {
                    Directory.CreateDirectory(specialFolder + fileFolder);
                }
                if (selectedProject != null)
                {
                    exportedFileName = specialFolder + fileFolder + selectedProject.Project.GUID.ToString() + ".spz";
                }
            }
            else
            {
                bool exportedFileNameIsAllowed = false;
                while (!exportedFileNameIsAllowed)
                {
                    exportedFileName = DialogBox.ShowSaveDialog("Export Project", String.Empty, "Synergy Project Zip (*.spz)|*.spz", "spz");
                    // This line needs a selected project; with none marked selected, reading
                    // .Project throws.
                    exportedFileNameIsAllowed = EnsureThatTheExportedProjectFilenameIsOkay(selectedProject.Project, exportedFileName);
                }
            }
            if (!String.IsNullOrEmpty(exportedFileName))
            {
                if (File.Exists(exportedFileName))
                    File.Delete(exportedFileName);

                // The archive is written with the password collected earlier, where an empty
                // string means no password was requested.
                ZipUnzip zipUnzip = new ZipUnzip(exportedFileName, password);
                zipUnzip.Zip(selectedProject.Project, storage);
                SynergyMetricsLog.Instance.Log("YOUR_METRICS_APPLICATION_ID", 205, 0, selectedProject.GUID + "," + exportedFileName);
                // The recipients dialog opens only for a publish, and only when the attachment
                // dialog did not report that it was closed.
                if (!selectedProject.IsAttachmentDialogClosed && param.ToString().Contains("Publish"))
                {
                    ShowRecipentsDialogBox(this, zipUnzip, exportedFileName, password);
                }
            }
        }

        private string GetScenarioPathName(ScenarioMetadata scenario)
        {
            // Builds the stored path of a scenario as the portfolio folder plus GUID.scn, for
            // comparison with export targets.
            return Path.Combine(myPortfolioPath, String.Format("{0}.scn", scenario.GUID));
        }

        /// <summary>
        /// True only when the file sits directly in the portfolio folder, compared
        /// case-insensitively, and ends in .scn in any case. For example, a .SCN file in that
        /// folder gives true, and the same file in a subfolder gives false.
        /// </summary>
        private bool FilenameIsAScenarioFileInMyPortfolio(string filename)
        {
            bool ret = false;

            if (StringComparer.InvariantCultureIgnoreCase.Compare(Path.GetDirectoryName(filename), myPortfolioPath) == 0)
                ret = filename.ToUpper().EndsWith(".SCN");

            return ret;
        }


        private bool FilenameIsMyPortfolioXmlFile(string filename)
        {
            string myPortfoliofilename = Path.Combine(myPortfolioPath, "MyPortfolio.xml");
            return StringComparer.InvariantCultureIgnoreCase.Compare(myPortfoliofilename, filename) == 0;
        }

        /// <summary>
        /// Returns true for a null or empty name so that a cancelled save dialog ends the caller's
        /// loop. Otherwise it rejects the portfolio XML, any .scn in the portfolio folder, a path
        /// equal to one of the project's attachments, and any of the project's scenario paths,
        /// showing one message and returning false so the caller asks again.
        /// </summary>
        private bool EnsureThatTheExportedProjectFilenameIsOkay(Project project, string filename)
        {
            bool ret = true;
            string errorMessage = null;

            if (!String.IsNullOrEmpty(filename))
            {
                if (FilenameIsMyPortfolioXmlFile(filename))
                    errorMessage = Resources.ExportInvalidFilenamePortfolioMsg;

                else if (FilenameIsAScenarioFileInMyPortfolio(filename))
                    errorMessage = Resources.ExportInvalidFilenameScenarioMsg;

                else
                {
                    foreach (Attachment attachment in project.Attachments)
                    {
                        // Paths are compared case-insensitively, which matches how Windows
                        // resolves file names.
                        if (StringComparer.InvariantCultureIgnoreCase.Compare(attachment.FilePath, filename) == 0)
                        {
                            errorMessage = Resources.ExportInvalidFilenameAttachmentMsg;
                            break;
                        }
                    }
                    foreach (ScenarioMetadata scenario in project.Scenarios)
                    {
                        if (StringComparer.InvariantCultureIgnoreCase.Compare(GetScenarioPathName(scenario), filename) == 0)
                        {
                            errorMessage = Resources.ExportInvalidFilenameScenarioMsg;
                        }
                    }
                }

                ret = (errorMessage == null);
            }

            if (errorMessage != null)
                MessageBox.Show(Application.Current.MainWindow, errorMessage, Resources.ExportInvalidFilenameTitle, MessageBoxButton.OK, MessageBoxImage.Hand);

            return ret;
        }

        /// <summary>
        /// Returns the view model after the dialog closes; the caller reads Password and
        /// IsPasswordMatch from it.
        /// </summary>
        private PasswordCreationViewModel GetPasswordforExport()
        {
            PasswordCreationViewModel passwordCreationViewModel = new PasswordCreationViewModel();
            PasswordCreationView passwordCreationView = new PasswordCreationView();
            passwordCreationView.DataContext = passwordCreationViewModel;
            DialogBox dialogBox = new DialogBox();
            passwordCreationViewModel.CloseDialogBox = new ComposableCommand(dialogBox.Close);
            FocusManager.SetFocusedElement(passwordCreationView, passwordCreationView.Password);
            dialogBox.Show(passwordCreationView, "Password Confirmation", Icons.GaldaLorIcon, Application.Current.MainWindow, false);
            return passwordCreationViewModel;
        }

        public void ShowRecipentsDialogBox(ProjectsListViewModel projectsListViewModel, ZipUnzip zipUnzip, string filePath, string password)
        {
            // A new worker and recipients dialog are created only when none exists or the last one
            // has finished, so one upload runs at a time.
            if (fileUploader == null || !fileUploader.IsBusy)
            {
                // The worker supports progress reports and cancellation and is handed to the
                // recipients view model, which drives the upload.
                fileUploader = new BackgroundWorker() { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
                UpdateProjectRecipentView addEmailRecipient = new UpdateProjectRecipentView();
                updateProjectRecipentViewModel = new UpdateProjectRecipentViewModel(projectsListViewModel, zipUnzip, password, filePath, fileUploader);
                updateProjectRecipentViewModel.Email = Email;
                DialogBox dialogBox = new DialogBox();
                updateProjectRecipentViewModel.CloseDialogBox = new ComposableCommand(dialogBox.Close);
                addEmailRecipient.DataContext = updateProjectRecipentViewModel;
                FocusManager.SetFocusedElement(addEmailRecipient, addEmailRecipient.txtEmails);
                // Marks this dialog as not a dialog box, unlike the other dialogs shown here.
                dialogBox.IsDialogBox = false;
                dialogBox.Show(addEmailRecipient, "Add Email Recipients...", FrameworkIcons.AddProject32X32, Application.Current.MainWindow, false);
            }
        }

        private void ImportProject()
        {
            string importFileName = DialogBox.OpenFileDialog("Import Project", "Synergy Project Zip (*.spz)|*.spz");
            if (!string.IsNullOrEmpty(importFileName))
            {
                CheckForPasswordAndUnzip(importFileName, false);
            }
        }

        /// <summary>
        /// Tools sharing files are passed to the scenario helper; every other file is treated as a
        /// project archive.
        /// </summary>
        public void ImportFile(string importFileName, bool promptBeforeImporting)
        {
            if (ScenarioModelHelper.FilenameIsToolsShareInterchange(importFileName))
            {   // Import a scenario from Tools
                ScenarioModelHelper scenarioHelper = new ScenarioModelHelper(this);
                scenarioHelper.ImportFile(importFileName, promptBeforeImporting);
            }
            else
            {   // Import a project
                CheckForPasswordAndUnzip(importFileName, promptBeforeImporting);
            }
        }

        /// <summary>
        /// A missing file only shows an invalid-file message. Otherwise the archive is opened,
        /// checked for a password, unzipped into a Project and, after an optional prompt, added to
        /// the portfolio.
        /// </summary>
        public void CheckForPasswordAndUnzip(string importFileName, bool promptBeforeImporting)
        {
            if (File.Exists(importFileName))
            {
                string password = string.Empty;
                ZipUnzip zipUnzip = null;
                bool isElFormat = false;
                string elZipfileName = specialFolder + fileFolder;
                try
                {
                    if (!Directory.Exists(elZipfileName))
                    {
                        Directory.CreateDirectory(elZipfileName);
                    }

                    // An archive holding both el_data.spz and el_data.txt is the alternate format:
                    // both are extracted, overwriting earlier copies, and the inner .spz is what
                    // gets unzipped. Any other archive is read as it is.
                    using (var zip = ZipFile.Read(importFileName))
                    {
                        ZipEntry ePortfolio = zip.Entries.Where(entry => entry.FileName == "el_data.spz").FirstOrDefault();
                        ZipEntry eOwnersnip = zip.Entries.Where(entry => entry.FileName == "el_data.txt").FirstOrDefault();
                        if (ePortfolio != null && eOwnersnip != null)
                        {
                            ePortfolio.Extract(elZipfileName, ExtractExistingFileAction.OverwriteSilently);
                            eOwnersnip.Extract(elZipfileName, ExtractExistingFileAction.OverwriteSilently);
                            zipUnzip = new ZipUnzip(elZipfileName + "el_data.spz");
                            isElFormat = true;
                        }
                        else
                        {
                            zipUnzip = new ZipUnzip(importFileName);
                        }
                    }
                }
                catch (Exception)
                {
                    try
                    {
                        zipUnzip = new ZipUnzip(importFileName);
                    }
                    catch (Exception)
                    {
                        MessageBox.Show(Application.Current.MainWindow, Resources.ImportAbortedMsg, Resources.ImportAbortedMsgBoxHeading, MessageBoxButton.OK, MessageBoxImage.Hand);
                        return;
                    }
                }
                if (zipUnzip.CheckZipFileIsPasswordProtected())
                {
                    PasswordConfirmationViewModel passwordConfirmationViewModel = GetPassowrdForImport();
                    // A cancelled password dialog counts as an empty password and ends the import.
                    password = passwordConfirmationViewModel.IsPasswordEntered ? passwordConfirmationViewModel.Password : string.Empty;
                    if (string.IsNullOrEmpty(password))
                    {
                        return;
                    }
                }

                try
                {

                    Project project = (Project)zipUnzip.UnZip<Project>(password);
                    if (project == null)
                    {
                        MessageBox.Show(Application.Current.MainWindow, Resources.ImportAbortedMsg,
                            Resources.ImportAbortedMsgBoxHeading, MessageBoxButton.OK, MessageBoxImage.Hand);
                    }
                    else
                    {
                        bool import = true;
                        string userDetailTxt;
                        if (isElFormat)
                        {
                            // The text file must hold at least three comma-separated fields:
                            // version, publisher name and a date. Fewer fields, or a date that
                            // does not parse under the current culture, abort the import. The
                            // date is stored as MM/dd/yyyy.
                            userDetailTxt = File.ReadAllText(elZipfileName + "el_data.txt");
                            string[] userDetails = userDetailTxt.Split(',');
                            DateTime publishedDate;
                            if (userDetails.Length < 3 || !DateTime.TryParse(userDetails[2].Trim(), out publishedDate))
                            {
                                MessageBox.Show(Application.Current.MainWindow, Resources.ImportAbortedMsg,
                                    Resources.ImportAbortedMsgBoxHeading, MessageBoxButton.OK, MessageBoxImage.Hand);
                                return;
                            }
                            project.Version = userDetails[0].Trim();
                            project.PublisherName = userDetails[1].Trim();
                            // The date is parsed under the current culture, then stored in a fixed
                            // month/day/year form.
                            project.PublishedDate = publishedDate.ToString("MM/dd/yyyy");
                        }

                        if (promptBeforeImporting)
                        {
                            // The first format argument is a line break, which the resource text
                            // can use; the other arguments are the file name and the project
                            // details.
                            string prompt = string.Format(isElFormat ? GaldaLor.Synergy.MyPortfolio.Interface.Properties.Resources.ImportElProjectMsg : GaldaLor.Synergy.MyPortfolio.Interface.Properties.Resources.ImportProjectMsg, "\r\n", importFileName, project.Name, project.CustomerName, project.PublisherName, project.PublishedDate, project.Version);
                            import = MessageBox.Show(Application.Current.MainWindow, prompt,
                                Resources.ImportProjectTitle, MessageBoxButton.YesNo) == MessageBoxResult.Yes;
                        }
                        if (import)
                        {
                            ImportProjectToMyPortfolio(project, zipUnzip, password);
                        }
                    }
                }
                catch (BadPasswordException)
                {
                    MessageBox.Show(Application.Current.MainWindow, GaldaLor.Synergy.MyPortfolio.Interface.Properties.Resources.ImportInvalidPasswordMsg,
                        GaldaLor.Synergy.MyPortfolio.Interface.Properties.Resources.ImportInvalidPasswordHeading,
                        MessageBoxButton.OK, MessageBoxImage.Hand);
                    CheckForPasswordAndUnzip(importFileName, false);
                }
            }
            else
            {
                MessageBox.Show(Application.Current.MainWindow, Resources.ImportInvalidFileMsg, Resources.ImportInvalidFileHeading, MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        private PasswordConfirmationViewModel GetPassowrdForImport()
        {
            PasswordConfirmationViewModel passwordConfirmationViewModel = new PasswordConfirmationViewModel();
            PasswordConfirmationView passwordConfirmationView = new PasswordConfirmationView();
            passwordConfirmationView.DataContext = passwordConfirmationViewModel;
            DialogBox dialogBox = new DialogBox();
            passwordConfirmationViewModel.CloseDialogBox = new ComposableCommand(dialogBox.Close); ;
            FocusManager.SetFocusedElement(passwordConfirmationView, passwordConfirmationView.Password);
            dialogBox.Show(passwordConfirmationView, "Password Confirmation", Icons.GaldaLorIcon, Application.Current.MainWindow, false);
            return passwordConfirmationViewModel;
        }

        /// <summary>
        /// A project whose GUID is already present gives three choices: Yes keeps both and gives
        /// the import a new GUID, No replaces the existing project in the repository and the list,
        /// and Cancel stops the import.
        /// </summary>
        private void ImportProjectToMyPortfolio(Project project, ZipUnzip zipUnzip, string password)
        {
            bool isDuplicate = false;
            ProjectViewModel existingProject = Projects.Where(p => p.Project.GUID == project.GUID).FirstOrDefault();
            if (existingProject != null)
            {
                MessageBoxResult result = MessageBox.Show(Application.Current.MainWindow, Resources.ImportConfirmationMsg,
                    Resources.ImportConfirmationMsgBoxHeading, MessageBoxButton.YesNoCancel, MessageBoxImage.Exclamation);
                if (result == MessageBoxResult.Yes)
                {
                    project.GUID = Guid.NewGuid().ToString();
                    isDuplicate = true;
                }
                else if (result == MessageBoxResult.No)
                {
                    ProjectsRepository.Remove(existingProject.Project);
                    Projects.Remove(existingProject);
                }
                else
                {
                    return;
                }
            }
            AddProjectScenario(project, isDuplicate, zipUnzip, password);
        }

        /// <summary>
        /// When the import is a duplicate, each scenario gets a new GUID and its entry in
        /// zipUnzip.Plugins is re-keyed from the old GUID to the new one, so the scenario files
        /// written at the end match the new GUIDs.
        /// </summary>
        private void AddProjectScenario(Project project, bool isDuplicate, ZipUnzip zipUnzip, string password)
        {
            if (isDuplicate)
            {
                project.Scenarios.ToList().ForEach(scenario =>
                {
                    string prevGuid = scenario.GUID;
                    scenario.GUID = Guid.NewGuid().ToString();
                    if (zipUnzip.Plugins.ContainsKey(prevGuid))
                    {
                        var pluginScenario = zipUnzip.Plugins[prevGuid];
                        zipUnzip.Plugins.Remove(prevGuid);
                        zipUnzip.Plugins.Add(scenario.GUID, pluginScenario);
                    }
                });
            }
            // The name is made unique before attachments are written, because the attachment
            // folder is named after the project.
            project.Name = CreateNewProjectName(project.Name, 1);
            AddProjectAttachments(project, zipUnzip, password);
            ProjectViewModel projectViewModel = new ProjectViewModel(project, pluginCollector, this);
            AddProjectViewModel(projectViewModel);
            ProjectsRepository.Add(project);
            // Setting the selection through the property sends the selection and detail messages
            // for the new project.
            SelectedProjectView = projectViewModel;
            zipUnzip.Plugins.Keys.ToList().ForEach(key =>
            {
                using (var br = new BinaryReader(zipUnzip.Plugins[key].OpenReader(password)))
                {
                    // Each plugin entry is read whole into memory and saved to storage as its key
                    // plus ".scn".
                    byte[] scenarioFile = br.ReadBytes((Int32)br.BaseStream.Length);
                    storage.SaveToFile(key + ".scn", scenarioFile, false);
                }
            });

            SynergyMetricsLog.Instance.Log("YOUR_METRICS_APPLICATION_ID", 204, 0, project.GUID);

            Mediator.Instance.NotifyColleagues(ViewModelMessages.ProjectCountChanged, null);
        }

        /// <summary>
        /// Does nothing when the archive has no attachment entries. Otherwise each entry is copied
        /// into a folder named after the project, and project.Attachments is replaced by the files
        /// that were written.
        /// </summary>
        private void AddProjectAttachments(Project project, ZipUnzip zipUnzip, string password)
        {

            if (zipUnzip.AttachmentEntries != null && zipUnzip.AttachmentEntries.Count() > 0)
            {
                ObservableCollection<Attachment> attachments = new ObservableCollection<Attachment>();

                zipUnzip.AttachmentEntries.ForEach(attachmentEntry =>
                {
                    BinaryReader attachmentStream = null;
                    try
                    {
                        attachmentStream = new BinaryReader(attachmentEntry.OpenReader(password));
                        var projectAttachmentsFolderPath = Path.Combine(myPortfolioAttachmentsFolderPath, project.Name);
                        var attachmentFilePath = Path.Combine(projectAttachmentsFolderPath, attachmentEntry.FileName);
                        // An entry whose name resolves outside the attachments root or the project
                        // folder, for example through "..", is skipped without writing.
                        if (!IsPathInsideFolder(attachmentFilePath, myPortfolioAttachmentsFolderPath) || !IsPathInsideFolder(attachmentFilePath, projectAttachmentsFolderPath))
                        {
                            // Returning from the lambda skips only this entry; the loop goes on
                            // with the rest.
                            return;
                        }
                        if (!Directory.Exists(Path.GetDirectoryName(attachmentFilePath)))
                        {
                            Directory.CreateDirectory(Path.GetDirectoryName(attachmentFilePath));
                        }

                        // FileMode.Create overwrites any file already at that path; the entry is
                        // copied in 4096-byte blocks until a read returns 0.
                        using (var fs = File.Open(attachmentFilePath, FileMode.Create))
                        {
                            byte[] buffer = new byte[4096];
                            int bytesRead = attachmentStream.Read(buffer, 0, buffer.Length);
                            while (bytesRead > 0)
                            {
                                fs.Write(buffer, 0, bytesRead);
                                bytesRead = attachmentStream.Read(buffer, 0, buffer.Length);
                            }
                        }

                        attachments.Add(new Attachment() { FilePath = attachmentFilePath });
                    }
                    catch(IOException)
                    {
                        //Return if anything happens while attaching
                        return;
                    }
                    finally
                    {
                        if (attachmentStream != null)
                            attachmentStream.Close();
                    }
                });
                project.Attachments = attachments;
            }
        }

        /// <summary>
        /// Both paths are made absolute, and the folder gets exactly one trailing separator so a
        /// sibling with a longer name does not match. For example, a folder C:\A\Att becomes
        /// C:\A\Att\, so C:\A\Attx\f is outside and C:\A\Att\P\f is inside, compared ignoring case.
        /// </summary>
        private static bool IsPathInsideFolder(string path, string folder)
        {
            string fullFolder = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return Path.GetFullPath(path).StartsWith(fullFolder, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Compares names case-insensitively. On a clash, the name is rebuilt from Util.GetIndex of
        /// the current name plus the count in parentheses, then checked again with the count raised
        /// by one, until no project shares the name.
        /// </summary>
        private string CreateNewProjectName(string projectName, int count)
        {
            ProjectViewModel existingProject = Projects.Where(p => p.Project.Name.ToLower() == projectName.ToLower()).FirstOrDefault();
            if (existingProject != null)
            {
                projectName = Util.GetIndex(projectName) + "(" + count + ")";
                projectName = CreateNewProjectName(projectName, ++count);
            }
            return projectName;
        }

        /// <summary>
        /// Despite the name, the result is a total in bytes: each scenario's stored file length,
        /// found by GUID in the file name, plus each attachment's SizeInByte.
        /// </summary>
        private long GetProjectSizeInMB(Project project)
        {
            long size = 0;
            project.Scenarios.ToList().ForEach(s =>
            {
                // Storage is listed once per scenario, and SingleOrDefault throws if two stored
                // names contain the same GUID.
                string fileName = storage.GetFileNames(false).ToList().Where(n => n.Contains(s.GUID)).SingleOrDefault();
                if (File.Exists(fileName))
                {
                    size = size + new FileInfo(fileName).Length;
                }
            });
            project.Attachments.ToList().ForEach(a => size += a.SizeInByte);
            return size;
        }

        /// <summary>
        /// Sums the byte totals of all projects; reading it can build the project list from the
        /// repository.
        /// </summary>
        public long TotalSizeOfProjectInMP
        {
            get
            {
                long totalsize = 0;
                Projects.ToList().ForEach(
                    p => totalsize += GetProjectSizeInMB(p.Project)
                    );
                return totalsize;
            }
        }

        public string SelectedProjectSize
        {
            get
            {
                if (selectedProjectView != null)
                {
                    // The byte total is turned into readable text by FileSizeFormater; with no
                    // selection the result is empty.
                    return FileSizeFormater.FormatByteToString(GetProjectSizeInMB(selectedProjectView.Project));
                }
                return String.Empty;
            }
        }
        #endregion
        #region Scenario Import/Export
        /// <summary>
        /// Any exception thrown by the helper is caught and reported with the file name; a missing
        /// file gets the invalid-file message instead.
        /// </summary>
        public void ImportScenario(string importFileName, ProjectViewModel parent, bool promptBeforeImporting)
        {
            if (File.Exists(importFileName))
            {
               try
               {
                    ScenarioModelHelper scenarioHelper = new ScenarioModelHelper(this);
                    scenarioHelper.ImportScenario(importFileName);
               }
               catch
               {
                    MessageBox.Show(Application.Current.MainWindow, String.Format("Import of Scenario {0} failed.", importFileName), "Scenario Import Failed", MessageBoxButton.OK, MessageBoxImage.Hand);
               }
            }
            else
            {
                MessageBox.Show(Application.Current.MainWindow, Resources.ImportInvalidFileMsg, Resources.ImportInvalidFileHeading, MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }
        #endregion
        #region PersistAll
        /// <summary>
        /// Most changes in this class end here, so saving and the size-update broadcast always go
        /// together.
        /// </summary>
        public void PersistAll()
        {
            ProjectsRepository.PersistAll();
            Mediator.Instance.NotifyColleagues(ViewModelMessages.ProjectSizeUpdated, null);
        }
        #endregion
        #region CheckForScenarioBackup
        /// <summary>
        /// Hands this list and the storage to RestoreBackupFile, which carries out the backup
        /// check.
        /// </summary>
        public void CheckForScenarioBackup()
        {
            RestoreBackupFile restoreBckupFile = new RestoreBackupFile(this,storage);
            restoreBckupFile.CheckForBackup();
        }
        #endregion

        /// <summary>
        /// Display, Add and Edit have the explicit values 0, 1 and 2.
        /// </summary>
        public enum Mode
        {
            Display = 0,
            Add = 1,
            Edit = 2,
        }
    }
}
