using System.Linq;

using GaldaLor.Synergy.CommonMath;

using GaldaLor.Synergy.Core.ModelSupport;

using GaldaLor.Synergy.Data;
using static GaldaLor.Synergy.Data.DM;

using GaldaLor.Synergy.Model.Building;
using GaldaLor.Synergy.Model.Things;

using GaldaLor.Synergy.QuickPlatformSelector.Model;
using GaldaLor.Synergy.QuickPlatformSelector.ViewModel;

namespace GaldaLor.Synergy.QuickPlatformSelector
{
	/// <summary> Class to encapsulate the work of putting the QPS wizard
	///   results into a storage system.  I refactored the code that put
	///   the contents of a Scenario into a Storage System into this class,
	///   where it can be oart of a command in the modified
	///   Quick Platform Selector.
	///   <para>
	///     It was refactored from its original form, which was a member function
	///     of QuickPlatformSeletor.
	///   </para>
	/// </summary>
	public class SaveQpsToStorageSystem
	{
		readonly IGatheredEverything gatherer;
		readonly QuickPlatformSelectorPlugin plugin;
		readonly ScenarioModel scenario;
		FuzzyDriveShelfAndSystemSelectionForNewSystems.ResolvedModelInformation resolvedModelInformation;
		AggregateBuilder aggrBuilder;
		StorageSystem storageSystem;
		
		/// <summary> Construct an instance.
		/// </summary>
		/// <param name="plugin"></param>
		/// <param name="gatherer"></param>
		public SaveQpsToStorageSystem (
			QuickPlatformSelectorPlugin plugin,
			IGatheredEverything gatherer)
		{
			this.plugin			= plugin;
			this.gatherer		= gatherer;

			this.scenario		= plugin.ScenarioModel;
		}
		/// <summary> True if the wizard outputs are such that we can actually
		///   perform a save.
		/// </summary>
		public bool CanSaveResults
		{
			get
			{
				return gatherer.Inputs.SelectedModel != null;
			}
		}
		/// <summary>  Self-executing method to save the QPS wizard as
		///   as storage system in the current Scenario.  It assumes
		///   that the scenario is gathered and the results are valid.
		///   Surround with error handling when you call it.
		/// </summary>
		public void SaveResults ()
		{
			if (!CanSaveResults)
			{ return; }
			// Shelves and drives must exist before stacks and cards are built from them.
			StorageSystem storageSystem = CreateStorageSystemWithShelvesAndDrives ();

			new StackBuilder(storageSystem).BuildStacks ();
			new AddsCardsToSatisfyStackPortRequirements (storageSystem,
				gatherer.Inputs.SystemBuildOptionSelections.MultiPathHighAvailability).BuildCards ();

			// Aggregates have to be created after the stacks.  This
			// is because the stacks expect drives (including spare drives)
			// to be created in a certain order.  Adding Aggregates
			// changes the order in which the drives are listed in
			// the StorageSystem

			AddAggregates (storageSystem);
			AddLicenses (storageSystem);

			// In testing, I found that the controller names that came out of here
			// were oddly blank.  Not sure why, but we name the controllers here if
			// they haven't been named earlier
			storageSystem.Controllers.ToList().ForEach(c => { if (c.Name == null || c.Name.Length == 0) { c.Name = GaldaLor.Synergy.Model.Building.DetermineNewControllerName.DetermineControllerName(scenario); } });

			this.storageSystem = storageSystem;
			// The scenario receives the system only after all parts are built; an exception
			// earlier leaves the scenario without it.
			scenario.Add(this.storageSystem);
		}
		/// <summary> Helper to create a storage system containing the shelves,
		///   drives, controllers and licenses requested in the last execution
		///   of the QPS wizard, but WITHOUT creating cards, stacks, aggregates
		///   or volumes.
		/// </summary>
		/// <returns></returns>
		private StorageSystem CreateStorageSystemWithShelvesAndDrives ()
		{
			UserInputsAndSelectionsWeNeedToSave inputs = gatherer.Inputs;
			ResultsWeNeedToPresent results = gatherer.Results;

			resolvedModelInformation = DetermineResolvedModelInformationFromInputs (inputs);

			string platformName = inputs.SelectedModel.ModelNumber;
			string platformOSName = inputs.SelectedModel.OntapVersion;
			// The platform row is looked up by model number and then by OS version; both must
			// exist in the data manager.
			BoundPlatformOSRow platformOS = LazyDataManagerLoader.DataManager.PlatformModel[platformName].VersionedSelves[platformOSName];

			var storageSystemBuilder = new StorageSystemBuilder ().CreateSystem (scenario, platformOS);

			if (inputs.SystemBuildOptionSelections.LocalSyncMirror)
			{
				// No license is currently used on the physical storage system to indicate syncmirror_local
				// as is the case for SnapMirror.
				storageSystemBuilder.WithLicense ("local_syncmirror", "XXXXXXX");
			}

			if (resolvedModelInformation.InternalDrive != null)
			{
				storageSystemBuilder
					.WithEmbeddedShelf ()
					.Containing (resolvedModelInformation.InternalDrive);
			}

			// All external shelves are added as one group here, and stacks are split later by
			// StackBuilder.
			int shelfCount = results.Consumption.ConsumedShelvesAndPorts.ExternalShelfCount;
			// For now, avoid making extra stacks for external shelves,
			//   just to keep things simple.  We will just make one stack and
			//   let the stackmanager handle splitting them into the correct
			//   number of stacks.

			if (shelfCount > 0)
			{
				storageSystemBuilder
					.WithExternalShelves(resolvedModelInformation.ExternalShelf, shelfCount)
					.Containing (resolvedModelInformation.ExternalDrive);
			}

			if (!inputs.SystemBuildOptionSelections.WholeDiskShelf)
			{
				// With local SyncMirror the surplus drives are removed evenly from two pools,
				// otherwise from one.
				int poolCount = inputs.SystemBuildOptionSelections.LocalSyncMirror ? 2 : 1;
				// Surplus is the number of drives the shelves hold minus the number consumed, e.g.
				// 72 slots with 60 consumed over 2 pools removes 6 per pool; integer division
				// drops any odd leftover drive.
				int drivesPerPool = (storageSystemBuilder.StorageSystem.AllDrives.Count () -
					results.Consumption.ConsumedDisks.TotalCount) / poolCount;
				for (int pool = 0; pool < poolCount; pool++)
				{
					RemoveDrivesForThisPool (storageSystemBuilder, pool, drivesPerPool);
				}
			}
			return storageSystemBuilder.StorageSystem;
		}

		private void RemoveDrivesForThisPool (StorageSystemBuilder sysref, int pool, int drivesToRemove)
		{
			GaldaLor.Synergy.Model.Things.Shelf shelf = null;
			int stackNumber;

			if (resolvedModelInformation.InternalDrive != null)
			{
				// get last embedded shelf with drives in this pool
				shelf = sysref.StorageSystem.Shelves.Where(sh => sh.IsEmbedded && sh.Drives.Where(drive => drive.Pool == pool).Count() > 0).Last();
			}
			// When external shelves exist they take precedence, so drives are trimmed from the
			// last external shelf rather than the embedded one.
			if (gatherer.Results.Consumption.ConsumedShelvesAndPorts.ExternalShelfCount > 0)
			{
				// get the last external shelf with drives in this pool
				shelf = sysref.StorageSystem.Shelves.Where(sh => (!sh.IsEmbedded) && sh.Drives.Where(drive => drive.Pool == pool).Count() > 0).Last();
			}

			// All removed drives come from a single shelf, so drivesToRemove must not exceed the
			// drives that shelf holds in this pool.
			for (stackNumber = 0; stackNumber < drivesToRemove; stackNumber++)
			{
				shelf.Drives.Where (drive => drive.Pool == pool).Last ().Delete ();
			}
		}
		/// <summary> Returns the single ResolvedModelInformation thet gives rise to the given inputs.
		/// </summary>
		/// <param name="inputs"></param>
		/// <returns></returns>
		private FuzzyDriveShelfAndSystemSelectionForNewSystems.ResolvedModelInformation DetermineResolvedModelInformationFromInputs (UserInputsAndSelectionsWeNeedToSave inputs)
		{
			FuzzyShelf fuzzyShelf = inputs.DiskShelfAndOperatingSystemSelections.SelectedShelf;
			
			// Single throws unless exactly one resolved entry matches the selected model number.
			return FuzzyDriveShelfAndSystemSelectionForNewSystems.ResolveModelInformation (
				inputs.DiskShelfAndOperatingSystemSelections.SelectedDrive,
				fuzzyShelf,
				inputs.SelectedModel.OntapVersion).Single (
					info => info.BoundPlatform.PlatformModel == inputs.SelectedModel.ModelNumber);
		}
		/// <summary> Method to add aggregates according to the wizard
		///   result and storage system in this instance.
		/// </summary>
		private void AddAggregates (StorageSystem storageSystem)
		{
			aggrBuilder = new AggregateBuilder (storageSystem);
			var controllerList = storageSystem.Controllers.ToList ();
			CommonMath.BuildSpec.StorageSystemAggregateCreationInformation creationInformation =	gatherer.Results.CreationInformation;

			for (int i = 0; i < controllerList.Count; i++)
			{
				var controller = controllerList[i];
				// Creation information is matched to controllers by position, so both lists must
				// be in the same order and the creation list at least as long.
				var ctrlr_info = creationInformation.ControllerAggregateCreationInformation[i];
				CreateAggregatesForController (controller, ctrlr_info);
				// Spares are assigned after the aggregates so that they are taken from drives the
				// aggregates did not use.
				AllocatePolicySparesForController (controller, ctrlr_info);
			}
		}
		/// <summary> Helper to create aggregates for one controller from the controllerInfo.
		/// </summary>
		/// <param name="controller"></param>
		/// <param name="controllerInfo"></param>
		private void CreateAggregatesForController (Controller controller, CommonMath.BuildSpec.ControllerAggregateCreationInformation controllerInfo)
		{
			foreach (var aggrInfo in controllerInfo.Aggregates)
			{
				CreateAggregate (controller, aggrInfo);
			}
		}
		/// <summary> Helper to create one aggregate from aggrInfo for the given controller.
		/// </summary>
		/// <param name="controller"></param>
		/// <param name="aggrInfo"></param>
		private void CreateAggregate (Controller controller, CommonMath.BuildSpec.SingleAggregateCreationInformation aggrInfo)
		{
			// Each aggregate is planned from the first drive group the builder returns for the
			// controller at the time of the call.
			var driveGroup = aggrBuilder.GetDriveGroupsForController (controller).First ();
			var plan = aggrBuilder.BuildNewAggregatePlan (driveGroup,
				aggrInfo.RaidType,
				aggrInfo.RaidSize,
				aggrInfo.DriveCountSummary.TotalCount,
				aggrInfo.AggrType,
				0,	// policySpares
				aggrInfo.IsMirrored ? 2 : 1);

			var aggregate = plan.CreatePlannedAggregateAndPolicySpares (
				controller.GetNextUncontestedAggregateName ("auto_aggr"));

			if (aggrInfo.IsDedicatedRoot)
			{
				aggregate.IsDedicatedRoot = true;
			}
		}
		/// <summary> Helper function to assign policy spares once we know how to
		///   create aggregates.
		/// </summary>
		/// <param name="controller"></param>
		/// <param name="controllerInfo"></param>
		private void AllocatePolicySparesForController (Controller controller, CommonMath.BuildSpec.ControllerAggregateCreationInformation controllerInfo)
		{
			var driveLookup = aggrBuilder.GetDriveGroupsForController (controller).First ().ToLookup (d => d.Pool);
			// Spares are split evenly by pool, e.g. 4 spares over 2 pools give 2 per pool, and any
			// remainder is dropped.
			int perPool = controllerInfo.Spares / driveLookup.Count;
			foreach (var drives in driveLookup)
			{
				foreach (var drive in drives.Take (perPool))
				{
					drive.OwningController	 = controller;
					drive.Role				 = "policyspare";
				}
			}
		}
		/// <summary> Write the licenses selected by route of the dialog to the
		///   StorageSystem. First I construct the licenses that were checked.
		///   Second I remove the ones that the user did NOT check.
		/// </summary>
		/// <param name="storageSystem"></param>
		private void AddLicenses (StorageSystem storageSystem)
		{
			foreach (var controller in storageSystem.Controllers)
			{
				foreach (var selection in gatherer.Inputs.LicenseOptionSelections)
				{
					UpdateOneLicense (controller.Licenses, selection);
				}
			}
		}

		private static void UpdateOneLicense (OptionDictionary licenses, LicenseOptionSelection selection)
		{
			string licenseIdentifier = selection.LicenseOption.LicenseIdentifier;

			if (selection.IsChecked)
			{
				// Add is used without a prior check, so behavior for an identifier already present
				// depends on OptionDictionary.Add.
				licenses.Add (licenseIdentifier, "XXXXXXX");
			}
			else
			{
				// Unchecked options are removed only if present, so a license never added is not
				// an error.
				if (licenses.ContainsKey (licenseIdentifier))
				{
					licenses.Remove (licenseIdentifier);
				}
			}
		}
	}
}
