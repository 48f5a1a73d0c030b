/*
 * Connects the WPF Application lifecycle to launch and exit work. BindEvents subscribes the
 * handlers and sets explicit shutdown mode. Startup then creates the usage timer and shows the
 * splash window modally, passing the injected plugin collector, main window factory, launch
 * initializables and any file name set earlier through FileName. On Exit, the portfolio folder
 * size and usage time are logged as metrics, and the metrics are posted when a logged-in user
 * exists. MEF supplies the dependencies through the importing constructor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using GaldaLor.Synergy.BootStrap;
using GaldaLor.Synergy.Common;
using GaldaLor.Synergy.Data;
using GaldaLor.Synergy.Plugin;
using GaldaLor.Synergy.Metrics;
using GaldaLor.Synergy.MyPortfolio.Interface.ViewModel;
using GaldaLor.Synergy.MyPortfolio.Model;
using GaldaLor.Synergy.MyPortfolio.Model.Saver;
using GaldaLor.Synergy.Plugin.Interfaces;

namespace GaldaLor.Synergy.Program
{
    [Export(typeof(IHandleApplicationEvents))]
    public class ApplicationEventHandler : IHandleApplicationEvents
    {
        private readonly ICollectPlugins pluginCollector;
        private readonly MainWindowFactory mainWindowFactory;
        private readonly IEnumerable<INeedInitializationAtLaunch> initializables;
        /// <summary>
        /// Created in Startup and read in Exit, so Exit relies on Startup having run first.
        /// </summary>
        private UsageTimer usageTimer;
        /// <summary>
        /// Written through the write-only FileName property before Startup hands it to the splash
        /// window. A null or empty value means no file is imported.
        /// </summary>
        private string fileName;

        [ImportingConstructor]
        public ApplicationEventHandler(ICollectPlugins pluginCollector,
                                       MainWindowFactory mainWindowFactory,
                                       [ImportMany(typeof(INeedInitializationAtLaunch))] IEnumerable<INeedInitializationAtLaunch> initializables)
        {
            this.pluginCollector = pluginCollector;
            this.mainWindowFactory = mainWindowFactory;
            this.initializables = initializables;
            // Copies the development-mode flag into ModCommon at construction, before any event
            // handler can run.
            ModCommon.DeveloperFlag = BootCommon.Instance.GetDevelopmentMode();
        }

        public void BindEvents(System.Windows.Application application)
        {
            application.Activated += Activated;
            application.Deactivated += Deactivated;
            application.SessionEnding += SessionEnding;
            application.Startup += Startup;
            application.Exit += Exit;
            // OnExplicitShutdown keeps the application alive when the splash dialog closes before
            // any main window exists. MainWindowFactory later switches the mode to
            // OnMainWindowClose.
            application.ShutdownMode = ShutdownMode.OnExplicitShutdown;
        }

        public string FileName
        {
            set { fileName = value; }
        }

        /// <summary>
        /// Restores a minimized main window before activating it, because Activate alone does not
        /// un-minimize it. Does nothing while there is no application or main window.
        /// </summary>
        public void Activate()
        {
            if (Application.Current != null && Application.Current.MainWindow != null)
            {
                if (Application.Current.MainWindow.WindowState == WindowState.Minimized)
                {
                    Application.Current.MainWindow.WindowState = WindowState.Normal;
                }
                Application.Current.MainWindow.Activate();
            }
        }

        private void Exit(object sender, ExitEventArgs e)
        {
            SynergyMetricsLog.Instance.Log("com.galdalor.pelnevan.synergy.SynergyApp", 206, 0, GetMyPortfolioDirectorySize());
            SynergyMetricsLog.Instance.Log("com.galdalor.pelnevan.synergy.SynergyApp", 2, 0, usageTimer.GetMetricsValue());
            // Posting happens only when user info with a non-empty login exists, which is the case
            // after a successful sign-in.
            if (SynergyUserCredentials.Instance.UserInfo != null && !string.IsNullOrEmpty(SynergyUserCredentials.Instance.UserInfo.Login))
            {
                var metrics = SynergyMetricsLog.Instance;
                var post = new SynergyMetricsPost();
                post.PostData(metrics);
            }
        }

        private string GetMyPortfolioDirectorySize()
        {
            var saveLocation = new KnowsWhereToSaveMyPortfolio().MyPortfolioFolderPath;
            // Sums the byte lengths of every file under the portfolio folder, subfolders included,
            // and returns the total as a decimal string. An empty folder gives "0".
            return new DirectoryInfo(saveLocation).
                       EnumerateFiles("*.*", SearchOption.AllDirectories).
                       Sum(f => f.Length).
                       ToString();
        }

        private static IEnumerable<AssemblyCatalog> YieldCatalogsForNecessaryAssemblies()
        {
            yield return new AssemblyCatalog(Assembly.GetExecutingAssembly());
            yield return new AssemblyCatalog(typeof(ProjectsListViewModel).Assembly);
            yield return new AssemblyCatalog(typeof(Project).Assembly);
        }

        public void Startup(object sender, StartupEventArgs e)
        {
            usageTimer = new UsageTimer();
            var splashWindow = new SplashWindowView(pluginCollector,
                                                    mainWindowFactory,
                                                    initializables,
                                                    fileName);
            splashWindow.ActivateWindow();
            // ShowDialog blocks here until the splash window closes, so the whole launch sequence
            // completes inside this handler.
            splashWindow.ShowDialog();
        }

        public void Activated(object sender, EventArgs e)
        {
        }

        public void Deactivated(object sender, EventArgs e)
        {
        }

        public void SessionEnding(object sender, SessionEndingCancelEventArgs e)
        {
        }
    }
}
