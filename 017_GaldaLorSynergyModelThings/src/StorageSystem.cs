/*
 * Models one storage system in a scenario. It keeps the details of its bound platform, exposes
 * lazily built collections of the controllers, drives, shelves and other parts that point back to
 * it, resolves policies that are shared or specific to this system, and writes or reads its state
 * as JSON. The collection properties read Lazy fields that are only assigned in DeclareIndexes, so
 * the registry must call that before any collection is used. Setting BoundPlatformIfKnown is the
 * single path that fills or resets every platform-derived field together.
 */
namespace GaldaLor.Synergy.Model.Things
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Runtime.Serialization;
	using GaldaLor.Synergy.Core.Aspects;
	using GaldaLor.Synergy.Core.ModelSupport;
	using GaldaLor.Synergy.CommonMath;
	using GaldaLor.Synergy.Core.ModelSupport.Json;
	using GaldaLor.Synergy.Data;
	using static GaldaLor.Synergy.Data.DM;
	using Json.Helpers;

	[AutoNotifyPropertyChanged]
	[NeedsUndoSupportForOptionDictionaries]
	[Serializable]
	public class StorageSystem : BelongsToScenario, IWantToRegisterIndexes
	{
		#region Fields

		/// <summary>
		/// Each Lazy field below is assigned only by DeclareIndexes and is excluded from binary
		/// serialization, so it is null on a new or deserialized instance until indexes are
		/// declared again.
		/// </summary>
		[NonSerialized]
		Lazy<INotifiableCollection<Controller>> controllers;

		[NonSerialized]
		Lazy<INotifiableCollection<Drive>> allDrives;

		[NonSerialized]
		Lazy<INotifiableCollection<Drive>> allSpareDrives;

		[NonSerialized]
		Lazy<INotifiableCollection<Drive>> unassignedDrives;

		[NonSerialized]
		Lazy<INotifiableCollection<Shelf>> shelves;

		[NonSerialized]
		Lazy<INotifiableCollection<ContainsDrives>> driveContainers;

		[NonSerialized]
		Lazy<INotifiableCollection<Shelf>> unstackedShelves;

		[NonSerialized]
		Lazy<INotifiableCollection<Stack>> stacks;

		[NonSerialized]
		Lazy<INotifiableCollection<Policy>> policies;

		[NonSerialized]
		Lazy<INotifiableCollection<Switch>> switches;

		[NonSerialized]
		Lazy<INotifiableCollection<ThirdPartyDriveSet>> thirdPartyDriveSets;

		[NonSerialized]
		Lazy<INotifiableCollection<Bridge>> bridges;

		/// <summary>
		/// Holds the platform row itself; the scalar fields below are copies of its values so that
		/// they survive serialization while this field does not.
		/// </summary>
		[NonSerialized]
		BoundPlatformOSRow boundPlatformIfKnown;

		Cluster cluster;

		/// <summary>
		/// Both ids are -1 while no platform is bound, as set by SetBoundPlatformDetailDefaults.
		/// </summary>
		[AutoJson.FieldName("_x_epic_platform_id")]
		int platformModelId;

		[AutoJson.FieldName("_x_epic_release_id")]
		int releaseId;

		[AutoJson.FieldName("system_model")]
		string importedModel;

		[AutoJson.FieldName("system_os_version")]
		string importedOperatingSystemVersion;
		#endregion

		#region Publics

		/// <summary>
		/// Starts with an empty name, no platform (ids -1, empty model and version strings, all
		/// flags false) and an empty option dictionary.
		/// </summary>
		public StorageSystem()
		{
			Name = string.Empty;
			SetBoundPlatformDetailDefaults();
			IsImported = false;
			Options = new OptionDictionary();
		}

		/// <summary>
		/// This is called during deserialization if, for some reason, Options is null.
		/// </summary>
		[OnDeserialized]
		void CreateEmptyOptionsIfSomehowMissing(System.Runtime.Serialization.StreamingContext context)
		{
			// The constructor does not run during deserialization, so this is the only place a
			// missing dictionary gets recreated.
			if (Options == null)
			{
				Options = new OptionDictionary();
			}
		}

		[AutoJson.FieldName("system_name")]
		public string Name { get; set; }

		public Cluster Cluster
		{
			get { return cluster; }
			set { cluster = value; }
		}

		/// <summary>
		/// True for any count above one, so a system with three controllers also reports true.
		/// </summary>
		public bool HasTwoControllers
		{
			get { return Controllers.Count > 1; }
		}

		public int DM_PlatformModelId
		{
			get { return platformModelId; }
			set { platformModelId = value; }
		}

		[AutoJson.Ignore]
		public int DM_OSId
		{
			get { return releaseId; }
			set { releaseId = value; }
		}

		[AutoJson.Ignore]
		public string ImportedModel
		{
			get { return importedModel; }
			set { importedModel = value; }
		}

		[AutoJson.Ignore]
		public bool IsImported { get; set; }

		[AutoJson.FieldName(@"system_is_clustered")]
		public bool IsCMode { get; private set; }

		[AutoJson.Ignore]
		public CFModeType CFMode { get; set; }

		[AutoJson.Ignore]
		[Obsolete("This is done with Controller.Options, isn't it?")]
		public OptionDictionary Options { get; set; }

		[AutoJson.Ignore]
		public bool HasIOExpansionModule { get; set; }

		[AutoJson.Ignore]
		public string ImportedOperatingSystemVersion
		{
			get { return importedOperatingSystemVersion; }
			set { importedOperatingSystemVersion = value; }
		}

		[AutoJson.Ignore]
		public GaldaLor.Synergy.Data.DM.BoundPlatformOSRow BoundPlatformIfKnown
		{
			get { return boundPlatformIfKnown; }
			// A null value resets every platform-derived field to its default, and any other value
			// overwrites them from the row.
			set
			{
				// Captured before the helpers overwrite the backing field, so the change event can
				// report the previous row.
				var originalValue = boundPlatformIfKnown;
				if (value == null)
				{
					SetBoundPlatformDetailDefaults();
				}
				else
				{
					CopyBoundPlatformDetails(value);
				}
				// The static Equals also handles nulls, so clearing an already empty binding
				// raises no event.
				if (!Equals(originalValue, value)) OnExtendedPropertyChanged("BoundPlatformIfKnown", originalValue);
			}
		}
		#endregion

		#region Methods

		/// <summary>
		/// Keeps the unbound state consistent: the ids, strings, row and every flag derived from a
		/// row are reset together.
		/// </summary>
		private void SetBoundPlatformDetailDefaults()
		{
			releaseId = -1;
			platformModelId = -1;
			importedModel = string.Empty;
			IsCMode = false;
			importedOperatingSystemVersion = string.Empty;
			boundPlatformIfKnown = null;
			IsStrechMetroCluster = false;
			IsFabricMetroCluster = false;
			HasIOExpansionModule = false;
		}

		/// <summary>
		/// Derives the flags from row text with exact, case-sensitive matches: IsCMode needs the
		/// family name "Cluster-Mode", and each metro-cluster or expansion flag needs the value
		/// "yes", so "Yes" or "no" gives false.
		/// </summary>
		private void CopyBoundPlatformDetails(GaldaLor.Synergy.Data.DM.BoundPlatformOSRow value)
		{
			releaseId = value.OSId;
			platformModelId = value.PlatformModelId;
			importedOperatingSystemVersion = value.OperatingSystemReleaseRow.Version;
			importedModel = value.PlatformModelRow.Name;
			boundPlatformIfKnown = value;
			IsCMode = (boundPlatformIfKnown.OperatingSystemReleaseRow.OperatingSystemFamilyRow.Name == "Cluster-Mode");
			IsFabricMetroCluster = boundPlatformIfKnown.PlatformModelRow.IsFabricMetroCluster.Equals("yes");
			IsStrechMetroCluster = boundPlatformIfKnown.PlatformModelRow.IsStretchMetroCluster.Equals("yes");
			HasIOExpansionModule = boundPlatformIfKnown.PlatformModelRow.HasIOExpansionModule.Equals("yes");
		}
		
		[Obsolete("Use StorageSystemBuilder.")]
		public StorageSystem WithControllers()
		{
			// Checked first because the controller count comes from BoundPlatformIfKnown, which
			// has to be set.
			ContractRequiresModelMembership();
			var count = BoundPlatformIfKnown.PlatformModelRow.GetControllerCount();

			foreach (var _ in Enumerable.Range(0, count))
			{
				// Setting StorageSystem is what makes the controller satisfy the Controllers index
				// predicate, so WithOnBoardCard can find it there.
				var controller = new Controller();
				controller.StorageSystem = this;
			}

			return WithOnBoardCard();
		}

		[Obsolete("Use StorageSystemBuilder.")]
		private StorageSystem WithOnBoardCard()
		{
			foreach (var controller in Controllers)
			{
				// Every controller gets one slot-0 card described as "Motherboard", and each port
				// below is tied to it only through its Card property.
				var card = new Card { Controller = controller, Slot = 0, Description = "Motherboard" };
				AddFakePortsToCard(card);
			}

			return this;
		}

		[Obsolete("Use StorageSystemBuilder.")]
		private static void AddFakePortsToCard(Card card)
		{
			PortType portType;
			// Four Ethernet network ports a to d, followed by four Fibre Channel block ports that
			// reuse the same letters.
			new PhysicalNetworkPort { Card = card, PortIdentifier = "a", Type = PortType.Ethernet };
			new PhysicalNetworkPort { Card = card, PortIdentifier = "b", Type = PortType.Ethernet };
			new PhysicalNetworkPort { Card = card, PortIdentifier = "c", Type = PortType.Ethernet };
			new PhysicalNetworkPort { Card = card, PortIdentifier = "d", Type = PortType.Ethernet };

			portType = PortType.FibreChannel;
			new PhysicalBlockPort { Card = card, PortIdentifier = "a", Type = portType };
			new PhysicalBlockPort { Card = card, PortIdentifier = "b", Type = portType };
			new PhysicalBlockPort { Card = card, PortIdentifier = "c", Type = portType };
			new PhysicalBlockPort { Card = card, PortIdentifier = "d", Type = portType };
		}

		/// <summary>
		/// Return the preferred policy out of this and parent scenarios. May not actually exist.
		/// </summary>
		public TPolicy GetEffectivePolicy<TPolicy>()
			where TPolicy : Policy
		{
			// Only policies that are shared (no StorageSystem) or bound to this system survive the
			// filter. Null sorts lowest, so the descending order puts a system-bound policy ahead
			// of a shared one.
			var found = Policies.OfType<TPolicy>()
				.Where(policy => policy.StorageSystem == null || policy.StorageSystem == this)
				.OrderByDescending(policy => policy.StorageSystem)
				.FirstOrDefault();

			// When nothing matches, a new instance is returned that has not been added to any
			// model.
			return found ?? Activator.CreateInstance<TPolicy>();
		}

		/// <summary>
		/// Return the policy specific to this StorageSystem; creating it when missing or
		/// cloning it when it's encumbered by one of our containing scenarios.
		/// </summary>
		public TPolicy GetSystemSpecificPolicy<TPolicy>()
			where TPolicy : Policy
		{
			var existing = GetEffectivePolicy<TPolicy>();

			// A null Model marks the detached instance created by GetEffectivePolicy, so binding
			// it to this system is enough.
			if (existing.Model == null)
			{
				existing.StorageSystem = this;
				return existing;
			}

			// A shared policy is cloned rather than changed, so other systems that use the shared
			// one are not affected.
			if (existing.StorageSystem == null)
			{
				var clone = (TPolicy)existing.Clone();
				clone.Model = Model;
				clone.StorageSystem = this;
				return clone;
			}

			return existing;
		}

		/// <summary>
		/// This method was moved to an extension method called
		/// ExtendsModelObjectsToProvideCapacitySummaries.SummarizeDriveCounts
		/// </summary>
		[Obsolete("Use SummarizeDriveCounts extension method on system.AllDrives")]
		public DriveCountSummary SummarizeDriveCounts()
		{
			return AllDrives.SummarizeDriveCounts();
		}
		#endregion

		#region Collections

		[AutoJson.Ignore]
		public INotifiableCollection<Controller> Controllers
		{
			get { return controllers.Value; }
		}

		[AutoJson.Ignore]
		public INotifiableCollection<Drive> AllDrives
		{
			get { return allDrives.Value; }
		}

		[AutoJson.Ignore]
		public INotifiableCollection<Drive> AllSpareDrives
		{
			get { return allSpareDrives.Value; }
		}

		[AutoJson.Ignore]
		public INotifiableCollection<Drive> UnassignedDrives
		{
			get { return unassignedDrives.Value; }
		}

		[AutoJson.Ignore]
		public INotifiableCollection<Shelf> Shelves
		{
			get { return shelves.Value; }
		}

		[AutoJson.Ignore]
		public INotifiableCollection<ContainsDrives> DriveContainers
		{
			get { return driveContainers.Value; }
		}

		[AutoJson.Ignore]
		public INotifiableCollection<Shelf> UnstackedShelves
		{
			get { return unstackedShelves.Value; }
		}

		[AutoJson.Ignore]
		public INotifiableCollection<Stack> Stacks
		{
			get { return stacks.Value; }
		}

		[AutoJson.Ignore]
		INotifiableCollection<Policy> Policies
		{
			get { return policies.Value; }
		}

		[AutoJson.Ignore]
		public INotifiableCollection<Switch> Switches
		{
			get { return switches.Value; }
		}

		[AutoJson.Ignore]
		public INotifiableCollection<ThirdPartyDriveSet> ThirdPartyDriveSets
		{
			get { return thirdPartyDriveSets.Value; }
		}

		[AutoJson.Ignore]
		public INotifiableCollection<Bridge> Bridges
		{
			get { return bridges.Value; }
		}
		#endregion

		#region Indexing

		void IWantToRegisterIndexes.DeclareIndexes(IHandleIndexRegistrations registry)
		{
			// Each predicate decides membership in one collection. For example, a drive that
			// reaches this system only through its container, has no owning controller and has
			// Role "spare" appears in AllDrives, UnassignedDrives and AllSpareDrives.
			controllers = registry.DeclareIndex<Controller>(this, controller => controller.StorageSystem == this);

			unassignedDrives = registry.DeclareIndex<Drive>(this, drive =>
				DriveBelongsToMe(drive) && drive.OwningController == null
			);

			allDrives = registry.DeclareIndex<Drive>(this, DriveBelongsToMe);

			allSpareDrives = registry.DeclareIndex<Drive>(this, drive =>
				DriveBelongsToMe(drive) && drive.Role == "spare"
			);

			shelves = registry.DeclareIndex<Shelf>(this, shelf => shelf.StorageSystem == this);
			driveContainers = registry.DeclareIndex<ContainsDrives>(this, shelf => shelf.StorageSystem == this);
			// Unstacked means owned here, with no stack and not embedded.
			unstackedShelves = registry.DeclareIndex<Shelf>(this, shelf => shelf.StorageSystem == this && shelf.Stack == null && shelf.IsEmbedded == false);
			stacks = registry.DeclareIndex<Stack>(this, stack => stack.StorageSystem == this);
			// Policies and switches also include shared items with no StorageSystem, which is why
			// Clear deletes only the ones bound to this system.
			policies = registry.DeclareIndex<Policy>(this, policy => policy.StorageSystem == null || policy.StorageSystem == this);
			switches = registry.DeclareIndex<Switch>(this, s => s.StorageSystem == null || s.StorageSystem == this);
			thirdPartyDriveSets = registry.DeclareIndex<ThirdPartyDriveSet>(this, ds => ds.StorageSystem == this);
			bridges = registry.DeclareIndex<Bridge>(this, b => b.StorageSystem == this);
		}

		private bool DriveBelongsToMe(Drive drive)
		{
			// Covers drives assigned directly and drives whose container belongs to this system.
			return drive.StorageSystem == this || drive.ContainerStorageSystem == this;
		}
		#endregion

		#region ModelObject Overrides

		public string StorageSystemName
		{
			get { return ExtendsStorageSystem.GetStorageSystemName(this); }
		}

		public void Clear()
		{
			Shelves.DeleteAll();

			// Third-party drive sets are detached instead of deleted. ToList copies the index
			// first because detaching changes the collection being read.
			ThirdPartyDriveSets.ToList().ForEach(ds => ds.StorageSystem = null);

			AllDrives.DeleteAll();
			Stacks.DeleteAll();
			Controllers.DeleteAll();
			Policies.Where(policy => policy.StorageSystem == this).ToList().ForEach(policy => policy.Delete());
			Switches.Where(s => s.StorageSystem == this).ToList().ForEach(s => s.Delete());
			Bridges.DeleteAll();
		}

		/// <summary>
		/// Clear runs before the base deletion, so the owned parts are removed while this system
		/// can still find them through its indexes.
		/// </summary>
		public override void Delete()
		{
			Clear();
			base.Delete();
		}

		public override string ToString()
		{
			if (string.IsNullOrEmpty(Name))
			{
				// Both candidates are computed, but the controller-based name wins whenever one
				// exists, and the first eight characters of the Identifier text are the fallback.
				var second = DetermineNameFromControllerNamesIfPossible();
				var first = Identifier.ToString().Substring(0, 8);
				return second ?? first;
			}

			return Name;
		}

		private string DetermineNameFromControllerNamesIfPossible()
		{
			// Checking the Lazy field first lets ToString work before DeclareIndexes has run, when
			// reading Controllers would fail.
			if (controllers == null || Controllers.Count == 0)
			{
				return null;
			}

			// Names are sorted before joining, so controllers named "n2" and "n1" give "n1/n2"
			// whatever their order in the index.
			var names = from c in Controllers
						select c.ToString()
						into n
						orderby n
						select n;

			return string.Join("/", names);
		}

		public string DetermineStackNameIfPossible(Stack stack)
		{
			// With no stacks declared or present, the stack's own ToString is used instead of
			// asking it to generate a new name.
			if (stacks == null || Stacks.Count == 0)
			{
				return stack.ToString();
			}

			return stack.DetermineNewName();
		}

		#endregion

		#region Persistence

		public override void SaveStateToJsonObject(
			JsonObject json,
			IJsonPopulationSettings settings)
		{
			// A null settings object selects the normal output.
			var generateOutputForBOMUploadUsingV3Schema = (settings != null && settings.TargetOutputMode == OutputMode.V3BillOfMaterials);

			// The V3 bill-of-materials output holds only "_x_bom" and returns before the base
			// state or child arrays are written.
			if (generateOutputForBOMUploadUsingV3Schema == true)
			{
				json["_x_bom"] = StorageSystemJsonHelper.GenerateBillOfMaterials(this, settings);
				return;
			}

			// generate normal output for everything else

			base.SaveStateToJsonObject(json, settings);

			json["_type"] = "hagroup";
			// The Lazy fields are read directly, so indexes must already be declared. Only
			// shelves, controllers and drives are written as child arrays.
			json["shelves"] = shelves.Value.ToList().SaveChildrenToJsonArray(settings);
			json["controllers"] = controllers.Value.ToList().SaveChildrenToJsonArray(settings);
			json["drives"] = allDrives.Value.ToList().SaveChildrenToJsonArray(settings);

			StorageSystemJsonHelper.SavePlatformInformationToJsonObject(this, json);

			json["_x_bom"] = StorageSystemJsonHelper.GenerateBillOfMaterials(this, settings);
		}

		public override void LoadStateFromJsonObject(
			JsonObject json,
			IJsonPopulationSettings settings)
		{
			base.LoadStateFromJsonObject(json, settings);

			// Each factory sets StorageSystem on the new child, which places the loaded objects in
			// this system's indexes. Drives are always rebuilt as PhysicalDrive.
			json.LoadChildrenFrom<Shelf>("shelves", () => new Shelf { StorageSystem = this }, settings);
			json.LoadChildrenFrom<Controller>("controllers", () => new Controller { StorageSystem = this }, settings);
			json.LoadChildrenFrom<PhysicalDrive>("drives", () => new PhysicalDrive { StorageSystem = this }, settings);
		}

		public bool IsFabricMetroCluster { get; set; }

		public bool IsStrechMetroCluster { get; set; }

		[AutoJson.Ignore]
		public Dictionary<string, Dictionary<string, string>> AllOptionDictionaryContent { set; get; }

		#endregion
	}
}
