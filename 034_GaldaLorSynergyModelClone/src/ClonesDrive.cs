/*
 * Copies one physical drive's identity and imported fields, clones no children, and in Wire
 * relinks the copy to its shelf, RAID group, owning controller and storage system.
 */
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Clone
{
	public class ClonesDrive : Clones
	{
		public ClonesDrive(PhysicalDrive source, CloneContext context = null) : base(source, context)
		{
		}

		private PhysicalDrive Source
		{
			get { return (PhysicalDrive)CloneSource; }
		}

		private PhysicalDrive Destination
		{
			get { return (PhysicalDrive)CloneDestination; }
		}

		public PhysicalDrive GetResult()
		{
			// A drive copy has no links after this call; all four parents are set later in Wire.
			CloneDestination = CopyOneDrive(Source);
			return Destination;
		}

		internal override void Wire()
		{
			// Each parent is resolved on its own. For example, if only the shelf was cloned in
			// this context, the new drive gets the cloned shelf but keeps the original RaidGroup,
			// OwningController and StorageSystem.
			Destination.Shelf = (Shelf)CloneContext.ResolveCloneParent(Source.Shelf);
			Destination.RaidGroup = (RaidGroup)CloneContext.ResolveCloneParent(Source.RaidGroup);
			Destination.OwningController = (Controller)CloneContext.ResolveCloneParent(Source.OwningController);
			Destination.StorageSystem = (StorageSystem)CloneContext.ResolveCloneParent(Source.StorageSystem);
			
		}

		private PhysicalDrive CopyOneDrive(PhysicalDrive drive)
		{
			// A drive with a known physical model is rebuilt from that model; otherwise it is
			// rebuilt from its capacity summary. Model is copied in both cases.
			if (drive.PhysicalModelIfKnown != null)
			{
				// The known model is passed to the constructor and is also set again in the
				// initializer.
				var newDrive = new PhysicalDrive(drive.PhysicalModelIfKnown)
				{
					Model = drive.Model ,
					PhysicalModelIfKnown = drive.PhysicalModelIfKnown,
					Role = drive.Role,
					ShelfSlot = drive.ShelfSlot,
					DM_DriveId = drive.DM_DriveId,
					ImportedSerialNumber = drive.ImportedSerialNumber,
					ImportedModelIdentifier = drive.ImportedModelIdentifier,
					ImportedDevice = drive.ImportedDevice,
					ShelfBay = drive.ShelfBay,
					ImportedShelfNumber = drive.ImportedShelfNumber,
					ImportedRightSizedCapacity_KiB = drive.ImportedRightSizedCapacity_KiB,
					ImportedPhysicalCapacity_KiB = drive.ImportedPhysicalCapacity_KiB,
					ImportedVendor = drive.ImportedVendor,
					ImportedDriveSpeed = drive.ImportedDriveSpeed
				};

				return newDrive;
			}

			// This initializer does not set PhysicalModelIfKnown; every other field is the same as
			// in the branch above.
			var driveSummary = drive.CapacitySummary;
			var newPhysicalDrive = new PhysicalDrive(driveSummary)
			{
				Model = drive.Model,
				Role = drive.Role,
				ShelfSlot = drive.ShelfSlot,
				DM_DriveId = drive.DM_DriveId,
				ImportedSerialNumber = drive.ImportedSerialNumber,
				ImportedModelIdentifier = drive.ImportedModelIdentifier,
				ImportedDevice = drive.ImportedDevice,
				ShelfBay = drive.ShelfBay,
				ImportedShelfNumber = drive.ImportedShelfNumber,
				ImportedRightSizedCapacity_KiB = drive.ImportedRightSizedCapacity_KiB,
				ImportedPhysicalCapacity_KiB = drive.ImportedPhysicalCapacity_KiB,
				ImportedVendor = drive.ImportedVendor,
				ImportedDriveSpeed = drive.ImportedDriveSpeed
			};
			return newPhysicalDrive;
		}
	}
}
