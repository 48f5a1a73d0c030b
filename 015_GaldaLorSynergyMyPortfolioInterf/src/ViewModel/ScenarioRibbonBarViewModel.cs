/*
 * View model behind a scenario window's ribbon bar: it builds the two tool tabs from a XAML
 * resource template, exposes the commands for save, save as, duplicate, close and plugin
 * navigation, and tracks whether the ribbon is minimized. A save runs in two steps: Save resolves
 * the owning project, asking the user to pick or create one when none is known, and shows the save
 * dialog; SavePluginData then hands the scenario to the parent window view model and persists all
 * projects. The field cancelSaveScenario carries the dialog outcome from the first step to the
 * second, so Save must run before SavePluginData or before its result is read. Events from the
 * parent window view model switch button visibilities and tab lists between the summary view and a
 * plugin view. Title joins scenario, project and view names and is pushed to the window through
 * SetWindowTitle.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Media;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.Core.ViewModelSupport;
using GaldaLor.Synergy.MyPortfolio.Interface.Utility;
using GaldaLor.Synergy.MyPortfolio.Model;
using GaldaLor.Synergy.MyPortfolio.Model.Saver;
using GaldaLor.Synergy.Plugin;
using GaldaLor.Synergy.Plugin.Interfaces;
using GaldaLor.Synergy.Resources;
using Telerik.Windows.Controls;
using System.IO;
using System.Text;
using GaldaLor.Synergy.Common.Utility;

#endregion

namespace GaldaLor.Synergy.MyPortfolio.Interface.ViewModel
{
  [AutoNotifyPropertyChanged]
  public partial class ScenarioRibbonBarViewModel
  {
    /// <summary>
    /// Source of the tool groups; also handed to every ScenarioViewModel and AddScenarioViewModel
    /// created here.
    /// </summary>
    private readonly ICollectPlugins pluginCollector;
    /// <summary>
    /// Opens, closes and titles scenario windows, and supplies the window list that GetOwnerWindow
    /// searches.
    /// </summary>
    private readonly IManageScenarioWindows manageScenarioWindow;
    /// <summary>
    /// Supplies the add-systems and replace-systems actions bound to the two commands in the
    /// constructor.
    /// </summary>
    private readonly IClosePlugins pluginCloser;
    private readonly string expandRibbonBarTooltip = "Expand the RibbonBar";
    private readonly string collapseRibbonBarTooltip = "Collapse the RibbonBar";
    /// <summary>
    /// Shown while the ribbon is expanded, paired with the collapse tooltip; restoreRibbonBarImage
    /// with the expand tooltip is shown while it is minimized.
    /// </summary>
    private ImageSource minimizeRibbonBarImage;
    private ImageSource restoreRibbonBarImage;
    /// <summary>
    /// Cleared at the start of Save, set when the user declines to pick a project or cancels the
    /// save dialog, and read by SaveScenario, SaveAsScenario and AskUserToSaveAndGetCancellation.
    /// </summary>
    private bool cancelSaveScenario;
    /// <summary>
    /// Not readonly: Save can swap in the scenario chosen in the dialog or the stored entry, and
    /// Title and later saves then use the swapped one.
    /// </summary>
    private ScenarioViewModel scenarioViewModel;
    private RadRibbonTab selectedTab;

    public ScenarioRibbonBarViewModel(ScenarioViewModel scenarioViewModel, ICollectPlugins pluginCollector,
      IManageScenarioWindows manageScenarioWindow, ScenarioWindowViewModel parent,
      IClosePlugins pluginCloser)
    {
      this.pluginCollector = pluginCollector;
      this.manageScenarioWindow = manageScenarioWindow;
      this.pluginCloser = pluginCloser;
      // Where is deferred, so both group lists are filtered again each time they are enumerated
      // rather than once here.
      LegacyGroups = pluginCollector.VisiblePluginGroups.Where(
        pg => pg.Category.Group.Equals("LegacyTools"));
      CapacityToolsGroups = pluginCollector.VisiblePluginGroups.Where(
        pg => pg.Category.Group.Equals("CapacityTools"));

      ParentViewModel = parent;

      // These handlers switch button visibilities between summary and plugin views and enable or
      // disable the add/replace buttons.
      parent.ScenarioViewChanged += ScenarioWindowViewModel_ViewChanged;
      parent.PluginSavingStateChanged += PluginSavingState_Changed;
      this.scenarioViewModel = scenarioViewModel;
      SaveCommand = new ComposableCommand(SaveScenario);
      SaveAsCommand = new ComposableCommand(SaveAsScenario);
      CloseCommand = new ComposableCommand(CloseScenarioWindow);
      ShowMyPortfolioCommand = new ComposableCommand(ShowMyPortfolioWindow);
      DuplicateAndOpenCommand = new ComposableCommand(DuplicateAndOpenScenario);

      ShowHideRibbonBar = new ComposableCommand(ShowHideRibbonBarCommand);

      // The first title shows the summary view; AdjustButtonsToSummaryView later sets ViewName to
      // null, which drops the view part.
      ViewName = "Summary";
      minimizeRibbonBarImage = CommonIcons.ExpandIcon16x16;
      restoreRibbonBarImage = CommonIcons.CollapseIcon16x16;
      // The ribbon starts expanded, so it shows the collapse image and tooltip.
      ShowHideRibbonBarButtonImage = minimizeRibbonBarImage;
      ShowHideRibbonBarTooltip = collapseRibbonBarTooltip;

      // The plugin id arrives as an object and is turned into a string key; the title is
      // recomputed after the switch so it reflects whatever ViewName the switch left behind.
      OpenPluginView = new ComposableCommand(pluginId =>
                                               {
                                                 ParentViewModel.SetCurrentView(pluginId.ToString());
                                                 manageScenarioWindow.SetWindowTitle(Title, this.scenarioViewModel);
                                               });
      AddSystemsToModel = new ComposableCommand(this.pluginCloser.RequestCloseAndAddSystems);
      ReplaceSystemsInModel = new ComposableCommand(this.pluginCloser.RequestCloseAndReplaceSystems);
      OpenScenarioSummaryView = new ComposableCommand(OpenScenarioSummaryViewCommand);

      // Built once per instance; the same list becomes the visible tab list whenever the summary
      // view is shown.
      ScenarioRibbonBarTabs = CreateRibbonBarTabs();
    }

    public ScenarioWindowViewModel ParentViewModel { get; set; }
    public IEnumerable<PluginGroup> LegacyGroups { get; private set; }
    public IEnumerable<PluginGroup> CapacityToolsGroups { get; private set; }

    public ProjectsListViewModel ProjectsListViewModel { get; set; }

    public bool IsMinimizedRibbon { get; set; }

    /// <summary>
    /// A null tab means nothing is selected, which counts as minimized; any tab expands the ribbon.
    /// Image and tooltip follow the same pairing that ShowHideRibbonBarCommand uses.
    /// </summary>
    public RadRibbonTab SelectedTab
    {
      get { return selectedTab; }
      // When Setter is used for tab, the image should change accordingly as well.
      set
      {
        if (value == null)
        {
          IsMinimizedRibbon = true;
          ShowHideRibbonBarButtonImage = restoreRibbonBarImage;
          ShowHideRibbonBarTooltip = expandRibbonBarTooltip;
        }
        else
        {
          IsMinimizedRibbon = false;
          ShowHideRibbonBarButtonImage = minimizeRibbonBarImage;
          ShowHideRibbonBarTooltip = collapseRibbonBarTooltip;
        }

        selectedTab = value;
      }
    }

    [AlsoNotifyForDerivedProperties("Title")]
    public string ViewName { get; set; }

    public string Title
    {
      get
      {
        // The parts are joined with " - ", and the project and view parts are skipped when absent.
        // For example, scenario "S1" in project "P" on the summary view gives "S1 - P - Summary -
        // GaldaLor Synergy".
        var titleList = new List<string>() { scenarioViewModel.Scenario.Name };
        if (scenarioViewModel.ParentViewModel != null)
        {
          titleList.Add(scenarioViewModel.ParentViewModel.Name);
        }
        if (!string.IsNullOrEmpty(ViewName))
        {
          titleList.Add(ViewName);
        }
        titleList.Add("GaldaLor Synergy");

        return string.Join(" - ", titleList.ToArray());
      }
    }

    private void CloseScenarioWindow()
    {
      // The projects list is passed along with the scenario so the window manager can close it in
      // that context.
      manageScenarioWindow.Close(scenarioViewModel.Scenario, ProjectsListViewModel);
    }

    /// <summary>
    /// Ask and (if answer is yes) Perform Save (check cancel result)
    /// Save means either via plugin indirectly, or directly to the model, or ...
    /// Do not use for commands related to opening and closing plugins and to closing the scenario.
    /// </summary>
    /// <returns>true if the user requested the operation be canceled</returns>
    public bool AskForSaveAndPerformSaveAndGetCancellation(Window owner)
    {
      // With no model loaded there is nothing to save, so the caller proceeds without a question
      // and without cancelling.
      if (WeCannotSave)
      {
        return false;
      }

      // Short-circuit: an unchanged model returns false without showing any dialog.
      return TheModelChangedSinceWeLastSaved && AskUserToSaveAndGetCancellation(owner);
    }

    /// <summary>
    /// True when either the model-and-saver pair or its model is missing.
    /// </summary>
    private bool WeCannotSave => ParentViewModel.ModelAndSaver == null || ParentViewModel.ModelAndSaver.Model == null;

    private bool TheModelChangedSinceWeLastSaved
    {
      get
      {
        var changed = false;

        // On the requirements workbench plugin, changes are judged from the requirement snapshot
        // and IsChanged flags instead of the change counters.
        if ((ParentViewModel.CurrentPlugin != null) && ParentViewModel.CurrentPlugin.Id.Equals("GaldaLor.Synergy.RequirementsWorkbench"))
        {
          changed = IsRequirementChangedSinceLastSave();
        }
        else
        {
          // Counter comparison: LastChangeCount 4 against ChangeCount 6 means unsaved changes;
          // equal counts mean none.
          changed = ParentViewModel.ModelAndSaver.Model.LastChangeCount != ParentViewModel.ModelAndSaver.Model.ChangeCount;
        }

        return changed;
      }
    }

    /// <summary>
    /// Compares the model's requirement ids with the snapshot taken at the last save. Snapshot {A,
    /// B} and model {A, C} have equal counts, but C is not in the snapshot, so the result is true.
    /// Any requirement with IsChanged set also makes it true.
    /// </summary>
    private bool IsRequirementChangedSinceLastSave()
    {
      var changed = false;

      if (ParentViewModel.LastSavedRequirements.Count() != ParentViewModel.ModelAndSaver.Model.Requirements.Count())
      {
        changed = true;
      }
      else
      {
        foreach (var requirement in ParentViewModel.ModelAndSaver.Model.Requirements)
        {
          if (!ParentViewModel.LastSavedRequirements.Contains(requirement.Identifier.ToString()))
          {
            changed = true;
            break;
          }
        }
      }

      // To handle work-bench parameter changes.
      var modified = ParentViewModel.ModelAndSaver.Model.Requirements.Where(r => r.IsChanged);
      if(modified.Any())
      {
        changed = true;
      }
      return changed;
    }

    private bool AskUserToSaveAndGetCancellation(Window owner)
    {
      MessageBoxResult answer;

      try
      {
        // If the box cannot be shown, the answer becomes No, so the caller goes on without saving
        // and without cancelling.
        answer = MessageBox.Show(
          owner, Properties.Resources.ScenarioWindowCloseQuestion, Properties.Resources.ScenarioWindowCloseQuestionTitle,
          MessageBoxButton.YesNoCancel
        );
      }
      catch (InvalidOperationException)
      {
        answer = MessageBoxResult.No;
      }

      switch (answer)
      {
        case MessageBoxResult.Yes:
          // Yes runs a full save; cancelling inside it cancels the whole operation for the caller.
          SaveScenario();
          if (cancelSaveScenario)
          {
            return true;
          }

          // Aligning the counters makes TheModelChangedSinceWeLastSaved report no change until the
          // model changes again.
          ParentViewModel.ModelAndSaver.Model.LastChangeCount =
            ParentViewModel.ModelAndSaver.Model.ChangeCount;

          return false;
        case MessageBoxResult.No:
          return false;
        case MessageBoxResult.Cancel:
          // Cancel the plugin close operation
          return true;
        default:
          // Only the three YesNoCancel results are handled; any other result throws.
          throw new InvalidOperationException("unexpected messagebox result");
      }
    }

    private void ShowMyPortfolioWindow()
    {
      Application.Current.MainWindow.Activate();
    }

    public ComposableCommand AddSystemsToModel
    {
      get;
      set;
    }

    public ComposableCommand ReplaceSystemsInModel
    {
      get;
      set;
    }

    public ComposableCommand OpenScenarioSummaryView
    {
      get;
      set;
    }

    private void OpenScenarioSummaryViewCommand()
    {
      // The summary view is rebuilt first, so the title computed next matches it.
      ParentViewModel.CreateAndAssignSummaryView();
      manageScenarioWindow.SetWindowTitle(Title, scenarioViewModel);
    }

    public ComposableCommand OpenPluginView
    {
      get;
      set;
    }

    /// <summary>
    /// Duplicate the scenario and Open it for editing. Do nothing in case of cancellation
    /// </summary>
    private void DuplicateAndOpenScenario()
    {
      // The copy goes to the scenario's own project, or else to the project selected in the
      // projects list. When neither exists, the user may create one; answering No, or leaving the
      // dialog with nothing selected, aborts the duplication.
      ProjectViewModel duplicateScenarioToParentProject = null;
      if (scenarioViewModel.ParentViewModel == null)
      {
        if (ProjectsListViewModel.SelectedProjectView == null)
        {
          var selection = MessageBox.Show(GetOwnerWindow()
                                          , "The scenario is not associated with any existing project." +
                                            "Please select an existing project or create a new project." +
                                            "Click \"Yes\" to create a new project."
                                          , "Duplicate scenario", MessageBoxButton.YesNo);
          if (selection == MessageBoxResult.Yes)
          {
            ProjectsListViewModel.ShowProjectDialogBox(ProjectsListViewModel.SelectedProjectView, GetOwnerWindow());
            if (ProjectsListViewModel.SelectedProjectView == null)
            {
              return;
            }
          }
          else
          {
            return;
          }
        }

        duplicateScenarioToParentProject = ProjectsListViewModel.SelectedProjectView;
      }
      else
      {
        duplicateScenarioToParentProject = scenarioViewModel.ParentViewModel;
      }

      // The clone is renamed using the target project's CreateNewScenarioName so the copy gets its
      // own name within that project.
      var scenarioCopy = (ScenarioMetadata)scenarioViewModel.Scenario.Clone();
      scenarioCopy.Name = duplicateScenarioToParentProject.CreateNewScenarioName(scenarioCopy.Name,
        duplicateScenarioToParentProject.Project, 1);

      // The plugin is asked to save first, so the model written for the copy includes pending
      // plugin edits.
      ParentViewModel.RequestPluginSave();

      // The saver writes the file named by the model's identifier, so the model is written once
      // under the copy's GUID and then takes its own GUID back; its change count is untouched.
      // The copy's window loads that file as a model of its own.
      var model = ParentViewModel.ModelAndSaver.Model;
      var originalIdentifier = model.Identifier;
      model.Identifier = Guid.Parse(scenarioCopy.GUID);
      ParentViewModel.ModelAndSaver.Saver.Save(model.Identifier);
      model.Identifier = originalIdentifier;

      // The copy is registered in its project and all projects are persisted before its window is
      // opened.
      duplicateScenarioToParentProject.AddScenarioViewModel(new ScenarioViewModel(scenarioCopy,
        duplicateScenarioToParentProject,
        pluginCollector));
      ProjectsListViewModel.PersistAll();

      if (ProjectsListViewModel != null && ProjectsListViewModel.Projects.Count > 0)
      {
        // The window opens only when the projects list has at least one project. It gets the
        // current plugin's id, or null on the summary view.
        manageScenarioWindow.Show(scenarioCopy, ParentViewModel.CurrentPlugin == null ? null : ParentViewModel.CurrentPlugin.Id, ProjectsListViewModel);
      }
      manageScenarioWindow.ModelAndSaver = null;
    }

    /// <summary>
    /// Returns the scenario's original parent project, which is null when it had none, even if one
    /// was chosen here; SavePluginData then falls back to the list's selected project. Three paths:
    /// no parent and no selection, no parent with a selection, or an existing parent.
    /// </summary>
    private ProjectViewModel Save(bool saveAs)
    {
      cancelSaveScenario = false;
      var parentProjectViewModel = scenarioViewModel.ParentViewModel;
      var selectedProjectView = ProjectsListViewModel.SelectedProjectView;

      if (parentProjectViewModel == null)
      {
        if (selectedProjectView == null)
        {
          // Answering No returns null with cancelSaveScenario still false, so callers go on to
          // SavePluginData.
          var selection = MessageBox.Show(GetOwnerWindow()
                                          , "The scenario is not associated with any existing project." +
                                            "Please select an existing project or create a new project to save the scenario." +
                                            "Click \"Yes\" to create a new project."
                                          , "Save scenario", MessageBoxButton.YesNo);
          if (selection == MessageBoxResult.Yes)
          {
            ProjectsListViewModel.ShowProjectDialogBox(selectedProjectView, GetOwnerWindow());
            selectedProjectView = ProjectsListViewModel.SelectedProjectView;
            if (selectedProjectView == null)
            {
              cancelSaveScenario = true;
              return null;
            }

            ShowSaveScenarioDialogBox(selectedProjectView);
            if (!cancelSaveScenario)
            {
              // After the dialog, the scenario marked selected in the chosen project becomes the
              // tracked one; Single expects exactly one selected scenario there.
              if (selectedProjectView.Scenarios.Any(s => s.IsSelected))
              {
                scenarioViewModel = selectedProjectView.Scenarios.Single(s => s.IsSelected);
              }
            }
          }
        }
        else
        {
          ShowSaveScenarioDialogBox(selectedProjectView);
          // Only a plain save into a project that has scenarios swaps the tracked scenario; Save
          // As keeps the current one.
          if (!cancelSaveScenario && !saveAs && selectedProjectView.Scenarios.Count > 0)
          {
            if (selectedProjectView.Scenarios.Any(s => s.IsSelected))
            {
              scenarioViewModel = selectedProjectView.Scenarios.Single(s => s.IsSelected);
            }
          }
        }
      }
      else
      {
        var scenario = scenarioViewModel.Scenario;
        var savedScenarioViewModel = parentProjectViewModel.Scenarios.FirstOrDefault(s => s.GUID == scenario.GUID);

        if (saveAs)
        {
          // Save As shows the dialog against the list's selected project. Afterwards the parent's
          // selected scenario is tracked, or the list's selected scenario view when the parent has
          // none.
          scenarioViewModel.ParentViewModel = parentProjectViewModel;
          ShowSaveScenarioDialogBox(selectedProjectView);
          if (!cancelSaveScenario)
          {
            var selectedScenarioViewModel = parentProjectViewModel.Scenarios.SingleOrDefault(s => s.IsSelected);
            scenarioViewModel = selectedScenarioViewModel ?? ProjectsListViewModel.SelectedProjectView.SelectedScenarioView;
          }
        }
        else if (savedScenarioViewModel != null)
        {
          // A plain save refreshes the stored entry from a fresh view model of the current
          // scenario and tracks that entry. When no stored entry has the same GUID, nothing
          // changes here.
          savedScenarioViewModel.Update(new ScenarioViewModel(scenario, parentProjectViewModel, pluginCollector));
          scenarioViewModel = savedScenarioViewModel;
        }
      }

      return parentProjectViewModel;
    }

    public ComposableCommand SaveCommand
    {
      get;
      set;
    }

    public ComposableCommand SaveAsCommand
    {
      get;
      set;
    }

    public ComposableCommand CloseCommand
    {
      get;
      set;
    }

    public ComposableCommand ShowMyPortfolioCommand
    {
      get;
      set;
    }

    public ComposableCommand DuplicateAndOpenCommand
    {
      get;
      set;
    }

    public ComposableCommand ShowHideRibbonBar
    {
      get;
      set;
    }

    public ImageSource ShowHideRibbonBarButtonImage
    {
      get;
      set;
    }

    public string ShowHideRibbonBarTooltip
    {
      get;
      set;
    }

    public Visibility EditScenarioToolbarButtonVisibility
    {
      get;
      set;
    }

    public Visibility ScenarioSummaryRibbonBarTabVisibility
    {
      get;
      set;
    }

    public Visibility AddSystemsButtonVisibility
    {
      get;
      set;
    }

    public Visibility ReplaceSystemsButtonVisibility
    {
      get;
      set;
    }

    public Visibility ReturnToSummaryButtonVisibility
    {
      get;
      set;
    }

    public bool AddReplaceSystemsButtonEnabled
    {
      get;
      set;
    }

    public IList<RadRibbonTab> ScenarioRibbonBarTabs
    {
      get;
      set;
    }

    public IList<RadRibbonTab> ScenarioRibbonBarVisibleTabs
    {
      get;
      set;
    }

    private void ScenarioWindowViewModel_ViewChanged(object sender, ScenarioViewChangedEventArgs args)
    {
      if (args.NewPlugin == null)
      {
        AdjustButtonsToSummaryView();
      }
      else
      {
        AdjustButtonsToNewPlugin(args.NewPlugin);
      }
    }

    private void PluginSavingState_Changed(object sender, Plugin.Interfaces.PluginSavingStateEventArgs args)
    {
      // The notification is raised only when the enabled state actually flips, such as from false
      // to true.
      var previousValueOfEnableState = AddReplaceSystemsButtonEnabled;

      if (args.IsReadyToUpdateModel)
      {
        AddReplaceSystemsButtonEnabled = true;
      }
      else
      {
        AddReplaceSystemsButtonEnabled = false;
      }

      if (previousValueOfEnableState != AddReplaceSystemsButtonEnabled)
      {
        ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("AddUpdateSystemsButtonEnabled");
      }
    }

    /// <summary>
    /// Plugin view: the add and replace buttons follow the plugin's ToolbarCloseButtons,
    /// return-to-summary is shown, and the summary tab is hidden with no visible tabs. The ribbon
    /// is minimized and the view name becomes the plugin's name.
    /// </summary>
    private void AdjustButtonsToNewPlugin(IPlugin plugin)
    {
      AddSystemsButtonVisibility = plugin.ToolbarCloseButtons.CheckVisibility(ToolbarCloseButtons.AddSystems);
      ReplaceSystemsButtonVisibility = plugin.ToolbarCloseButtons.CheckVisibility(ToolbarCloseButtons.ReplaceSystems);

      ReturnToSummaryButtonVisibility = Visibility.Visible;
      ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged(nameof(AddSystemsButtonVisibility));
      ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged(nameof(ReplaceSystemsButtonVisibility));
      ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged(nameof(ReturnToSummaryButtonVisibility));
      ScenarioSummaryRibbonBarTabVisibility = Visibility.Collapsed;
      ScenarioRibbonBarVisibleTabs = new List<RadRibbonTab>();
      EditScenarioToolbarButtonVisibility = Visibility.Visible;
      IsMinimizedRibbon = true;
      ViewName = plugin.Name;
    }

    /// <summary>
    /// Summary view: reverses AdjustButtonsToNewPlugin, makes every tab visible and expands the
    /// ribbon.
    /// </summary>
    private void AdjustButtonsToSummaryView()
    {
      AddSystemsButtonVisibility = Visibility.Collapsed;
      ReplaceSystemsButtonVisibility = Visibility.Collapsed;
      ReturnToSummaryButtonVisibility = Visibility.Collapsed;
      ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged(nameof(AddSystemsButtonVisibility));
      ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged(nameof(ReplaceSystemsButtonVisibility));
      ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged(nameof(ReturnToSummaryButtonVisibility));
      EditScenarioToolbarButtonVisibility = Visibility.Collapsed;
      ScenarioRibbonBarVisibleTabs = ScenarioRibbonBarTabs;
      ScenarioSummaryRibbonBarTabVisibility = Visibility.Visible;
      IsMinimizedRibbon = false;
      ViewName = null;
      // Must come after ScenarioRibbonBarVisibleTabs is set, because it scans that list.
      EnsureARibbonBarTabIsSelected();
    }

    /// <summary>
    /// Flips minimized state with the same image and tooltip pairs as the SelectedTab setter, but
    /// leaves the selected tab unchanged.
    /// </summary>
    private void ShowHideRibbonBarCommand()
    {
      if (IsMinimizedRibbon)
      {
        ShowHideRibbonBarButtonImage = minimizeRibbonBarImage;
        ShowHideRibbonBarTooltip = collapseRibbonBarTooltip;
        IsMinimizedRibbon = false;
      }
      else
      {
        ShowHideRibbonBarButtonImage = restoreRibbonBarImage;
        ShowHideRibbonBarTooltip = expandRibbonBarTooltip;
        IsMinimizedRibbon = true;
      }
    }

    private void SaveScenario()
    {
      // Plugin data is written only when Save did not end in a cancellation; the title is
      // refreshed either way.
      var parentProjectViewModel = Save(false);

      if (!cancelSaveScenario)
      {
        SavePluginData(parentProjectViewModel, false);
      }

      // Required when saving from the scenario window itself, otherwise title won't update
      // Ideally we should not need this.
      // When saving from plugin window, we are updating title via SetWindowTitle.
      ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged(nameof(Title));
    }

    private void SaveAsScenario()
    {
      // Same flow as SaveScenario, but Save and SavePluginData run in save-as mode.
      var parentProjectViewModel = Save(true);

      if (!cancelSaveScenario)
      {
        SavePluginData(parentProjectViewModel, true);
      }

      ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged(nameof(Title));
    }

    public void LogMetricsOnClosePluginWindow()
    {
      ParentViewModel.LogPluginFormCloseMetrics();
    }

    /// <summary>
    /// Save As always targets the list's selected project; a plain save targets the original
    /// parent, or else the list's selection. Nothing is written when there is no project or it
    /// holds no scenarios.
    /// </summary>
    private void SavePluginData(ProjectViewModel parentProjectViewModel, bool saveAs)
    {
      ProjectViewModel projectViewModel = null;
      if (saveAs)
      {
        projectViewModel = ProjectsListViewModel.SelectedProjectView;
      }
      else
      {
        projectViewModel = parentProjectViewModel ?? ProjectsListViewModel.SelectedProjectView;
      }

      if (projectViewModel != null && projectViewModel.Scenarios.Count > 0)
      {
        DeleteUntitledBackupFiles();

        // When the view model's GUID matches its project's, the project's name, customer and
        // scenarios and the current scenario are copied onto the parent window view model, and the
        // title is refreshed.
        if (projectViewModel.GUID.Equals(projectViewModel.Project.GUID))
        {
          ParentViewModel.Project.Name = projectViewModel.Name;
          ParentViewModel.Project.CustomerName = projectViewModel.BusinessName;
          ParentViewModel.Project.Scenarios = projectViewModel.Project.Scenarios;
          ParentViewModel.Scenario = scenarioViewModel.Scenario;
          manageScenarioWindow.SetWindowTitle(Title, scenarioViewModel);
        }

        // Keeps the plugin's scenario copy named like the saved scenario.
        ParentViewModel.ScenarioForPlugin.Name = ParentViewModel.Scenario.Name;

        var selectedScenario = projectViewModel.Project.Scenarios.SingleOrDefault(s => s.IsSelected);
        var scenarioId = scenarioViewModel.GUID;
        // A tracked scenario without a GUID falls back to the scenario marked selected in the
        // project.
        if (string.IsNullOrEmpty(scenarioId))
        {
          scenarioId = selectedScenario != null ? selectedScenario.GUID : scenarioViewModel.GUID;
        }

        // The requirement snapshot is reset only after the parent has saved, so later edits are
        // compared against the saved state.
        ParentViewModel.SaveScenario(projectViewModel.GUID, scenarioId, saveAs);
        scenarioViewModel.Scenario.LastUpdatedDate = DateTime.Now;
        ResetLastSavedRequirementsInModel();
        ProjectsListViewModel.PersistAll();
      }
    }

    /// <summary>
    /// Runs only when no project in the list owns the current scenario; it then deletes every
    /// storage file whose name contains the scenario's GUID.
    /// </summary>
    public void DeleteUntitledBackupFiles()
    {
      var owningProject = ProjectsListViewModel.Projects.FirstOrDefault(
        project => project.Scenarios.FirstOrDefault(scenario => scenario.GUID == ParentViewModel.Scenario.GUID) != null);

      if (owningProject == null)
      {
        ProjectsListViewModel.Storage.GetFileNames(true)
          .Where(fileName => fileName.Contains(ParentViewModel.Scenario.GUID))
          .ToList()
          .ForEach(backupFile => File.Delete(backupFile));
      }
    }

    /// <summary>
    /// Shows the add-scenario view as a save dialog, with the Save button text and close and cancel
    /// wired to the dialog. cancelSaveScenario is overwritten here and is false when neither the
    /// dialog nor the cancel button reports a cancel.
    /// </summary>
    private void ShowSaveScenarioDialogBox(ProjectViewModel parentProjectViewModel)
    {
      var addScenarioView = new AddScenarioView();
      var addScenarioViewModel = new AddScenarioViewModel(parentProjectViewModel, scenarioViewModel, pluginCollector,
        ProjectsListViewModel);
      var dialogBox = new DialogBox();

      addScenarioViewModel.AddEditButtonText = "Save";
      addScenarioViewModel.CloseDialogBox = new ComposableCommand(dialogBox.Close);
      addScenarioViewModel.CancelDialogBox = new ComposableCommand(dialogBox.DialogCancelled);
      addScenarioView.DataContext = addScenarioViewModel;

      dialogBox.Show(addScenarioView, "Save As Scenario", FrameworkIcons.AddScenario32x32, GetOwnerWindow(), false);
      cancelSaveScenario = dialogBox.Cancelled || addScenarioViewModel.IsCancelButtonPressed;
    }

    /// <summary>
    /// Rebuilds the id snapshot and clears every IsChanged flag, so
    /// IsRequirementChangedSinceLastSave returns false until the next edit.
    /// </summary>
    private void ResetLastSavedRequirementsInModel()
    {
      ParentViewModel.LastSavedRequirements.Clear();
      ParentViewModel.ModelAndSaver.Model.Requirements.ToList()
        .ForEach(req => ParentViewModel.LastSavedRequirements.Add(req.Identifier.ToString()));
      ParentViewModel.ModelAndSaver.Model.Requirements.ToList().ForEach(r => r.IsChanged = false);
    }

    /// <summary>
    /// Finds the ribbon window whose Tag view model holds this scenario; the result is null when no
    /// window matches.
    /// </summary>
    private RadRibbonWindow GetOwnerWindow()
    {
      return manageScenarioWindow.WindowsList.Where(
        window => ParentViewModel.Scenario.Equals((window.Tag as ScenarioRibbonBarViewModel)
                                           .ParentViewModel.Scenario))
        .FirstOrDefault();
    }

    /// <summary>
    /// With visible tabs but none selected, the first tab is selected through SelectedTab, which
    /// also expands the ribbon.
    /// </summary>
    private void EnsureARibbonBarTabIsSelected()
    {
      var aTabIsSelected = false;
      foreach (var tab in ScenarioRibbonBarVisibleTabs)
      {
        if (tab.IsSelected)
        {
          aTabIsSelected = true;
          break;
        }
      }

      if (!aTabIsSelected && ScenarioRibbonBarVisibleTabs.Count > 0)
      {
        SelectedTab = ScenarioRibbonBarVisibleTabs[0];
      }
    }

    /// <summary>
    /// Builds the tab list and discards it.
    /// </summary>
    public static void TestCreateRibbon()
    {
      CreateRibbonBarTabs();
    }

    /// <summary>
    /// Two tabs in order, Tools then Legacy; the first gets focus. The third argument names the
    /// property on this view model that the tab template is given as its binding path.
    /// </summary>
    private static List<RadRibbonTab> CreateRibbonBarTabs()
    {
      var tabList = new List<RadRibbonTab>();

      var parser = CreateTabParserContext();
      tabList.Add(CreateRibbonBarTab("Tools", "Tab.ScenarioCapacityTools", "CapacityToolsGroups", parser));
      tabList.Add(CreateRibbonBarTab("Legacy", "Tab.ScenarioLegacyTools", "LegacyGroups", parser));

      tabList[0].Focus();

      return tabList;
    }

    private static ParserContext CreateTabParserContext()
    {
      // Maps the prefixes the tab template uses: the default WPF presentation namespace, telerik,
      // x, mc and d.
      return new ParserContext
      {
        XmlnsDictionary =
        {
          {string.Empty, "http://schemas.microsoft.com/winfx/2006/xaml/presentation"},
          {"telerik", "http://schemas.telerik.com/2008/xaml/presentation"},
          {"x", "http://schemas.microsoft.com/winfx/2006/xaml"},
          {"mc", "http://schemas.openxmlformats.org/markup-compatibility/2006"},
          {"d", "http://schemas.microsoft.com/expression/blend/2008"}
        }
      };
    }

    private static RadRibbonTab CreateRibbonBarTab(string headerLabel, string automationId, string bindingPath,
      ParserContext parser)
    {
      // The template's placeholders are filled in order: header label, automation id, binding
      // path.
      var xamlBarTabTemplate = string.Format(Properties.Resources.RibbonBarTabControlTemplate, headerLabel, automationId, bindingPath);
      var stream = new MemoryStream(Encoding.ASCII.GetBytes(xamlBarTabTemplate));

      var barTab = (RadRibbonTab)XamlReader.Load(stream, parser);
      // WPF's Focus only takes effect on a focusable element, so this comes before
      // CreateRibbonBarTabs focuses the first tab.
      barTab.Focusable = true;

      return barTab;
    }
  }
}
