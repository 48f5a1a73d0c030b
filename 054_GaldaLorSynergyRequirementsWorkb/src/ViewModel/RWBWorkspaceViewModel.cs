using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.Core.ViewModelSupport;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.MyPortfolio.Model;
using GaldaLor.Synergy.RequirementsWorkbench.Plugin.PluginBehavior;
using GaldaLor.Synergy.RequirementsWorkbench.Plugin.Reports;
using GaldaLor.Synergy.RequirementsWorkbench.Resources.Properties;

namespace GaldaLor.Synergy.RequirementsWorkbench.Plugin.ViewModel
{
    /// <summary>
    /// The aspect weaves property change notification into this class through the OnPropertyChanged
    /// hooks below, which stay virtual so that derived classes can override them; this build does
    /// not weave, so OnPropertyChanged raises PropertyChanged itself.
    /// </summary>
    [AutoNotifyPropertyChanged]
    public class RWBWorkspaceViewModel : IHaveOnPropertyChangedMethod, INotifyPropertyChanged, IHaveOnExtendedPropertyChangedMethod
    {
        #region Properties

        /// <summary>
        /// The scenario being processed
        /// </summary>
        public ScenarioModel ScenarioModel { get; private set; }

        /// <summary>
        /// RWBApplicationListViewModel contains the list of requirements and manages their view
        /// </summary>
        public RWBApplicationListViewModel RWBApplicationListViewModel { get; private set; }

        /// <summary>
        /// RWBApplicationDetailsViewModel is to manage different view models based on different application categories
        /// </summary>
        public RWBApplicationDetailsViewModel RWBApplicationDetailsViewModel
        {
            get { return rwbApplicationDetailsViewModel; }
            // Each selection hands in a new details view model, which the workspace view shows.
            set { rwbApplicationDetailsViewModel = value; OnPropertyChanged("RWBApplicationDetailsViewModel"); }
        }

        private RWBApplicationDetailsViewModel rwbApplicationDetailsViewModel;

        /// <summary>
        /// WelcomeViewModel contains contents on Welcome screen. 
        /// </summary>
        public WelcomeViewModel WelcomeViewModel { get; private set; }

        /// <summary>
        /// Returns total number of applications in the list
        /// </summary>
        private int totalApps;
        
        public int TotalApps
        {
            get
            {              
                // The getter always recounts from the scenario, so the setter's value is
                // overwritten on the next read; assigning TotalApps after a removal only serves to
                // raise the change notification that refreshes bindings.
                totalApps = ScenarioModel.Requirements.Count;                
                return totalApps;
            }
            set
            {
                totalApps = value;
            }
        }

        /// <summary>
        /// checks if the export to file button is enabled (no app=>no export)
        /// </summary>
        public bool IsExportToFileEnabled
        {
            get
            {
                // Export and print are enabled only while the scenario holds at least one
                // requirement; with zero entries both stay disabled.
                return TotalApps > 0;
            }
        }

        /// <summary>
        /// checks if the print button is enabled (no app=>no export)
        /// </summary>
        public bool IsPrintEnabled
        {
            get
            {
                return TotalApps > 0;
            }
        }

        #endregion Properties

        /// <summary>
        /// ExportRequirementDataToFile holds the reference to write the application summary to MS Word File
        /// </summary>
        private ExportRequirementDataToFile exporter;

        /// <summary>
        /// Constructor for Requirements Workbench Workspace View Model
        /// </summary>
        /// <param name="scenarioModel">scenario model passed by factory - which was passed by infrastruture before</param>
        /// <param name="project">required to export data to file</param>
        public RWBWorkspaceViewModel(ScenarioModel scenarioModel, Project project)
        {
            ScenarioModel = scenarioModel;
            // The list view model receives this workspace so its entries can call back into
            // ApplyRevertChanges and CancelDetailsView.
            RWBApplicationListViewModel = new RWBApplicationListViewModel(scenarioModel, this);
            // The details panel starts with an empty placeholder requirement whose option
            // dictionary is already created, so the detail view has something to bind to before
            // any entry is selected.
            RWBApplicationDetailsViewModel = new RWBApplicationDetailsViewModel(new Requirement { ApplicationSpecificRequirements = new OptionDictionary() }, true);
            WelcomeViewModel = new WelcomeViewModel();
            exporter = new ExportRequirementDataToFile(scenarioModel, project);
            // The commands are created last, after the exporter they call exists.
            AttachCommands();
        }

        /// <summary>
        /// Apply or revert changes to requirement based on the filter panel
        /// So that the filter panel selects the changed filter only
        /// </summary>
        /// <param name="requirement">Requirement</param>
        /// <param name="apply">true =>apply false => discard</param>
        /// <param name="applyCount">0 => indicates the first click of apply button after initial run</param>
        public void ApplyRevertChanges(Requirement requirement, bool apply, int applyCount)
        {
            //get the right requirement
            var req = RWBApplicationListViewModel.Requirements.Where(reqt => reqt.GUID == requirement.Identifier).FirstOrDefault();
            // SingleOrDefault throws if the scenario holds two requirements with the same
            // Identifier; the list lookup above uses FirstOrDefault and tolerates duplicates. Both
            // results are dereferenced below without a null check, so the requirement must exist
            // in both collections.
            var savedReq = ScenarioModel.Requirements.Where(reqt => reqt.Identifier == requirement.Identifier).SingleOrDefault();
            //if they discard a new application, remove the requirement from the list
            if (req.IsNewRequirement && !apply)
            {
                // Flags are cleared before collapsing so the entry no longer asks to save; it
                // stays in the list view model but hidden, while the scenario loses the
                // requirement.
                req.IsNewRequirement = false;
                req.AskforSave = false;
                req.Visible = Visibility.Collapsed;
                ScenarioModel.Remove(req.Requirement);
                TotalApps = ScenarioModel.Requirements.Count;
            }
            else
            {
                req.IsNewRequirement = false;
                req.AskforSave = false;
                if (!apply)
                {
                    //read and update other members as well
                    savedReq.Update(requirement);
                    //if category changes, create a new view model to display - 
                    string appName = requirement.ApplicationSpecificRequirements[Resources.Properties.Resources.ApplicationNameKey];
                    // A fresh view model is built from the incoming requirement so a changed
                    // category gets the matching detail view; the application name is copied over
                    // from the option dictionary, whose lookup throws if the name key is absent.
                    var newRequirement = new RequirementViewModel(requirement, this);
                    newRequirement.ApplicationName = appName;
                    req.Update(newRequirement);
                }
                //show the refresh detailview for persited data 
                req.ShowRequirementDetailView();
            }

            //this is to enable saving the portfolio due to change of requirement
            //setting IsChanged = true->false, launches PropertyChanged event 
            if (apply && !savedReq.IsChanged) { savedReq.IsChanged = true; }
            //if the user has clicked apply and then navigates away
            //there is no changes to the model save if the portfolio was saved
            //to prevent this we check the apply count for the initial edit.
            //portfolio is saved only if user changes something
            //this condition will occur only after create a new requirement picks an app from the type
            //in order to save the portfolio they have to select any other requirement
            if(!apply && applyCount == 0)
            {
                // This runs after the apply branch above, so a discard on the first edit
                // (applyCount 0) always leaves the saved requirement unchanged, even if an earlier
                // step set IsChanged.
                savedReq.IsChanged = false;
            }
        }

        /// <summary>
        /// Handle Cancel button for new requirement. To avoid saving blank data, remove the requirement
        /// from application list
        /// </summary>
        /// <param name="requirement">requirement</param>
        public void CancelDetailsView(Requirement requirement)
        {
            //get back to the first non blnak requirement
            var requirementToRemove = RWBApplicationListViewModel.Requirements.Where(rvm => rvm.GUID == requirement.Identifier).FirstOrDefault();
            // The entry is removed from both the list view model and the scenario so they stay in
            // step. FirstOrDefault returns null when no entry matches, and the next line would
            // then throw.
            RWBApplicationListViewModel.Requirements.Remove(requirementToRemove);
            ScenarioModel.Remove(requirementToRemove.Requirement);
            TotalApps = ScenarioModel.Requirements.Count;
            //select the first non empty record
            if ((ScenarioModel.Requirements.Count) > 0)
            {
                // Selection goes to the first visible entry, skipping collapsed ones from
                // discarded new requirements. If every remaining entry is collapsed, nothing is
                // selected.
                foreach (var visibleReq in RWBApplicationListViewModel.Requirements.Where(req => req.Visible == Visibility.Visible).Take(1)) { visibleReq.IsSelected = true; }
            }
            else
            {
               // With no requirements left, the welcome panel is shown in place of the empty
               // detail view.
               RWBBehaviorFactory.ShowHideWelcomeView(this);
            }
        }

        /// <summary>
        /// Attach the commands to report modeules.
        /// </summary>
        private void AttachCommands()
        {
            ExportToFile = new ComposableCommand(ExportRequirementToFile);
            Print = new ComposableCommand(PrintRequirementSummary);            
        }

        /// <summary>
        /// Export module - the command called is in the view to avoid
        /// the click and the save dialog box
        /// </summary>
        [AutoNotifyProperty]
        public ComposableCommand ExportToFile { get; private set; }
        [AutoNotifyProperty]
        public ComposableCommand Print { get; private set; }

        /// <summary>
        /// Print the requirement summary
        /// This is the action called by the above command
        /// </summary>
        private void PrintRequirementSummary()
        {
            exporter.Print();
        }

        /// <summary>
        /// export function is in the exporter class
        /// </summary>
        private void ExportRequirementToFile()
        {
            exporter.ExportDataToFile();
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // What the aspect weaves in, written out because this build does not weave.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion INotifyPropertyChanged Members

        #region IHaveOnExtendedPropertyChangedMethod Members
        protected virtual void OnExtendedPropertyChanged(string propertyName, object originalValue)
        {
        }

        protected virtual void OnExtendedPropertyChanged(string propertyName, object originalValue,
            string alternativeDescription)
        {
        }

        void IHaveOnExtendedPropertyChangedMethod.OnExtendedPropertyChanged(string propertyName, object originalValue)
        {
            OnExtendedPropertyChanged(propertyName, originalValue);
        }

        void IHaveOnExtendedPropertyChangedMethod.OnExtendedPropertyChanged(string propertyName, object originalValue,
            string alternativeDescription)
        {
            OnExtendedPropertyChanged(propertyName, originalValue, alternativeDescription);
        }
        #endregion

        #region IHaveOnPropertyChangedMethod Members

        void IHaveOnPropertyChangedMethod.OnPropertyChanged(string propertyName)
        {
            OnPropertyChanged(propertyName);
        }

        #endregion IHaveOnPropertyChangedMethod Members
    }
}
