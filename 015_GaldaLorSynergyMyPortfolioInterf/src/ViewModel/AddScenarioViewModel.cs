/*
 * Backs a WPF dialog that either adds a scenario to a project or edits the selected one. The
 * constructor used decides the button text and, for editing, copies GUID, name and summary from an
 * existing scenario; both constructors then call AttachCommands to wire the confirm and cancel
 * commands. Setting Name raises change notifications for Error and IsValid, so the view re-reads
 * validation while the user types. On confirm, a case-insensitive duplicate-name check runs first,
 * and only when it passes is the scenario added or updated, every project persisted through the
 * list view model, and the host's close command run.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.Core.ViewModelSupport;
using GaldaLor.Synergy.MyPortfolio.Interface.Properties;
using GaldaLor.Synergy.MyPortfolio.Model;
using GaldaLor.Synergy.MyPortfolio.Model.Saver;
using GaldaLor.Synergy.Plugin;
using System.ComponentModel.DataAnnotations;
using GaldaLor.Synergy.Metrics;
using System.Text.RegularExpressions;

namespace GaldaLor.Synergy.MyPortfolio.Interface.ViewModel
{
    using Resources = GaldaLor.Synergy.MyPortfolio.Interface.Properties.Resources;

    [AutoNotifyPropertyChangedAttribute]
    public class AddScenarioViewModel : BaseViewModel
    {
        /// <summary>
        /// Passed into every ScenarioViewModel built on add or edit.
        /// </summary>
        private readonly ICollectPlugins pluginCollector;
        /// <summary>
        /// Used only to call PersistAll after an add or an edit.
        /// </summary>
        readonly ProjectsListViewModel projectListViewModel;
        /// <summary>
        /// The edit constructor writes this field directly, bypassing the Name setter, so no Error
        /// or IsValid notification is raised during construction.
        /// </summary>
        private string name;
        /// <summary>
        /// AttachCommands sets this to true, and only AddEditScenarioCommand sets it to false, so a
        /// closed dialog still showing true means confirm was never pressed.
        /// </summary>
        public bool IsCancelButtonPressed { get; set; }

        public AddScenarioViewModel(ProjectViewModel projectViewModel, ICollectPlugins pluginCollector, ProjectsListViewModel projectListViewModel)
        {
            this.projectListViewModel = projectListViewModel;
            AddEditButtonText = "Add";
            ProjectViewModel = projectViewModel;
            this.pluginCollector = pluginCollector;
            AttachCommands(projectViewModel);
        }

        /// <summary>
        /// This constructor does not set IsOpenedInEditMode; the caller must set it, or
        /// AddEditScenarioCommand takes the add path.
        /// </summary>
        public AddScenarioViewModel(ProjectViewModel projectViewModel, ScenarioViewModel scenarioViewModel, ICollectPlugins pluginCollector, ProjectsListViewModel projectListViewModel)
        {
            this.projectListViewModel = projectListViewModel;
            AddEditButtonText = "Save";
            this.pluginCollector = pluginCollector;
            ProjectViewModel = projectViewModel;
            GUID = scenarioViewModel.GUID;
            name = scenarioViewModel.Name;
            Summary = scenarioViewModel.Summary;
            AttachCommands(projectViewModel);
        }

        private void AttachCommands(ProjectViewModel projectViewModel)
        {
            IsCancelButtonPressed = true;            
            ProjectViewModel = projectViewModel;
            AddEditScenario = new ComposableCommand(AddEditScenarioCommand);
            CancelButtonCommand = new ComposableCommand(CancelButtonPressed);
        }


        private void CanAddScenario()
        {
            OnPropertyChanged("Error");
            OnPropertyChanged("IsValid");
        }

        /// <summary>
        /// Returns null only for a non-null Name that starts with a letter or digit and contains
        /// none of \ / : * ? " &gt; &lt; |; for example "Q1 plan" passes, while "_draft", "a/b" and
        /// null all give "Error".
        /// </summary>
        public override string Error
        {
            get
            {
                var nameValidator = new ValidationContext(this, null, null);


                if (Name != null)
                {
                    if (Regex.IsMatch(Name, @"^[a-z0-9].*", RegexOptions.IgnoreCase))
                    {
                        // The anchored pattern needs at least one character and forbids the listed
                        // characters anywhere in the name.
                        if (Regex.IsMatch(Name, "^[^\\\\/:*?\"><|]+$")) //regular expression for name with no special character valives.
                        {
                            return null;
                        }
                        return "Error";
                    }
                    return "Error";
                }
                return "Error";
            }


        }

        /// <summary>
        /// Runs the same checks as Error, in the same order, but returns a specific message for
        /// each; any property other than Name gets an empty string, which means valid.
        /// </summary>
        public override string this[string propertyName]
        {
            get
            {
                string validationMessage = string.Empty;
                switch (propertyName)
                {


                    case "Name":
                        if (string.IsNullOrEmpty(Name))
                        {
                            validationMessage = "Scenario Name is required";
                        }
                        else if (!Regex.IsMatch(Name, @"^[a-z0-9].*", RegexOptions.IgnoreCase))
                        {
                            validationMessage = "Name should start with alphanumeric";
                        }
                        else if (!Regex.IsMatch(Name, "^[^\\\\/:*?\"><|]+$"))
                        {
                            validationMessage = "Name should not contain special characters";
                        }
                        break;

                }
                return validationMessage;
            }
        }

        public ProjectViewModel ProjectViewModel { get; private set; }

        public IPersistProjects ProjectsRepository { get; set; }

        public bool IsOpenedInEditMode { get; set; }

        public string AddEditButtonText { get; set; }

        /// <summary>
        /// True exactly when Error returns null or empty, so it follows the Name rules alone.
        /// </summary>
        public override bool IsValid
        {
            get { return string.IsNullOrEmpty(Error); }
        }

        public string GUID { get; set; }


        [Required(ErrorMessage = "Scenario Name is required.")]
        public string Name
        {
            get { return name; }
            set
            {
                name = value;
                // Tells the view to re-query Error and IsValid after each change.
                CanAddScenario();

            }
        }

        public string Summary { get; set; }

        public bool IsFlaged { get; set; }

        /// <summary>
        /// Both dialog commands are assigned by the hosting code, and either may be null; callers
        /// check for null before running them.
        /// </summary>
        public ComposableCommand CloseDialogBox { get; set; }
        public ComposableCommand CancelDialogBox { get; set; }
        public ComposableCommand AddEditScenario { get; private set; }
        public ComposableCommand CancelButtonCommand { get; private set; }

        public void AddEditScenarioCommand()
        {
            // Cleared before the duplicate check, so it stays false even when the name is rejected
            // and the dialog remains open.
            IsCancelButtonPressed = false;

            var scenario = new ScenarioMetadata
            {
                Name = Name,
                Summary = Summary,
                IsFlaged = IsFlaged
            };
            // The GUID is copied only in edit mode, which lets the duplicate check skip the
            // scenario being edited instead of matching it against itself.
            if (IsOpenedInEditMode)
            {
                scenario.GUID = GUID;
            }
            if (!CheckScenarioNameExists(scenario))
            {
                if (IsOpenedInEditMode)
                {
                    EditScenarioButtonPressed(scenario);
                }
                else
                {
                    scenario.CreateDate = DateTime.Now;
                    AddScenarioButtonPressed(scenario);
                }
                // Reached only for a unique name; on a duplicate the dialog stays open with focus
                // moved to the name box.
                CloseAddScenarioDialogBox();
            }
        }

        private void AddScenarioButtonPressed(ScenarioMetadata scenario)
        {
            ProjectViewModel.AddScenarioViewModel(new ScenarioViewModel(scenario, ProjectViewModel, pluginCollector));
            projectListViewModel.PersistAll();

            // With project GUID "P", scenario GUID "S" and opportunity "O", the descriptor is
            // "P_S_O"; with no opportunity ID it is "P_S".
            string metricsDescriptor = ProjectViewModel.Project.GUID + "_" + scenario.GUID + (!string.IsNullOrEmpty(ProjectViewModel.Project.OpportunityID) ? "_" + ProjectViewModel.Project.OpportunityID : string.Empty);
            SynergyMetricsLog.Instance.Log("com.galdalor.pelnevan.synergy.SynergyApp", MetricsEventType.ADDSCENARIO, 0, metricsDescriptor);
        }

        private void EditScenarioButtonPressed(ScenarioMetadata scenario)
        {
            // Assumes the scenario being edited is the selected one in the project; its CreateDate
            // is carried over, so an edit keeps the original creation date.
            var selectedScenario = ProjectViewModel.Scenarios.Where(s => s.IsSelected).FirstOrDefault();
            scenario.CreateDate = selectedScenario.Scenario.CreateDate;
            selectedScenario.Update(new ScenarioViewModel(scenario, ProjectViewModel, pluginCollector));
            projectListViewModel.PersistAll();
        }

        public void CancelButtonPressed()
        {
            // The host's cancel command runs first, then the dialog is closed.
            if (CancelDialogBox != null)
                CancelDialogBox.Execute(null);
            CloseAddScenarioDialogBox();
        }

        private void CloseAddScenarioDialogBox()
        {
            if (CloseDialogBox != null)
            {
                CloseDialogBox.Execute(null);
            }
        }

        private bool CheckScenarioNameExists(ScenarioMetadata scenario)
        {
            // Both names are lowercased before comparing, so "Plan" and "plan" count as
            // duplicates; a match that has the same GUID is ignored.
            if (ProjectViewModel != null &&
                    ProjectViewModel.Scenarios.Where(s => String.Compare(s.Scenario.Name.ToLower(), scenario.Name.ToLower()) == 0 && s.Scenario.GUID != scenario.GUID)
                     .FirstOrDefault() != null)
            {
                MessageBox.Show(Resources.ScenarioNameExistMsg, Resources.ScenarioNameExistMsgBoxHeading, MessageBoxButton.OK, MessageBoxImage.Hand);
                FocusScenarioNameTextBox();

                return true;
            }
            return false;
        }

        private void FocusScenarioNameTextBox()
        {
            // Finds the first open window whose content is an AddScenarioView, then gives keyboard
            // focus to its name text box; if no such window is open, nothing happens.
            var editScenarioWindow = System.Windows.Application.Current.Windows.OfType<System.Windows.Window>().Where(window => window.Content is AddScenarioView).FirstOrDefault();

            if (editScenarioWindow != null)
            {
                var addScenarioView = editScenarioWindow.Content as AddScenarioView;
                FocusManager.SetFocusedElement(editScenarioWindow, addScenarioView.txtScenarioName);

            }
        }
    }
}
