/*
 * Replaces drives on a shelf with another drive model as one undoable step. The shelf comes from
 * SelectedShelf, the new model from the command parameter, and FromDriveRow can narrow replacement
 * to drives of one model. Execute and GetOperationDescription use the same filter, so the undo
 * description counts exactly the drives replaced. Each replaced drive's slot, carrier position and
 * pool are recorded before deletion and given to its new PhysicalDrive.
 */
using System.Linq;
using System.Windows;
using GaldaLor.Synergy.Core.ViewModelSupport;
using static GaldaLor.Synergy.Data.DM;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves
{
	public class ChangeShelfDriveModelCommand:
		CommandWithUndoSupport
	{
		public static readonly DependencyProperty SelectedShelfProperty = DependencyProperty.Register(
			"SelectedShelf",
			typeof(Shelf),
			typeof(ChangeDriveCountCommand), new UIPropertyMetadata(null));

		/// <summary>
		/// When null, every drive not already of the target model is replaced; when set, only
		/// drives of this model are.
		/// </summary>
		public static readonly DependencyProperty FromDriveRowProperty = DependencyProperty.Register(
			"FromDriveRow",
			typeof(DriveRow),
			typeof(ChangeShelfDriveModelCommand), new UIPropertyMetadata(null));

		public Shelf SelectedShelf
		{
			get { return (Shelf) GetValue(SelectedShelfProperty); }
			set { SetValue(SelectedShelfProperty, value); }
		}

		public DriveRow FromDriveRow
		{
			get { return (DriveRow) GetValue(FromDriveRowProperty); }
			set { SetValue(FromDriveRowProperty, value); }
		}

		public override bool CanExecute(object parameter)
		{
			// FromDriveRow is optional; only a shelf and a DriveRow parameter are required.
			return SelectedShelf != null && parameter is DriveRow;
		}

		protected override void ExecuteInsideUndoGroup(object parameter)
		{
			if (!CanExecute(parameter)) return;
			var toDrive = parameter as DriveRow;
			var fromDrive = FromDriveRow;
			// Every drive on the shelf must be a PhysicalDrive, or Cast throws. Example: 12 drives
			// of model A, FromDriveRow null, parameter B gives 12 to replace; parameter A gives
			// none, and the method returns early.
			var toReplace = SelectedShelf.Drives
				.Cast<PhysicalDrive>()
				.Where(d => d.PhysicalModelIfKnown != parameter)
				.Where(d => fromDrive == null || fromDrive == d.PhysicalModelIfKnown)
				.ToList();
			if (toReplace.Count <= 0) return;
			var count = toReplace.Count();
			// The places are copied into a list before the drives are deleted, so they are in hand
			// for the new drives.
			var places = toReplace.Select(d => new { d.ShelfSlot, d.PositionInCarrier, d.Pool }).ToList();
			ExtendsEnumerationsOfModelObjects.DeleteAll((System.Collections.Generic.IEnumerable<BelongsToScenario>)toReplace);
			// Each new drive takes the slot, carrier position and pool of the drive it replaces.
			foreach (var place in places)
			{
				new PhysicalDrive(toDrive)
				{
					Shelf = SelectedShelf,
					ShelfSlot = place.ShelfSlot,
					PositionInCarrier = place.PositionInCarrier,
				}.Pool = place.Pool;
			}
		}

		private void AddNewDrives(int driveCount, DriveRow driveModel)
		{
			int poolNumber = 0;
			for (int i = 0; i < driveCount; i++)
			{
				new PhysicalDrive(driveModel)
				{
					Shelf = SelectedShelf,
					ShelfSlot = i,
				}.Pool = poolNumber;
			}
		}

		protected override string GetOperationDescription(object parameter)
		{
			var toDrive = parameter as DriveRow;
			// FromDriveRow is applied here as in Execute, so the description counts the drives
			// Execute replaces.
			var fromDrive = FromDriveRow;
			var toReplace = SelectedShelf.Drives
				.Cast<PhysicalDrive>()
				.Where(d => d.PhysicalModelIfKnown != parameter)
				.Where(d => fromDrive == null || fromDrive == d.PhysicalModelIfKnown)
				.ToList();
			// Returns an empty description when nothing would be replaced; otherwise the count,
			// the word "drive" passed through ToWellPluralizedString, and the new part number.
			return toReplace.Count > 0
				? string.Format("replace {0} {1} with {2}",
					toReplace.Count,
					toReplace.Count.ToWellPluralizedString("drive"),
					toDrive.PartNumber)
				: string.Empty;
		}
	}
}
