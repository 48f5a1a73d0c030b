/*
 * Builds the main window once, registers it as the application's main window and wires each child
 * view to its view model. MEF supplies the view models, the plugin collector and the portfolio
 * location through the importing constructor. GetMainWindow and GetMyPortfolioRibbonBarViewModel
 * both go through EnsureApplicationMainWindowIsSetAndReturnIt. The first call therefore creates
 * and registers the window, and later calls return Application.Current.MainWindow. ShowMyPortfolio
 * is what the splash window calls once launch has succeeded.
 */
using System;
using System.ComponentModel.Composition;
using GaldaLor.Synergy.MyPortfolio.Interface.ViewModel;
using GaldaLor.Synergy.Plugin;
using GaldaLor.Synergy.MyPortfolio.Model.Saver;
using System.Windows;
using System.Windows.Media;
using GaldaLor.Synergy.MyPortfolio.Interface.View;

namespace GaldaLor.Synergy.Program
{
    [Export]
    public class MainWindowFactory
    {
        private readonly ProjectsListViewModel projectListViewModel;
        private readonly MyPortfolioRibbonBarViewModel myPortfolioRibbonBarViewModel;
        private readonly ICollectPlugins pluginCollector;
        private readonly IKnowWhereToSaveMyPortfolio myPortfolioLocation;

        [ImportingConstructor]
        public MainWindowFactory(ProjectsListViewModel projectListViewModel,
                                 MyPortfolioRibbonBarViewModel myPortfolioRibbonBarViewModel,
                                 ICollectPlugins pluginCollector,
                                 IKnowWhereToSaveMyPortfolio myPortfolioLocation)
        {
            this.projectListViewModel = projectListViewModel;
            this.myPortfolioRibbonBarViewModel = myPortfolioRibbonBarViewModel;
            this.pluginCollector = pluginCollector;
            this.myPortfolioLocation = myPortfolioLocation;
        }

        public void ShowMyPortfolio()
        {
            CreateResourceDictionary();
            var myPortfolioMainWindow = GetMainWindow();
            myPortfolioMainWindow.Show();
        }

        public MainWindowView GetMainWindow()
        {
            return EnsureApplicationMainWindowIsSetAndReturnIt();
        }

        public MyPortfolioRibbonBarViewModel GetMyPortfolioRibbonBarViewModel()
        {
            var myPortfolioMainWindow = GetMainWindow();
            var myPortfolioView = myPortfolioMainWindow.Content as MyPortfolioView;
            // Assumes the main window content is a MyPortfolioView. The as-cast returns null if
            // the ribbon's DataContext is some other type.
            return myPortfolioView.myPortfolioRibbonBarView.DataContext as MyPortfolioRibbonBarViewModel;
        }

        /// <summary>
        /// Points a new dictionary at the shared main-window resources XAML in another assembly
        /// through a relative pack URI. The dictionary is returned to the caller, not merged into
        /// application resources.
        /// </summary>
        private static ResourceDictionary CreateResourceDictionary()
        {
            var rd = new ResourceDictionary
            {
                Source = new Uri("/CommonResources;component/MainWindowResources.xaml", UriKind.Relative),
            };

            return rd;
        }

        /// <summary>
        /// Looks the icon up by key. The as-cast yields null if that entry is not an ImageSource.
        /// </summary>
        private static void SetWindowIcons(ResourceDictionary resources, MainWindowView window)
        {
            window.Icon = resources["MyPortfolioMainWindowIcon"] as ImageSource;
            window.IconVisibility = Visibility.Collapsed;
        }

        private MainWindowView EnsureApplicationMainWindowIsSetAndReturnIt()
        {
            // An existing main window is returned unchanged, so only the first call builds one.
            // The cast assumes that window is a MainWindowView.
            if (Application.Current.MainWindow != null)
            {
                return (MainWindowView)Application.Current.MainWindow;
            }

            var mainWindow = CreateAndWireMainWindow();
            Application.Current.MainWindow = mainWindow;
            // Replaces the explicit shutdown mode set at startup, so from now on closing this
            // window ends the application.
            Application.Current.ShutdownMode = ShutdownMode.OnMainWindowClose;

            return mainWindow;
        }

        private MainWindowView CreateAndWireMainWindow()
        {
            var mainWindow = new MainWindowView();
            // The search/add wrapper, the list view and the add-project view model all receive the
            // same projectListViewModel instance.
            mainWindow.MyPortfolioView.ProjectSearchAddAndListView.DataContext =
                new ProjectSearchAddAndListViewModel(projectListViewModel);

            mainWindow.MyPortfolioView.ProjectSearchAddAndListView.ProjectsListView.DataContext =
                projectListViewModel;

            mainWindow.MyPortfolioView.myPortfolioRibbonBarView.DataContext = myPortfolioRibbonBarViewModel;
            mainWindow.MyPortfolioView.WelcomeView.DataContext = new WelcomeViewModel();

            mainWindow.MyPortfolioView.AddProjectView.DataContext =
                new AddProjectViewModel(null, pluginCollector, projectListViewModel, false, myPortfolioLocation.MyPortfolioAttachmentsFolderPath);
            SetMainWindowDimensions(mainWindow);

            return mainWindow;
        }

        /// <summary>
        /// Sizes the window to 66% of the work area and offsets it by 17% on each axis, which
        /// leaves equal margins. For example, a 1920x1040 work area gives a 1267.2x686.4 window at
        /// left 326.4, top 176.8.
        /// </summary>
        private static void SetMainWindowDimensions(MainWindowView mainWindow)
        {
            mainWindow.Width = SystemParameters.WorkArea.Width * 0.66;
            mainWindow.Height = SystemParameters.WorkArea.Height * 0.66;
            mainWindow.Left = SystemParameters.WorkArea.Width * 0.17;
            mainWindow.Top = SystemParameters.WorkArea.Height * 0.17;
        }
    }
}
