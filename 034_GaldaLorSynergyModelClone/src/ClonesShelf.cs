/*
 * Copies a shelf's model and imported fields, then clones its cards and drives into the same
 * context. Wire attaches the copy to the resolved storage system and stack.
 */
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Clone
{
	public class ClonesShelf : Clones
	{
		public ClonesShelf(Shelf source, CloneContext context = null) : base(source, context)
		{
		}

		private Shelf Source
		{
			get { return (Shelf)CloneSource; }
		}

		private Shelf Destination
		{
			get { return (Shelf)CloneDestination; }
		}

		internal override void Wire()
		{
			// Both links fall back to the source shelf's own storage system and stack if those
			// were not cloned in this context.
			Destination.StorageSystem = (StorageSystem)CloneContext.ResolveCloneParent(Source.StorageSystem);
			Destination.Stack = (Stack)CloneContext.ResolveCloneParent(Source.Stack);
		}

		public Shelf GetResult()
		{
			CloneDestination = CopyOneShelf(Source);
			foreach (var shelfModule in Source.Cards)
			{
				// Cards go through CloneShelfModule, the context-taking method, so they join this
				// context instead of starting one of their own.
				shelfModule.CloneShelfModule (CloneContext);
			} 
			foreach (var drive in Source.Drives)
			{
				drive.Clone(CloneContext);
			}
			return Destination;

		}

		private Shelf CopyOneShelf(Shelf shelf)
		{
			var newShelf = new Shelf
			{
				Model = shelf.Model,
				ShelfModelIfKnown = shelf.ShelfModelIfKnown,
				DM_ShelfId = shelf.DM_ShelfId,
				ImportedModelIdentifier = shelf.ImportedModelIdentifier,
				ImportedLocation = shelf.ImportedLocation,
				ImportedModuleIdentifier = shelf.ImportedModuleIdentifier,
				ImportedSerialNumber = shelf.ImportedSerialNumber,
				ImportedFirmwareVersion = shelf.ImportedFirmwareVersion,
				DriveSlotCount = shelf.DriveSlotCount,
				ImportedChannel = shelf.ImportedChannel,
				IsEmbedded = shelf.IsEmbedded
				};
			return newShelf;
		}
	}
}
