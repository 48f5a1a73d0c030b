using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.Core.ViewModelSupport;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.RequirementsWorkbench.Plugin.PluginBehavior;
using GaldaLor.Synergy.RequirementsWorkbench.Resources.Properties;
using GaldaLor.Synergy.Common.Utility;
using PostSharp;
namespace GaldaLor.Synergy.RequirementsWorkbench.Plugin.ViewModel
{
    /// <summary>
    /// The aspect raises property change notification for this class's properties, which keeps
    /// bound views in step.
    /// </summary>
    [AutoNotifyPropertyChanged]
    public class RWBApplicationListViewModel
    {
        private ScenarioModel model;

        private RWBWorkspaceViewModel rwbWorkspaceViewModel;

        /// <summary>
        /// Gets or sets Requirements
        /// </summary>
        public ObservableCollection<RequirementViewModel> Requirements
        {
            get;
            private set;
        }

        /// <summary>
        /// Get or sets ApplicationTypes
        /// </summary>
        public ObservableCollection<string> ApplicationTypes
        {
            get;
            private set;
        }

        /// <summary>
        /// Command to Handle Add Requirement functionality
        /// </summary>
        public ComposableCommand AddRequirementCommand { get; private set; }

        /// <summary>
        /// Command to Handle Edit behavior
        /// </summary>
        public ComposableCommand EditRequirementCommand { get; private set; }

        /// <summary>
        /// Gets or sets a value indicating whether [is running under test].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [is running under test]; otherwise, <c>false</c>.
        /// </value>
        public static bool IsRunningUnderTest { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="RWBApplicationListViewModel"/> class.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <param name="rwbWorkspaceViewModel">The RWB workspace view model.</param>
        public RWBApplicationListViewModel(ScenarioModel model, RWBWorkspaceViewModel rwbWorkspaceViewModel)
        {
            this.model = model;
            this.rwbWorkspaceViewModel = rwbWorkspaceViewModel;
            this.ApplicationTypes = new ObservableCollection<string>(RWBBehaviorFactory.GetValidApplicationTypes());
            this.Requirements = new ObservableCollection<RequirementViewModel>();
            this.AddRequirementCommand = new ComposableCommand(this.AddRequirementView);
            this.EditRequirementCommand = new ComposableCommand(this.EditRequirementView);
            if (this.model.Requirements.Count > 0)
            {
                List<Requirement> requirementGroups = this.model.Requirements.ToList();
                requirementGroups.ForEach(req =>
                {
                    RequirementViewModel node = new RequirementViewModel(req, this.rwbWorkspaceViewModel);
                    // The display name comes from the requirement's option dictionary under the
                    // application name key, not from its type identifier.
                    node.ApplicationName = req.ApplicationSpecificRequirements[Resources.Properties.Resources.ApplicationNameKey];

                    // add it to the observable collection that the tree is bound to
                    this.Requirements.Add(node);
                });
            }
        }

        /// <summary>
        /// Adds the requirement view.
        /// </summary>
        /// <param name="applicationName">Name of the application.</param>
        public void AddRequirementView(Object applicationName)
        {
            // The command parameter must be a string or null; any other type makes this cast
            // throw.
            if (string.IsNullOrEmpty((string)applicationName))
            {
                return;
            }

            // If uncommitted changes exists prompt the user to save it or not,
            if (this.PromptTheUserToSaveTheChangesIfUncommittedChangesExists())
            {
                // creates a new requirement and create a view model object pointing to it
                Requirement newRequirement = new Requirement();
                newRequirement.ApplicationSpecificRequirements = new OptionDictionary();
                newRequirement.RequirementTypeIdentifier = applicationName.ToString();
                // Naming starts at the type plus "-1" with counter 1; for type "Web" the first
                // candidate is "Web-1".
                string requirmentName = CreateNewRequirementName(newRequirement.RequirementTypeIdentifier + "-1", 1);
                RequirementViewModel newReqViewModel = new RequirementViewModel(newRequirement, this.rwbWorkspaceViewModel);
                    newReqViewModel.ApplicationName = requirmentName;
                    newReqViewModel.UniqueApplicationName = requirmentName;
                newReqViewModel.IsNewRequirement = true;

                this.AddRequirement(newRequirement, newReqViewModel);
            }
        }

        /// <summary>
        /// Edits the requirement whose list entry the command came from: as with an add, uncommitted
        /// changes are offered for saving first (Cancel changes nothing), then the selection moves to
        /// the entry, and selecting it shows its details.
        /// </summary>
        /// <param name="requirementViewModel">The entry's RequirementViewModel.</param>
        public void EditRequirementView(Object requirementViewModel)
        {
            if (this.PromptTheUserToSaveTheChangesIfUncommittedChangesExists())
            {
                this.Requirements.Where(r => r != requirementViewModel).ToList().ForEach(r => r.IsSelected = false);
                ((RequirementViewModel)requirementViewModel).IsSelected = true;
            }
        }

        /// <summary>
        /// Adds the requirement to the root view model nodecollection
        /// </summary>
        /// <param name="requirement">The requirement.</param>
        internal void AddRequirement(Requirement requirement, RequirementViewModel requirementViewModel)
        {
            //Move the current selection to the newly added requirement
            this.Requirements.ToList().ForEach(r => r.IsSelected = false);    // to make the last apps IsSelected to False
            this.Requirements.Add(requirementViewModel);
            requirementViewModel.IsSelected = true;
            // Flagging the new entry makes the next add prompt about it before another requirement
            // is created.
            requirementViewModel.AskforSave = true;

            //add the requirement to the model
            this.model.Add(requirement);

            //enabling export and print
            this.rwbWorkspaceViewModel.TotalApps = model.Requirements.Count;
            // The export and print flags are derived from the workspace state, so change
            // notification is raised for them by hand. The cast reaches the OnPropertyChanged
            // method that the aspect adds to the workspace view model.
            Post.Cast<RWBWorkspaceViewModel, IHaveOnPropertyChangedMethod>(this.rwbWorkspaceViewModel).OnPropertyChanged("IsExportToFileEnabled");
            Post.Cast<RWBWorkspaceViewModel, IHaveOnPropertyChangedMethod>(this.rwbWorkspaceViewModel).OnPropertyChanged("IsPrintEnabled");

            // Runs after the count is updated, so the welcome view decision sees the new total.
            RWBBehaviorFactory.ShowHideWelcomeView(this.rwbWorkspaceViewModel);
        }

        /// <summary>
        /// Checks whether any uncommitted changes exists and Prompt the user to save it or not
        /// </summary>
        /// <returns>True if user saved the changes otherwise false</returns>
        public bool PromptTheUserToSaveTheChangesIfUncommittedChangesExists()
        {
            // if any uncommitted changes exists prompt the user to save it or not, otherwise just return TRUE
            RequirementViewModel reqView = this.Requirements.Where(requirement => requirement.AskforSave).FirstOrDefault();

            // Only the first requirement flagged AskforSave is offered; any others flagged stay as
            // they are.
            if (reqView != null)
            {
                // Under test the dialog is skipped and the answer is taken as Yes, so pending
                // edits are applied without user input.
                MessageBoxResult result = RWBApplicationListViewModel.IsRunningUnderTest ? MessageBoxResult.Yes : MessageBox.Show(string.Format(Resources.Properties.Resources.RequirementsUnsavedChangesMsg, reqView.UniqueApplicationName), Resources.Properties.Resources.SaveRequirementConfirmationMsgBoxHeading, MessageBoxButton.YesNoCancel);
                if (result == MessageBoxResult.Cancel)
                {
                    // Cancel returns false, so the caller adds nothing and the pending edits stay
                    // untouched.
                    return false;
                }

                bool saveChanges = (result == MessageBoxResult.Yes) ? true : false;
                // Yes applies the pending edits and No reverts them; both let the add go ahead.
                this.rwbWorkspaceViewModel.RWBApplicationDetailsViewModel.ApplyRevert(saveChanges);
                return true;
            }

            return true;
        }


        /// <summary>
        /// Creates the name of the new requirement.
        /// </summary>
        /// <param name="requirementName">Name of the requirement.</param>
        /// <param name="count">The count.</param>
        /// <returns>Returns unique requirement name.</returns>
        private string CreateNewRequirementName(string requirementName, int count)
        {
            // Looks up an existing requirement whose application name matches, ignoring case, so
            // names differing only in letter case count as taken.
            Requirement requirement = this.model.Requirements.Where(r => r.ApplicationSpecificRequirements[Resources.Properties.Resources.ApplicationNameKey].ToLower() == requirementName.ToLower()).FirstOrDefault();
            if (requirement != null)
            {
                // On a clash the name is rebuilt from Util.GetRequirementIndex of the clashing
                // name plus the counter, and the counter goes up by one for the next try, so each
                // retry tests a different suffix. Recursion depth grows with the number of clashes
                // found.
                requirementName = Util.GetRequirementIndex(requirementName) + "-" + count;
                count = count + 1;
                requirementName = this.CreateNewRequirementName(requirementName, count);
            }

            return requirementName;
        }
    }
}
