/*
 * Lets a user edit a group of physical disk shelves in a storage system through shelf-model,
 * drive-model and count selections, and turns each edit into model changes inside undo-wrapped
 * operations. InitializeObject sets up the shared state: a StorageSystemBuilder (only when the
 * system's bound platform is known), the catalogue shelf row matching ShelfName, and the drive row
 * taken from the current drive selection. Together these three decide which drive models are
 * offered and whether the count controls are enabled. A weak listener on the system's
 * BoundPlatformIfKnown rebuilds that state when the platform changes. Count changes add whole
 * shelves through the builder, trim surplus drives from the least-filled shelves first, and fill
 * free carrier positions one by one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Core.ViewModelSupport;
using GaldaLor.Synergy.Data;
using static GaldaLor.Synergy.Data.DM;
using GaldaLor.Synergy.Model.Building;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves
{
    /// <summary>
    /// Base for shelf groups whose members are Shelf objects. Subclasses decide drive-based and
    /// embedded-based matching and may override the pool given to new drives.
    /// </summary>
    public abstract class PhysicalShelfGroup : ShelfGroup
    {
        /// <summary>
        /// Null whenever the system's BoundPlatformIfKnown is null. Every add path that goes
        /// through AddShelvesAndFixDrivesPool needs it non-null.
        /// </summary>
        protected StorageSystemBuilder Builder
        {
            get;
            private set;
        }

        public IEnumerable<DriveGroup> DriveGroups
        {
            get;
            set;
        }

        /// <summary>
        /// Holds the drive selection only when that selection is a DriveRow, and is null for string
        /// selections such as "mixed" or a part number.
        /// </summary>
        protected DriveRow DriveModel
        {
            get;
            private set;
        }

        /// <summary>
        /// Catalogue shelf row whose ShelfName equals this group's ShelfName. It is looked up once,
        /// during InitializeObject.
        /// </summary>
        protected ShelfRow ShelfModel
        {
            get;
            private set;
        }

        public PhysicalShelfGroup(StorageSystem system, string shelfName)
            : base(system, shelfName)
        {
        }

        /// <summary>
        /// Builder and ShelfModel are assigned before base.InitializeObject, so overrides in this
        /// class that read them already have values if the base calls them. DriveModel is reset
        /// afterwards because it is derived from DriveSelection.
        /// </summary>
        protected override void InitializeObject()
        {
            this.ResetBuilder();

            // SingleOrDefault gives null when no row matches and throws when two rows share the
            // name.
            this.ShelfModel = LazyDataManagerLoader.DataManager.Shelf.SingleOrDefault(this.ShelfMatchesByModel);
            base.InitializeObject();

            this.ResetDriveModelInformation();

            // The weak listener keeps the system from holding this object alive, and its
            // notifications come back through HandleWeakEvent.
            this.WatchForUpdatedBoundPlatformOnStorageSystem();
        }

        private void ResetBuilderAndModelInformation()
        {
            this.ResetBuilder();
            this.ResetDriveModelInformation();
        }

        private void ResetBuilder()
        {
            this.Builder = this.System.BoundPlatformIfKnown == null
                           ? null
                           : new StorageSystemBuilder(this.System);
        }

        protected abstract bool ShelfMatchesByDrives(Shelf shelf);
        protected abstract bool ShelfMatchesByIsEmbedded(Shelf shelf);

        /// <summary>
        /// A group with a null or empty ShelfName is the one that collects shelves whose model is
        /// unknown, as ShelfMatchesByModel shows.
        /// </summary>
        public bool IsMatchingShelvesOfUnknownModel
        {
            get
            {
                return String.IsNullOrEmpty(this.ShelfName);
            }
        }

        public override object DriveSelection
        {
            get
            {
                return base.DriveSelection;
            }

            set
            {
                // Changing the selection also re-derives DriveModel and both adjustment flags.
                base.DriveSelection = value;
                this.ResetDriveModelInformation();
            }
        }

        private void ResetDriveModelInformation()
        {
            if (this.DriveSelection is DriveRow)
            {
                this.DriveModel = (DriveRow)this.DriveSelection;
            }
            else
            {
                this.DriveModel = null;
            }

            ResetDriveSelectionsList();
            // Count editing needs a builder, a known shelf model and a concrete drive model.
            // Without any one of them both flags turn off together.
            this.ShelfCountAdjustmentEnabled = this.Builder != null && this.ShelfModel != null && this.DriveModel != null;
            this.DriveCountAdjustmentEnabled = this.Builder != null && this.ShelfModel != null && this.DriveModel != null;
        }

        /// <summary>
        /// Exactly one distinct known drive model among the drives gives that DriveRow. Zero or
        /// several give the effective part number object from Drives instead.
        /// </summary>
        protected override object GetInitialDriveSelection()
        {
            IEnumerable<DriveRow> observedDriveParts = this.GetObservedDriveParts();
            return observedDriveParts.Count() == 1
                       ? observedDriveParts.Single()
                       : (object)this.Drives.GetEffectivePartNumber();
        }

        /// <summary>
        /// No known shelf model gives "none", several distinct ones give "mixed", and one gives
        /// that ShelfRow.
        /// </summary>
        protected override object GetInitialShelfSelection()
        {
            IEnumerable<ShelfRow> observedShelfParts = GetObservedShelfParts();
            switch (observedShelfParts.Count())
            {
                case 0:
                    return "none";
                case 1:
                    return observedShelfParts.Single();
                default:
                    return "mixed";
            }
        }

        protected IEnumerable<ShelfRow> GetObservedShelfParts()
        {
            return
                this.Shelves.OfType<Shelf>()
                    .Select(d => d.ShelfModelIfKnown)
                    .Where(p => p != null)
                    .Distinct();
        }

        protected IEnumerable<DriveRow> GetObservedDriveParts()
        {
            return this.Drives.OfType<PhysicalDrive>().Select(d => d.PhysicalModelIfKnown).Where(p => p != null).Distinct();
        }

        /// <summary>
        /// A "mixed" selection offers only the initial selection. Otherwise the offer is the union
        /// of observed and compatible models, with duplicates removed, sorted by
        /// ComparesPossibleDriveSelections.
        /// </summary>
        protected override IEnumerable<object> GetPossibleDriveSelections()
        {
            var allKnownDriveTypes = this.GetObservedDriveParts().Concat(this.GetCompatibleDriveParts()).Distinct();
            if ("mixed".Equals(this.DriveSelection))
            {
                return new List<object> { this.GetInitialDriveSelection() };
            }

            var listOfDriveTypes = new List<object>(allKnownDriveTypes);
            listOfDriveTypes.Sort(new ComparesPossibleDriveSelections());
            return listOfDriveTypes;
        }

        /// <summary>
        /// Platform-aware compatibility comes first. Null from that step means no builder, no shelf
        /// model or no lookup entry, and then the shelf's own drive bindings are used. An empty
        /// list is the last fallback.
        /// </summary>
        private IEnumerable<DriveRow> GetCompatibleDriveParts()
        {
            return (this.GetCompatibleDrivePartsFromPlatformAndShelf()
                    ?? this.GetCompatibleDrivePartsFromShelf())
                   ?? Enumerable.Empty<DriveRow>();
        }

        private IEnumerable<DriveRow> GetCompatibleDrivePartsFromPlatformAndShelf()
        {
            if (this.Builder == null || this.ShelfModel == null)
            {
                return null;
            }

            ILookup<ShelfRow, DriveRow> compatibleDriveInformation = this.Builder.CompatibilityInformation.SupportedDrivesByShelf;
            // Indexing an ILookup with a missing key gives an empty sequence rather than null, so
            // Contains is what lets the caller fall back to the shelf bindings.
            if (compatibleDriveInformation.Contains(this.ShelfModel))
            {
                return compatibleDriveInformation[this.ShelfModel];
            }

            return null;
        }

        private IEnumerable<DriveRow> GetCompatibleDrivePartsFromShelf()
        {
            if (this.ShelfModel == null)
            {
                return null;
            }

            return this.ShelfModel.GetBoundShelfDriveRows().Select(binding => binding.DriveRow);
        }

        private void WatchForUpdatedBoundPlatformOnStorageSystem()
        {
            PropertyChangedEventManager.AddListener(this.System, this, "BoundPlatformIfKnown");
        }

        /// <summary>
        /// Containers that are not Shelf instances never belong to this group.
        /// </summary>
        protected override sealed bool ShelfMatches(ContainsDrives shelf)
        {
            return shelf is Shelf ? this.ShelfMatches((Shelf)shelf) : false;
        }

        /// <summary>
        /// The model check runs first, and the &amp;&amp; short-circuits, so the abstract checks
        /// only see shelves of this group's model.
        /// </summary>
        protected bool ShelfMatches(Shelf shelf)
        {
            return this.ShelfMatchesByModel(shelf)
                && this.ShelfMatchesByDrives(shelf)
                && this.ShelfMatchesByIsEmbedded(shelf);
        }

        private bool ShelfMatchesByModel(Shelf shelf)
        {
            return this.ShelfMatchesByModel(shelf.ShelfModelIfKnown);
        }

        private bool ShelfMatchesByModel(ShelfRow shelfInfo)
        {
            if (shelfInfo == null)
            {
                return this.IsMatchingShelvesOfUnknownModel;
            }

            return shelfInfo.ShelfName == this.ShelfName;
        }

        /// <summary>
        /// The builder and model information are rebuilt before the base handler runs, so the base
        /// sees the new state.
        /// </summary>
        protected override void HandleWeakEvent(Type managerType, object sender, EventArgs e)
        {
            this.ResetBuilderIfSenderIsStorageSystem(sender);
            base.HandleWeakEvent(managerType, sender, e);
        }

        private void ResetBuilderIfSenderIsStorageSystem(object sender)
        {
            if (ReferenceEquals(sender, this.System))
            {
                this.ResetBuilderAndModelInformation();
            }
        }

        /// <summary>
        /// Each helper acts only when its difference is positive, so at most one of them changes
        /// anything.
        /// </summary>
        protected override void ChangeShelfCount(int newShelfCount)
        {
            this.DeleteShelvesUntilCountMatches(newShelfCount);
            AddShelvesUntilCountMatches(newShelfCount);
        }

        private void DeleteShelvesUntilCountMatches(int newShelfCount)
        {
            // Removes the first `difference` shelves in Shelves order. For example, 5 shelves with
            // a target of 3 deletes the first 2.
            var difference = this.Shelves.Count - newShelfCount;
            if (difference > 0)
            {
                string description = DescribeOperation("delete", difference, "shelf");
                List<Stack> extraStacks;
                using (this.GetUndoWrapper(description))
                {
                    // The stacks are captured while the shelves still exist, so the ones left
                    // without shelves can have their bridges removed afterwards.
                    extraStacks =
                        new List<Stack>(
                            this.Shelves.Take(difference).Cast<Shelf>().Select(
                                s => s.Stack));

                    this.Shelves.Take(difference).DeleteAll();
                    this.RefreshFromModel();
                    this.UnmapStacks(extraStacks);
                }
            }
        }

        private IEnumerable<Shelf> AddShelvesUntilCountMatches(int newShelfCount)
        {
            var difference = newShelfCount - this.Shelves.Count;
            if (difference > 0)
            {
                string description = DescribeOperation("add", difference, "shelf");
                using (this.GetUndoWrapper(description))
                {
                    // Returning inside the using block still disposes the undo wrapper before the
                    // caller gets the shelves.
                    var shelves = AddShelvesAndFixDrivesPool(difference, this.ShelfModel, this.DriveModel);
                    this.RefreshFromModel();
                    return shelves;
                }
            }

            return Enumerable.Empty<Shelf>();
        }

        private IEnumerable<Shelf> AddShelvesAndFixDrivesPool(int numberToAdd, ShelfRow shelfModel, DriveRow driveModel)
        {
            // The site comes from the first controller, and First throws when the system has no
            // controllers.
            var site = this.Builder.StorageSystem.Controllers.First().Site;

            var shelves = this.Builder.WithExternalShelves(shelfModel, numberToAdd, false, site)
                                      .Containing(driveModel, false)
                                      .GetShelves();

            // Every drive on the new shelves gets the same pool from GetPoolForNewDrives.
            this.FixPoolForNewDrives(shelves.SelectMany(s => s.Drives));
            return shelves;
        }

        protected void FixPoolForNewDrives(IEnumerable<Drive> drives)
        {
            var pool = this.GetPoolForNewDrives();
            foreach (var drive in drives)
            {
                drive.Pool = pool;
            }
        }

        /// <summary>
        /// Pool 0 unless a subclass overrides this.
        /// </summary>
        protected virtual int GetPoolForNewDrives()
        {
            return 0;
        }

        /// <summary>
        /// Only a concrete DriveRow can be applied. String selections such as "mixed" throw.
        /// </summary>
        protected override void ChangeDrivesToMatchSelection(object driveSelection)
        {
            DriveRow selectedDriveModel = driveSelection as DriveRow;
            if (selectedDriveModel == null)
            {
                throw new InvalidOperationException();
            }

            // Drives whose known model differs from the selection, or whose model is unknown
            // (null), are the ones to be replaced.
            var extraDrives = this.Drives.Cast<PhysicalDrive>()
                .Where(d => d.PhysicalModelIfKnown != selectedDriveModel)
                .ToList();

            if (extraDrives.Count > 0)
            {
                // For example, three mismatched drives give "replace 3 drives with" followed by
                // the selected part number.
                var description = String.Format("replace {0} {1} with {2}", extraDrives.Count, "drive".ToWellPluralizedString(extraDrives.Count), selectedDriveModel.PartNumber);

                using (this.GetUndoWrapper(description))
                {
                    extraDrives.DeleteAll();
                    // The count passed is the remaining drive count plus the number of drives just
                    // deleted, since AddDrivesUntilCountMatches treats it as the target total.
                    this.AddDrivesUntilCountMatches(this.Drives.Count() + extraDrives.Count, selectedDriveModel);
                    this.RefreshFromModel();
                }
            }
        }

        protected override void ChangeShelvesToMatchSelection(object shelfSelection)
        {
            ShelfRow selectedShelfModel = shelfSelection as ShelfRow;
            if (selectedShelfModel == null)
            {
                throw new InvalidOperationException();
            }

            // Rounds up so every current drive fits. For example, 30 drives in 24-drive shelves
            // gives 1.25, which becomes 2 shelves. A TotalDriveCount of 0 throws on the decimal
            // division.
            int shelvesNeeded = (int)Math.Ceiling((decimal)this.Drives.Count() / selectedShelfModel.TotalDriveCount);

            // Average throws when the group has no drives.
            decimal oldDriveSize = this.Drives.Select(d => d.CapacitySummary.RawMarketingCapacity.Value).Average();
            // Picks the first model after ordering by distance from the old average capacity, so
            // the closest supported capacity comes first. Indexing the lookup
            // with a shelf that has no entry gives an empty sequence, and First then throws.
            DriveRow newDriveModel = this.Builder.CompatibilityInformation.SupportedDrivesByShelf[selectedShelfModel].OrderBy(m => Math.Abs(m.MarketingCapacity_GB - oldDriveSize)).First();

            var description = String.Format("replace {0} {1} with {2} {3} {4} to match drive count of {5}; new drive model is {6}", Shelves.Count, "shelf".ToWellPluralizedString(Shelves.Count), shelvesNeeded, selectedShelfModel.ShelfName, "shelf".ToWellPluralizedString(shelvesNeeded), Drives.Count(), newDriveModel.PartNumber);

            using (this.GetUndoWrapper(description))
            {
                // Every shelf in the group is replaced, and the new shelves are filled with
                // newDriveModel through the builder.
                this.Shelves.DeleteAll();
                this.AddShelvesAndFixDrivesPool(shelvesNeeded, selectedShelfModel, newDriveModel);
            }
        }

        /// <summary>
        /// Deleting first and then adding means only one side acts, since each checks the sign of
        /// its own difference.
        /// </summary>
        protected override void ChangeDriveCount(int newDriveCount)
        {
            this.DeleteDrivesUntilCountMatches(newDriveCount);
            this.AddDrivesUntilCountMatches(newDriveCount, this.DriveModel);
        }

        /// <summary>
        /// Drives are taken first from fromTheseShelves, then from the shelves with the fewest
        /// drives, then by shelf number. Distinct stops a shelf listed in both from being visited
        /// twice.
        /// </summary>
        private void DeleteDrivesUntilCountMatches(int newDriveCount, IEnumerable<Shelf> fromTheseShelves = null)
        {
            var extraDriveCount = this.Drives.Count() - newDriveCount;
            if (extraDriveCount > 0)
            {
                string description = DescribeOperation("delete", extraDriveCount, "drive");
                using (this.GetUndoWrapper(description))
                {
                    var theseShelves = this.Shelves.Cast<Shelf>().OrderBy(s => s.Drives.Count).ThenBy(s => s.Number);

                    var shelfSlice = fromTheseShelves ?? Enumerable.Empty<Shelf>();
                    var iteratedShelves = shelfSlice.Concat(theseShelves).Distinct();
                    var extraDrives = iteratedShelves.SelectMany(s => s.Drives).Take(extraDriveCount);

                    extraDrives.DeleteAll();

                    // Trimming can leave shelves empty, so the cleanup runs inside the same undo
                    // wrapper.
                    this.DeleteAllButLastEmptyShelves();
                }
            }
        }

        /// <summary>
        /// Deletes empty shelves. When their count equals ShelfCount, the lowest-numbered empty one
        /// is kept, so an all-empty group of 3 keeps shelf 1 and loses the other two.
        /// </summary>
        private void DeleteAllButLastEmptyShelves()
        {
            List<Shelf> extraShelves =
                this.Shelves.Cast<Shelf>().OrderBy(s => s.Number).Where(s => s.Drives.Count == 0).ToList();
            if (extraShelves.Count > 0 && extraShelves.Count == this.ShelfCount)
            {
                extraShelves.RemoveAt(0);
            }

            extraShelves.DeleteAll();
        }

        /// <summary>
        /// ShelfModel must be non-null here because its TotalDriveCount sets the shelf arithmetic.
        /// For example, 20 drives on one 24-drive shelf with a target of 30 gives difference 10,
        /// needs ceil(30/24) = 2 shelves, and so adds 1 shelf.
        /// </summary>
        private void AddDrivesUntilCountMatches(int newDriveCount, DriveRow driveModel)
        {
            int difference = newDriveCount - this.Drives.Count();
            if (difference < 1)
            {
                return;
            }

            var driversPerShelf = this.ShelfModel.TotalDriveCount;
            var shelvesNeeded = (int)Math.Ceiling((decimal)newDriveCount / driversPerShelf);

            var additionalShelvesNeeded = shelvesNeeded - this.Shelves.Count;
            var description =
                String.Format(
                    additionalShelvesNeeded > 0 ? "{0} and {1} {2}" : "{0}",
                    DescribeOperation("add", difference, "drive"),
                    additionalShelvesNeeded,
                    "shelf".ToWellPluralizedString(additionalShelvesNeeded));

            IEnumerable<Shelf> extraShelves;
            using (this.GetUndoWrapper(description))
            {
                extraShelves = null;
                if (additionalShelvesNeeded > 0)
                {
                    extraShelves = this.AddShelvesAndFixDrivesPool(additionalShelvesNeeded, this.ShelfModel, driveModel);

                    // The arithmetic counts each added shelf as holding a full TotalDriveCount of
                    // drives. In the example, 10 - 24 = -14, so 14 drives are trimmed.
                    difference -= additionalShelvesNeeded * driversPerShelf;
                    // Refreshes before DeleteDrivesUntilCountMatches counts this.Drives, so the
                    // count includes the new shelves.
                    this.RefreshShelvesWithoutUpdatingOfficialDriveCount();
                }

                if (difference < 0)
                {
                    // The newly added shelves are passed in, so the surplus drives are removed
                    // from them first.
                    this.DeleteDrivesUntilCountMatches(newDriveCount, extraShelves);
                }

                if (difference > 0)
                {
                    // A remaining positive difference is placed into free positions of the
                    // existing shelves.
                    this.AddAndPlaceDrives(difference, driveModel);
                }

                this.RefreshFromModel();
            }
        }

        /// <summary>
        /// The shelves with the fewest drives are offered first. If there are fewer free positions
        /// than driveCount, Take simply adds fewer drives.
        /// </summary>
        private void AddAndPlaceDrives(int driveCount, DriveRow driveModel)
        {
            var locations = this.Shelves.OfType<Shelf>().OrderBy(s => s.Drives.Count)
                .SelectMany(s => GetPlacements(s))
                .Take(driveCount);

            var pool = GetPoolForNewDrives();
            foreach (var location in locations)
            {
                new PhysicalDrive(driveModel)
                {
                    Shelf = location.Item1,
                    ShelfSlot = location.Item2,
                    PositionInCarrier = location.Item3,
                    Pool = pool
                };
            }
        }

        /// <summary>
        /// Yields (shelf, slot, position) for each carrier slot with room. An empty slot gives
        /// position 1, and a partly filled carrier gives its highest position + 1. For example,
        /// slot 0 holding one drive at position 1 with DrivesPerCarrier 2 yields (shelf, 0, 2).
        /// Full carriers yield nothing.
        /// </summary>
        private static IEnumerable<Tuple<Shelf, int, int>> GetPlacements(Shelf shelf)
        {
            for (var i = 0; i < shelf.ShelfModelIfKnown.CarrierSlotCount; i++)
            {
                if (!shelf.Drives.Select(d => d.ShelfSlot).Contains(i))
                {
                    yield return Tuple.Create(shelf, i, 1);
                }
                else if(shelf.Drives.Count(d => d.ShelfSlot == i) < shelf.ShelfModelIfKnown.DrivesPerCarrier)
                {
                    int nextPosition = shelf.Drives.Where(d => d.ShelfSlot == i).Max(d => d.PositionInCarrier)+1;
                    yield return Tuple.Create(shelf, i, nextPosition );
                }
            }
        }

        /// <summary>
        /// Null stacks are skipped, and only stacks whose Shelves are now empty lose their attached
        /// bridge.
        /// </summary>
        private void UnmapStacks(IEnumerable<Stack> stacks)
        {
            stacks.ToList().ForEach(
                (stack =>
                     {
                         if (stack != null && stack.Shelves.Count == 0)
                         {
                             ATTOBridgeBuilder.DeleteBridgeAttachedToStack(stack);
                         }
                     }));
        }

        /// <summary>
        /// Validation of ShelfSelection is redirected to the first shelf's ShelfModelIfKnown before
        /// the base handling runs.
        /// </summary>
        public override void GetNewTarget(string propertyName, IChangeTheValidationTarget targetChanger)
        {
            if (propertyName == "ShelfSelection" && this.Shelves.Any())
            {
                targetChanger.SetNewTarget(this.Shelves.First(), "ShelfModelIfKnown");
            }

            base.GetNewTarget(propertyName, targetChanger);
        }
    }
}
