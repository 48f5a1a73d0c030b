/*
 * Shows a summary panel for the project chosen elsewhere in the app, driven by mediator messages.
 * A ShowProjectDetail message stores the chosen project and its scenario list and shows or hides
 * the panel. A later ScenarioSelected message loads the project's selected scenario through the
 * injected persistence service and copies its computed counts onto that scenario's list item.
 * Double-clicking the scenario list broadcasts a LoadScenario request.
 */
using System.Collections.ObjectModel;
using System.Windows;
using GaldaLor.Synergy.MyPortfolio.Model;
using GaldaLor.Synergy.MyPortfolio.Model.Saver;
using GaldaLor.Synergy.Core.Aspects;

namespace GaldaLor.Synergy.MyPortfolio.Interface.ViewModel
{
    [AutoNotifyPropertyChanged]
    public class ProjectSummaryViewModel
    {
        private readonly IPersistScenarios persistScenarios;
        public ProjectSummaryViewModel(IPersistScenarios persistScenarios)
        {
            this.persistScenarios = persistScenarios;
            // The ShowProjectDetail handler receives the sent object, while the ScenarioSelected
            // handler drops its payload and reads the selection from SelectedProjectView instead.
            Utility.Mediator.Instance.Register(x => ShowProjectDetails(x),
                                                Utility.ViewModelMessages.ShowProjectDetail);

            Utility.Mediator.Instance.Register(x => ShowScenarioSummaryDetails(),
                                                Utility.ViewModelMessages.ScenarioSelected);

            ScenarioListView_MouseDoubleClick = new Core.ViewModelSupport.ComposableCommand(OnScenarioListView_MouseDoubleClick);
            // Passing null starts the panel as Hidden until a ProjectViewModel arrives.
            ShowHideSummaryView(null);
        }
        #region Commands
        public Core.ViewModelSupport.ComposableCommand ScenarioListView_MouseDoubleClick { get; private set; }
        #endregion

        #region Properties

        public Visibility IsProjectSummaryVisible { get; private set; }
        public ProjectViewModel SelectedProjectView { get; set; }

        public ScenarioSummaryViewModel ScenarioSummary { get; set; }

        public ObservableCollection<ScenarioViewModel> Scenarios { get; set; }

        #endregion

        private void ShowProjectDetails(object param)
        {
            if (param != null)
            {
                // A non-null payload that is not a ProjectViewModel keeps the previous project and
                // Scenarios, but ShowHideSummaryView still hides the panel.
                if (param is ProjectViewModel)
                {
                    ProjectViewModel projectView = (ProjectViewModel)param;
                    SelectedProjectView = projectView;
                    Scenarios = projectView.Scenarios;
                }
                ShowHideSummaryView(param);
            }
        }

        private void ShowScenarioSummaryDetails()
        {
            // Relies on an earlier ShowProjectDetail message having set SelectedProjectView,
            // because this handler gets no project of its own.
            if (SelectedProjectView.SelectedScenarioView != null)
            {
                ScenarioViewModel scenario = SelectedProjectView.SelectedScenarioView;
                scenario.IsSelected = true;
                // The scenario is loaded by parsing its GUID string, and ScenarioSummaryViewModel
                // derives the counts from the loaded model; copying them onto the list item lets
                // the list show them without loading again.
                ModelAndSaver mns = persistScenarios.LoadScenario(System.Guid.Parse(scenario.Scenario.GUID));
                ScenarioSummary = new ScenarioSummaryViewModel(mns.Model);
                scenario.ControllerCounts = ScenarioSummary.ControllerCounts;
                scenario.DS14Counts = ScenarioSummary.DS14Counts;
                scenario.DS4243Counts = ScenarioSummary.DS4243Counts;
                scenario.DS2246Counts = ScenarioSummary.DS2246Counts;
                scenario.FCDisksCounts = ScenarioSummary.FCDisksCounts;
                scenario.SASDisksCount = ScenarioSummary.SASDisksCount;
                scenario.SSDDisksCount = ScenarioSummary.SSDDisksCount;
                scenario.SATADisksCount = ScenarioSummary.SATADisksCount;
                scenario.TotalDisks = ScenarioSummary.TotalDisks;
                scenario.TotalPortCounts = ScenarioSummary.TotalPortCounts;
                scenario.MarketingRawCapacity = ScenarioSummary.MarketingRawCapacity;
                scenario.NetUsables = ScenarioSummary.NetUsables;
            }
        }

        private void ShowHideSummaryView(object param)
        {
            ProjectViewModel projectViewModel = null;
            if (param != null && param is ProjectViewModel)
            {
                projectViewModel = (ProjectViewModel)param;
            }
            // Hidden rather than Collapsed, so the panel keeps its layout space while invisible.
            IsProjectSummaryVisible = (projectViewModel != null) ? Visibility.Visible : Visibility.Hidden;
        }

        private void OnScenarioListView_MouseDoubleClick()
        {
            // The message carries a null payload, so no scenario is sent with it.
            Utility.Mediator.Instance.NotifyColleagues(Utility.ViewModelMessages.LoadScenario, null);
        }
    }
}
