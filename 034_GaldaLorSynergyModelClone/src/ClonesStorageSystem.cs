/*
 * Copies a storage system and clones everything under it: its controllers, stacks, shelves and
 * every drive, all into one CloneContext. The copy is assigned to a ScenarioModel chosen at
 * construction.
 */
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Clone
{
	public class ClonesStorageSystem : Clones
	{
		/// <summary>
		/// The scenario model the copy belongs to. It is the caller's model if one is given, else
		/// the source's own Model.
		/// </summary>
		private ScenarioModel model;

		public ClonesStorageSystem(StorageSystem source, CloneContext context = null, ScenarioModel clonesScenarioModel = null) : base(source, context)
		{
			model = clonesScenarioModel != null ? clonesScenarioModel : (ScenarioModel)source.Model;
		}

		private StorageSystem Source
		{
			get { return (StorageSystem)CloneSource; }
		}

		private StorageSystem Destination
		{
			get { return (StorageSystem)CloneDestination; }
		}

		/// <summary>
		/// There is nothing to relink here; the copy's only outward reference, Model, is set
		/// directly during GetResult.
		/// </summary>
		internal override void Wire()
		{
		}

		public StorageSystem GetResult()
		{
			CloneDestination = CopyOneStorageSystem(Source);
			Destination.Model = model;
			foreach (var controller in Source.Controllers)
			{
				controller.Clone (CloneContext);
			}
			foreach (var stack in Source.Stacks)
			{
				stack.Clone (CloneContext);
			}
			foreach (var shelf in Source.Shelves)
			{
				shelf.Clone (CloneContext);
			}
			// AllDrives is walked last, after controllers, stacks and shelves have cloned the
			// drives they reach.
			foreach (PhysicalDrive drive in Source.AllDrives)
			{
				drive.Clone (CloneContext);
			}
			return Destination;
		}

		private StorageSystem CopyOneStorageSystem(StorageSystem sourceStorageSystem)
		{
			var newStorageSystem = new StorageSystem {
				Model = model,
				DM_OSId = sourceStorageSystem.DM_OSId,
				DM_PlatformModelId = sourceStorageSystem.DM_PlatformModelId,
				ImportedModel = sourceStorageSystem.ImportedModel,
				ImportedOperatingSystemVersion = sourceStorageSystem.ImportedOperatingSystemVersion,
				BoundPlatformIfKnown = sourceStorageSystem.BoundPlatformIfKnown,
				IsImported = sourceStorageSystem.IsImported,
				};
			return newStorageSystem;
		}
	}
}
