/*
 * Hosts one opened scenario in a window and switches its content between a summary view and plugin
 * views. The constructor loads or adopts the scenario's model and saver, snapshots its requirement
 * identifiers, starts periodic backup saving and runs the SDS4-to-SDS5 translation. SetCurrentView
 * first asks the current plugin to save through its context, which also acts as its controller,
 * and closes it. It then either builds a summary view or asks the chosen plugin for a view. The
 * view, plugin, controller and plugin context are kept as shared state for later save, close and
 * add-systems requests, and plugin open and close events are logged as metrics.
 */
namespace GaldaLor.Synergy.MyPortfolio.Interface.ViewModel
{
    using GaldaLor.Synergy.Core.Aspects;
    using GaldaLor.Synergy.Core.Interfaces;
    using GaldaLor.Synergy.Metrics;
    using GaldaLor.Synergy.MyPortfolio.Interface.Properties;
    using GaldaLor.Synergy.MyPortfolio.Interface.View;
    using GaldaLor.Synergy.MyPortfolio.Model;
    using GaldaLor.Synergy.MyPortfolio.Model.Saver;
    using GaldaLor.Synergy.Plugin;
    using GaldaLor.Synergy.Plugin.Interfaces;
    using GaldaLor.Synergy.Model.Things;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using Wf = System.Windows.Forms;
    using GaldaLor.Synergy.Model.Translation.SDS4ToSDS5;
    using GaldaLor.Synergy.Common;
    #pragma warning disable 108

    [AutoNotifyPropertyChanged]
    public partial class ScenarioWindowViewModel : IClosePlugins
    {
        /// <summary>
        /// Looked up by plugin id in SetCurrentView to find the plugin to open.
        /// </summary>
        readonly ICollectPlugins pluginCollector;

        /// <summary>
        /// Builds the context handed to a plugin view; the same object is later used as the
        /// plugin's IControlPlugins controller.
        /// </summary>
        readonly IPluginContextFactory pluginContextFactory;

        /// <summary>
        /// Loads the scenario when no saver is supplied, and is given to the auto-backup; its
        /// IsBackup flag is reset before loading and before every save.
        /// </summary>
        readonly IPersistScenarios persistsScenario;
        
        /// <summary>
        /// Null only if loading the scenario failed; most members assume it is set.
        /// </summary>
        private ModelAndSaver modelAndSaver;
        
        private Project project;
        
        private ScenarioMetadata scenario;
        
        /// <remarks>
        ///  Holds the scenario metadata that is handed to plugins and the summary view.
        /// </remarks>
        private ScenarioMetadata scenarioForPlugin;
        
        /// <summary>
        /// Created on each plugin view open and read when the close metric is logged.
        /// </summary>
        private UsageTimer usageTimer;

        private IPlugin currentPlugin;

        /// <summary>
        /// Set only together with currentPlugin when a plugin view is shown, and cleared when that
        /// plugin is closed without a successful save.
        /// </summary>
        private IControlPlugins currentPluginController;
        
        /// <summary>
        /// Set by RequestClose and cleared by RequestCancelClose; SaveScenario then marks the
        /// current plugin closed in the tool usage information.
        /// </summary>
        private bool requestedClosePlugin;
        
        private AutoSaveBackupFile autoSaveBackupFile;
        
        private Collection<string> lastSavedRequirementGUIDs;
        
        private IPluginContext pluginContext;

        /// <summary>
        /// Static, so shared by every window; holds each metrics worker until its completion
        /// handler removes it.
        /// </summary>
        private static List<BackgroundWorker> backgroundWorkers = new List<BackgroundWorker>();

        public event EventHandler<ScenarioViewChangedEventArgs> ScenarioViewChanged;
        
        public event EventHandler<PluginSavingStateEventArgs> PluginSavingStateChanged;

        public ScenarioViewModel ScenarioView { get; set; }

        public Project Project
        {
            get
            {
                return this.project;
            }
            set
            {
                this.project = value;
            }
        }

        public ScenarioMetadata Scenario
        {
            get
            {
                return this.scenario;
            }
            set
            {
                this.scenario = value;
            }
        }

        public ScenarioMetadata ScenarioForPlugin
        {
            get
            {
                return this.scenarioForPlugin;
            }
            set
            {
                this.scenarioForPlugin = value;
            }
        }

        private UserControl currentView;

        public UserControl CurrentView
        {
            get { return currentView; }
            set
            {
                // The change is announced through the IHaveOnPropertyChangedMethod interface the
                // instance is cast to, so views bound to CurrentView pick up the new control.
                currentView = value;
                ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("CurrentView");
            }
        }

        /// <summary>
        /// Assigned the same object as the modelAndSaver field at load time, but not updated when
        /// SaveScenario replaces that field on Save As.
        /// </summary>
        public ModelAndSaver ModelAndSaver { get; private set; }
        
        /// <remarks>
        /// Scenario requirements that were saved before any plugin was opened.
        /// </remarks>
        public Collection<string> LastSavedRequirements
        {
            get
            {
                return this.lastSavedRequirementGUIDs;
            }
        }

        public IPlugin CurrentPlugin
        {
            get
            {
                return this.currentPlugin;
            }
            private set
            {
                this.currentPlugin = value;
            }
        }

        public IPluginContext CurrentPluginContext
        {
            get
            {
                return this.pluginContext;
            }
            private set
            {
                this.pluginContext = value;
            }
        }
        
        public ScenarioWindowViewModel(ICollectPlugins pluginCollector, IPluginContextFactory pluginContextFactory, IPersistScenarios persistsScenario, ScenarioViewModel scenarioViewModel, ModelAndSaver saver)
        {
            this.pluginCollector = pluginCollector;
            this.persistsScenario = persistsScenario;
            this.pluginContextFactory = pluginContextFactory;

            // The plugin copy carries only the name and the create and update dates, so plugins
            // and the summary never receive the window's own metadata object.
            this.scenario = scenarioViewModel.Scenario;
            this.scenarioForPlugin = new ScenarioMetadata() { Name = scenario.Name, CreateDate = scenario.CreateDate, LastUpdatedDate = scenario.LastUpdatedDate };

            this.persistsScenario.IsBackup = false;

            // Must run before LoadSDS4DataIfExist, which needs the loaded model and saver.
            this.LoadScenario(saver);
            
            this.requestedClosePlugin = false;

            this.LoadSDS4DataIfExist();
        }

        private void AutoSaveBackup()
        {
            this.autoSaveBackupFile = new AutoSaveBackupFile();
            this.autoSaveBackupFile.StartAutoSave(this.persistsScenario, this.modelAndSaver);
        }

        private void LoadScenario(ModelAndSaver saver)
        {
            // When no saver is handed in, the scenario is loaded from its persisted store;
            // otherwise the already loaded model and saver are used.
            if (saver == null)
            {
                try
                {
                    // Guid.Parse throws a FormatException when the stored GUID is not valid, and
                    // that is caught below like any other load failure.
                    this.modelAndSaver = this.persistsScenario.LoadScenario(Guid.Parse(this.scenario.GUID));
                }
                catch (Exception ex)
                {
                    // A model that won't successfully load.
                    MessageBox.Show("The Scenario you are trying to open has some invalid data and cannot be opened." + Environment.NewLine + "Exception Details: " + ex.Message,
                                "Invalid Scenario", MessageBoxButton.OK, MessageBoxImage.Hand);
                    // Returning here leaves the model and saver null and skips the requirement
                    // snapshot and auto-backup, so later steps that check for null do nothing.
                    return;
                }
            }
            else
            {
                this.modelAndSaver = saver;
            }
            
            this.ModelAndSaver = this.modelAndSaver;
            
            this.lastSavedRequirementGUIDs = new Collection<string>();
            // Stores each requirement's identifier as a string, e.g. a model with two requirements
            // yields a collection of two GUID strings.
            this.modelAndSaver.Model.Requirements.ToList().ForEach(req => lastSavedRequirementGUIDs.Add(req.Identifier.ToString()));
            
            // Started only after the model is assigned, because the backup is given the model and
            // saver.
            AutoSaveBackup();  //after model is known.
        }

        public void CreateAndAssignSummaryView()
        {
            CloseCurrentViewAfterSavingIfNecessary();
        }

        private void CloseCurrentViewAfterSavingIfNecessary()
        {
            if (this.currentPlugin != null)
            {
                if (this.currentPluginController != null)
                {
                    // A true result returns at once, so the plugin stays current and no summary
                    // view is assigned.
                    bool isSaveOk = currentPluginController.RequestSave();
                    if (isSaveOk)
                    {
                        return;
                    }

                    // Runs only when the save was not accepted; the plugin is warned with true and
                    // its controller is dropped before the plugin is marked closed.
                    this.currentPluginController.WarnClosingAndGetCancellation(true);
                    currentPluginController = null;
                }

                this.modelAndSaver.Model.ToolUsageInformation.MarkClosed(currentPlugin.Id);

                this.currentPlugin = null;
                // A null plugin in the event means the window shows the summary.
                this.OnScenarioViewChanged(null);
            }

            this.AssignSummaryView();
        }

        private void AssignSummaryView()
        {
            // Without a loaded model the summary view is still created, but over a null model.
            if ((this.modelAndSaver != null) && (this.modelAndSaver.Model != null))
            {
                this.CurrentView = this.CreateSummaryView(this.modelAndSaver.Model);
            }
            else
            {
                this.CurrentView = this.CreateSummaryView(null);
            }
        }

        /// <summary>
        /// Notifies current plugin that the it will be shut and any applicable handling associated with closing 
        /// will be performed (including any application logging)
        /// </summary>
        public bool WarnPluginAboutClosingAndGetCancellation()
        {
            if (this.currentPlugin != null && this.currentPluginController != null)
            {
                // The save result is ignored here; only the plugin's cancellation answer, asked
                // with false, is returned, and false is also returned when no plugin is open.
                this.currentPluginController.RequestSave();
                return this.currentPluginController.WarnClosingAndGetCancellation(false);
            }

            return false;
        }

        /// <remarks>
        ///  @pluginId: null or empty if you are asking for the summary view.
        /// </remarks>
        public void SetCurrentView(string pluginId)
        {
            this.CloseCurrentViewAfterSavingIfNecessary();

            if (string.IsNullOrEmpty(pluginId))
            {
                // The summary path goes through CreateAndAssignSummaryView, which runs the close
                // step again before building the summary.
                this.CreateAndAssignSummaryView();
                this.OnScenarioViewChanged(null);
            }
            else
            {
                IPlugin plugin = this.pluginCollector[pluginId];
                // An execute-only plugin has already run and been logged inside this check, so no
                // context or view is made for it.
                if (this.CheckForAnExecuteOnlyPlugin(plugin))
                {
                    return;
                }
                IPluginContext context = this.pluginContextFactory.MakePluginContext(plugin, this.modelAndSaver.Model);
                this.pluginContext = context;

                // Saving-state changes from the plugin are forwarded as this window's
                // PluginSavingStateChanged event.
                context.PluginSavingStateChanged += this.PluginSavingState_Changed;

                this.CurrentView = plugin.CreateView(this.modelAndSaver.Model, context, Project, ScenarioForPlugin);

                // A plugin that returns no view falls back to the summary, and currentPlugin and
                // its controller are not set.
                if (this.CurrentView == null)
                {
                    this.CreateAndAssignSummaryView();
                }
                else
                {
                    this.currentPlugin = plugin;
                    // The cast throws an InvalidCastException if the factory's context does not
                    // also implement IControlPlugins.
                    this.currentPluginController = (IControlPlugins)context;
                    
                    this.modelAndSaver.Model.ToolUsageInformation.MarkOpen(pluginId);

                    this.LogPluginFormOpenMetrics(plugin);
                    // Runs on a background worker, so reading the network context does not block
                    // the view switch.
                    this.DetermineNetworkContextAndLogMetric(plugin);
                    this.OnScenarioViewChanged(plugin);
                }
            }
        }

        public bool CheckForAnExecuteOnlyPlugin(IPlugin plugin)
        {
            // Plugins implementing IHaveExecuteMethod have no view; they run their execute method
            // once and are reported as handled.
            IHaveExecuteMethod fakePlugin = plugin as IHaveExecuteMethod;
            if(fakePlugin != null)
            {
                fakePlugin.execute();
                this.LogExecuteOnlyPluginLaunchMetrics(plugin);
                return true;
            }
            
            return false;
        }
        
        private void DetermineNetworkContextAndLogMetric(IPlugin plugin)
        {
            BackgroundWorker worker = new BackgroundWorker();
            worker.WorkerSupportsCancellation = true;

            worker.DoWork += DetermineNetworkContextAndLogMetric_DoWork;
            worker.RunWorkerCompleted += DetermineNetworkContextAndLogMetric_RunWorkerCompleted;

            // Kept in the static list until the worker completes.
            backgroundWorkers.Add(worker);

            worker.RunWorkerAsync(plugin);
        }

        private void DetermineNetworkContextAndLogMetric_DoWork(object sender, DoWorkEventArgs e)
        {
            string networkContext = SynergyUserCredentials.Instance.NetworkContextString;
            IPlugin plugin = e.Argument as IPlugin;
            // An argument that is not an IPlugin is logged under an empty plugin id.
            string pluginId = (plugin != null) ? (plugin.Id) : (string.Empty);
            SynergyMetricsLog.Instance.Log(pluginId, SynergyMetricsLog.MetricsTypes.NetworkContext, 0, networkContext);
        }

        private void DetermineNetworkContextAndLogMetric_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            BackgroundWorker backgroundWorker = (sender as BackgroundWorker);

            // BackgroundWorker raises completion on the thread that started it when a
            // synchronization context exists, such as the WPF UI thread.
            if (backgroundWorker != null)
            {
                backgroundWorkers.Remove(backgroundWorker);
            }
        }

        private void OnScenarioViewChanged(IPlugin plugin)
        {
            if (this.ScenarioViewChanged != null)
            {
                this.ScenarioViewChanged(this, new ScenarioViewChangedEventArgs(plugin));
            }
        }

        private void LogExecuteOnlyPluginLaunchMetrics(IPlugin plugin)
        {
            Version version = PluginHelper.GetPluginVersion(plugin);

            SynergyMetricsLog.Instance.Log(plugin.Id, SynergyMetricsLog.MetricsTypes.PluginLaunch, 0, version.ToString());
            // An execute-only plugin is logged as launched and terminated together, with a fixed
            // terminate value instead of a timer reading.
            SynergyMetricsLog.Instance.Log(plugin.Id, SynergyMetricsLog.MetricsTypes.PluginTerminate, 0, "1 1 0");
        }
        
        private void LogPluginFormOpenMetrics(IPlugin plugin)
        {
            this.usageTimer = new UsageTimer();

            Version version = PluginHelper.GetPluginVersion(plugin);

            SynergyMetricsLog.Instance.Log(plugin.Id, SynergyMetricsLog.MetricsTypes.PluginLaunch, 0, version.ToString());
        }

        public void LogPluginFormCloseMetrics()
        {
            if (this.currentPlugin != null)
            {
                // usageTimer is set in LogPluginFormOpenMetrics, which runs whenever
                // SetCurrentView makes a plugin current.
                string logValue = this.usageTimer.GetMetricsValue();

                SynergyMetricsLog.Instance.Log(this.currentPlugin.Id, SynergyMetricsLog.MetricsTypes.PluginTerminate, 0, logValue);
            }

            if (this.autoSaveBackupFile != null)
            {
                // Stops the periodic backup started when the scenario was loaded.
                this.autoSaveBackupFile.CloseAutoSave();
            }
        }

        private SummaryView CreateSummaryView(ScenarioModel model)
        {
            // The summary gets the plugin copy of the metadata, the same one plugins receive.
            SummaryViewModel viewModel = new SummaryViewModel(model, this.Project, ScenarioForPlugin);
            SummaryView view = new SummaryView();
            view.DataContext = viewModel;
            return view;
        }

        [Obsolete("Try CreateAndAssignSummaryView.")]
        public void OpenScenarioSummaryView()
        {
            this.CreateAndAssignSummaryView();
        }

        public void RequestPluginSave()
        {
            if(this.currentPluginController != null)
            {
                this.currentPluginController.RequestSave();
            }
        }

        public void SaveScenario(string projectGuid, string scenarioGuid, bool saveAs)
        {
            // The plugin is asked to save its own state first, so its changes are in the model
            // before it is written.
            this.RequestPluginSave();

            if( (this.modelAndSaver != null) && (this.modelAndSaver.Model != null))
            {
                // Recording the current change count as the last one marks the model as saved at
                // this point.
                this.modelAndSaver.Model.LastChangeCount = this.modelAndSaver.Model.ChangeCount;

                if (saveAs)
                {
                    /// <remarks>
                    ///  "Save As" allocates a new model and saver for saving.
                    /// </remarks>
                    if (!this.modelAndSaver.Model.Identifier.ToString().Equals(scenarioGuid))
                    {
                        this.modelAndSaver = new ModelAndSaver(
                            this.modelAndSaver.Model,
                            this.modelAndSaver.Saver);
                    }
                }

                // new Guid throws a FormatException if scenarioGuid is not in a GUID format,
                // before anything is written.
                this.modelAndSaver.Model.Identifier = new Guid(scenarioGuid);

                if (this.currentPlugin != null)
                {
                    SynergyMetricsLog.Instance.Log(this.currentPlugin.Id, SynergyMetricsLog.MetricsTypes.PluginSaveSucceeded, 0, projectGuid + "_" + scenarioGuid);

                    // Set by RequestClose, so a save made while closing also marks the plugin
                    // closed in the saved tool usage information.
                    if (this.requestedClosePlugin)
                    {
                        this.modelAndSaver.Model.ToolUsageInformation.MarkClosed(this.currentPlugin.Id);
                    }
                }

                this.persistsScenario.IsBackup = false;
                this.modelAndSaver.Saver.Save(this.modelAndSaver.Model.Identifier);
            }
        }

        public void RequestClose()
        {
            this.requestedClosePlugin = true;
        }

        public void RequestCancelClose()
        {
            this.requestedClosePlugin = false;
        }

        public void RequestCloseAndAddSystems()
        {
            this.RequestAddSystemsAndClosePluginIfAdditionSucceeded(false);
        }

        public void RequestCloseAndReplaceSystems()
        {
            Wf.DialogResult result = Wf.MessageBox.Show("Clicking on Replace Systems will replace any existing "
                + "storage system(s) in the Scenario with the selected storage system(s).",
                "Replace System",
                Wf.MessageBoxButtons.OKCancel,
                Wf.MessageBoxIcon.Exclamation);
            
            if (result == Wf.DialogResult.OK)
            {
                // The plugin counts as simple when its ToolbarCloseButtons flags lack the
                // AddReplaceSystems bit: the AND then gives 0 and the model is cleared here,
                // keeping requirements and preserved tool state.
                bool isSimplePlugin = (this.currentPlugin.ToolbarCloseButtons & ToolbarCloseButtons.AddReplaceSystems) == 0;
                if (isSimplePlugin)
                {
                    this.modelAndSaver.Model.DeleteEverythingExceptRequirementsAndPreservedToolState();
                }

                this.RequestAddSystemsAndClosePluginIfAdditionSucceeded(true);
            }
        }

        private void RequestAddSystemsAndClosePluginIfAdditionSucceeded(bool replacing)
        {
            // Relies on a current plugin controller being set; only success switches to the
            // summary view, while failure shows a message and leaves the plugin open.
            bool failure = this.currentPluginController.RequestAddSystemsAndGetFailure(replacing);
            if (failure)
            {
                Wf.MessageBox.Show(Resources.PluginUnableToAddMessage, Resources.PluginUnableToAddCaption, Wf.MessageBoxButtons.OK);
            }
            else
            {
                this.CreateAndAssignSummaryView();
            }
        }

        private void PluginSavingState_Changed(object sender, PluginSavingStateEventArgs args)
        {
            this.PluginSavingStateChanged(this, args);
        }

        private void LoadSDS4DataIfExist()
        {
            // Without a context factory or a loaded scenario no translation is attempted.
            if(this.pluginContextFactory == null || this.modelAndSaver == null)
            {
                return;
            }

            TranslatesSDS4DataToSDS5 translates = new TranslatesSDS4DataToSDS5();
            translates.GetResult(this.pluginContextFactory, this.modelAndSaver);
        }
    }
}
