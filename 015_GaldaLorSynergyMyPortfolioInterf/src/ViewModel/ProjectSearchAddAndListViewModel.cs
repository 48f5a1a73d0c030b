/*
 * View model for the header above the project list, holding the search box view model plus
 * commands that open the add and import dialogs and expand or collapse every project. Each command
 * only broadcasts a Mediator message with no local work. The project count and total size text are
 * computed on every get from the shared ProjectsListViewModel rather than stored. Mediator
 * messages for size and count changes raise property change notifications so bindings read those
 * getters again.
 */
using System;
using System.Linq;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.Core.ViewModelSupport;
using GaldaLor.Synergy.MyPortfolio.Interface.Utility;

using System.Windows;


namespace GaldaLor.Synergy.MyPortfolio.Interface.ViewModel
{
    [AutoNotifyPropertyChanged]
    public partial class ProjectSearchAddAndListViewModel
    {
      
        /// <summary>
        /// Shared with SearchAndAddProjectViewModel, so both view models see the same project
        /// collection.
        /// </summary>
        private ProjectsListViewModel projectListViewModel;

        public ProjectSearchAddAndListViewModel(ProjectsListViewModel projectListViewModel)
        {
            this.projectListViewModel = projectListViewModel;
            SearchAndAddProjectViewModel = new SearchAndAddProjectViewModel(projectListViewModel);
            AttachCommands();

            // Handlers ignore the message payload and only raise notifications, since the values
            // are derived and hold no state here.
            Mediator.Instance.Register(x => RefreshProjectSize(), ViewModelMessages.ProjectSizeUpdated);
            Mediator.Instance.Register(x => UpdateProjectCount(), ViewModelMessages.ProjectCountChanged);
        }

        /// <summary>
        /// The search box above the project list.
        /// </summary>
        public SearchAndAddProjectViewModel SearchAndAddProjectViewModel { get; private set; }

        public ComposableCommand OpenAddProjectDialog { get; private set; }

        public ComposableCommand OpenImportProjectDialog { get; private set; }

        public ComposableCommand ExpandCollpaseAllProject { get; private set; }

        public string NoOfProjects
        {
            get
            {
                // Enumerates the projects on each read; three projects give "(3)".
                return "(" + projectListViewModel.Projects.Count().ToString() + ")";
            }
        }



        private void AttachCommands()
        {
            OpenAddProjectDialog = new ComposableCommand(OpenAddProjectDialogCommand);
            OpenImportProjectDialog = new ComposableCommand(ImportProject);
            ExpandCollpaseAllProject = new ComposableCommand(ExpandCollapseProjectsCommand);
        }

        public void OpenAddProjectDialogCommand()
        {
            Mediator.Instance.NotifyColleagues( ViewModelMessages.OpenAddProjectDialogBox, null);
        }

        public void ExpandCollapseProjectsCommand(object expand)
        {
            // The command parameter is passed through unchanged as the message payload.
            Mediator.Instance.NotifyColleagues(ViewModelMessages.ExpandAllProjects, expand);
        }

        public void ImportProject()
        {
            Mediator.Instance.NotifyColleagues(ViewModelMessages.ImportProject,null);
        }

        public string ProjectsSize
        {
            get
            {
                long projectFolderSize = projectListViewModel.TotalSizeOfProjectInMP;

                // A zero or negative total yields an empty string, which IsProjectsSizeVisible
                // reads as hidden.
                if (projectFolderSize > 0)
                {
                    return FileSizeFormater.FormatByteToString(projectFolderSize);
                }
                return string.Empty;
            }
        }

        public Visibility IsProjectsSizeVisible
        {
            get
            {
                if (ProjectsSize.Length > 0)
                {
                    return Visibility.Visible;
                }
                // Hidden keeps the label's layout space, unlike Collapsed.
                return Visibility.Hidden;
            }
        }

        /// <summary>
        /// Both names are raised because the visibility getter depends on ProjectsSize.
        /// </summary>
        private void RefreshProjectSize()
        {
            ((IHaveOnPropertyChangedMethod)(object)this).OnPropertyChanged("ProjectsSize");
            ((IHaveOnPropertyChangedMethod)(object)this).OnPropertyChanged("IsProjectsSizeVisible");
        }

        private void UpdateProjectCount()
        {
            ((IHaveOnPropertyChangedMethod)(object)this).OnPropertyChanged("NoOfProjects");
        }
    }
}
