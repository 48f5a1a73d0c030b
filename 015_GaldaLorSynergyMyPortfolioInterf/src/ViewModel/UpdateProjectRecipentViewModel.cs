/*
 * Collects up to ten comma-separated recipient addresses for the project selected in the projects
 * list, then hands them on to the upload step. The constructor keeps the upload inputs it is given
 * (zip helper, password, file path, background worker) and forwards them unchanged when the next
 * dialog is built. Each change to Email raises Error and IsValid notifications, so bound views
 * re-query validation, which runs through CheckEmail. The host must assign CloseDialogBox, because
 * the cancel, back and add paths all close this dialog only through that command.
 */
#region

using System;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Input;
using GaldaLor.Synergy.Common.Utility;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.Core.ViewModelSupport;

using GaldaLor.Synergy.MyPortfolio.Interface.View;
using GaldaLor.Synergy.MyPortfolio.Model;
using GaldaLor.Synergy.MyPortfolio.Model.Saver;
using GaldaLor.Synergy.MyPortfolio.Model.Saver.Util;

using GaldaLor.Synergy.Resources;

#endregion

namespace GaldaLor.Synergy.MyPortfolio.Interface.ViewModel
{
    [AutoNotifyPropertyChanged]
    public class UpdateProjectRecipentViewModel : BaseViewModel
    {
        #region Fields

        private ComposableCommand _backButtonCommand;
        private ComposableCommand _cancelButtonCommand;
        private ComposableCommand _closeDialogBox;
        private string _email;
        private ProjectViewModel _project;
        private ProjectsListViewModel _projectsListViewModel;
        private ZipUnzip _zipUnzip;
        private string _filePath;
        private string _password;
        private string[] _emailAddress;
        private UploadProjectViewModel _uploadProjectViewModel;
        private ComposableCommand _addRecipentsList;
        private BackgroundWorker fileUploader;

        #endregion

        #region Constructors and Destructors

        public UpdateProjectRecipentViewModel(ProjectsListViewModel projectsListViewModel, ZipUnzip zipUnzip,
            string password, string filePath, BackgroundWorker fileUploader)
        {
            // Commands only reference methods that read the fields when executed, so creating them
            // before the fields are assigned is harmless.
            AttachCommands();
            _projectsListViewModel = projectsListViewModel;
            // Takes the first selected project, or null when none is selected; HasAttachments
            // guards against that null.
            _project = projectsListViewModel.Projects.Where(p => p.IsSelected).FirstOrDefault();
            _zipUnzip = zipUnzip;
            _password = password;
            _filePath = filePath;
            this.fileUploader = fileUploader;
            
        }

        #endregion

        #region Public Properties

        public string Email
        {
            get { return _email; }
            set
            {
                _email = value;
                // Re-raising Error and IsValid on every edit makes validation bindings refresh as
                // the user types.
                CanAddEmail();
            }
        }

        public override bool IsValid
        {
            get
            {
                // An empty Email yields a null Error, so a blank recipient field counts as valid.
                return String.IsNullOrEmpty(Error);
            }
        }

        public override string Error
        {
            get
            {
                // Returns only a generic marker string; the specific message for the field comes
                // from the indexer.
                if (!String.IsNullOrEmpty(Email))
                {
                    if (CheckEmail() == null)
                        return null;
                    return "Error";
                }

                return null;
            }
        }

        /// <summary>
        /// Only "Email" is validated; any other property name yields an empty string, meaning no
        /// error.
        /// </summary>
        public override string this[string propertyName]
        {
            get
            {
                var result = String.Empty;

                switch (propertyName)
                {
                    case "Email":
                        if (!String.IsNullOrEmpty(Email))
                            result = CheckEmail();
                        break;
                }

                return result;
            }
        }

        public ComposableCommand BackButtonCommand
        {
            get { return _backButtonCommand; }
            set
            {
                _backButtonCommand = value;
            }
        }

        public ComposableCommand CancelButtonCommand
        {
            get { return _cancelButtonCommand; }
            set
            {
                _cancelButtonCommand = value;
            }
        }

        public ComposableCommand CloseDialogBox
        {
            get { return _closeDialogBox; }
            set
            {
                _closeDialogBox = value;
            }
        }

        public ComposableCommand AddRecipentsList
        {
            get { return _addRecipentsList; }
            private set { _addRecipentsList = value; }
        }

        #endregion

        #region Public Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Properties

        #endregion

        #region Public Methods

        #endregion

        #region Methods

        /// <summary>
        ///   Attach commands to buttons.
        /// </summary>
        private void AttachCommands()
        {
            AddRecipentsList = new ComposableCommand(AddRecipentsListCommand);
            CancelButtonCommand = new ComposableCommand(CloseUploadProjectDialogBox);
            BackButtonCommand = new ComposableCommand(GetAttachmentListDialogBox);
        }

        private string CheckEmail()
        {
            string str = null;
            // Splitting also updates the shared _emailAddress field on every validation, whether
            // it comes from Error or from the indexer.
            _emailAddress = Email.Split(',');
            if (_emailAddress.Count() > 10)
                str = "Enter only 10 email addresses";
            else
            {
                // The pattern accepts a dotted or quoted local part, then either a bracketed
                // four-group numeric domain or dot-separated labels ending in at least two
                // letters.
                Regex regex = new Regex(
                    @"^(([^<>()[\]\\.,;:\s@\""]+(\.[^<>()[\]\\.,;:\s@\""]+)*)|(\"".+\""))@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\])|(([a-zA-Z\-0-9]+\.)+[a-zA-Z]{2,}))$",
                    RegexOptions.IgnoreCase);
                foreach (string name in _emailAddress)
                {
                    // Blank entries, such as the one after a trailing comma, are skipped; the
                    // first non-matching entry stops the scan.
                    if (!string.IsNullOrWhiteSpace(name) && !regex.IsMatch(name))
                    {
                        str = "Invalid email address";
                        break;
                    }
                }
            }
            // Null means every entry passed; otherwise it holds the first message found.
            return str;
        }

        /// <summary>
        ///   Closes the upload project dialog box.
        /// </summary>
        private void CloseUploadProjectDialogBox()
        {
            // Nothing happens if the host never assigned CloseDialogBox.
            if (CloseDialogBox != null)
                CloseDialogBox.Execute(null);
        }

        /// <summary>
        ///   Raises change notifications for the validation state.
        /// </summary>
        private void CanAddEmail()
        {
            OnPropertyChanged("Error");
            OnPropertyChanged("IsValid");
        }

        /// <summary>
        ///   Gets the attachment list dialog box.
        /// </summary>
        private void GetAttachmentListDialogBox()
        {
            CloseUploadProjectDialogBox();
            // Copies the typed addresses back, so the attachment dialog reopened below still has
            // them.
            _projectsListViewModel.Email = Email;
            _projectsListViewModel.ShowAttachmentDialogBox(_project, _password, "Publish",
                false);
        }

        #endregion

        private void AddRecipentsListCommand()
        {
            UploadProjectView uploadProjectView = new UploadProjectView();
            // The next step gets the same password, path, zip helper and worker, plus the current
            // Email.
            _uploadProjectViewModel = new UploadProjectViewModel(_projectsListViewModel, _zipUnzip, _password,
                _filePath, Email,fileUploader);
            DialogBox loadingBox = new DialogBox();
            // Lets the upload view model close the box it is shown in.
            _uploadProjectViewModel.CloseDialogBox = new ComposableCommand(loadingBox.Close);
            uploadProjectView.DataContext = _uploadProjectViewModel;
            // Gives the publish button initial keyboard focus inside the new view.
            FocusManager.SetFocusedElement(uploadProjectView, uploadProjectView.btnPublish);
            // The upload view is shown only when the new view model reports valid input.
            if (_uploadProjectViewModel.IsValid)
            {
                loadingBox.IsDialogBox = false;
                loadingBox.Show(uploadProjectView, "Project Details...",
                    FrameworkIcons.AddProject32X32,
                    Application.Current.MainWindow,false);
            }

            // This dialog closes whether or not the upload view was shown.
            CloseUploadProjectDialogBox();
        }

        public bool HasAttachments
        {
            get
            {
                // False when no project is selected or the selected one has no attachments.
                if (_project != null && _project.Attachments.Count > 0)
                    return true;
                else
                    return false;
            }
        }
          
       
    }
   
}
