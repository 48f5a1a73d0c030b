/*
 * Copies a controller's identity fields, licenses, options and onboard port configuration. It then
 * hands the same CloneContext to the clone of every card, aggregate, volume, IGroup and owned
 * drive, so all of them are registered for the later Wire pass.
 */
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Clone
{
	public class ClonesController : Clones
	{
		public ClonesController(Controller source, CloneContext context = null) : base(source, context)
		{
		}

		private Controller Source
		{
			get { return (Controller)CloneSource; }
		}

		private Controller Destination
		{
			get { return (Controller)CloneDestination; }
		}

		public Controller GetResult()
		{
			// Destination reads CloneDestination, so this assignment must come before the method
			// returns Destination.
			CloneDestination = CopyOneController(Source);
			foreach (var shelfModule in Source.Cards)
			{
				shelfModule.Clone (CloneContext);
			} 
			foreach (var aggregate in Source.Aggregates)
			{
				aggregate.Clone (CloneContext);
			} 
			foreach (var volume in Source.Volumes)
			{
				volume.Clone (CloneContext);
			} 
			foreach (var igroup in Source.IGroups)
			{
				igroup.Clone (CloneContext);
			} 
			// The explicit PhysicalDrive type in this foreach casts each element of OwnedDrives.
			foreach (PhysicalDrive drive in Source.OwnedDrives)
			{
				drive.Clone (CloneContext);
			}
			return Destination;
		}

		private Controller CopyOneController(Controller sourceController)
		{
			var newController = new Controller
				{
					Model = sourceController.Model,
					Name = sourceController.Name,
					ImportedSerialNumber = sourceController.ImportedSerialNumber,
					ImportedSystemID = sourceController.ImportedSystemID,
				};
			newController.Licenses.Inhale (sourceController.Licenses);
			newController.Options.Inhale (sourceController.Options);
			newController.OnboardPortConfiguration.Inhale (sourceController.OnboardPortConfiguration);
			return newController;
		}

		internal override void Wire()
		{
			// The controller ends up under the cloned storage system only if that system was
			// cloned in this context.
			Destination.StorageSystem = (StorageSystem)CloneContext.ResolveCloneParent(Source.StorageSystem);
		}
	}
}
