/*
 * Wraps one Requirement model as a row in the requirements workbench list, exposing its selection,
 * visibility, display names and delete/duplicate commands. Through the workspace view model it
 * reaches the shared list of RequirementViewModels, so selection, deletion and duplicate naming
 * all read or change sibling rows as well as this one. Setting IsSelected can be refused while
 * unsaved changes exist, opens the details view, and recomputes IsEnabled for every selected row.
 * Display names come from entries in the model's ApplicationSpecificRequirements dictionary plus a
 * type label chosen from the requirement type identifier.
 */
namespace GaldaLor.Synergy.RequirementsWorkbench.Plugin.ViewModel {

	using System;
	using System.Collections.Generic;
	using System.Linq;
	using GaldaLor.Synergy.Core.Aspects;
	using ComposableCommand    = GaldaLor.Synergy.Core.ViewModelSupport.ComposableCommand;
	using CommonResourcesProps = GaldaLor.Synergy.RequirementsWorkbench.Resources.Properties.Resources;
	using Requirement          = GaldaLor.Synergy.Model.Things.Requirement;
	using ICheckRequirementName = GaldaLor.Synergy.RequirementsWorkbench.Interfaces.ICheckRequirementName;
	using IHaveOnPropertyChangedMethod = GaldaLor.Synergy.Core.Interfaces.IHaveOnPropertyChangedMethod;
	using Linq					= System.Linq.Enumerable;
	using Guid                  = System.Guid;

	[AutoNotifyPropertyChanged(Hierarchical = true)]
	public partial class RequirementViewModel : ICheckRequirementName {

		#region Member variables

		private Requirement requirement;
		private RWBWorkspaceViewModel rwbWorkspaceViewModel;
		private bool isSelected;
		private string uniqueApplicationName;
		private string applicationName;
		private bool askForSave;
		private System.Windows.Visibility notesIcon;
		private System.Windows.Visibility visible;



		#endregion

		#region Constructor(s)

		public RequirementViewModel(Requirement requirement, RWBWorkspaceViewModel rwbWorkspaceViewModel) {

			this.requirement = requirement;
			this.rwbWorkspaceViewModel = rwbWorkspaceViewModel;
			
			// GUID is copied once at construction, so assigning a different Requirement later does
			// not change it.
			GUID = requirement.Identifier;
			Visible = System.Windows.Visibility.Visible;
			NotesIcon = System.Windows.Visibility.Hidden;

			// Both commands act on every selected row in the shared list, not only on the row that
			// owns the command.
			AttachCommands();
		}


		private void AttachCommands() {

			DeleteCommand = new ComposableCommand(DeleteRequirements);
			DuplicateCommand = new ComposableCommand(DuplicateRequirement);
		}

		#endregion

		#region Public Properties

		// Backing model
		public Requirement Requirement {
			get { return requirement; }
			set { requirement = value; }
		}

		public bool IsNewRequirement { get; set; }

		public Guid GUID { get; private set; }

		public bool AskforSave {
			get { return askForSave; }
			set {
				askForSave = value;
				// Only true is pushed to the model's IsChanged flag; false leaves that flag
				// untouched, though the apply/revert buttons are updated for both values.
				if (value) {
					requirement.IsChanged = value;
				}
				rwbWorkspaceViewModel.RWBApplicationDetailsViewModel.ShowHideApplyRevertButtons(value, IsNewRequirement);
			}
		}

		public System.Windows.Visibility NotesIcon {
			get { return notesIcon; }
			set { notesIcon = value; ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("NotesIcon"); }
		}

		public System.Windows.Visibility Visible {
			get { return visible; }
			set { visible = value; ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("Visible"); }
		}

		public bool IsSelected {
			get { return isSelected; }
			set {
				if (!value) {
					// Deselection is abandoned when the save prompt returns false, so this row
					// stays selected.
					if (!rwbWorkspaceViewModel.RWBApplicationListViewModel.PromptTheUserToSaveTheChangesIfUncommittedChangesExists()) {
						return;
					}
				} else {
					// When any row has pending changes, that row's backing field is set directly,
					// without notification or opening its details view, and this row stays
					// unselected.
					var request = rwbWorkspaceViewModel.RWBApplicationListViewModel.Requirements.Where(requirement => requirement.AskforSave).FirstOrDefault();
					if (request != null) {
						request.isSelected = true;
						return;
					}
				}
				
				// Notification, the details view and the enabled-state refresh happen only on a
				// real change of value.
				if (isSelected != value) {
					isSelected = value;
					((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("IsSelected");
					IsEnabled = true;
					if (value) {
						ShowRequirementDetailView();
					}
					var isSelectedRequirements = rwbWorkspaceViewModel.RWBApplicationListViewModel.Requirements.Where(r => r.IsSelected);
					// With several rows selected, all of them are disabled; with one, it is
					// enabled again. For example, selecting a second row disables both, and
					// deselecting one re-enables the other.
					if (isSelectedRequirements.Count() > 1) {
						isSelectedRequirements.ToList().ForEach(r => r.IsEnabled = false);
					} else {
						isSelectedRequirements.ToList().ForEach(r => r.IsEnabled = true);
					}
				}
				
			}
		}
		
		public bool IsEnabled { get; private set; }
		
		public string UniqueApplicationName {
			// Recomputed on every read, with the setter's value overwritten each time; names of 30
			// or more characters are cut to 29 plus "...", so a 35-character name shows as 32
			// characters.
			get { return uniqueApplicationName = GetUniqueApplicationName().Length < 30 ? GetUniqueApplicationName() : GetUniqueApplicationName().Substring(0, 29) + "..."; }
			set { uniqueApplicationName = value; ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("UniqueApplicationName"); }

		}

		/// <summary>
		/// Gives the full name, since the displayed property may be truncated.
		/// </summary>
		public string UniqueApplicationNameToolTip {
			get { return GetUniqueApplicationName(); }
		}

		public string ApplicationName {
			get { return applicationName; }
			set {
				applicationName = value;

				// Writes through to the model under ApplicationNameKey; GetUniqueApplicationName
				// reads that dictionary entry, not the applicationName field.
				requirement.ApplicationSpecificRequirements[CommonResourcesProps.ApplicationNameKey] = value;
			}
		}

		public List<string> UniqueApplicationNames {
			get {
				// Collects the possibly truncated display names of the other rows that are visible
				// and unselected.
				return rwbWorkspaceViewModel.RWBApplicationListViewModel.Requirements.Where(req => req.isSelected != true && req.Visible == System.Windows.Visibility.Visible)
													.Select(req => req.UniqueApplicationName).ToList();
			}
		}

		public string ApplicationType {
			get {
				// A missing key becomes an empty string, which GetApplicationType may replace with
				// a default label.
				var application = requirement.ApplicationSpecificRequirements.ContainsKey(CommonResourcesProps.ApplicationKey) ? requirement.ApplicationSpecificRequirements[CommonResourcesProps.ApplicationKey] : string.Empty;
				return GetApplicationType(application);
			}
			set {
				requirement.ApplicationSpecificRequirements[CommonResourcesProps.ApplicationKey] = value;
			}
		}

		/// <summary>
		/// When true, delete confirmations are answered Yes without showing a message box.
		/// </summary>
		public static bool IsRunningUnderTest { get; set; }

		#region COMMANDS

		public ComposableCommand EditCommand { get; private set; }
		public ComposableCommand DeleteCommand { get; private set; }
		public ComposableCommand DuplicateCommand { get; private set; }
		#endregion

		#endregion

		#region Private Methods

		private string GetUniqueApplicationName() {
			var name = requirement.ApplicationSpecificRequirements.ContainsKey(CommonResourcesProps.ApplicationNameKey) ? requirement.ApplicationSpecificRequirements[CommonResourcesProps.ApplicationNameKey] : string.Empty;
			// For example, a name "Mail" with type "Exchange 2010" gives "Mail (Exchange 2010)";
			// an empty type adds no suffix.
			return name + (!string.IsNullOrEmpty(ApplicationType) ? " (" + ApplicationType + ")" : string.Empty);
		}

		private string GetApplicationType(string application) {
			// An empty application value falls back to a label per type; Database and unrecognised
			// types keep it empty, so no suffix appears in the display name.
			switch (requirement.RequirementTypeIdentifier) {
				case "Exchange":
					return string.IsNullOrEmpty(application) ? "Exchange 2010" : application;
				case "CIFS":
					return string.IsNullOrEmpty(application) ? "CIFS File Services" : application;
				case "Database":
					return string.IsNullOrEmpty(application) ? string.Empty : application;
				case "Custom Application":
					return string.IsNullOrEmpty(application) ? "Application" : application;
				case "Virtual Desktop":
					return string.IsNullOrEmpty(application) ? "Virtual Desktop" : application;
				default:
					return application;
			}
		}

		#endregion

		#region Public Methods

		public void ShowRequirementDetailView() {
			PluginBehavior.RWBBehaviorFactory.CreateRequirementsDetailsView(requirement, rwbWorkspaceViewModel, IsNewRequirement);
		}

		public void DeleteRequirements() {
			// This is a lazy query over the shared list; deleteRequirements copies it with ToList
			// before removing anything, so the list is not changed while being enumerated.
			var requirements = GetSelectedRequirementViewModel();
			Action<IEnumerable<RequirementViewModel>> deleteRequirements = (toDelete) => {
				toDelete.ToList().ForEach(r => {
					rwbWorkspaceViewModel.RWBApplicationListViewModel.Requirements.Remove(r);
					rwbWorkspaceViewModel.ScenarioModel.Remove(r.requirement);
					// TotalApps is refreshed after each removal, and the welcome view is shown
					// once the count reaches zero.
					rwbWorkspaceViewModel.TotalApps = rwbWorkspaceViewModel.RWBApplicationListViewModel.Requirements.Count;
					((IHaveOnPropertyChangedMethod)rwbWorkspaceViewModel).OnPropertyChanged("IsExportToFileEnabled");
					((IHaveOnPropertyChangedMethod)rwbWorkspaceViewModel).OnPropertyChanged("IsPrintEnabled");
					if (rwbWorkspaceViewModel.TotalApps == 0) {
						PluginBehavior.RWBBehaviorFactory.ShowHideWelcomeView(rwbWorkspaceViewModel);
					}
				});
			};

			// A single selection is named in the prompt; otherwise the prompt gives the number of
			// rows.
			if (requirements.Count() == 1) {
				var result = IsRunningUnderTest ? System.Windows.MessageBoxResult.Yes : System.Windows.MessageBox.Show(string.Format("Are you sure you would like to delete requirement '{0}' ?", requirements.FirstOrDefault().ApplicationName),
														 "Delete Requirement Confirmation", System.Windows.MessageBoxButton.YesNo);
				if (result == System.Windows.MessageBoxResult.Yes) {
					deleteRequirements(requirements);
					if (rwbWorkspaceViewModel.ScenarioModel.Requirements.Count > 0) {
						// After deletion, the first visible remaining row is selected through the
						// IsSelected setter, so the save check and details view still apply.
						foreach (var visibleReq in rwbWorkspaceViewModel.RWBApplicationListViewModel.Requirements.Where(req => req.Visible == System.Windows.Visibility.Visible).Take(1)) { visibleReq.IsSelected = true; }
					}
				}
			} else {
				var result = IsRunningUnderTest ? System.Windows.MessageBoxResult.Yes : System.Windows.MessageBox.Show(string.Format("Are you sure you would like to delete these '{0}' requirements ?", requirements.Count()),
														 "Delete Requirement Confirmation", System.Windows.MessageBoxButton.YesNo);
				if (result == System.Windows.MessageBoxResult.Yes) {
					deleteRequirements(requirements);
					if (rwbWorkspaceViewModel.ScenarioModel.Requirements.Count > 0) {
						foreach (var visibleReq in rwbWorkspaceViewModel.RWBApplicationListViewModel.Requirements.Where(req => req.Visible == System.Windows.Visibility.Visible).Take(1)) { visibleReq.IsSelected = true; }
					}
				}
			}
		}

		public void DuplicateRequirement() {
			// Only the first selected row is duplicated; with nothing selected, nothing happens.
			var reqVM = GetSelectedRequirementViewModel().FirstOrDefault();
			if (reqVM == null) {
				return;
			}
			var req = Synergy.Model.Clone.ExtendsRequirement.Clone(reqVM.requirement);
			// The new row wraps the cloned model, so later edits to the copy do not go through the
			// source row's view model.
			var reqVMModel = new Plugin.ViewModel.RequirementViewModel(req, rwbWorkspaceViewModel);

			// Counting starts at 1, and CreateDuplicateRequiremtName raises it until the name no
			// longer clashes.
			reqVMModel.ApplicationName = CreateDuplicateRequiremtName(reqVM.ApplicationName, 1);
			rwbWorkspaceViewModel.RWBApplicationListViewModel.AddRequirement(req, reqVMModel);
		}

		private IEnumerable<RequirementViewModel> GetSelectedRequirementViewModel() {
			return rwbWorkspaceViewModel.RWBApplicationListViewModel.Requirements.Where(rvm => rvm.isSelected);
		}

		public string CreateDuplicateRequiremtName(string requirementName, int count) {
			// The name comparison ignores case, so "Mail" and "MAIL" count as the same name.
			var reqVM = rwbWorkspaceViewModel.RWBApplicationListViewModel.Requirements.Where(r => r.ApplicationName.ToLower() == requirementName.ToLower()).FirstOrDefault();

			
			if (reqVM != null) {
				// On a clash, the name is rebuilt from Util.GetIndex of the current name plus
				// "(count)", and the check recurses with count + 1 until no row matches.
				requirementName = Synergy.Common.Utility.Util.GetIndex(requirementName) + "(" + (count) + ")";
				requirementName = CreateDuplicateRequiremtName(requirementName, ++count);
			}

			return requirementName;
		}

		#endregion
	}
}
