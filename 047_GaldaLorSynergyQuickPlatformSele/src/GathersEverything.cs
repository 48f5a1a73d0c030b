/*
 * Collects the user's inputs and the computed results from seven separately assigned provider
 * objects. It exposes them as two snapshots, Inputs and Results, and builds a new one on every
 * read. Each provider setter stores the provider, subscribes to its PropertyChanged event and
 * raises a change notification straight away, so listeners re-read the snapshots whenever any
 * provider changes. Input-side changes are announced under "Inputs" and result-side changes under
 * "Outputs". Providers may be assigned in any order; until one is assigned, the snapshot fields it
 * feeds stay null or default.
 */
using System;
using System.ComponentModel;
using GaldaLor.Synergy.QuickPlatformSelector.Model;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.CommonMath.BuildSpec;
using GaldaLor.Synergy.CommonMath.Units;
using GaldaLor.Synergy.QuickPlatformSelector.Util;

namespace GaldaLor.Synergy.QuickPlatformSelector.ViewModel
{
	public class GathersEverything : PropertyNotifier, IGatheredEverything, INotifyPropertyChanged
	{
		private IExposeTheBasicCapacityRequirement basicCapacityProvider;
		private IExposeTheCapacityRequirementOptions capacityOptionsProvider;
		private IExposeTheDiskShelfAndOperatingSystemSelections diskEtcProvider;
		private IExposeTheHardwareBuildOptions buildOptionsProvider;
		private IExposeTheStoragePoolRequirement storagePoolRequirementProvider;
		private IExposeTheSelectedModelAndHeadRoomInformation modelAndHeadRoomProvider;
		private IExposeSelectedLicenses selectedLicenseProvider;

		/// <summary>
		/// A new object on each get, filled with the providers' current values; a missing provider
		/// leaves only the fields it feeds null.
		/// </summary>
		public UserInputsAndSelectionsWeNeedToSave Inputs
		{
			get
			{
				return new UserInputsAndSelectionsWeNeedToSave
				{
					DiskShelfAndOperatingSystemSelections = diskEtcProvider == null ? null : diskEtcProvider.Selections,
					LicenseOptionSelections = selectedLicenseProvider == null ? null : selectedLicenseProvider.LicenseOptionSelections,
					SelectedModel = GetFromPlatformIfSafe(p => p.Model),
					StorageRequirementSelections = BuildStorageRequirementSelections(),
					SystemBuildOptionSelections = BuildSystemBuildOptionSelections()
				};
			}
		}

		/// <summary>
		/// Returns null until a build-options provider is assigned; otherwise copies the four flags
		/// into a new SystemBuildOptions.
		/// </summary>
		private SystemBuildOptions BuildSystemBuildOptionSelections()
		{
			if (buildOptionsProvider == null)
			{
				return null;
			}
			return new SystemBuildOptions
			{
				WholeDiskShelf = buildOptionsProvider.BuildOptions.WholeDiskShelf,
				LocalSyncMirror = buildOptionsProvider.BuildOptions.LocalSyncMirror,
				MultiPathHighAvailability = buildOptionsProvider.BuildOptions.MultiPathHighAvailability,
				DedicatedRootAggregate = buildOptionsProvider.BuildOptions.DedicatedRootAggregate
			};
		}

		/// <summary>
		/// Needs both the basic capacity and capacity options providers, otherwise returns null.
		/// Percentages become Proportion values by dividing by 100. SANPercent is cast to decimal
		/// first so the division is decimal, e.g. 30 gives 0.30.
		/// </summary>
		private StorageRequirementSelections BuildStorageRequirementSelections()
		{
			if (basicCapacityProvider == null || capacityOptionsProvider == null)
			{
				return null;
			}
			return new StorageRequirementSelections
			{
				TotalDataSize = basicCapacityProvider.RequestedCapacity,
				UserPreferredUnits = basicCapacityProvider.RequestedCapacityUnits,
				FractionalReserve = (Proportion)(capacityOptionsProvider.FractionalReservePercent/100),
				SANProportion = (Proportion)((decimal)basicCapacityProvider.SANPercent/100),
				SnapReserve=(Proportion)(capacityOptionsProvider.SnapshotReservePercent/100),
				DeduplicationSavingsPercent = (Proportion)(capacityOptionsProvider.DeduplicationSavingsPercent/100),
			};
		}

		/// <summary>
		/// Platform fields come from the selected platform and pool sizes from the storage pool
		/// requirement provider, and each falls back on its own when its source is absent.
		/// </summary>
		public ResultsWeNeedToPresent Results
		{
			get
			{
				return new ResultsWeNeedToPresent
				{
					Consumption = GetFromPlatformIfSafe(p => p.Consumption),
					DriveSummaryInformation = GetFromPlatformIfSafe(p => p.DriveSummaryInformation),
					HeadRoom = GetFromPlatformIfSafe(p => p.HeadRoom),
					NASPoolRequirement = GetFromRequirementIfSafe(p => p.NASPoolRequirement),
					SANPoolRequirement = GetFromRequirementIfSafe(p => p.SANPoolRequirement),
					StoragePoolRequirement = GetFromRequirementIfSafe(p => p.StoragePoolRequirement),
					CreationInformation = GetFromPlatformIfSafe(p => p.CreationInformation)
				};
			}
		}

		/// <summary>
		/// Gives null when no storage pool requirement provider is assigned, so the NAS, SAN and
		/// total pool requirements are null together.
		/// </summary>
		private TiB GetFromRequirementIfSafe(Func<IExposeTheStoragePoolRequirement, TiB> getter)
		{
			if (storagePoolRequirementProvider == null)
			{
				return null;
			}
			return getter(storagePoolRequirementProvider);
		}

		/// <summary>
		/// Guards both the provider and its Platform; if either is null the result is default(T),
		/// which is null for reference types and zero or false for value types.
		/// </summary>
		private T GetFromPlatformIfSafe<T>(Func<ModelAndHeadRoomInformation, T> getter)
		{
			if (modelAndHeadRoomProvider == null)
			{
				return default(T);
			}
			if (modelAndHeadRoomProvider.Platform == null)
			{
				return default(T);
			}
			return getter(modelAndHeadRoomProvider.Platform);
		}

		/// <summary>
		/// Both handlers ignore which property changed and forward the event as a whole-snapshot
		/// change.
		/// </summary>
		private void CaughtChangeOfInputs(object sender, PropertyChangedEventArgs e)
		{
			FireInputChange();
		}

		private void CaughtChangeOfOutputs(object sender, PropertyChangedEventArgs e)
		{
			FireOutputChange();
		}

		private void FireInputChange()
		{
			FirePropertyChangedEvent("Inputs");
		}

		private void FireOutputChange()
		{
			// ResultsSummaryViewModel switches on this exact string, so renaming it stops its
			// result refresh.
			FirePropertyChangedEvent("Outputs");
		}

		public IExposeTheBasicCapacityRequirement BasicCapacityProvider
		{
			get
			{
				return basicCapacityProvider;
			}
			// Changes from this provider raise both Inputs and Outputs. value must not be null,
			// because its PropertyChanged is subscribed at once.
			set
			{
				basicCapacityProvider = value;
				value.PropertyChanged += CaughtChangeOfInputs;
				value.PropertyChanged += CaughtChangeOfOutputs;
				FireInputChange();
				FireOutputChange();
			}
		}

		public IExposeTheCapacityRequirementOptions CapacityOptionsProvider
		{
			get
			{
				return capacityOptionsProvider;
			}
			// Only Inputs reads these options, so only an Inputs change is raised; the same holds
			// for the disk, build-option and license providers.
			set
			{
				capacityOptionsProvider = value;
				value.PropertyChanged += CaughtChangeOfInputs;
				FireInputChange();
			}
		}

		public IExposeTheDiskShelfAndOperatingSystemSelections DiskEtcProvider
		{
			get
			{
				return diskEtcProvider;
			}
			set
			{
				diskEtcProvider = value;
				value.PropertyChanged += CaughtChangeOfInputs;
				FireInputChange();
			}
		}

		public IExposeTheHardwareBuildOptions BuildOptionsProvider
		{
			get
			{
				return buildOptionsProvider;
			}
			set
			{
				buildOptionsProvider = value;
				value.PropertyChanged += CaughtChangeOfInputs;
				FireInputChange();
			}
		}

		public IExposeTheStoragePoolRequirement StoragePoolRequirementProvider
		{
			get
			{
				return storagePoolRequirementProvider;
			}
			// The pool requirement feeds only Results, so only Outputs is raised.
			set
			{
				storagePoolRequirementProvider = value;
				value.PropertyChanged += CaughtChangeOfOutputs;
				FireOutputChange();
			}
		}

		public IExposeTheSelectedModelAndHeadRoomInformation ModelAndHeadRoomProvider
		{
			get
			{
				return modelAndHeadRoomProvider;
			}
			// Feeds SelectedModel in Inputs and the platform fields of Results, so both
			// notifications are raised.
			set
			{
				modelAndHeadRoomProvider = value;
				value.PropertyChanged += CaughtChangeOfInputs;
				value.PropertyChanged += CaughtChangeOfOutputs;
				FireInputChange();
				FireOutputChange();
			}
		}

		public IExposeSelectedLicenses SelectedLicenseProvider
		{
			get
			{
				return selectedLicenseProvider;
			}
			set
			{
				selectedLicenseProvider = value;
				selectedLicenseProvider.PropertyChanged += CaughtChangeOfInputs;
				FireInputChange();
			}
		}
	}
}
