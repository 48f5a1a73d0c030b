using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using GaldaLor.Synergy.MyPortfolio.Interface.View;
using GaldaLor.Synergy.MyPortfolio.Interface.ViewModel;
using GaldaLor.Synergy.MyPortfolio.Model;
using GaldaLor.Synergy.MyPortfolio.Model.Saver;
using GaldaLor.Synergy.Plugin;
using GaldaLor.Synergy.Plugin.Interfaces;
using Telerik.Windows.Controls;

namespace GaldaLor.Synergy.MyPortfolio.Interface.Utility
{
    /// <summary>
    /// Exported through MEF as the single implementation of IManageScenarioWindows. It keeps one
    /// window per scenario, reuses an open window, and shuts the application down once the last
    /// window closes while CloseMainWindow is set.
    /// </summary>
    [Export(typeof(IManageScenarioWindows))]
    public class ScenarioWindowFactory : IManageScenarioWindows
    {
        private readonly ICollectPlugins pluginCollector;
        private readonly IPersistScenarios persistScenarios;
        private readonly IPluginContextFactory pluginContextFactory;

        /// <summary>
        /// Holds only the windows opened by this factory. Window_Closing removes each window after
        /// a close goes through, so an empty list means no scenario window is open.
        /// </summary>
        private readonly List<RadRibbonWindow> windowsList;
        /// <summary>
        /// Set from the last window created. CreateWindowTitle reads this field and not a
        /// parameter, so it has to be assigned before CreateRibbonBarWindow builds the title.
        /// </summary>
        private string pluginId;

        public List<RadRibbonWindow> WindowsList
        {
            get { return windowsList; }
        }

        /// <summary>
        /// This is a work around to decide when the application should be closed. 
        /// We should close the app when windowList is empty and CloseMainWindow flag is on
        /// </summary>
        public Boolean CloseMainWindow { get; set; }
        /// <summary>
        /// Used to open a PluginWindow without Ribbonbar and clicking on menuitem on MyPortfolio.
        /// This ModelAndSaver must be a clone of a item under _availableModelAndSavers. NOT The one in _availableModelAndSavers
        /// </summary>
        public ModelAndSaver ModelAndSaver { get; set; }

        [ImportingConstructor]
        public ScenarioWindowFactory(ICollectPlugins pluginCollector, 
                                     IPersistScenarios persistScenarios, 
                                     IPluginContextFactory pluginContextFactory)
        {
            this.pluginCollector = pluginCollector;
            this.persistScenarios = persistScenarios;
            this.pluginContextFactory = pluginContextFactory;
            windowsList = new List<RadRibbonWindow>();
        }

        public void Show(ScenarioMetadata scenario, string pluginId, ProjectsListViewModel projectsListViewModel)
        {
            ScenarioViewModel scenarioViewModel = GetScenarioViewModel(scenario, projectsListViewModel);
            
            // An open window for the same scenario is reused and gets new view models, so each
            // scenario has at most one window.
            if (FindAndActivateScenarioWindow(scenarioViewModel, projectsListViewModel, pluginId))
                return;
            
            RadRibbonWindow window = CreateScenarioWindow(scenarioViewModel, pluginId, projectsListViewModel);
            // No window exists when the window view model has no ModelAndSaver, so nothing is
            // added to the list.
            if (window != null)
                windowsList.Add(window);
        }

        public bool HasOpenScenarioWindows()
        {
            return (windowsList.Count > 0);
        }

        #region private functions - Helpers

        /// <summary>
        /// This function will find the scenario view model in the project view model. If not existed then a dummy scenario view model will be created
        /// </summary>
        /// <param name="scenario">Scenario metadata</param>
        /// <param name="projectsListViewModel">Projects list view model</param>
        /// <returns>If the scenario exist in its parent then return that else return a dummy scenario view model</returns>
        private ScenarioViewModel GetScenarioViewModel(ScenarioMetadata scenario, ProjectsListViewModel projectsListViewModel)
        {
            // Scenarios are matched by GUID. When no project holds the GUID, the scenario gets a
            // view model with no parent.
            ProjectViewModel matchingProject = projectsListViewModel.Projects
                                                                    .Where(p => p.Scenarios.FirstOrDefault(s => s.GUID == scenario.GUID) != null)
                                                                    .FirstOrDefault();

            if (matchingProject == null)
                return CreateDummyScenarioViewModel(scenario);
            else
                return matchingProject.Scenarios.Where(s => s.GUID == scenario.GUID).FirstOrDefault();
        }

        /// <summary>
        /// Create a dummy scenario view model if a parent for the scenario is not found.  This will happen when a scenario is opened from MyPortfolio
        /// This function will not set the project for the scenario view model so that the ribbon bar don't have any tooltip on parent/project
        /// </summary>
        /// <param name="scenario"></param>
        /// <returns></returns>
        private ScenarioViewModel CreateDummyScenarioViewModel(ScenarioMetadata scenario)
        {
            return new ScenarioViewModel(scenario, null, pluginCollector);
        }

        private RadRibbonWindow CreateScenarioWindow(ScenarioViewModel scenarioViewModel, string pluginId, ProjectsListViewModel projectsListViewModel)
        {
            ScenarioWindowView scenarioWindowView = new ScenarioWindowView();
            ScenarioWindowViewModel scenarioWindowViewModel = GetScenarioWindowViewModel(scenarioViewModel);
            // Stops here, before the window is built or shown, so a missing ModelAndSaver never
            // leaves a window half set up.
            if (scenarioWindowViewModel.ModelAndSaver == null)
                return null;

            // Replace the null project with an instance of empty project
            scenarioWindowViewModel.Project = projectsListViewModel.SelectedProjectView != null ? projectsListViewModel.SelectedProjectView.Project : new Project();

            scenarioWindowView.DataContext = scenarioWindowViewModel;

            ScenarioRibbonBarViewModel scenarioRibbonBarViewModel = GetScenarioRibbonBarViewModel(scenarioViewModel, pluginId, scenarioWindowViewModel);
            scenarioRibbonBarViewModel.ProjectsListViewModel = projectsListViewModel;
            scenarioWindowView.ScenarioRibbonBar.DataContext = scenarioRibbonBarViewModel;

            // Must stay ahead of CreateRibbonBarWindow, because the window title reads this field.
            this.pluginId = pluginId;

            ResourceDictionary resources = CreateResourceDictionary();

            RadRibbonWindow window = CreateRibbonBarWindow(scenarioWindowView, scenarioRibbonBarViewModel, resources, scenarioViewModel);

            // The current plugin view is chosen before the window is shown, so the first render
            // already shows that plugin.
            scenarioWindowViewModel.SetCurrentView(pluginId);
            window.Show();
            window.Activate();

            return window;
        }

        /// <summary>
        /// Used by ViewModel to set title of window
        /// </summary>
        /// <param name="title">title</param>
        /// <param name="scenarioViewModel">ScenarioViewModel</param>
        public void SetWindowTitle(string title, ScenarioViewModel scenarioViewModel)
        {
            // This will change the title of the RadRibbonWindow
            RadRibbonWindow window = windowsList.Where(w => scenarioViewModel.Scenario.Equals((w.Tag as ScenarioRibbonBarViewModel).ParentViewModel.Scenario)).FirstOrDefault();
            // This throws when no tracked window holds the scenario. Callers should only use it
            // for a scenario that has an open window.
            window.Title = title;
        }

        private string CreateWindowTitle(ScenarioViewModel scenarioViewModel)
        {
            // Example: scenario "Base", project "Alpha", plugin "Costs" gives "Base - Alpha -
            // Costs - GaldaLor Synergy". Each part that is missing is left out together with its
            // separator.
            string windowPrefix = scenarioViewModel.Scenario.Name + " - " 
                                    + (scenarioViewModel.ParentViewModel != null ? scenarioViewModel.ParentViewModel.Name + " - " : string.Empty) 
                                    + (!string.IsNullOrEmpty(pluginId) ? pluginCollector[pluginId.ToString()].Name + " - " : string.Empty);
            return windowPrefix + "GaldaLor Synergy";
        }

        /// <summary>
        /// This will use the MainWindowResources which i think are the same colors as the MyPortfolio window
        /// </summary>
        /// <returns></returns>
        private static ResourceDictionary CreateResourceDictionary()
        {
            return new ResourceDictionary() { Source = new Uri("/CommonResources;component/MainWindowResources.xaml", UriKind.Relative) };
        }

        private RadRibbonWindow CreateRibbonBarWindow(ScenarioWindowView scenarioWindowView, 
                                                      ScenarioRibbonBarViewModel scenarioRibbonBarViewModel, 
                                                      ResourceDictionary resources, 
                                                      ScenarioViewModel scenarioViewModel)
        {
            RadRibbonWindow window = new RadRibbonWindow();
            // The Tag holds the ribbon view model. Every lookup in this class casts it back to
            // find the window's scenario, so each tracked window needs this Tag.
            window.Tag = scenarioRibbonBarViewModel;
            window.Closing += new CancelEventHandler(Window_Closing);

            window.Content = scenarioWindowView;
            window.WindowState = WindowState.Normal;
            // The window covers 66% of the work area and is placed 17% in plus 50 pixels. On a
            // 1920x1080 work area that gives 1267x713 at (376, 234).
            window.Width = SystemParameters.WorkArea.Width * 0.66;
            window.Height = SystemParameters.WorkArea.Height * 0.66;
            window.Left = (SystemParameters.WorkArea.Width * 0.17) + 50;
            window.Top = (SystemParameters.WorkArea.Height * 0.17) + 50;
            window.Title = CreateWindowTitle(scenarioViewModel);
            window.BorderThickness = new Thickness(0);
            window.Background = SystemColors.ActiveBorderBrush;
            return window;
        }

        private ScenarioRibbonBarViewModel GetScenarioRibbonBarViewModel(ScenarioViewModel scenarioViewModel, string pluginId, ScenarioWindowViewModel scenarioWindowViewModel)
        {
            return new ScenarioRibbonBarViewModel(scenarioViewModel, pluginCollector, this, scenarioWindowViewModel, scenarioWindowViewModel);
        }

        private ScenarioWindowViewModel GetScenarioWindowViewModel(ScenarioViewModel scenarioViewModel)
        {
            return new ScenarioWindowViewModel(pluginCollector, pluginContextFactory, persistScenarios, scenarioViewModel, ModelAndSaver) { ScenarioView = scenarioViewModel };
        }

        /// <summary>
        /// Find the RadRibbonWindow with the ViewModel that have the same Scenario as the one specified in argurment
        /// </summary>
        /// <param name="scenarioViewModel">ScenarioViewModel whose matching RadRibbonWindow will be searched</param>
        /// <returns>True if a matching window was found and activated</returns>
        private bool FindAndActivateScenarioWindow(ScenarioViewModel scenarioViewModel, ProjectsListViewModel projectsListViewModel, string pluginId)
        {
            // Matching uses Scenario.Equals and not the GUID.
            int countExistingScenario = windowsList.Where(w => scenarioViewModel.Scenario.Equals((w.Tag as ScenarioRibbonBarViewModel).ParentViewModel.Scenario)).Count();

            RadRibbonWindow scenarioWindow = windowsList.Where(w => scenarioViewModel.Scenario.Equals((w.Tag as ScenarioRibbonBarViewModel).ParentViewModel.Scenario)).FirstOrDefault();

            // If a scenario window with the same scenario already existed then just activate the one we found.
            if (countExistingScenario > 0)
                ActivateScenarioWindow(scenarioWindow, scenarioViewModel, projectsListViewModel, pluginId);

            return (countExistingScenario > 0);
        }

        /// <summary>
        /// Will replace the scenariowindow's ScenarioRibbonBarViewModel with a new instance. 
        /// Will regenerate the RibbonBar user control and also replace the MyPortfolioGridViewModel's IModelAndSaver with another instance as well
        /// </summary>
        /// <param name="scenarioWindow">Window to replace this</param>
        /// <param name="scenarioViewModel">To pass and create this window</param>
        private void ActivateScenarioWindow(RadRibbonWindow scenarioWindow, ScenarioViewModel scenarioViewModel, ProjectsListViewModel projectsListViewModel, string pluginId)
        {
            ScenarioWindowViewModel scenarioWindowViewModel = GetScenarioWindowViewModel(scenarioViewModel);

            scenarioWindowViewModel.Project = projectsListViewModel.SelectedProjectView != null ? projectsListViewModel.SelectedProjectView.Project : new Project();

            if (!string.IsNullOrEmpty(pluginId))
            {
                // With no plugin id, the window keeps its current view model and ribbon bar, and
                // only the newly built view model switches view.
                ScenarioWindowView scenarioWindowView = (ScenarioWindowView)scenarioWindow.Content;
                scenarioWindowView.DataContext = scenarioWindowViewModel;
                ScenarioRibbonBarViewModel scenarioRibbonBarViewModel = GetScenarioRibbonBarViewModel(scenarioViewModel, pluginId, scenarioWindowViewModel);
                scenarioRibbonBarViewModel.ProjectsListViewModel = projectsListViewModel;
                scenarioWindowView.ScenarioRibbonBar.DataContext = scenarioRibbonBarViewModel;
            }

            scenarioWindowViewModel.SetCurrentView(pluginId);

            scenarioWindow.Show();
            scenarioWindow.Activate();
        }

        #endregion

        public void Close(ScenarioMetadata scenario, ProjectsListViewModel projectsListViewModel)
        {
            ScenarioViewModel scenarioViewModel = GetScenarioViewModel(scenario, projectsListViewModel);

            RadRibbonWindow window = windowsList.Where(w => scenarioViewModel.Scenario.Equals((w.Tag as ScenarioRibbonBarViewModel).ParentViewModel.Scenario)).FirstOrDefault();

            if (window != null)
                window.Close();
        }


        /*
         * This Closing event handler will try to handle all the stuff that is supposed to happen in Portfolio manager if the window is closed normally.
         */ 
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            RadRibbonWindow window = (RadRibbonWindow)sender;
            if (window == null)
                return;

            try
            {
                ScenarioRibbonBarViewModel ribbonViewModel = (window.Tag as ScenarioRibbonBarViewModel);

                // The plugin can veto the close. Clearing CloseMainWindow stops a pending
                // application shutdown.
                if (ribbonViewModel.ParentViewModel.WarnPluginAboutClosingAndGetCancellation())
                {
                    CloseMainWindow = false;
                    e.Cancel = true;
                    return;
                }

                // The close is announced before the save prompt. When the save is cancelled,
                // RequestCancelClose undoes it.
                ribbonViewModel.ParentViewModel.RequestClose();

                // Save on windowClosing
                if (WarnScenarioWindowAboutClosingAndGetCancellation(window))
                {
                    // When clicked on "Close" with unsaved data: Cancel all the close operations
                    CloseMainWindow = false;

                    // Undoes the RequestClose above, so the view model does not stay marked as
                    // closing.
                    ribbonViewModel.ParentViewModel.RequestCancelClose();

                    // Cancel the scenario window close as well
                    e.Cancel = true;
                }
                else
                {
                    // IF the scenario does not exist in its parent that means the save was cancelled
                    ProjectViewModel matchingProject = ribbonViewModel.ProjectsListViewModel.Projects.FirstOrDefault(project => project.Scenarios.FirstOrDefault(scenario => scenario.GUID == ribbonViewModel.ParentViewModel.Scenario.GUID) != null);
                    // When no project holds the scenario GUID, the save did not happen, so only
                    // the untitled backups are removed.
                    if (matchingProject != null)
                    {
                        ribbonViewModel.ParentViewModel.Scenario.LastUpdatedDate = DateTime.Now;
                        // Persist the project and scenarios if saved
                        ribbonViewModel.ProjectsListViewModel.PersistAll();
                        ((GaldaLor.Synergy.Core.Interfaces.IHaveOnPropertyChangedMethod)ribbonViewModel.ParentViewModel.ScenarioView).OnPropertyChanged("ToolTipSummary");
                    }
                    else
                    {
                        // When clicked on "Canel": Delete all the untitled backup files
                        ribbonViewModel.DeleteUntitledBackupFiles();
                    }

                    // Log Metrics
                    ribbonViewModel.LogMetricsOnClosePluginWindow();

                    // Remove the scenario window event handler
                    window.Closing -= Window_Closing;

                    // Remove the window form collection
                    windowsList.Remove(window);
                    
                    // Shut the application down only when there are no more open scenarios and the main window should close.
                    if (this.windowsList.Count == 0 && this.CloseMainWindow)
                        System.Windows.Application.Current.Shutdown();
                }
            }
            catch (Exception ex)
            {
                // If an exception happens then the project and scenario data may not be persisted, so the error is shown; the window still closes and a pending shutdown still runs
                System.Windows.MessageBox.Show(ex.Message, window.Title, MessageBoxButton.OK, MessageBoxImage.Error);
                windowsList.Remove(window);
                if (this.windowsList.Count == 0 && this.CloseMainWindow)
                    System.Windows.Application.Current.Shutdown();
            }
        }


        private static bool WarnScenarioWindowAboutClosingAndGetCancellation(RadRibbonWindow w)
        {
            ScenarioRibbonBarViewModel ribbonViewModel = w.Tag as ScenarioRibbonBarViewModel;

            return ribbonViewModel.AskForSaveAndPerformSaveAndGetCancellation(w);
        }

        public void CloseAll()
        {
            try
            {
                if (windowsList.Count > 0)
                {
                    // Works on a copy, because each Close removes its window from windowsList
                    // through Window_Closing.
                    List<RadRibbonWindow> toBeClosed = new System.Collections.Generic.List<RadRibbonWindow>(windowsList);

                    // Save on Managers window close
                    foreach (RadRibbonWindow w in toBeClosed)
                    {
                        // Each window can still cancel its own close in Window_Closing. Exceptions
                        // are swallowed, so one failure stops the loop without being reported.
                        w.Close(); // This will trigger things to stick in the project list
                    }
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
