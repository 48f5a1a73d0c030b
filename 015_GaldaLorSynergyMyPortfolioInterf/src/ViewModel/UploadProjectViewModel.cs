/*
 * Builds the summary step of a publish for the project selected in the projects list, then hands
 * the upload on to a progress dialog. The constructor takes the first selected project and wraps
 * Back, Publish and Close as commands. Every command starts by closing this dialog through
 * CloseDialogBox, which the opener sets. Back reopens the recipients dialog with the same zip
 * helper, file path and password. Publish builds an escaped query and shows an
 * UploadProjectProcessViewModel that gets the project, query, recipients, file path and the
 * caller's BackgroundWorker.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using GaldaLor.Synergy.BootStrap;
using GaldaLor.Synergy.Common;
using GaldaLor.Synergy.Common.Utility;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.ViewModelSupport;
using GaldaLor.Synergy.MyPortfolio.Interface.View;
using GaldaLor.Synergy.MyPortfolio.Model.Saver.Util;
using GaldaLor.Synergy.Resources;

namespace GaldaLor.Synergy.MyPortfolio.Interface.ViewModel
{
    /// <summary>
    /// The publish step after the recipients: shows what will be uploaded for the selected project
    /// and, on Publish, opens the upload progress dialog that sends the exported .spz.
    /// </summary>
    [AutoNotifyPropertyChanged]
    public class UploadProjectViewModel
    {
        private readonly ProjectsListViewModel projectsListViewModel;
        private readonly ProjectViewModel project;
        /// <summary>
        /// Of these four, zipUnzip and password are only passed back on Back, recipients only goes
        /// on to the upload, and filePath is used by both.
        /// </summary>
        private readonly ZipUnzip zipUnzip;
        private readonly string password;
        private readonly string filePath;
        private readonly string recipients;
        /// <summary>
        /// Not started here; it is only passed through to the progress view model.
        /// </summary>
        private readonly BackgroundWorker fileUploader;

        public UploadProjectViewModel(ProjectsListViewModel projectsListViewModel, ZipUnzip zipUnzip, string password, string filePath, string recipients, BackgroundWorker fileUploader)
        {
            this.projectsListViewModel = projectsListViewModel;
            // Only the first selected project is used; with none selected, project stays null and
            // IsValid is false.
            this.project = projectsListViewModel.Projects.Where(p => p.IsSelected).FirstOrDefault();
            this.zipUnzip = zipUnzip;
            this.password = password;
            this.filePath = filePath;
            this.recipients = recipients;
            this.fileUploader = fileUploader;
            BackCommand = new ComposableCommand(Back);
            PublishCommand = new ComposableCommand(Publish);
            CancelCommand = new ComposableCommand(Close);
        }

        /// <summary>
        /// There is nothing to publish without a selected project.
        /// </summary>
        public bool IsValid { get { return project != null; } }

        /// <summary>
        /// These read through project, so they are only read when IsValid is true.
        /// </summary>
        public string ProjectName { get { return project.Name; } }
        public string ProjectGUID { get { return project.GUID; } }
        public string ParentVersion { get { return project.Project.Version; } }
        public string FrameworkVersion { get { return AssemblyUtil.Instance.GetSynergyFrameworkVersion().ToString(); } }
        /// <summary>
        /// Empty when no user info is held.
        /// </summary>
        public string PublisherEmail { get { return SynergyUserCredentials.Instance.UserInfo == null ? string.Empty : SynergyUserCredentials.Instance.UserInfo.Mail; } }
        public string CustomerName { get { return project.BusinessName; } }
        public int ScenarioCount { get { return project.Scenarios.Count; } }
        /// <summary>
        /// Zero when the project has no AttachmentsToExport list.
        /// </summary>
        public int AttachmentCount { get { return project.Project.AttachmentsToExport == null ? 0 : project.Project.AttachmentsToExport.Count; } }
        public string ProjectNotes { get { return project.Project.Notes; } }

        /// <summary>
        /// Set by whoever shows this dialog; while it is unset, Close does nothing.
        /// </summary>
        public ComposableCommand CloseDialogBox { get; set; }
        public ComposableCommand BackCommand { get; private set; }
        public ComposableCommand PublishCommand { get; private set; }
        public ComposableCommand CancelCommand { get; private set; }

        private void Close()
        {
            if (CloseDialogBox != null)
            {
                CloseDialogBox.Execute(null);
            }
        }

        private void Back()
        {
            Close();
            // The same file path and password go back, so the recipients step can run again with
            // them.
            projectsListViewModel.ShowRecipentsDialogBox(projectsListViewModel, zipUnzip, filePath, password);
        }

        /// <summary>
        /// The project's identity, its parent version, the publisher and the recipients go to the
        /// server as the query of the upload.
        /// </summary>
        private void Publish()
        {
            Close();
            string headers = string.Format("project={0}&version={1}&publisher={2}&recipients={3}",
                Uri.EscapeDataString(ProjectGUID), Uri.EscapeDataString(ParentVersion ?? string.Empty),
                Uri.EscapeDataString(PublisherEmail ?? string.Empty), Uri.EscapeDataString(recipients ?? string.Empty));
            var processView = new UploadProjectProcessView();
            var dialogBox = new DialogBox();
            var processViewModel = new UploadProjectProcessViewModel(dialogBox, project, headers, recipients, filePath, fileUploader);
            // The progress view model closes its own dialog through this command.
            processViewModel.CloseDialogBox = new ComposableCommand(dialogBox.Close);
            processView.DataContext = processViewModel;
            dialogBox.IsDialogBox = false;
            dialogBox.Show(processView, "Publishing Project...", FrameworkIcons.AddProject32X32, Application.Current.MainWindow, false);
        }
    }
}
