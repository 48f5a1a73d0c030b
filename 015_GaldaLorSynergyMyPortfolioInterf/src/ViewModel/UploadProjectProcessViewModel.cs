/*
 * Drives a dialog that shows an upload of a project file and lets the user cancel or close it. The
 * constructor passes the dialog, headers, file path, the given BackgroundWorker and itself to
 * FileSender.RunBackgroundWorker, which starts the upload. A cancel can come from the cancel
 * command, the dialog's close icon or application shutdown, and each path ends in FileSender
 * cancellation or the CloseDialogBox command. CloseDialogBox is not set here and must be assigned
 * by whoever owns the dialog.
 */
using GaldaLor.Synergy.Common.Utility;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.Core.ViewModelSupport;
using GaldaLor.Synergy.MyPortfolio.Interface.Utility;
using GaldaLor.Synergy.MyPortfolio.Interface.View;
using GaldaLor.Synergy.MyPortfolio.Model;
using GaldaLor.Synergy.MyPortfolio.Model.Saver;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace GaldaLor.Synergy.MyPortfolio.Interface.ViewModel
{
    /// <summary>
    /// The property setters below raise no events themselves, so any change notification to
    /// bindings comes from this attribute.
    /// </summary>
    [AutoNotifyPropertyChanged(SilentOnUnknownPropertyNames = true)]
    public class UploadProjectProcessViewModel
    {
        FileSender fileSender;
        ProjectViewModel project;
        /// <summary>
        /// Set once shutdown starts, so SetUploadButtonVisibility stops reaching into the main
        /// window.
        /// </summary>
        bool isApplicationClosed = false;
        /*  private commands     */
        ComposableCommand uploadFile;
        ComposableCommand closeUploadCommand;
        ComposableCommand cancelUploadCommand;
        /*  private properties     */
        bool isMarqueeVisible;
        Visibility closeBtnVisible;
        Visibility cancelBtnVisible;
        string header;
        string pbProgress;
        string status;
        string transferedData;
        string transferSpeed;
        string remainingData;
        string leftTime;


        /*  constructor to Initialize command      */
        public UploadProjectProcessViewModel(GaldaLor.Synergy.Common.Utility.DialogBox dialogBox, ProjectViewModel project, string headers, string email, string filepath, BackgroundWorker fileUploader)
        {
            // Commands are created first so the bound buttons have targets. The cancel button
            // starts visible and the close button hidden.
            AttachCommands();
            IsCloseVisible = Visibility.Collapsed;
            IsCancelVisible = Visibility.Visible;
            IsMarquee = false;
            Header = "Your Project is being uploaded to the server. Please wait...";
            this.project = project;
            fileSender = new FileSender();
            // Logs the project GUID, file path and email as one comma-joined string before the
            // upload starts.
            GaldaLor.Synergy.Metrics.SynergyMetricsLog.Instance.Log("com.galdalor.pelnevan.synergy.SynergyApp", 203, 0, string.Format("{0},{1},{2}", project.GUID, filepath, email));
            fileSender.RunBackgroundWorker(dialogBox,headers, filepath, fileUploader,this);
            // Both handlers lead to CancelUpload, so exiting the application or clicking the
            // dialog's close icon stops a running transfer.
            Application.Current.Dispatcher.ShutdownStarted += Dispatcher_ShutdownStarted;
            dialogBox.IconCloseHandler += DialogBox_iconCloseHandler;
        }
        public void DialogBox_iconCloseHandler(string strValue)
        {
            // Unsubscribed first so a later application shutdown does not call CancelUpload again
            // for this dialog.
            Application.Current.Dispatcher.ShutdownStarted -= Dispatcher_ShutdownStarted;
            CancelUpload();
        }
        /*
         * Function: Shut Down Event when we exit application
         */
        private void Dispatcher_ShutdownStarted(object sender, EventArgs e)
        {
            isApplicationClosed = true;
            CancelUpload();            
        }

        /*
         * Function: Attach Command
         */
        private void AttachCommands()
        {
            CancelUploadProjecFile = new ComposableCommand(CancelUploadProjecFileCommand);
            CloseUploadProjecFile = new ComposableCommand(CloseUploadProjectDialogBox);
        }
        /*
        * Function: CancelUploadProjecFileCommand
        * 
        */
        public void CancelUploadProjecFileCommand()
        {
            // Does nothing until the owner assigns CloseDialogBox. Once it is set, this cancels
            // the transfer, signals cancellation through the worker's DoWork arguments, drops the
            // shutdown handler and then closes the dialog.
            if (CloseDialogBox != null)
            {
                fileSender.CancelfileUploading();
                fileSender.CancellationPending(fileSender.DoWorkArgs);
                Application.Current.Dispatcher.ShutdownStarted -= Dispatcher_ShutdownStarted;
                CloseDialogBox.Execute(null);
            }
        }
        public void UpdateProjectDetails(int versionID, string publishDate, string publisherName)
        {
            // The numeric version is stored as text, so 3 becomes "3".
            project.Project.Version = versionID.ToString();
            project.Project.PublishedDate = publishDate;
            project.Project.PublisherName = publisherName;
        }
        public void SetUploadButtonVisibility(bool value)
        {
            // Skipped during shutdown, when the main window may already be going away. It assumes
            // the main window's content is a MyPortfolioView.
            if (isApplicationClosed == false && project!=null)
            {
                ListView Projects = ((Application.Current.MainWindow.Content as MyPortfolioView).ProjectSearchAddAndListView.ProjectsListView.ProjectList);
                if (Projects != null && Projects.HasItems == true)
                {
                    // Passing false marks the ribbon as having no selected project and disables
                    // publishing on every listed project. Passing true enables them again.
                    MyPortfolioRibbonBarViewModel ribbon = (MyPortfolioRibbonBarViewModel)(Application.Current.MainWindow.Content as MyPortfolioView).myPortfolioRibbonBarView.DataContext;
                    ribbon.IsProjectSelected = value;
                    foreach (ProjectViewModel vm in Projects.Items)
                    {
                        vm.IsPublishEnabled = value;
                    }
                }
            }
        }
        /*
        * Function: When we cancel the upload operation
        */
        public void CancelUpload()
        {
            // While an upload is running, only the transfer is cancelled and the dialog stays
            // open. Otherwise the dialog is closed at once.
            if (fileSender.IsUploadClick == true)
            {
                fileSender.CancelfileUploading();
            }
            else
            {               
                CloseDialogBox.Execute(null);
            }
        }

        /*  public command */
        public ComposableCommand CloseUploadProjecFile { get { return uploadFile; } set { uploadFile = value; } }
        public ComposableCommand CloseDialogBox { get { return closeUploadCommand; } set { closeUploadCommand = value; } }
        public ComposableCommand CancelUploadProjecFile { get { return cancelUploadCommand; } private set { cancelUploadCommand = value; } }
        /*
         * Function: Close the dialog box, whenever the uploading process is done
         */
        private void CloseUploadProjectDialogBox()
        {
            if (CloseDialogBox != null)
            {
                // Removing the handler keeps a later shutdown from calling CancelUpload after this
                // dialog has closed.
                Application.Current.Dispatcher.ShutdownStarted -= Dispatcher_ShutdownStarted;
                CloseDialogBox.Execute(null);
            }
        }
        /*  Public Properties */
        public ProjectViewModel PViewModel { get { return project; } set { project = value; } }
        public bool IsMarquee { get { return isMarqueeVisible; } set { isMarqueeVisible = value; } }
        public Visibility IsCloseVisible { get { return closeBtnVisible; } set { closeBtnVisible = value; } }
        public Visibility IsCancelVisible { get { return cancelBtnVisible; } set { cancelBtnVisible = value; } }
        public string Header { get { return header; } set { header = value; } }
        /// <summary>
        /// Progress and transfer figures are kept as strings that are ready to display.
        /// </summary>
        public string PBProgress { get { return pbProgress; } set { pbProgress = value; } }
        public string Status { get { return status; } set { status = value; } }
        public string TransferedData { get { return transferedData; } set { transferedData = value; } }
        public string TransferSpeed { get { return transferSpeed; } set { transferSpeed = value; } }
        public string RemainingData { get { return remainingData; } set { remainingData = value; } }
        public string LeftTime { get { return leftTime; } set { leftTime = value; } }
    }
}
