/*
 * Runs the launch sequence behind a splash window. Window_Loaded logs start-up metrics and starts
 * a BackgroundWorker. Its DoWork signs the user in, runs the metrics and activation check,
 * validates entitlements, loads product data, starts Aspose, initializes the launch initializables
 * and reports each plugin. Every step reports progress, which BackGround_ProgressChanged shows on
 * the bar. Any failure makes DoWork return early, leaving showMyPortfolioWhenFinished false.
 * BackGround_RunWorkerCompleted then warns about missing entitlements and closes the splash. It
 * then either shows the main window, the message of the day and any requested file, or shuts the
 * application down.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using GaldaLor.Synergy.BootStrap;
using GaldaLor.Synergy.Common;
using GaldaLor.Synergy.Common.Model;
using GaldaLor.Synergy.Common.Utility;
using GaldaLor.Synergy.Data;
using GaldaLor.Synergy.Metrics;
using GaldaLor.Synergy.MyPortfolio.Interface.View;
using GaldaLor.Synergy.MyPortfolio.Interface.ViewModel;
using GaldaLor.Synergy.Plugin;

using GaldaLor.Synergy.Plugin.Interfaces;

namespace GaldaLor.Synergy.Program
{
    public partial class SplashWindowView
    {
        private readonly ICollectPlugins pluginCollector;
        private readonly MainWindowFactory mainWindowFactory;
        private readonly IEnumerable<INeedInitializationAtLaunch> initializables;
        private BackgroundWorker backGround;
        /// <summary>
        /// Set to true only as the last step of DoWork. Any early return leaves it false, and
        /// completion then shuts the application down.
        /// </summary>
        private bool showMyPortfolioWhenFinished;
        /// <summary>
        /// Written by the worker and read on completion. It stays false whenever DoWork returns
        /// before entitlement validation, so a cancelled login or a failed metrics check also shows
        /// the missing-entitlement message.
        /// </summary>
        private bool userHasValidBaseEntitlement;
        private string fileName;

        public SplashWindowView(ICollectPlugins pluginCollector,
                                MainWindowFactory mainWindowFactory,
                                IEnumerable<INeedInitializationAtLaunch> initializables,
                                string fileName)
        {

            this.pluginCollector = pluginCollector;
            this.mainWindowFactory = mainWindowFactory;
            this.initializables = initializables;
            this.fileName = fileName;
            InitializeComponent();

        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Logs the framework version and system information before the worker starts.
            SynergyMetricsLog.Instance.Log("com.galdalor.pelnevan.synergy.SynergyApp", 1, 0,
                AssemblyUtil.Instance.GetSynergyFrameworkVersion().ToString());
            SystemInfoMetric.Log("com.galdalor.pelnevan.synergy.SynergyApp");
            Visibility = Visibility.Visible;
            Focus();
            Initialize();
        }

        private void Initialize()
        {
            backGround = new BackgroundWorker();
            // Progress reporting must be enabled here, because ReportProgress in ShowProgress
            // throws InvalidOperationException when it is off.
            backGround.WorkerReportsProgress = true;
            backGround.WorkerSupportsCancellation = true;
            backGround.DoWork += Background_DoWork;
            backGround.ProgressChanged += BackGround_ProgressChanged;
            backGround.RunWorkerCompleted += BackGround_RunWorkerCompleted;
            backGround.RunWorkerAsync();
        }

        private void BackGround_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // BackgroundWorker raises this event on the thread that started it, which is the UI
            // thread here, so the controls can be set directly.
            ProgressText.Content = String.Format("Initialization Progress: {0}", e.UserState as string);
            ProgressBar.Value = e.ProgressPercentage;
            // Brings the splash forward at the first report (0) and at the final report (100).
            if (ProgressBar.Value == 0 || ProgressBar.Value == 100)
            {
                ActivateWindow();
            }
        }

        private void BackGround_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (!userHasValidBaseEntitlement)
            {
                string message = Properties.Resources.EntitlementsMissingMsg;
                // The reachability check runs only after a failed entitlement check. When the URL
                // is unreachable, that text is placed above the entitlement message.
                var successfulPing = SynergyUserCredentials.Instance.IsSynergyValidationUrlReachable();
                if (!successfulPing)
                {
                    string pingMessage = string.Format(Properties.Resources.ValidationUrlUnreachableMsg, successfulPing);
                    message = string.Format("{0}\n{1}", pingMessage, message);
                }

                HtmlMessageBox.Show(message, Properties.Resources.EntitlementsMissingHeader);
            }
            
            // The splash closes before the main window appears, and explicit shutdown mode keeps
            // the application alive during that gap.
            Close();
            if (showMyPortfolioWhenFinished)
            {
                UpdateMyPortfolioRibbonBarButtonStates();
                ShowMyPortfolio();
            }
            else
            {
                // Needed because explicit shutdown mode would otherwise keep the process running
                // with no windows open.
                Application.Current.Shutdown();
            }
        }

        private void UpdateMyPortfolioRibbonBarButtonStates()
        {
        }

        public void ActivateWindow()
        {
            if (WindowState == WindowState.Minimized)
            {
                WindowState = WindowState.Normal;
            }

            Activate();
        }

        /// <summary>
        /// Returns true only when the base entitlement is valid and PoisonPill is not set. Expiring
        /// entitlements are checked only when the base entitlement is valid.
        /// </summary>
        private bool VerifyEntitlements()
        {
            var hasSynergyBaseEntitlement = SynergyUserCredentials.Instance.Entitlements.IsEntitlemntValid(
                "synergy_base");

            if (hasSynergyBaseEntitlement)
            {
                SynergyUserCredentials.Instance.Entitlements.CheckForExpiringEntitlements();
            }

            return hasSynergyBaseEntitlement && !SynergyUserCredentials.Instance.Entitlements.PoisonPill;
        }

        private void Background_DoWork(object sender, DoWorkEventArgs e)
        {
            // Reporting 0 first makes the progress handler activate the splash window.
            ShowProgress(string.Empty, 0);
            ShowProgress("Detecting Context and Authenticating", 10);

            SynergyUserCredentials.Instance.RefreshCredentialsAndUserDetailsWithInteractivePrompt();

            // A cancelled login deletes the default metrics response file and the user cache, then
            // ends the work. SSO success and any other unlisted result reload the user from the
            // cache and stop if none is found. A login-window success continues directly.
            switch (SynergyUserCredentials.Instance.LastAuthCondition)
            {
                case InteractiveLoginResult.LoginResponseType.Cancelled:
                        SynergyMetricsResponse.DeleteDefaultFile();
                        SynergyUserCredentials.Instance.UserCache.DeleteCacheFile();
                        return;
                case InteractiveLoginResult.LoginResponseType.LoginWindowSuccess:
                    break;
                case InteractiveLoginResult.LoginResponseType.SsoSuccess:
                default:

                    SynergyUserCredentials.Instance.UserInfo = SynergyUserCredentials.Instance.UserCache.GetUserFromCache();
                    if (SynergyUserCredentials.Instance.UserInfo == null)
                    {
                        return;
                    }
                    break;
            }

            SynergyMetricsLog.Instance.Log("com.galdalor.pelnevan.synergy.SynergyApp",
                9, 0,
                SynergyUserCredentials.Instance.NetworkContextString);


            ShowProgress("Contacting Metrics Server and Validating Entitlements", 20);

            LicensingHandler.Instance.ParentWindow = this;
            if (!LicensingHandler.Instance.PostMetricsAndCheckActivation())
            {
                return;
            }

            ShowProgress("Verifying Entitlements", 25);
            // Stored so that completion can decide whether to show the missing-entitlement
            // message.
            userHasValidBaseEntitlement = SynergyUserCredentials.Instance.Entitlements.ValidateSynergyEntitlements(true);
            if (!userHasValidBaseEntitlement)
            {
                return;
            }

            ShowProgress("Loading compressed product data", 30);
            var dataManager = LazyDataManagerLoader.DataManager;

            ShowProgress("Starting Aspose components", 40);
            AsposeUtil.Instance.Initialize();

            // Initializables report progress from 40 upward, one step per object, before plugin
            // discovery reports 50.
            InitializeObjectsWhichRequestedInitializationAtLaunch(40);

            ShowProgress("Finding Plugins", 50);
            var totalPluginCount = 0;
            foreach (var group in pluginCollector.VisiblePluginGroups)
            {
                totalPluginCount = totalPluginCount + group.Plugins.Count;
            }
            // With no plugins, the division and the loop are skipped. Otherwise 40 points are
            // spread from 60: for example, 3 plugins report 60, 73 and 86, which are 73.33 and
            // 86.67 after flooring.
            if (totalPluginCount > 0)
            {
                var pluginPercentage = 40.00/totalPluginCount;
                var currentPluginPercentage = 60.00;
                foreach (IPlugin plugin in pluginCollector)
                {
                    ShowProgress(
                        String.Format("Initializing plugin \"{0}\"",
                                      plugin.Name),
                        currentPluginPercentage);
                    currentPluginPercentage += pluginPercentage;
                }
            }
            ShowProgress("Finished", 100);
            showMyPortfolioWhenFinished = true;
        }

        private void InitializeObjectsWhichRequestedInitializationAtLaunch(int startingNumber)
        {
            int initializationCounter = startingNumber;
            foreach (var initializable in initializables)
            {
                // Progress rises by one per object from startingNumber. For example, three objects
                // starting at 40 report 40, 41 and 42. Exceptions are caught per object, inside
                // the loop.
                ShowProgress(initializable.ToString(), initializationCounter++);
                try
                {
                    initializable.Initialize();
                }
                catch (ApplicationException applicationBreaking)
                {
                    // An ApplicationException counts as startup-breaking. Its message is shown to
                    // the user, and its inner exception, not the exception itself, goes to
                    // SupportUtil.
                    string message = String.Format("GaldaLor Synergy is unable to load because a problem occurred during startup:{0}{0}{1}{0}{0}Please contact technical support for assistance.", Environment.NewLine, applicationBreaking.Message);
                    MessageBox.Show(message, "GaldaLor Synergy", MessageBoxButton.OK, MessageBoxImage.Error);
                    SupportUtil.Instance.HandleException(applicationBreaking.InnerException, true, true, true);
                }
                catch (Exception e)
                {
                    SupportUtil.Instance.HandleException(e, true, true, true);
                }
            }
        }

        private void ShowProgress(string message, double percentage)
        {
            // Percentages are floored to whole numbers for ReportProgress, so 86.67 becomes 86.
            backGround.ReportProgress((int)Math.Floor(percentage), message);
        }

        /// <summary>
        /// The main window must exist first, because the message-of-the-day dialog uses it as owner
        /// and both ImportFile and CheckForScenarioBackup read Application.Current.MainWindow.
        /// </summary>
        private void ShowMyPortfolio()
        {
            mainWindowFactory.ShowMyPortfolio();
            CheckForMessageOfTheDay();

            RegistryUtil.CheckAndSetFileAssociations();
            if (!string.IsNullOrEmpty(fileName))
            {
                FrameworkUtil.Instance.Framework.ImportFile(fileName);
            }
            FrameworkUtil.Instance.Framework.CheckForScenarioBackup();
        }

        private void CheckForMessageOfTheDay()
        {
            var motdVm = new MessageOfTheDayViewModel();
            // The dialog appears only when a new message exists, and the view model's
            // CloseDialogBox command closes that same dialog.
            if (motdVm.NewMessageExists)
            {
                var motdView = new MessageOfTheDayView { DataContext = motdVm };
                var motdDialog = new DialogBox();
                motdVm.CloseDialogBox = new Core.ViewModelSupport.ComposableCommand(motdDialog.Close);
                motdDialog.Show(motdView, "Message Of The Day", GaldaLor.Synergy.Resources.CommonIcons.MailIcon16x16, Application.Current.MainWindow, false);
            }
        }
    }
}
