using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using GaldaLor.Synergy.Common.Utility;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.MyPortfolio.Interface.Properties;
using GaldaLor.Synergy.MyPortfolio.Interface.Utility;
using GaldaLor.Synergy.MyPortfolio.Model;
using GaldaLor.Synergy.Plugin;

namespace GaldaLor.Synergy.MyPortfolio.Interface.ViewModel
{
    using Resources = GaldaLor.Synergy.MyPortfolio.Interface.Properties.Resources;

    /// <summary>
    /// One project in the portfolio tree: wraps the saved Project and holds a view model for each
    /// of its scenarios and attachments. The Scenarios and Attachments collections are kept in step
    /// with the Project's own lists, so a scenario dragged out of the tree leaves the project too.
    /// </summary>
    public class ProjectViewModel : INotifyPropertyChanged, IHaveOnPropertyChangedMethod
    {
        private readonly Project project;
        private bool isPublishEnabled = true;

        public ProjectViewModel(Project project, ICollectPlugins pluginCollector, ProjectsListViewModel projectListViewModel)
        {
            this.project = project;
            ProjectListViewModel = projectListViewModel;
            Scenarios = new ObservableCollection<ScenarioViewModel>(project.Scenarios.Select(s => new ScenarioViewModel(s, this, pluginCollector)));
            Attachments = new ObservableCollection<AttachmentViewModel>(project.Attachments.Select(a => new AttachmentViewModel(a, this)));
            Scenarios.CollectionChanged += ScenariosChanged;
        }

        public Project Project { get { return project; } }
        public ProjectsListViewModel ProjectListViewModel { get; private set; }
        public ObservableCollection<ScenarioViewModel> Scenarios { get; private set; }
        public ObservableCollection<AttachmentViewModel> Attachments { get; private set; }
        public ScenarioViewModel SelectedScenarioView { get; set; }

        /// <summary>
        /// The project form showing this project, set when the form opens it.
        /// </summary>
        public AddProjectViewModel AddProjectViewModel { get; set; }

        /// <summary>
        /// Marks the project the user last picked in the tree; the project form returns to it
        /// after a save or cancel.
        /// </summary>
        public bool IsClicked { get; set; }

        /// <summary>
        /// Set from the attachment dialog of an export: true when the user closed it rather than
        /// going on.
        /// </summary>
        public bool IsAttachmentDialogClosed { get; set; }

        /// <summary>
        /// Cleared on every project while a publish uploads, so only one upload runs at a time.
        /// </summary>
        public bool IsPublishEnabled
        {
            get { return isPublishEnabled; }
            set { isPublishEnabled = value; OnPropertyChanged("IsPublishEnabled"); }
        }

        public string GUID { get { return project.GUID; } }

        public string Name
        {
            get { return project.Name; }
            set { project.Name = value; OnPropertyChanged("Name"); }
        }

        public string BusinessName
        {
            get { return project.CustomerName; }
            set { project.CustomerName = value; OnPropertyChanged("BusinessName"); }
        }

        public string CreatedDate { get { return (project.CreateDate == null ? "unknown" : project.CreateDate.Value.ToString("g")); } }
        public int NoOfScenarios { get { return Scenarios.Count; } }
        public int NoOfAttachments { get { return Attachments.Count; } }

        /// <summary>
        /// Selecting a project makes it the list's selected project, which tells the project form
        /// and the summaries to show it.
        /// </summary>
        public bool IsSelected
        {
            get { return project.IsSelected; }
            set
            {
                if (project.IsSelected != value)
                {
                    project.IsSelected = value;
                    IsClicked = value;
                    OnPropertyChanged("IsSelected");
                    if (value && ProjectListViewModel != null)
                    {
                        ProjectListViewModel.SelectedProjectView = this;
                    }
                }
            }
        }

        public bool IsExpanded
        {
            get { return project.IsExpanded; }
            set { project.IsExpanded = value; OnPropertyChanged("IsExpanded"); }
        }

        public void AddScenarioViewModel(ScenarioViewModel scenarioViewModel)
        {
            if (!Scenarios.Contains(scenarioViewModel))
            {
                Scenarios.Add(scenarioViewModel);
                // A new scenario becomes the project's one selected scenario (a copy may come in
                // flagged selected, so every flag is cleared first and the setter runs), so an
                // import that adds a scenario and then reads SelectedScenarioView goes into it.
                Scenarios.ToList().ForEach(s => s.Scenario.IsSelected = false);
                scenarioViewModel.IsSelected = true;
            }
        }

        public void RemoveScenarioViewModel(ScenarioViewModel scenarioViewModel)
        {
            Scenarios.Remove(scenarioViewModel);
        }

        public void AddAttachmentViewModel(AttachmentViewModel attachmentViewModel)
        {
            Attachments.Add(attachmentViewModel);
            project.AddAttachment(attachmentViewModel.Attachment);
            OnPropertyChanged("NoOfAttachments");
        }

        public void RemoveAttachmentViewModel(AttachmentViewModel attachmentViewModel)
        {
            Attachments.Remove(attachmentViewModel);
            project.RemoveAttachment(attachmentViewModel.Attachment);
            OnPropertyChanged("NoOfAttachments");
        }

        /// <summary>
        /// A name not yet used by a scenario of the project: a clash (ignoring case) appends
        /// "(count)" to the name's stem and tries again with the next count, as project names do.
        /// </summary>
        public string CreateNewScenarioName(string scenarioName, Project parentProject, int count)
        {
            var existingScenario = parentProject.Scenarios.FirstOrDefault(s => s.Name != null && s.Name.ToLower() == scenarioName.ToLower());
            if (existingScenario != null)
            {
                scenarioName = Util.GetIndex(scenarioName) + "(" + count + ")";
                scenarioName = CreateNewScenarioName(scenarioName, parentProject, ++count);
            }
            return scenarioName;
        }

        /// <summary>
        /// True when the project form holds edits not yet applied and they stay that way. With
        /// askUser the user is asked first: Yes applies them, No reverts them (both return false),
        /// Cancel keeps them (returns true).
        /// </summary>
        public bool DoesExistUnsavedProjects(bool askUser)
        {
            var changedFields = ProjectListViewModel.ChangedFields;
            var form = changedFields == null ? null : changedFields.Where(c => c.Value.Count > 0).Select(c => c.Key).FirstOrDefault();
            if (form == null)
            {
                return false;
            }
            if (!askUser)
            {
                return true;
            }

            var answer = MessageBox.Show(Application.Current.MainWindow, Resources.ProjectSaveQuestion, Resources.SaveProjectConfirmationMsgBoxHeading, MessageBoxButton.YesNoCancel, MessageBoxImage.Question);
            if (answer == MessageBoxResult.Yes)
            {
                form.AddEditButtonPressed(true);
            }
            else if (answer == MessageBoxResult.No)
            {
                form.CancelButtonPressed();
            }
            return answer == MessageBoxResult.Cancel;
        }

        /// <summary>
        /// Scenario view models added or removed (by the methods above or by a drag in the tree)
        /// are added to or removed from the project, which is what gets persisted.
        /// </summary>
        private void ScenariosChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
            {
                foreach (ScenarioViewModel scenarioViewModel in e.OldItems)
                {
                    project.RemoveScenario(scenarioViewModel.Scenario);
                }
            }
            if (e.NewItems != null)
            {
                foreach (ScenarioViewModel scenarioViewModel in e.NewItems)
                {
                    if (!project.Scenarios.Contains(scenarioViewModel.Scenario))
                    {
                        project.AddScenario(scenarioViewModel.Scenario);
                    }
                }
            }
            OnPropertyChanged("NoOfScenarios");
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
