/*
 * Backs the WPF ribbon bar of the portfolio screen. It exposes bindable commands, plugin groups
 * and ribbon state. Most commands only broadcast a message through the shared Mediator for other
 * view models to handle. The rest open dialogs, start processes or launch plugin windows directly.
 * It also listens on the Mediator for selection changes and open-plugin requests, and keeps the
 * collapse/expand button image, tooltip and IsMinimizedRibbon flag in step whether the ribbon is
 * toggled by the button or by clearing the selected tab. Property change notifications are
 * forwarded to an AutoNotifyPropertyChangedAttribute instance, which must exist before any
 * property setter runs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using GaldaLor.Synergy.Metrics;
using GaldaLor.Synergy.Common.Utility;
using Ionic.Zip;
using Telerik.Windows.Controls;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.Core.ViewModelSupport;
using GaldaLor.Synergy.MyPortfolio.Interface.Utility;
using GaldaLor.Synergy.MyPortfolio.Interface.View;
using GaldaLor.Synergy.MyPortfolio.Model;
using GaldaLor.Synergy.Plugin;
using GaldaLor.Synergy.Plugin.Interfaces;

namespace GaldaLor.Synergy.MyPortfolio.Interface.ViewModel
{
    /// <summary>
    /// Exported through MEF so hosts can import this view model; its dependencies arrive through
    /// the importing constructor below.
    /// </summary>
    [Export]
    public class MyPortfolioRibbonBarViewModel : IHaveOnPropertyChangedMethod, System.ComponentModel.INotifyPropertyChanged, IHaveOnExtendedPropertyChangedMethod
    {
        /// <summary>
        /// Image shown on the show/hide button while the ribbon is expanded; paired with the
        /// "Collapse" tooltip in every place the state is set.
        /// </summary>
        private ImageSource minimizeRibbonBarImage;
        /// <summary>
        /// Image shown on the show/hide button while the ribbon is collapsed; paired with the
        /// "Expand" tooltip.
        /// </summary>
        private ImageSource restoreRibbonBarImage;

        /// <summary>
        /// Opens a new window for a plugin and scenario pair; used only by
        /// OpenScenarioWindowWithPluginView.
        /// </summary>
        private ILaunchScenarios launchScenario;
        private ICollectPlugins pluginCollector;
        /// <summary>
        /// Taken from the injected ProjectsListViewModel rather than injected separately, so both
        /// view models share the same window manager when closing the application.
        /// </summary>
        private IManageScenarioWindows scenarioWindowOpener;

        /// <summary>
        /// Backing field for SelectedTab; a null value here means the ribbon is in its collapsed
        /// state.
        /// </summary>
        private RadRibbonTab selectedTab;

        private ProjectsListViewModel projectListViewModel;
        /// <summary>
        /// Each of the four group sequences is a deferred LINQ query over VisiblePluginGroups, so
        /// it is re-evaluated every time the view enumerates it.
        /// </summary>
        private IEnumerable<PluginGroup> legacyGroups;
        private IEnumerable<PluginGroup> capacityToolsGroups;
        private IEnumerable<PluginGroup> referenceToolsGroups;
        private IEnumerable<PluginGroup> performanceToolsGroups;
        private ComposableCommand openAddProjectDialog;
        private ComposableCommand openAddScenarioDialog;
        private ComposableCommand openImportScenarioDialog;
        private ComposableCommand openEditScenarioDialog;
        private ComposableCommand addAttachmentDialog;
        private ComposableCommand openAttachmentCommand;
        private ComposableCommand loadScenario;
        private ComposableCommand closeApplication;
        private ComposableCommand deleteProjectCommand;
        private ComposableCommand deleteScenarioCommand;
        private ComposableCommand deleteAttachmentCommand;
        private ComposableCommand duplicateScenario;
        private ComposableCommand exportScenario;
        private ComposableCommand openExportProjectDialog;
        private ComposableCommand openImportProjectDialog;
        private ComposableCommand openMessageOfTheDayDialog;
        private ComposableCommand openAboutSynergyDialog;
        private ComposableCommand openPluginView;
        private ComposableCommand showHideRibbonBar;
        private ComposableCommand openOptionsDialog;
        private ComposableCommand openToolGradingSurveyCommand;
        private ComposableCommand openHelpUrlCommand;
        private ImageSource showHideRibbonBarButtonImage;
        private string showHideRibbonBarTooltip;
        private bool isMinimizedRibbon;
        private bool isProjectSelected;
        private bool isScenarioSelected;
        private bool isAttachmentSelected;

        /// <summary>
        /// MEF supplies the project list, plugin collector and scenario launcher.
        /// </summary>
        [ImportingConstructor]
        public MyPortfolioRibbonBarViewModel(ProjectsListViewModel projectListViewModel,
            ICollectPlugins pluginCollector, ILaunchScenarios launchScenario)
        {
            // Must run first: every property setter calls OnPropertyChanged, which dereferences
            // _autoNotify1, so setting ProjectListViewModel before this would throw a
            // NullReferenceException.
            this._InitializeAspects1();
            ProjectListViewModel = projectListViewModel;
            scenarioWindowOpener = projectListViewModel.ScenarioWindowOpener;
            this.launchScenario = launchScenario;

            this.pluginCollector = pluginCollector;
            // Matching uses string.Equals, which is ordinal and case-sensitive, so a category
            // group of "legacytools" would not appear in LegacyGroups.
            LegacyGroups = pluginCollector.VisiblePluginGroups.Where(pg => pg.Category.Group.Equals("LegacyTools"));
            CapacityToolsGroups = pluginCollector.VisiblePluginGroups.Where(pg => pg.Category.Group.Equals("CapacityTools"));
            ReferenceToolsGroups = pluginCollector.VisiblePluginGroups.Where(pg => pg.Category.Group.Equals("ReferenceTools"));
            PerformanceToolsGroups = pluginCollector.VisiblePluginGroups.Where(pg => pg.Category.Group.Equals("PerformanceTools"));
            // Commands are created after the plugin groups but before the Mediator registrations,
            // so any message that arrives will find every command property already set.
            AttachCommands();

            // Selection messages must carry a boxed bool; the cast throws InvalidCastException for
            // any other payload. Each flag drives the matching IsXSelected binding on the ribbon.
            Mediator.Instance.Register((x) =>
            {
                IsProjectSelected = (bool)x;
            }, ViewModelMessages.ProjectSelected);

            Mediator.Instance.Register((x) =>
            {
                IsScenarioSelected = (bool)x;
            }, ViewModelMessages.ScenarioSelected);

            Mediator.Instance.Register((x) =>
            {
                IsAttachmentSelected = (bool)x;
            }, ViewModelMessages.AttachmentSelected);

            // Another view model can ask for a plugin window by sending the plugin itself as the
            // payload. It opens against the currently selected scenario.
            Mediator.Instance.Register((x) =>
            {
                OpenSelectedScenario((IPlugin)x);
            }, ViewModelMessages.OpenScenarioWindowWithPluginView);

            // Starts expanded, so the button shows the collapse image and tooltip. SelectedTab and
            // ShowHideRibbonBarCommand later switch between these same two images.
            this.minimizeRibbonBarImage = Resources.CommonIcons.ExpandIcon16x16;
            this.restoreRibbonBarImage = Resources.CommonIcons.CollapseIcon16x16;
            this.ShowHideRibbonBarButtonImage = this.minimizeRibbonBarImage;
            this.ShowHideRibbonBarTooltip = "Collapse the RibbonBar";
            this.IsMinimizedRibbon = false;
        }

        #region Command Binding Methods

        /// <summary>
        /// Wraps each handler in a ComposableCommand. OpenExportProjectDialogCommand and
        /// CreateScenarioAndOpenIt take an object, so the binding's CommandParameter is passed
        /// through to them; the others ignore it.
        /// </summary>
        private void AttachCommands()
        {
            OpenAddProjectDialog = new ComposableCommand(OpenAddProjectDialogCommand);
            OpenAddScenarioDialog = new ComposableCommand(OpenAddScenarioDialogCommand);
            OpenImportScenarioDialog = new ComposableCommand(OpenImportScenarioDialogCommand);
            OpenImportProjectDialog = new ComposableCommand(OpenImportProjectDialogCommand);
            OpenEditScenarioDialog = new ComposableCommand(OpenEditScenarioDialogCommand);
            LoadScenario = new ComposableCommand(LoadScenarioButtonPressed);
            DeleteProjectCommand = new ComposableCommand(DeleteProjectButtonPressed);
            DeleteScenarioCommand = new ComposableCommand(DeleteScenarioButtonPressed);
            DuplicateScenario = new ComposableCommand(DuplicateScenarioButtonPressed);
            ExportScenario = new ComposableCommand(ExportScenarioButtonPressed);
            AddAttachmentDialog = new ComposableCommand(AddAttachmentButtonPressed);
            OpenAttachmentCommand = new ComposableCommand(OpenAttachmentButtonPressed);
            DeleteAttachmentCommand = new ComposableCommand(DeleteAttachmentButtonPressed);

            OpenExportProjectDialog = new ComposableCommand(OpenExportProjectDialogCommand);
            OpenImportProjectDialog = new ComposableCommand(OpenImportProjectDialogCommand);
            OpenMessageOfTheDayDialog = new ComposableCommand(OpenMessageOfTheDayMenuPressed);
            OpenAboutSynergyDialog = new ComposableCommand(OpenAboutSynergyMenuPressed);
            OpenPluginView = new ComposableCommand(CreateScenarioAndOpenIt);

            ShowHideRibbonBar = new ComposableCommand(ShowHideRibbonBarCommand);
            OpenOptionsDialog = new ComposableCommand(OpenOptionsMenuPressed);
            CloseApplication = new ComposableCommand(CloseApplicationWindow);

            OpenToolGradingSurveyCommand = new ComposableCommand(OpenToolGradingSurvey);
            OpenHelpUrlCommand = new ComposableCommand(OpenHelpUrl);
        }

        #endregion

        #region Public Properties

        #region Group events

        /// <summary>
        /// Setter is private; the reference is set once in the constructor and is also read by the
        /// attachment and scenario handlers.
        /// </summary>
        public ProjectsListViewModel ProjectListViewModel
        {
            get { return projectListViewModel; }
            private set { projectListViewModel = value; OnPropertyChanged("ProjectListViewModel"); }
        }

        public IEnumerable<PluginGroup> LegacyGroups
        {
            get { return legacyGroups; }
            private set { legacyGroups = value; OnPropertyChanged("LegacyGroups"); }
        }

        public IEnumerable<PluginGroup> CapacityToolsGroups
        {
            get { return capacityToolsGroups; }
            private set { capacityToolsGroups = value; OnPropertyChanged("CapacityToolsGroups"); }
        }

        public IEnumerable<PluginGroup> ReferenceToolsGroups
        {
            get { return referenceToolsGroups; }
            private set { referenceToolsGroups = value; OnPropertyChanged("ReferenceToolsGroups"); }
        }

        public IEnumerable<PluginGroup> PerformanceToolsGroups
        {
            get { return performanceToolsGroups; }
            private set { performanceToolsGroups = value; OnPropertyChanged("PerformanceToolsGroups"); }
        }

        #endregion

        public ComposableCommand OpenAddProjectDialog
        {
            get { return openAddProjectDialog; }
            private set { openAddProjectDialog = value; OnPropertyChanged("OpenAddProjectDialog"); }
        }

        public ComposableCommand OpenAddScenarioDialog
        {
            get { return openAddScenarioDialog; }
            set { openAddScenarioDialog = value; OnPropertyChanged("OpenAddScenarioDialog"); }
        }

        public ComposableCommand OpenImportScenarioDialog
        {
            get { return openImportScenarioDialog; }
            set { openImportScenarioDialog = value; OnPropertyChanged("OpenImportScenarioDialog"); }
        }

        public ComposableCommand OpenEditScenarioDialog
        {
            get { return openEditScenarioDialog; }
            set { openEditScenarioDialog = value; OnPropertyChanged("OpenEditScenarioDialog"); }
        }

        public ComposableCommand AddAttachmentDialog
        {
            get { return addAttachmentDialog; }
            set { addAttachmentDialog = value; OnPropertyChanged("AddAttachmentDialog"); }
        }

        public ComposableCommand OpenAttachmentCommand
        {
            get { return openAttachmentCommand; }
            set { openAttachmentCommand = value; OnPropertyChanged("OpenAttachmentCommand"); }
        }

        public ComposableCommand LoadScenario
        {
            get { return loadScenario; }
            set { loadScenario = value; OnPropertyChanged("LoadScenario"); }
        }

        public ComposableCommand CloseApplication
        {
            get { return closeApplication; }
            set { closeApplication = value; OnPropertyChanged("CloseApplication"); }
        }

        public ComposableCommand DeleteProjectCommand
        {
            get { return deleteProjectCommand; }
            set { deleteProjectCommand = value; OnPropertyChanged("DeleteProjectCommand"); }
        }

        public ComposableCommand DeleteScenarioCommand
        {
            get { return deleteScenarioCommand; }
            set { deleteScenarioCommand = value; OnPropertyChanged("DeleteScenarioCommand"); }
        }

        public ComposableCommand DeleteAttachmentCommand
        {
            get { return deleteAttachmentCommand; }
            set { deleteAttachmentCommand = value; OnPropertyChanged("DeleteAttachmentCommand"); }
        }

        public ComposableCommand DuplicateScenario
        {
            get { return duplicateScenario; }
            set { duplicateScenario = value; OnPropertyChanged("DuplicateScenario"); }
        }

        public ComposableCommand ExportScenario
        {
            get { return exportScenario; }
            set { exportScenario = value; OnPropertyChanged("ExportScenario"); }
        }

        public ComposableCommand OpenExportProjectDialog
        {
            get { return openExportProjectDialog; }
            set { openExportProjectDialog = value; OnPropertyChanged("OpenExportProjectDialog"); }
        }

        public ComposableCommand OpenImportProjectDialog
        {
            get { return openImportProjectDialog; }
            set { openImportProjectDialog = value; OnPropertyChanged("OpenImportProjectDialog"); }
        }

        public ComposableCommand OpenMessageOfTheDayDialog
        {
            get { return openMessageOfTheDayDialog; }
            set { openMessageOfTheDayDialog = value; OnPropertyChanged("OpenMessageOfTheDayDialog"); }
        }

        public ComposableCommand OpenAboutSynergyDialog
        {
            get { return openAboutSynergyDialog; }
            set { openAboutSynergyDialog = value; OnPropertyChanged("OpenAboutSynergyDialog"); }
        }

        public ComposableCommand OpenPluginView
        {
            get { return openPluginView; }
            set { openPluginView = value; OnPropertyChanged("OpenPluginView"); }
        }

        public ComposableCommand ShowHideRibbonBar
        {
            get { return showHideRibbonBar; }
            set { showHideRibbonBar = value; OnPropertyChanged("ShowHideRibbonBar"); }
        }

        public ComposableCommand OpenOptionsDialog
        {
            get { return openOptionsDialog; }
            set { openOptionsDialog = value; OnPropertyChanged("OpenOptionsDialog"); }
        }

        public ComposableCommand OpenToolGradingSurveyCommand
        {
            get { return openToolGradingSurveyCommand; }
            set { openToolGradingSurveyCommand = value; OnPropertyChanged("OpenToolGradingSurveyCommand"); }
        }

        public ComposableCommand OpenHelpUrlCommand
        {
            get { return openHelpUrlCommand; }
            set { openHelpUrlCommand = value; OnPropertyChanged("OpenHelpUrlCommand"); }
        }

        public ImageSource ShowHideRibbonBarButtonImage
        {
            get { return showHideRibbonBarButtonImage; }
            set { showHideRibbonBarButtonImage = value; OnPropertyChanged("ShowHideRibbonBarButtonImage"); }
        }

        public string ShowHideRibbonBarTooltip
        {
            get { return showHideRibbonBarTooltip; }
            set { showHideRibbonBarTooltip = value; OnPropertyChanged("ShowHideRibbonBarTooltip"); }
        }

        public bool IsMinimizedRibbon
        {
            get { return isMinimizedRibbon; }
            set { isMinimizedRibbon = value; OnPropertyChanged("IsMinimizedRibbon"); }
        }

        public bool IsProjectSelected
        {
            get { return isProjectSelected; }
            set { isProjectSelected = value; OnPropertyChanged("IsProjectSelected"); }
        }

        public bool IsScenarioSelected
        {
            get { return isScenarioSelected; }
            set { isScenarioSelected = value; OnPropertyChanged("IsScenarioSelected"); }
        }

        public bool IsAttachmentSelected
        {
            get { return isAttachmentSelected; }
            set { isAttachmentSelected = value; OnPropertyChanged("IsAttachmentSelected"); }
        }

        /// <summary>
        /// The ribbon control sets this to null when no tab is selected. The setter treats that as
        /// collapsed and any tab as expanded, so the button image, tooltip and IsMinimizedRibbon
        /// stay consistent with the control. The property notification is raised last, after the
        /// dependent properties are updated.
        /// </summary>
        public RadRibbonTab SelectedTab
        {
            get
            {
                return selectedTab;
            }

            set
            {
                if (value == null)
                {
                    IsMinimizedRibbon = true;
                    ShowHideRibbonBarButtonImage = restoreRibbonBarImage;
                    ShowHideRibbonBarTooltip = "Expand the RibbonBar";
                }
                else
                {
                    IsMinimizedRibbon = false;
                    ShowHideRibbonBarButtonImage = minimizeRibbonBarImage;
                    ShowHideRibbonBarTooltip = "Collapse the RibbonBar";
                }

                selectedTab = value;
                OnPropertyChanged("SelectedTab");
            }
        }

        #endregion

        #region Command Bindings

        /// <summary>
        /// Each of the following handlers only broadcasts a Mediator message with no payload.
        /// Whatever view model registered for that message does the actual work, so nothing happens
        /// if no one is registered.
        /// </summary>
        public void OpenAddProjectDialogCommand()
        {
            Mediator.Instance.NotifyColleagues(ViewModelMessages.OpenAddProjectDialogBox, null);
        }

        public void OpenAddScenarioDialogCommand()
        {
            Mediator.Instance.NotifyColleagues(ViewModelMessages.OpenAddScenarioDialogBox, null);
        }

        public void OpenImportScenarioDialogCommand()
        {
            Mediator.Instance.NotifyColleagues(ViewModelMessages.OpenImportScenarioDialogBox, null);
        }

        public void OpenEditScenarioDialogCommand()
        {
            Mediator.Instance.NotifyColleagues(ViewModelMessages.OpenEditScenarioDialogBox, null);
        }

        public void AddAttachmentButtonPressed()
        {
            Mediator.Instance.NotifyColleagues(ViewModelMessages.OpenAddAttachmentDialogBox, null);
        }

        public void OpenAttachmentButtonPressed()
        {
            // Opens the first attachment marked IsSelected in the selected project by handing its
            // file path to Process.Start. It relies on a project being selected and on at least
            // one attachment being selected.
            Process.Start(ProjectListViewModel.SelectedProjectView.Attachments.Where(a => a.IsSelected).FirstOrDefault().FilePath);
        }

        public void DeleteAttachmentButtonPressed()
        {
            Mediator.Instance.NotifyColleagues(ViewModelMessages.AttachmentDeleted, null);
        }

        public void LoadScenarioButtonPressed()
        {
            Mediator.Instance.NotifyColleagues(ViewModelMessages.LoadScenario, null);
        }

        public void DeleteProjectButtonPressed()
        {
            Mediator.Instance.NotifyColleagues(ViewModelMessages.ProjectDeleted, null);
        }

        public void DeleteScenarioButtonPressed()
        {
            Mediator.Instance.NotifyColleagues(ViewModelMessages.ScenarioDeleted, null);
        }

        public void DuplicateScenarioButtonPressed()
        {
            Mediator.Instance.NotifyColleagues(ViewModelMessages.DuplicateScenario, null);
        }

        public void ExportScenarioButtonPressed()
        {
            Mediator.Instance.NotifyColleagues(ViewModelMessages.ExportScenario, null);
        }

        /// <summary>
        /// Unlike its neighbours, this forwards the command parameter from the binding as the
        /// message payload.
        /// </summary>
        public void OpenExportProjectDialogCommand(object param)
        {
            Mediator.Instance.NotifyColleagues(ViewModelMessages.ExportProject, param);
        }

        public void OpenImportProjectDialogCommand()
        {
            Mediator.Instance.NotifyColleagues(ViewModelMessages.ImportProject, null);
        }

        /// <summary>
        /// The dialog is shown only when the message view model reports IsConnected; otherwise the
        /// menu item does nothing visible. CloseDialogBox is wired to the dialog's Close so the
        /// view can close its own host.
        /// </summary>
        public void OpenMessageOfTheDayMenuPressed()
        {
            var messageViewModel = new MessageOfTheDayViewModel();
            if (messageViewModel.IsConnected)
            {
                var messageView = new MessageOfTheDayView();
                messageView.DataContext = messageViewModel;

                DialogBox dialogBox = new DialogBox();
                messageViewModel.CloseDialogBox = new ComposableCommand(dialogBox.Close);

                dialogBox.Show(messageView, "Message Of The Day", Resources.CommonIcons.MailIcon16x16, Application.Current.MainWindow, false);
            }
        }

        /// <summary>
        /// The view model receives the plugin collector and a reference to its own view before the
        /// view is bound to it.
        /// </summary>
        public void OpenAboutSynergyMenuPressed()
        {
            var aboutSynergyView = new AboutSynergyView();
            var viewModel = new AboutSynergyViewModel(this.pluginCollector);
            viewModel.CurrentView = aboutSynergyView;
            aboutSynergyView.DataContext = viewModel;

            DialogBox dialogBox = new DialogBox();
            dialogBox.Show(aboutSynergyView, "About GaldaLor Synergy",
                Resources.CommonIcons.InfoIcon16x16, Application.Current.MainWindow, false);
        }

        /// <summary>
        /// AssignDefaultValues is called before binding so the view starts from populated values.
        /// CloseDialogBox lets the options view close the dialog that hosts it.
        /// </summary>
        public void OpenOptionsMenuPressed()
        {
            var viewModel = new OptionsViewModel();
            viewModel.AssignDefaultValues();
            var optionsView = new OptionsView();
            optionsView.DataContext = viewModel;

            DialogBox dialogBox = new DialogBox();
            viewModel.CloseDialogBox = new ComposableCommand(dialogBox.Close);

            dialogBox.Show(optionsView, "Options", Resources.Icons.GaldaLorIcon, Application.Current.MainWindow, false);
        }

        /// <summary>
        /// Shared between CreateScenarioAndOpenIt and OpenSelectedScenario, and read by
        /// OpenScenarioWindowWithPluginView. It keeps its last value between calls.
        /// </summary>
        private ScenarioMetadata Scenario { get; set; }

        /// <summary>
        /// The command parameter is converted with ToString and used as the key into the plugin
        /// collector. Plugins that only execute are run in place. Any other plugin gets a fresh
        /// "Untitled" scenario stored in Scenario and then opens in a new window. For example, a
        /// parameter that names a plugin implementing IHaveExecuteMethod returns after logging, and
        /// no window is opened.
        /// </summary>
        public void CreateScenarioAndOpenIt(object pluginId)
        {
            IPlugin plugin = this.pluginCollector[pluginId.ToString()];
            if (!CheckForAnExecuteOnlyPlugin(plugin))
            {
                this.Scenario = CreateDummyScenario();
                OpenScenarioWindowWithPluginView(plugin);
            }
        }

        /// <summary>
        /// Returns true only when the plugin implements IHaveExecuteMethod. In that case it has
        /// already been executed and its launch metrics logged by the time this returns, so callers
        /// must not open it again.
        /// </summary>
        public bool CheckForAnExecuteOnlyPlugin(IPlugin plugin)
        {
            var executablePlugin = plugin as IHaveExecuteMethod;
            if (executablePlugin != null)
            {
                executablePlugin.execute();
                LogExecuteOnlyPluginLaunchMetrics(plugin);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Writes two metric entries against the plugin's Id. The first carries the plugin's
        /// version string from PluginHelper.
        /// </summary>
        private void LogExecuteOnlyPluginLaunchMetrics(IPlugin plugin)
        {
            SynergyMetricsLog.Instance.Log(plugin.Id, 3, 0, PluginHelper.GetPluginVersion(plugin).ToString());
            SynergyMetricsLog.Instance.Log(plugin.Id, 4, 0, "1 1 0");
        }

        /// <summary>
        /// Uses the scenario selected in the project list when there is one. Otherwise Scenario
        /// keeps whatever value it last held, which may be null or a scenario from an earlier
        /// launch.
        /// </summary>
        public void OpenSelectedScenario(IPlugin pluginId)
        {
            if (ProjectListViewModel.SelectedProjectView != null && ProjectListViewModel.SelectedProjectView.SelectedScenarioView != null)
            {
                Scenario = ProjectListViewModel.SelectedProjectView.SelectedScenarioView.Scenario;
            }

            OpenScenarioWindowWithPluginView(pluginId);
        }

        #region Open Scenario Window with a specific Plugin View

        public void OpenScenarioWindowWithPluginView(IPlugin plugin)
        {
            // With no scenario available, the request is dropped silently rather than opening a
            // window.
            if (Scenario == null)
                return;

            this.launchScenario.OpenNewWindow(plugin, Scenario);
        }

        #endregion

        /// <summary>
        /// Returns a scenario object to satisfy the ways that windows are opened currently.
        /// </summary>
        private ScenarioMetadata CreateDummyScenario()
        {
            // Only the Name is set; all other metadata keeps the defaults of ScenarioMetadata.
            return new ScenarioMetadata {Name = "Untitled"};
        }

        #region Show/Hide Ribbon Bar

        /// <summary>
        /// Toggles between the two ribbon states. It updates the same three properties as the
        /// SelectedTab setter, so both paths leave the button image and tooltip matching
        /// IsMinimizedRibbon.
        /// </summary>
        void ShowHideRibbonBarCommand()
        {

            if (this.IsMinimizedRibbon)
            {
                this.ShowHideRibbonBarButtonImage = this.minimizeRibbonBarImage;
                this.ShowHideRibbonBarTooltip = "Collapse the RibbonBar";
                this.IsMinimizedRibbon = false;
            }
            else
            {
                this.ShowHideRibbonBarButtonImage = this.restoreRibbonBarImage;
                this.ShowHideRibbonBarTooltip = "Expand the RibbonBar";
                this.IsMinimizedRibbon = true;
            }

        }

        #endregion

        #region Close Application Window

        void CloseApplicationWindow()
        {
            // CloseMainWindow is set before CloseAll so the window manager knows this close is
            // part of shutting down the application.
            if (this.scenarioWindowOpener.HasOpenScenarioWindows())
            {
                // If there are any open scenario windows then we want to prompt for saving any
                // unsaved changes then close the application.  That mean close the scenario
                // windows first.
                this.scenarioWindowOpener.CloseMainWindow = true;
                // CloseAll may leave windows open, for example if a save prompt is cancelled.
                // Shutdown then happens only when the list is empty and the flag is still set
                // afterwards; otherwise the application keeps running.
                this.scenarioWindowOpener.CloseAll();

                // If all of the windows closed then the main window will close.
                if (this.scenarioWindowOpener.WindowsList.Count == 0 && this.scenarioWindowOpener.CloseMainWindow)
                {
                    Application.Current.Shutdown();
                }
            }
            else
            {
                // Otherwise let's just close the whole thing.

                Application.Current.Shutdown();
            }
        }

        #endregion
        #region Opening Links

        /// <summary>
        /// Passes a fixed web address to Process.Start.
        /// </summary>
        private void OpenToolGradingSurvey()
        {
            Process.Start("http://survey.example/grade-tool");
        }

        /// <summary>
        /// Passes a fixed web address to Process.Start.
        /// </summary>
        private void OpenHelpUrl()
        {
            Process.Start("http://docs.example/documents.html");
        }

        #endregion

        #endregion
        #region INotifyPropertyChanged Members
        /// <summary>
        /// Subscriptions are stored on the _autoNotify1 instance, not on this class, so handlers
        /// are only reachable after _InitializeAspects1 has run.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged
        {
            add {
                _autoNotify1.PropertyChanged += value;
            }
            remove {
                _autoNotify1.PropertyChanged -= value;
            }
        }
        #endregion

        #region Support Methods

        /// <summary>
        /// Holds the notification helper that raises PropertyChanged for this object. It is
        /// excluded from serialization and created in _InitializeAspects1.
        /// </summary>
        [NonSerialized] private AutoNotifyPropertyChangedAttribute _autoNotify1;

        /// <summary>
        /// Virtual so subclasses can hook notifications. All property setters in this class go
        /// through it to the helper.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            _autoNotify1.OnPropertyChanged(propertyName);
        }

        /// <summary>
        /// Forwards an extended change, with the property's previous value, to the helper.
        /// </summary>
        protected virtual void OnExtendedPropertyChanged(string propertyName, object originalValue) {
            _autoNotify1.OnExtendedPropertyChanged(propertyName, originalValue);
        }

        /// <summary>
        /// Same as above, with an extra description text passed through unchanged.
        /// </summary>
        protected virtual void OnExtendedPropertyChanged(string propertyName, object originalValue, string alternativeDescription) {
            _autoNotify1.OnExtendedPropertyChanged(propertyName, originalValue, alternativeDescription);
        }

        /// <summary>
        /// Explicit interface implementation that forwards to the helper's own implementation of
        /// the same interface, so callers holding the interface reach the helper directly.
        /// </summary>
        void GaldaLor.Synergy.Core.Interfaces.IHaveOnPropertyChangedMethod.OnPropertyChanged(string propertyName)
        {
            ((GaldaLor.Synergy.Core.Interfaces.IHaveOnPropertyChangedMethod)_autoNotify1).OnPropertyChanged(propertyName);
        }
        /// <summary>
        /// The explicit INotifyPropertyChanged event routes to the public event, so both
        /// subscription paths end on the same helper.
        /// </summary>
        event System.ComponentModel.PropertyChangedEventHandler System.ComponentModel.INotifyPropertyChanged.PropertyChanged
         {
         add {
           this.PropertyChanged += value;
           }
         remove {
           this.PropertyChanged -= value;
           }
         }
        /// <summary>
        /// Explicit forwarders for the extended-change interface, matching the two protected
        /// overloads above.
        /// </summary>
        void GaldaLor.Synergy.Core.Interfaces.IHaveOnExtendedPropertyChangedMethod.OnExtendedPropertyChanged(string propertyName, object originalValue) {
            ((GaldaLor.Synergy.Core.Interfaces.IHaveOnExtendedPropertyChangedMethod)_autoNotify1).OnExtendedPropertyChanged(propertyName, originalValue);
        }
        void GaldaLor.Synergy.Core.Interfaces.IHaveOnExtendedPropertyChangedMethod.OnExtendedPropertyChanged(string propertyName, object originalValue, string alternativeDescription) {
            ((GaldaLor.Synergy.Core.Interfaces.IHaveOnExtendedPropertyChangedMethod)_autoNotify1).OnExtendedPropertyChanged(propertyName, originalValue, alternativeDescription);
        }
        /// <summary>
        /// Creates the helper through AutoNotifyPropertyChangedAttribute.CreateInstance with
        /// PostSharp AdviceArgs for this object. It then points the helper's base callbacks back at
        /// this class's virtual OnPropertyChanged and OnExtendedPropertyChanged methods, and
        /// finishes with RuntimeInitializeInstance. The callbacks must be assigned before
        /// RuntimeInitializeInstance is called.
        /// </summary>
        private void _InitializeAspects1()
        {
            this._autoNotify1 = (GaldaLor.Synergy.Core.Aspects.AutoNotifyPropertyChangedAttribute)new GaldaLor.Synergy.Core.Aspects.AutoNotifyPropertyChangedAttribute().CreateInstance(new PostSharp.Aspects.AdviceArgs(this));
            this._autoNotify1.BaseOnPropertyChanged = new System.Action<System.String>(this.OnPropertyChanged);
            this._autoNotify1.BaseOnExtendedPropertyChanged = new System.Action<System.String, System.Object, System.String>(this.OnExtendedPropertyChanged);
            this._autoNotify1.RuntimeInitializeInstance();
        }
        /// <summary>
        /// Virtual entry point that reruns the same helper setup; the constructor calls
        /// _InitializeAspects1 directly instead.
        /// </summary>
        protected virtual void InitializeAspects() {
            this._InitializeAspects1();
        }

        #endregion
    }
}
