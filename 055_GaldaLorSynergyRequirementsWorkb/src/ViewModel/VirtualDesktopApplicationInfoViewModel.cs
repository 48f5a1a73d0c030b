/*
 * Edits the application-specific settings of a virtual desktop requirement, reading and writing
 * them as strings in a shared OptionDictionary and falling back to built-in defaults when a key is
 * missing. Each setter writes into the dictionary and then calls CheckIfValueChangedInDictionary
 * on the parent VirtualDesktopViewModel. That parent also owns the list of per-profile parameter
 * view models, which this class grows or shrinks to match NumberofUserProfiles. The constructor
 * builds the lists, syncs the parameter list and only then fills in the missing defaults.
 */
namespace GaldaLor.Synergy.RequirementsWorkbench.VirtualDesktopApplication.ViewModel
{
	using System.Collections.ObjectModel;
	using System.Linq;

	using GaldaLor.Synergy.Model.Things;
	using GaldaLor.Synergy.Core.Aspects;
	using GaldaLor.Synergy.Core.Interfaces;
	using GaldaLor.Synergy.RequirementsWorkbench.Resources.Properties;

	/// <summary>
	/// The virtual desktop application information view model.
	/// </summary>
	[AutoNotifyPropertyChanged]
	public class VirtualDesktopApplicationInfoViewModel
	{
		/// <summary>
		/// The application specific requirements.
		/// </summary>
		private OptionDictionary applicationSpecificRequirements;

		/// <summary>
		/// The virtual desktop view model.
		/// </summary>
		private VirtualDesktopViewModel virtualDesktopViewModel;

		/// <summary>
		/// The applications names.
		/// </summary>
		public ObservableCollection<string> Applications { get; private set; }

		/// <summary>
		/// The protocol names.
		/// </summary>
		public ObservableCollection<string> Protocols { get; private set; }

		/// <summary>
		/// The application types.
		/// </summary>
		private readonly string[] applicationTypes = { "Virtual Desktop" };

		/// <summary>
		/// The virtual desktop protocols.
		/// </summary>
		private readonly string[] protocols = { "FCP", "iSCSI", "NFS" };

		/// <summary>
		/// Initializes a new instance of the <see cref="VirtualDesktopApplicationInfoViewModel"/> class.
		/// </summary>
		/// <param name="applicationSpecificRequirements">
		/// The application specific requirements.
		/// </param>
		/// <param name="virtualDesktopViewModel">
		/// The virtual desktop view model.
		/// </param>
		public VirtualDesktopApplicationInfoViewModel(OptionDictionary applicationSpecificRequirements, VirtualDesktopViewModel virtualDesktopViewModel)
		{
			// The dictionary and the parent view model are held by reference, so every write here
			// goes into the caller's dictionary and the parent's list.
			this.applicationSpecificRequirements = applicationSpecificRequirements;
			// Applications, Protocols and the parent must be set before ShowBasicOrAdvancedView
			// runs, because it reads Application, whose fallback is Applications[0], and changes
			// the parent's list.
			this.Applications = new ObservableCollection<string>(this.applicationTypes.ToList());
			this.Protocols = new ObservableCollection<string>(this.protocols.ToList());
			this.virtualDesktopViewModel = virtualDesktopViewModel;
			// This runs before SetDefaultValues, which works because the NumberofUserProfiles
			// getter already returns 1 when its key is missing, so a new requirement gets one
			// parameter view model.
			this.ShowBasicOrAdvancedView();
			this.SetDefaultValues();
		}

		/// <summary>
		/// Gets or sets instance name.
		/// </summary>
		public string InstanceName
		{
			get
			{
				if (!this.applicationSpecificRequirements.ContainsKey(Resources.ApplicationNameKey))
				{
					return string.Empty;
				}

				return this.applicationSpecificRequirements[Resources.ApplicationNameKey];
			}

			set
			{
				// The name is stored only when the parent's check returns false; otherwise the
				// dictionary keeps its old value.
				if (!this.virtualDesktopViewModel.CheckIfApplicationNameExistsOrIsEmptyAndAssign(value, this.Application))
				{
					this.applicationSpecificRequirements[Resources.ApplicationNameKey] = value;
					this.virtualDesktopViewModel.CheckIfValueChangedInDictionary();
				}
			}
		}

		/// <summary>
		/// Gets or sets application type.
		/// </summary>
		public string Application
		{
			get
			{
				if (!this.applicationSpecificRequirements.ContainsKey("Application"))
				{
					return this.Applications[0];
				}

				return this.applicationSpecificRequirements["Application"];
			}

			set
			{
				// The check gets the current instance name with the new application type, so the
				// pair is checked as a whole before the type is stored.
				if (!this.virtualDesktopViewModel.CheckIfApplicationNameExistsOrIsEmptyAndAssign(this.InstanceName, value))
				{
					this.applicationSpecificRequirements["Application"] = value;
					this.virtualDesktopViewModel.CheckIfValueChangedInDictionary();
				}
			}
		}

		/// <summary>
		/// Gets or sets protocol.
		/// </summary>
		public string Protocol
		{
			get
			{
				if (!this.applicationSpecificRequirements.ContainsKey("Protocol"))
				{
					return this.Protocols[0];
				}

				return this.applicationSpecificRequirements["Protocol"];
			}

			set
			{
				// Unlike the name and type setters, any protocol string is stored without a check.
				this.applicationSpecificRequirements["Protocol"] = value;
				this.virtualDesktopViewModel.CheckIfValueChangedInDictionary();
			}
		}

		/// <summary>
		/// Gets or sets number of virtual desktop user profiles.
		/// </summary>
		public int NumberofUserProfiles
		{
			get
			{
				if (!this.applicationSpecificRequirements.ContainsKey("NumberofUserProfiles"))
				{
					return 1;
				}

				// The value is kept as text, so a stored entry that is not a valid integer makes
				// int.Parse throw here.
				return int.Parse(this.applicationSpecificRequirements["NumberofUserProfiles"]);
			}

			set
			{
				this.applicationSpecificRequirements["NumberofUserProfiles"] = value.ToString();
				this.virtualDesktopViewModel.CheckIfValueChangedInDictionary();
				// Changing the count resyncs the parent's parameter list at once.
				this.ShowBasicOrAdvancedView();
			}
		}

		/// <summary>
		/// Gets or sets snap reserve.
		/// </summary>
		public int SnapReserve
		{
			get
			{
				if (!this.applicationSpecificRequirements.ContainsKey("SnapReserve"))
				{
					return 0;
				}

				return int.Parse(this.applicationSpecificRequirements["SnapReserve"]);
			}

			set
			{
				this.applicationSpecificRequirements["SnapReserve"] = value.ToString();
				this.virtualDesktopViewModel.CheckIfValueChangedInDictionary();
			}
		}

		/// <summary>
		/// The show basic or advanced view.
		/// </summary>
		private void ShowBasicOrAdvancedView()
		{
			int virtualDesktopApplicationParametersViewModelsCount = this.virtualDesktopViewModel.VirtualDesktopApplicationParametersViewModels.Count;
			// Grow branch: parameter view models are numbered from 1. For example, with 1 existing
			// and 3 profiles, the pre-increment creates numbers 2 and 3, each titled with the
			// current Application.
			if (this.NumberofUserProfiles > virtualDesktopApplicationParametersViewModelsCount)
			{
				do
				{
					VirtualDesktopApplicationParamentersViewModel virtualDesktopApplicationParamentersViewModel = new VirtualDesktopApplicationParamentersViewModel(this.applicationSpecificRequirements, ++virtualDesktopApplicationParametersViewModelsCount, this.virtualDesktopViewModel);
					virtualDesktopApplicationParamentersViewModel.UpdateApplicationParamHeader(this.Application, virtualDesktopApplicationParametersViewModelsCount);
					this.virtualDesktopViewModel.VirtualDesktopApplicationParametersViewModels.Add(virtualDesktopApplicationParamentersViewModel);
				}
				while (virtualDesktopApplicationParametersViewModelsCount < this.NumberofUserProfiles);
			}
			else if (this.NumberofUserProfiles < virtualDesktopApplicationParametersViewModelsCount && virtualDesktopApplicationParametersViewModelsCount > 0)
			{
				// Shrink branch: items are removed from the end and the count is re-read after
				// each removal. For example, with 4 existing and 2 profiles, items 4 and 3 are
				// removed; the extra greater-than-zero check stops the loop on an empty list.
				do
				{
					this.virtualDesktopViewModel.VirtualDesktopApplicationParametersViewModels.RemoveAt(virtualDesktopApplicationParametersViewModelsCount - 1);
					virtualDesktopApplicationParametersViewModelsCount = this.virtualDesktopViewModel.VirtualDesktopApplicationParametersViewModels.Count;
				} 
				while (virtualDesktopApplicationParametersViewModelsCount > this.NumberofUserProfiles && virtualDesktopApplicationParametersViewModelsCount > 0);
			}
			else if (virtualDesktopApplicationParametersViewModelsCount > 0)
			{
				// When the counts already match, only the last item's header is refreshed, so a
				// call with an unchanged count still relabels it with the current Application.
				VirtualDesktopApplicationParamentersViewModel virtualDesktopApplicationParamentersViewModel = this.virtualDesktopViewModel.VirtualDesktopApplicationParametersViewModels[(virtualDesktopApplicationParametersViewModelsCount) - 1];
				virtualDesktopApplicationParamentersViewModel.UpdateApplicationParamHeader(this.Application, virtualDesktopApplicationParametersViewModelsCount);
			}
		}

		/// <summary>
		/// Set Default Values.
		/// </summary>
		private void SetDefaultValues()
		{
			// Each missing key gets the same value its getter falls back to ("1", "0" or the first
			// list entry), so reads don't change, but the dictionary now holds explicit entries.
			if (!this.applicationSpecificRequirements.ContainsKey("NumberofUserProfiles"))
			{
				this.applicationSpecificRequirements["NumberofUserProfiles"] = System.Convert.ToString(1);
			}

			if (!this.applicationSpecificRequirements.ContainsKey("SnapReserve"))
			{
				this.applicationSpecificRequirements["SnapReserve"] = System.Convert.ToString(0);
			}

			if (!this.applicationSpecificRequirements.ContainsKey("Application"))
			{
				this.applicationSpecificRequirements["Application"] = this.Applications[0];
			}

			if (!this.applicationSpecificRequirements.ContainsKey("Protocol"))
			{
				this.applicationSpecificRequirements["Protocol"] = this.Protocols[0];
			}
		}
	}
}
