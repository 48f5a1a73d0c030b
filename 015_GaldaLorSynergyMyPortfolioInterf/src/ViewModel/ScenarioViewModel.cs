/*
 * Wraps one stored ScenarioMetadata as a bindable tree node under a ProjectViewModel, passing most
 * property reads and writes straight through to that metadata object. Selection and expansion are
 * linked to the parent project and to sibling scenarios: selecting a scenario expands it and
 * selects its project, and expanding one collapses the others. Button commands either change the
 * metadata and persist every project through the parent's ProjectListViewModel, or publish a
 * Mediator message for other view models to act on. Property-change notification goes through
 * interface hooks that forward to overridable protected methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.Core.ViewModelSupport;
using GaldaLor.Synergy.MyPortfolio.Interface.Utility;
using GaldaLor.Synergy.MyPortfolio.Model;
using GaldaLor.Synergy.Plugin;
using GaldaLor.Synergy.Plugin.Interfaces;

namespace GaldaLor.Synergy.MyPortfolio.Interface.ViewModel
{
    /// <summary>
    /// The aspect weaves change notification into the auto-properties; the virtual hooks below are
    /// the methods it calls through the interfaces (OnPropertyChanged raises PropertyChanged, since
    /// this build does not weave).
    /// </summary>
    [AutoNotifyPropertyChanged]
    public class ScenarioViewModel : IHaveOnPropertyChangedMethod, System.ComponentModel.INotifyPropertyChanged, IHaveOnExtendedPropertyChangedMethod
    {
        #region members
        /// <summary>
        /// The metadata object that almost every property reads and writes directly, so changes
        /// made here reach the model without any copying step.
        /// </summary>
        readonly ScenarioMetadata scenario;
        public ProjectViewModel ParentViewModel { get; set; }
        public ICollectPlugins PluginGroups { get; set; }
        /// <summary>
        /// Targets offered for a move: every project in the repository except the one that owns
        /// this scenario, sorted by name. The list is rebuilt on each get.
        /// </summary>
        public List<Project> ProjectList
        {
            get
            {
                return ParentViewModel.ProjectListViewModel.ProjectsRepository.Projects.Where(project => project != ParentViewModel.Project).OrderBy(p => p.Name).ToList();
            }
        }

        public bool IsOpenScenarioMenuVisible { get; set; }

        /// <summary>
        /// Flag visibility is worked out once from the stored flag. After that only
        /// FlagScenarioButtonPressed changes it, so IsFlagVisible and IsFlaged must be updated
        /// together.
        /// </summary>
        public ScenarioViewModel(ScenarioMetadata scenario, ProjectViewModel parent, ICollectPlugins pluginCollector)
        {
            this.scenario = scenario;
            this.ParentViewModel = parent;
            this.PluginGroups = pluginCollector;
        
            IsOpenScenarioMenuVisible = false;

            IsFlagVisible = (this.scenario.IsFlaged) ? Visibility.Visible : Visibility.Collapsed;
            FlagCommand = new ComposableCommand(FlagScenarioButtonPressed);
            DeleteCommand = new ComposableCommand(DeleteScenarioButtonPressed);
            EditCommand = new ComposableCommand(EditScenarioButtonPressed);
            OpenScenarioWindowCommand = new ComposableCommand(OpenScenarioWindowButtonPressed);
            OpenScenarioWindowWithPluginCommand = new ComposableCommand(OpenScenarioWindowWithPluginButtonPressed);
            LoadScenario = new ComposableCommand(LoadScenarioButtonPressed);
            DuplicateScenario = new ComposableCommand(DuplicateScenarioButtonPressed);
            ExportScenario = new ComposableCommand(ExportScenarioButtonPressed);
            // The command parameter, a project name, is passed straight to MoveToProject.
            MoveToProjectCommand = new ComposableCommand((Object projectName) => MoveToProject(projectName));
        }

        public ScenarioMetadata Scenario { get { return scenario; } }
        public Project Project { get { return ParentViewModel == null ? null : ParentViewModel.Project; } }
        public string GUID { get { return scenario.GUID; } }
        public string Name
        {
            get { return scenario.Name; }
            set { scenario.Name = value; ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("Name"); }
        }
        public string Summary
        {
            get { return scenario.Summary; }
            // ToolTipSummary is built from Summary, so both names are raised to refresh the
            // tooltip binding.
            set
            {
                scenario.Summary = value;
                ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("Summary");
                ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("ToolTipSummary");
            }
        }
        /// <summary>
        /// For example, summary "Two shelves" gives "Two shelves", a newline, "Date Created: …", a
        /// newline, then "Last Updated: …".
        /// </summary>
        public string ToolTipSummary { get { return string.Format("{0}{1}Date Created: {2}{3}Last Updated: {4}", scenario.Summary, Environment.NewLine, CreatedDate, Environment.NewLine, LastUpdatedDate); } }
        public int ControllerCounts { get; set; }
        public int DS14Counts { get; set; }
        public int DS4243Counts { get; set; }
        public int DS2246Counts { get; set; }
        public int FCDisksCounts { get; set; }
        public int SASDisksCount { get; set; }
        public int SATADisksCount { get; set; }
        public int SSDDisksCount { get; set; }
        public int TotalDisks { get; set; }
        public int TotalPortCounts { get; set; }
        public string MarketingRawCapacity { get; set; }
        public string RaidPlusSpares { get; set; }
        public string FixedReserves { get; set; }
        public string NetUsables { get; set; }

        public Visibility IsFlagVisible { get; set; }

        public bool IsFlaged
        {
            get { return scenario.IsFlaged; }
            set { scenario.IsFlaged = value; }
        }

        public bool IsSelected
        {
            get { return scenario.IsSelected; }
            // Nothing happens unless the value differs from the stored one. That check is also
            // what stops the loop between this setter and IsExpanded, which call each other.
            set 
            {
                if(this.scenario.IsSelected != value)
                {
                    // This branch runs when the project's selection state disagrees with the
                    // requested value. It returns early, so the ScenarioSelected message is not
                    // sent from here.
                    if( ParentViewModel != null && ParentViewModel.IsSelected !=value)
                    {
                        // When the project was not just clicked, the parent is asked about unsaved
                        // projects. A false answer forces the project and this scenario back to
                        // selected, through a nested call to this setter.
                        if(!ParentViewModel.IsClicked)
                        {
                            var doContinue = ParentViewModel.DoesExistUnsavedProjects(!value);

                            if(!doContinue)
                            {
                                ParentViewModel.IsSelected = true;
                                IsSelected = true;
                            }
                        }

                        // A deselect is stored only while the project is still selected. IsClicked
                        // is then reset, so the next change asks about unsaved projects again.
                        if(ParentViewModel.IsSelected && !value)
                        {
                            scenario.IsSelected = value;
                        }

                        ParentViewModel.IsClicked = false;

                        return;
                    }

                    if(ParentViewModel != null)
                    {
                        // Selecting also expands this scenario and selects its project;
                        // deselecting leaves both alone.
                        if(value)
                        {
                            IsExpanded = value;
                            ParentViewModel.IsSelected = value;
                        }
                    }

                    scenario.IsSelected = value;

                    var isClicked = false;
                    if(ParentViewModel != null)
                    {
                        // The message carries whether any sibling is still selected, and
                        // SelectedScenarioView is set to the first selected scenario, or null if
                        // there is none.
                        var selectedScenarioViewModel = ParentViewModel.Scenarios.Where(s => s.IsSelected).FirstOrDefault();
                        isClicked = selectedScenarioViewModel != null ? selectedScenarioViewModel.IsSelected : false;
                        ParentViewModel.SelectedScenarioView = selectedScenarioViewModel;
                    }
                    
                    Mediator.Instance.NotifyColleagues(ViewModelMessages.ScenarioSelected, isClicked);
                }
            }
        }

        public bool IsExpanded
        {
            get { return scenario.IsExpanded; }
            // The value is stored before IsSelected is set, so the nested path that comes back
            // here sees no change and stops.
            set
            {
                if(scenario.IsExpanded != value)
                {
                    scenario.IsExpanded = value;
                    // Only expanding has side effects. It selects this scenario and collapses
                    // every sibling, which keeps at most one scenario expanded per project.
                    // Collapsing changes nothing else.
                    if(IsExpanded)
                    {
                        IsSelected = true;
                        CollapseScenarios();
                    }
                }
            }
        }

        /// <summary>
        /// Uses the general "g" format, short date plus short time, for the current culture, and
        /// "unknown" when the date is absent.
        /// </summary>
        public string CreatedDate { get { return (scenario.CreateDate == null ? "unknown" : scenario.CreateDate.Value.ToString("g")); } }
        public string LastUpdatedDate { get { return (scenario.LastUpdatedDate == null ? "unknown" : scenario.LastUpdatedDate.Value.ToString("g")); } }

        private void CollapseScenarios()
        {
            // Siblings are matched by GUID rather than by reference. ToList takes a snapshot
            // before each IsExpanded write.
            ParentViewModel.Scenarios.Where(svm => (svm.Scenario.GUID.Equals(Scenario.GUID) == false)).ToList().ForEach(svm => svm.IsExpanded = false);
        }

        private void MoveToProject(Object projectName)
        {
            // Looks up the target project view by exact name. SingleOrDefault throws if two
            // projects share that name.
            var projectNode = ParentViewModel.ProjectListViewModel.Projects.Where(pvm => (pvm.Project.Name == projectName.ToString())).SingleOrDefault();

            // Names must be unique within a project, so a clash leaves the scenario where it is
            // and only shows a warning.
            var scenarioConflict = projectNode.Scenarios.Where(scenario => scenario.Name == this.Name).FirstOrDefault();
            if(scenarioConflict != null)
            {
                var message = String.Format("Scenario with same name:'{0}' already exists in Project:'{1}'. Please change the scenario name before moving to the project.", this.Name, projectNode.Name);
                MessageBox.Show(message, "Duplicate Scenario", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
            else
            {
                // The order matters: the scenario is removed while ParentViewModel still points at
                // the old project, reparented, added to the new project, and then all projects are
                // saved.
                ParentViewModel.RemoveScenarioViewModel(this);

                ParentViewModel = projectNode;
                ParentViewModel.AddScenarioViewModel(this);

                ParentViewModel.IsSelected = true;

                ParentViewModel.ProjectListViewModel.PersistAll();
            }
        }

        #endregion
        #region commands
        public ComposableCommand FlagCommand { get; private set; }
        public ComposableCommand DeleteCommand { get; private set; }
        public ComposableCommand EditCommand { get; set; }
        public ComposableCommand OpenScenarioWindowCommand { get; set; }
        public ComposableCommand OpenScenarioWindowWithPluginCommand { get; set; }
        public ComposableCommand LoadScenario { get; set; }
        public ComposableCommand DuplicateScenario { get; set; }
        public ComposableCommand ExportScenario { get; set; }
        public ComposableCommand MoveToProjectCommand { get; set; }
        #endregion
        #region command methods

        public void FlagScenarioButtonPressed()
        {
            // Expects at most one flagged scenario per project, because SingleOrDefault throws if
            // there are more. Unflagging the previous one before flagging this one keeps that
            // rule.
            var previousFlaggedScenarioView = ParentViewModel.Scenarios.Where(scenario => scenario.IsFlaged).SingleOrDefault();
            if(previousFlaggedScenarioView != null) {
                previousFlaggedScenarioView.IsFlaged = false;
                previousFlaggedScenarioView.IsFlagVisible = Visibility.Collapsed;
                ((IHaveOnPropertyChangedMethod)previousFlaggedScenarioView).OnPropertyChanged("IsFlagVisible");
            }
            
            IsFlaged = true;
            IsFlagVisible = Visibility.Visible;
            ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("IsFlagVisible");

            UpdateScenarios(this, this.ParentViewModel);
        }

        private void UpdateScenarios(ScenarioViewModel scenarioViewModel, ProjectViewModel projectViewModel)
        {
            // The snapshot carries only Name, Summary and IsFlaged; other metadata fields such as
            // GUID and dates are left at their defaults.
            var scenario = new ScenarioMetadata()
            {
                Name = scenarioViewModel.Name,
                Summary = scenarioViewModel.Summary,
                IsFlaged = scenarioViewModel.IsFlaged,
            };

            // The snapshot is wrapped in a new view model under the same project and handed to
            // Update. Every project is saved afterwards.
            scenarioViewModel.Update(new ScenarioViewModel(scenario, projectViewModel, this.PluginGroups));
            projectViewModel.ProjectListViewModel.PersistAll();
        }

        public void DeleteScenarioButtonPressed()
        {
            // Delete and Edit send this view model, so the receiver knows which scenario is meant.
            Mediator.Instance.NotifyColleagues(ViewModelMessages.ScenarioDeleted, this);
        }

        public void EditScenarioButtonPressed()
        {
            Mediator.Instance.NotifyColleagues(ViewModelMessages.OpenEditScenarioDialogBox, this);
        }

        public void OpenScenarioWindowButtonPressed()
        {
            OpenScenarioWindow(null);
        }

        public void OpenScenarioWindowWithPluginButtonPressed(object pluginId)
        {
            // The command parameter is turned into a string and used as the key into the plugin
            // collection.
            var plugin = this.PluginGroups[pluginId.ToString()];

            OpenScenarioWindow(plugin);
        }

        public void LoadScenarioButtonPressed()
        {
            // Load, Duplicate and Export send no payload.
            Mediator.Instance.NotifyColleagues(ViewModelMessages.LoadScenario, null);
        }

        public void DuplicateScenarioButtonPressed()
        {
            Mediator.Instance.NotifyColleagues(ViewModelMessages.DuplicateScenario, null);
        }
        
        public void ExportScenarioButtonPressed()
        {
            Mediator.Instance.NotifyColleagues(ViewModelMessages.ExportScenario, null);
        }

        private void OpenScenarioWindow(IPlugin plugin)
        {
            // The project is selected before the scenario, so the scenario's IsSelected setter
            // finds the parent already selected and takes the normal path that sends
            // ScenarioSelected.
            this.IsOpenScenarioMenuVisible = false;

            ParentViewModel.IsSelected = true;
            this.IsSelected = true;

            //must pass through the plugin, so the intendant knows which plugin has been clicked
            Mediator.Instance.NotifyColleagues(
                ViewModelMessages.OpenScenarioWindowWithPluginView,
                plugin
                );
           
        }
        #endregion
        #region on property changed

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Does nothing when there are no subscribers.
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Empty hooks that subclasses can override. The extended-change interface calls end here.
        /// </summary>
        protected virtual void OnExtendedPropertyChanged(string propertyName, object originalValue)
        {
        }

        protected virtual void OnExtendedPropertyChanged(string propertyName, object originalValue, string alternativeDescription)
        {
        }

        /// <summary>
        /// The interface is implemented explicitly and forwards to the protected virtual method, so
        /// Name, Summary and the flag code go through any override.
        /// </summary>
        void IHaveOnPropertyChangedMethod.OnPropertyChanged(string propertyName)
        {
            this.OnPropertyChanged(propertyName);
        }

        /// <summary>
        /// Adds and removes on the public event, so subscribers reached through the interface and
        /// through the class share one delegate.
        /// </summary>
        event System.ComponentModel.PropertyChangedEventHandler System.ComponentModel.INotifyPropertyChanged.PropertyChanged
        {
            add { this.PropertyChanged += value; }
            remove { this.PropertyChanged -= value; }
        }

        void IHaveOnExtendedPropertyChangedMethod.OnExtendedPropertyChanged(string propertyName, object originalValue)
        {
            this.OnExtendedPropertyChanged(propertyName, originalValue);
        }

        void IHaveOnExtendedPropertyChangedMethod.OnExtendedPropertyChanged(string propertyName, object originalValue, string alternativeDescription)
        {
            this.OnExtendedPropertyChanged(propertyName, originalValue, alternativeDescription);
        }

        #endregion
    }
}
