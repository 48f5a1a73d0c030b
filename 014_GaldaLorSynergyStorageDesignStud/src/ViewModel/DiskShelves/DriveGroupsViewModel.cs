/*
 * Presents a shelf's drive groups as DriveGroup proxies built from the editor's shelf, sorted by
 * marketing capacity. It also exposes commands to add a drive model not yet on the shelf and to
 * size a single group to a full or half shelf. The constructor stores the editor first, then
 * builds the proxies and then wires the commands, because proxy creation reads ShelfEditor.Shelf.
 * UpdateProxies rebuilds the list and raises DriveGroups changed, so it must be called after the
 * shelf's drive models change. A converter turns a shelf into its mixed or not-mixed flag for
 * bindings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.Core.ViewModelSupport;
using GaldaLor.Synergy.Data;
using GaldaLor.Synergy.Model.Building;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Model.Validation;
using GaldaLor.Synergy.StorageDesignStudio.ViewModelSupport;
using GaldaLor.Synergy.Model.Clone;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves
{
	[AutoNotifyPropertyChanged]
	public partial class DriveGroupsViewModel
	{
		/// <summary>
		/// Changes to Shelf also raise change notification for DriveGroups.
		/// </summary>
		[AlsoNotifyForDerivedProperties ("DriveGroups")]
		public Shelf Shelf { get; private set; }
		public StackSummaryAndShelfEditor ShelfEditor { get; private set; }

		public IEnumerable<DriveGroup> DriveGroups { get; set; }
		public ComposableCommand AddDiskModelCommand { get; private set; }
		public ComposableCommand FullShelfCommand { get; private set; }
		public ComposableCommand HalfShelfCommand { get; private set; }

		public void SetFullShelf ()
		{
			// Single throws unless exactly one drive group exists, so this command only works on
			// an unmixed shelf.
			DriveGroups.Single().NumberofDisks = GetShelfSize (isHalf: false);
		}

		public void SetHalfShelf ()
		{
			DriveGroups.Single().NumberofDisks = GetShelfSize (isHalf: true);
		}

		public void UpdateProxies ()
		{
			// The result is a deferred LINQ query, so each enumeration builds fresh DriveGroup
			// objects from the shelf's current drive models.
			DriveGroups = CreateProxies(ShelfEditor);
			OnPropertyChanged("DriveGroups");
		}

		public DriveGroupsViewModel (StackSummaryAndShelfEditor shelfEditor)
		{
			ShelfEditor = shelfEditor;
			UpdateProxies ();
			AttachCommands ();
		}

		static IEnumerable<DriveGroup> CreateProxies (StackSummaryAndShelfEditor shelfEditor)
		{
			// Groups are ordered by ascending marketing capacity of their physical drive model.
			return shelfEditor.Shelf.DriveModels ().Select (shelfModel => new DriveGroup (shelfEditor, shelfModel)).OrderBy (d => d.PhysicalDrive.PhysicalModelIfKnown.MarketingCapacity_GB);
		}

		public void AttachCommands ()
		{
			AddDiskModelCommand = new ComposableCommand (AddDiskModel);

			FullShelfCommand = new ComposableCommand (SetFullShelf);
			HalfShelfCommand = new ComposableCommand (SetHalfShelf);
		}

		public void AddDiskModel ()
		{
			// Picks the first available selection whose drive id is not already on the shelf; if
			// every type is present, pair is null and nothing is added.
			var pair = ShelfEditor.AvailableDriveSelections.FirstOrDefault (r => !ShelfEditor.Shelf.Drives.Select (d => d.DM_DriveId).Contains (r.DriveRow.First ().Item1.DriveId));
			if (pair == null) return;

			var command = new ChangeDriveCountCommand {
				Shelf = ShelfEditor.Shelf,
				UndoProvider = ShelfEditor.UndoProvider,
				DriveRow = pair.DriveRow.First().Item1
			};

			// The command gets the shelf's count of empty slots as its parameter and is given the
			// editor's undo provider.
			command.Execute (ShelfEditor.Shelf.GetEmptyDriveCount ());
			((IHaveOnPropertyChangedMethod)ShelfEditor).OnPropertyChanged ("Shelf");
		}

		public void Dispose ()
		{
			// Clears each proxy's Parent so the groups stop referring to this editor.
			DriveGroups.ToList ().ForEach (d => d.Parent = null);
			ShelfEditor = null;
		}

		int GetShelfSize (bool isHalf)
		{
			var ans = ShelfEditor.Shelf.ShelfModelIfKnown.GetSize ();
			// Integer division rounds down: a 24-slot shelf gives 12 and a 15-slot shelf gives 7.
			if (isHalf) ans /= 2;
			return ans;
		}
	}

    public class ShelfIsMixedConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var shelf = value as Shelf;
            if (shelf != null)
            {
                bool ans = shelf.IsMixed();
                // Passing "!" as the binding parameter inverts the result.
                bool notIsMixed = "!".Equals(parameter);

                return notIsMixed ? !ans : ans;
            }
            // Any value that is not a Shelf, including null, converts to null.
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
