/*
 * A modal window that runs the update check on a BackgroundWorker once it loads and closes itself
 * when the work finishes. CheckForUpdates shows the window and returns whether the application
 * should keep loading. String reports update the status label. An UpdateFoundViewModel report
 * opens a nested prompt on the UI thread and then sets the event the worker is waiting on. Under a
 * debugger without "-testupdates", the window closes at once, skipping the check and leaving the
 * result true.
 */
using System;
using System.Linq;
using System.Windows;
using System.ComponentModel;
using System.Threading;
using GaldaLor.Synergy.BootStrap.Utility;

namespace GaldaLor.Synergy.BootStrap.View
{
    /// <summary>
    /// Interaction logic for CheckForUpdatesView.xaml
    /// </summary>
    public partial class CheckForUpdatesView : ICheckForUpdates
    {
        /// <summary>
        /// Stays true unless the worker's update check returns false. It is read after ShowDialog
        /// returns, when the worker has already finished.
        /// </summary>
        private bool continueLoadingApp = true;

        private BackgroundWorker backGround;

        /// <summary>
        /// Constructor.
        /// </summary>
        public CheckForUpdatesView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Check for new sofware before allowing the users to authenticate.
        /// </summary>
        /// <returns>TRUE if loading is allowed to continue; FALSE if loading is to terminate.</returns>
        public bool CheckForUpdates()
        {
            this.Icon = GaldaLor.Synergy.BootStrap.Properties.Resources.GaldaLorIcon.AsBitmapImage();

            ShowDialog();
            return continueLoadingApp;
        }

        private void Initialize()
        {
            backGround = new BackgroundWorker();
            backGround.WorkerReportsProgress = true;
            backGround.DoWork += new DoWorkEventHandler(BackGround_DoWork);
            backGround.ProgressChanged += new ProgressChangedEventHandler(BackGround_ProgressChanged);
            backGround.RunWorkerCompleted += new RunWorkerCompletedEventHandler(BackGround_RunWorkerCompleted);
            backGround.RunWorkerAsync();
        }

        private void BackGround_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (e.UserState is ViewModel.UpdateFoundViewModel)
            {
                var viewModel = (ViewModel.UpdateFoundViewModel)e.UserState;

                UpdateFoundView view = new UpdateFoundView();
                view.DataContext = viewModel;
                DialogBox dialog = new DialogBox();

                viewModel.CloseDialogBox = new CustomCommand(dialog.Close);
                // Show blocks until the prompt closes, through OK, Cancel or the window frame. So
                // the event below releases the worker only after Result is final.
                dialog.Show(view, viewModel.Title);

                if (viewModel.Tag is ManualResetEvent)
                {
                    ManualResetEvent resumeWorker = (ManualResetEvent)viewModel.Tag;
                    resumeWorker.Set();
                }
            }
            else if (e.UserState is string)
            {
                string msg = (string)e.UserState;
                lblChecking.Content = msg;
            }
        }

        private void BackGround_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker thread and passes the worker along, so UpdateUtil can report
            // progress and wait for answers to prompts.
            if (!UpdateUtil.Instance.CheckForSoftwareUpdates(backGround, true, BootCommon.Instance.GetDevelopmentMode(), false))
            {
                continueLoadingApp = false;
            }
        }

        private void BackGround_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Closing the window ends ShowDialog inside CheckForUpdates, which then returns the
            // stored result.
            Close();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // If running under the debugger and not forcing update versions...
            if (System.Diagnostics.Debugger.IsAttached && !Environment.GetCommandLineArgs().Contains("-testupdates"))
            {
                Close();
            }
            else
            {
                Initialize();
            }
        }
    }
}
